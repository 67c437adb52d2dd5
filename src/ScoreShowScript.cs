using UnityEngine;
using UnityEngine.UI;

public class ScoreShowScript : MonoBehaviour {

	/// <summary>
	/// Shows the distance, flyby, bonus and landing parts, one a line, and their sum.
	/// </summary>
	public void ShowStatistic(int[] scores) {
		int total = 0;
		foreach (int score in scores) {
			total += score;
		}
		GetComponent<Text>().text = string.Format("Distance: {0}\nFlyby: {1}\nBonus: {2}\nLanding: {3}\nTotal: {4}", scores[0], scores[1], scores[2], scores[3], total);
	}
}
