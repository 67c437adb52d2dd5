/*
 * Detects shaking from the accelerometer and shows its strength through UX.str, reverting to a
 * placeholder about a second after shaking stops.
 */
using UnityEngine;
using UnityEngine.UI;



public class Controller : MonoBehaviour {
	// shake detection threshold
	private float shakeDetectionThreshold = 0.3f;
	private Vector3 deltaAcceleration ;
	private Vector3 lowPassValue = Vector3.zero;
	private float timerToHide=0f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		Vector3 acceleration = Input.acceleration;
		// lowPassValue drifts toward each reading by half of deltaTime per frame, so
		// deltaAcceleration holds only the sudden change above that slow trend.
		lowPassValue = Vector3.Lerp(lowPassValue, acceleration, Time.deltaTime*0.5f);
		deltaAcceleration = acceleration - lowPassValue;
		if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold){
			UX.str = deltaAcceleration.sqrMagnitude.ToString()+"\n"+deltaAcceleration.sqrMagnitude.ToString();
			timerToHide= 1;
		}else {
			timerToHide-=Time.deltaTime;
			if (timerToHide<0)
				UX.str="--";
		}
	}
}
