/*
 * Converts progress in SC.distance into score once per fixed step and adds landing and pickup
 * bonuses. Each amount also goes into one SC.detailScore field.
 */
using UnityEngine;

public class ScoreCounter
{
	private float savedDistance;
	public ScoreCounter() {
		savedDistance = 0;
	}

	public void AddBonus(float _bonus) {
		// Bonuses are worth 1.5 times as much from 500 distance onward, so 100 becomes 150.
		float res = (SC.distance < 500 ? _bonus : 1.5f*_bonus);
		SC.score += res;
		SC.detailScore.BonusScore += res;
		UX.instance.FlyMessage("+"+res.ToString());
	}

	public void LandingBonus() {
		SC.score += 1000;
		SC.detailScore.LandedScore += 1000;
	}
	
	public void AddFlyBonus() {
		// Only the distance gained since the last call counts: 2 units give 2 points during a
		// fly-by and 0.2 points otherwise.
		SC.score += (SC.distance - savedDistance)*(SC.flyByFlag? 1f : 0.1f);
		SC.detailScore.DistanceScore += (SC.distance - savedDistance)*(!SC.flyByFlag? 0.1f : 0);
		SC.detailScore.FlybyScore += (SC.distance - savedDistance)*(SC.flyByFlag? 1f : 0);
		savedDistance = SC.distance;
	}
}
