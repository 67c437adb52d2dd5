/*
 * Each physics step writes SC.distance to one decimal and SC.score rounded to a whole number into
 * this Text.
 */
using UnityEngine;

public class InfoPanel : MonoBehaviour {

	// Use this for initialization
	UnityEngine.UI.Text t;

	void Awake () {
		t = GetComponent<UnityEngine.UI.Text>();

	}
	
	void Start () {
	
	}
	
	void FixedUpdate () {
		t.text = string.Format ("{0:0.0}",SC.distance)+"\n"+string.Format ("{0:0.}",SC.score);

	}
}
