/*
 * Animates a UI Text message that rises and fades over one second, then restores its colour and
 * position and deactivates itself. StartFlying sets the text and optional colour and restarts the
 * timer. Start picks the rise height and records the resting position and alpha. Update
 * interpolates until Finish.
 */
using UnityEngine;

public class FlyMessage : MonoBehaviour {

	private const float yPositionSingleEye = 209f;
	private const float yPositionVR = 280f;
	private const float lifeTime = 1f;
	
	private int type;
	private UnityEngine.UI.Text txtComponent;
	private float alpha;
	private Vector3 startPosition;
	private float yEndPosition;
	private float timer;
	private Color startColor;
		
		
	// Use this for initialization
	void Start () {
		// Flight mode 0 rises 280 units, any other mode 209.
		type = SC.flightVRMode;
		if (type == 0) {
			this.yEndPosition = FlyMessage.yPositionVR;
		}
		else {
			this.yEndPosition = FlyMessage.yPositionSingleEye;
		}
		this.timer = FlyMessage.lifeTime;
		// When StartFlying ran first, it has saved the colour already, before its override.
		if (this.txtComponent == null) {
			this.startColor = this.GetComponent<UnityEngine.UI.Text>().color;
		}
		this.txtComponent = this.GetComponent<UnityEngine.UI.Text>();
		this.startPosition = this.transform.localPosition;
		this.alpha = this.txtComponent.color.a;
		Debug.Log("Start");
		this.timer = 0;


	}
	
	// Update is called once per frame
	void Update () {

		
		this.timer += Time.deltaTime;

		if(this.timer >= FlyMessage.lifeTime) {
			this.Finish();
		}
		else {
			Color color = this.txtComponent.color;
			// The fraction falls from 1 at timer 0 to 0 at lifeTime; at timer 0.5, alpha is half
			// and y is halfway up.
			color.a = Mathf.Lerp(0, this.alpha, (FlyMessage.lifeTime - this.timer)/FlyMessage.lifeTime);
			this.txtComponent.color = color;
			Vector3 curPos = this.transform.localPosition;
			curPos.y = Mathf.Lerp(this.yEndPosition + this.startPosition.y, this.startPosition.y, (FlyMessage.lifeTime - this.timer)/FlyMessage.lifeTime);
			this.transform.localPosition = curPos;

		}

	}

	public void StartFlying(string message) {
		// Alpha -1 means no override, because only colours with alpha above zero are applied.
		this.StartFlying(message, new Color(1f, 1f, 1f, -1));
	}

	public void StartFlying(string message, Color _color) {
		this.txtComponent = this.GetComponent<UnityEngine.UI.Text>();
		this.txtComponent.text = message;
		this.startColor = this.txtComponent.color;
		if (_color.a > 0) {
			this.txtComponent.color = _color;
		}
		
		this.timer = 0;
	}


	
	private void Finish() {

		this.txtComponent.color = this.startColor;
		this.transform.localPosition = this.startPosition;
		this.gameObject.SetActive(false);
	}
}
