/*
 * Runs the player through one flight. Start resets SC score state and launches Initialize.
 * Initialize waits until SC.gameState becomes running, slides the VR camera rig onto the player
 * over about two seconds, then turns on steering. While steering is on, FixedUpdate turns the body
 * toward the head-tracked heading, smoothed by SC.inertia and with pitch clamped to Planer's
 * limits. It also keeps the rig on the body and feeds ScoreCounter. Trigger contacts end the run
 * as crushed or landed: they stop Planer physics and start EndOfGame, which reports analytics,
 * plays sounds and panels, and shows the distance flown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	public float speed = 1;
	public Transform t;
	private VRCamera vrCamera;
	private GameObject vr_CameraObject;
	bool initialized = false;
	
	private Planer planer;
	private Quaternion targetRotation;
	private float timer;
	
	private VRCamera ControlComponent;
	/// <summary>
	/// Angle of the finish camera tilt; TurnControlOff recomputes it from the gear's current pitch.
	/// </summary>
	private float angleToRotateFinishAnim = 80;
	private Quaternion startFinishRotation;
	/// <summary>
	/// FixedUpdate multiplies angleToRotateFinishAnim by this value; at 1 the camera gear is tilted
	/// by the full angle about X.
	/// </summary>
	public float rotateAnglePhase;
	private GameObject vrCameraGear;

	/// <summary>
	/// Static so other scripts can reach it; a new counter is created on every Start.
	/// </summary>
	public static ScoreCounter scoreCounter;

	void Awake() {
		vrCamera = GameObject.Find("VR_Camera").GetComponent<VRCamera>();
		vr_CameraObject = GameObject.Find("VR_Camera");
		vrCameraGear = GameObject.Find("VR_Camera/VRCamera");
		// The heading transform of the VR rig, which steering follows.
		t = vrCamera.vrCameraHeading;
		planer = this.GetComponent<Planer>();
	}
	
	void Start () {
		// SC fields are static and outlive scene loads, so each run clears them here.
		scoreCounter = new ScoreCounter();
		SC.score = 0;
		SC.distance = 0;
		SC.detailScore = new DetailScore();
		StartCoroutine(Initialize());
		SC.LoadAd();
		this.GetComponent<WingsuitWind>().StartWindSound();
		UX.instance.TurnSingleEyeCanvasRaycast(false);
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// The state is set before leaving, so trigger handling that only runs in the running
			// state stops.
			SC.gameState = GameStates.paused;
			Application.LoadLevel("MainMenu");
		}
		if (Input.GetKeyDown(KeyCode.Tab)) {
		}
	}
	
	void FixedUpdate () {
		// ControlComponent is non-null only between TurnControlOff and TurnControlOn; for example,
		// angle 80 and phase 0.5 tilt the gear by -40 degrees about X.
		if (ControlComponent != null) {
			vrCameraGear.transform.localRotation = startFinishRotation*Quaternion.Euler(angleToRotateFinishAnim*rotateAnglePhase*-1f, 0,0);
		}
		if (initialized) {
			scoreCounter.AddFlyBonus();
			// In FixedUpdate, deltaTime is the fixed step: with a 0.02 s step and inertia 0.1,
			// each step covers 20% of the remaining turn.
			targetRotation = Quaternion.Slerp(targetRotation, t.rotation*Quaternion.Euler(new Vector3(planer.zeroAngle,0,0)), Time.deltaTime/SC.inertia);
			float X = targetRotation.eulerAngles.x;
			// eulerAngles.x lies in 0..360, so 350 becomes -10 before it is clamped to the signed
			// pitch limits.
			X = X > 180 ? X-360 : X;
			X = Mathf.Clamp(X, planer.minTangage, planer.maxTangage);
			targetRotation = Quaternion.Euler(new Vector3(X, targetRotation.eulerAngles.y, targetRotation.eulerAngles.z));
			transform.rotation = targetRotation;
			// The rig follows position only; its rotation stays with head tracking.
			vr_CameraObject.transform.position = this.transform.position;
		}
	}

	IEnumerator Initialize () {
		SC.gameState = GameStates.starting;
		// After a fixed 3 s wait, this polls every 0.1 s until SC.gameState becomes running.
		yield return new WaitForSeconds(3);
		while (SC.gameState != GameStates.running) {
			yield return new WaitForSeconds(0.1f);
		}
		targetRotation = t.rotation;
		float lastCapturedTime = Time.fixedTime;
		float timeToIndwelling = 2f;
		float startDistance = (this.transform.position - vr_CameraObject.transform.position).magnitude;
		Vector3 direction = vr_CameraObject.transform.position - this.transform.position;
		// The camera closes the gap at startDistance/2 per second, so a 10-unit gap shrinks 5
		// units/s. Each step rebuilds the camera position from the remaining distance minus the
		// step and stops within 0.1.
		while ((this.transform.position - vr_CameraObject.transform.position).magnitude > 0.1f) {
			float calculatedStep = startDistance/timeToIndwelling*(Time.fixedTime-lastCapturedTime);
			lastCapturedTime = Time.fixedTime;
			vr_CameraObject.transform.position = this.transform.position + direction.normalized*((this.transform.position - vr_CameraObject.transform.position).magnitude-calculatedStep);
			yield return new WaitForSeconds(0.02f);
		}
		GameObject.Find("Human/1").GetComponent<Renderer>().enabled = false;
		GameObject.Find("Human/2").GetComponent<Renderer>().enabled = false;
		// Two body parts are hidden and the Human object is laid flat before control starts.
		GameObject.Find("Human").transform.rotation = Quaternion.Euler(90,0,0);
		yield return new WaitForSeconds(0.7f);
		// Steering and fly scoring start here; score and distance are cleared again so the intro
		// adds nothing.
		initialized = true;
		this.GetComponent<Animation>().Play("PlayerStart");
		SC.score = 0;
		SC.distance = 0;
		SC.needToShowAd = true;
	}
	
	IEnumerator EndOfGame () {
		UX.instance.TurnSingleEyeCanvasRaycast(true);
		UX.instance.TurnTopPanel(false);
		// Only the landed state counts as a win; every other state is reported as a loss with the
		// distance.
		if (SC.gameState == GameStates.landed) {
			UnityAnalyticsIntegration.WinEvent((int)SC.score, (int)SC.distance);
		} else {
			UnityAnalyticsIntegration.LooseEvent((int)SC.distance);
		}
		this.GetComponent<WingsuitWind>().StopSound();
		RawImage backPanelImage = UX.instance.ShowBackPanel();
		GameObject endFlightPanel = UX.instance.ShowEndOfFlightPanel(SC.gameState);
		if (SC.gameState == GameStates.crushed) {
			this.GetComponent<WingsuitWind>().CrashSound();
		}
		yield return new WaitForSeconds(1.5f);
		GameObject.Find("MusicBox").GetComponent<MusicBox>().PlayMusic(44);
		timer = 3f;
		// flightVRMode 0 runs the headset exit sequence: 3 s of result panel, then 4 s of a
		// remove-glasses panel, then it swaps to non-VR input modules.
		if (SC.flightVRMode == 0) {
			while(timer > 0) {
				// Each pass waits 0.1 s, so 3 s takes about 30 passes.
				timer -= 0.1f;
				yield return new WaitForSeconds(0.1f);
			}
		}
		if (endFlightPanel != null) {
			endFlightPanel.SetActive(false);
		}
		if (SC.flightVRMode == 0) {
			timer = 4f;
			GameObject wearOffGlassesPanel = UX.instance.ShowWearOffGlassesPanel();
			while(timer > 0) {
				timer -= 0.1f;
				yield return new WaitForSeconds(0.1f);
			}
			wearOffGlassesPanel.SetActive(false);
			GameObject.Find("VR_Camera").SetActive(false);
			backPanelImage.enabled = true;
			GameObject _canvas = GameObject.Find("Canvas");
			if (_canvas != null) {_canvas.SetActive(false);}
			GameObject eventSystem = GameObject.Find("EventSystem");
			if (eventSystem.GetComponent<StandaloneInputModule>() != null) {eventSystem.GetComponent<StandaloneInputModule>().enabled = true;};
			if (eventSystem.GetComponent<TouchInputModule>() != null) {eventSystem.GetComponent<TouchInputModule>().enabled = true;};
			if (eventSystem.GetComponent<VRInputModule>() != null) {eventSystem.GetComponent<VRInputModule>().enabled = false;};
		}
		// GameObject.Find skips inactive objects, so SC.GameObjectFind is used to reach the hidden
		// canvas.
		GameObject SingleEyeCanvas = SC.GameObjectFind("singleEyeCanvas");
		SingleEyeCanvas.SetActive(true);
		Debug.Log("Here");
		GameObject panel = null;
		SingleEyeCanvas.transform.Find("Back").gameObject.SetActive(true);
		SingleEyeCanvas.transform.Find("Back").gameObject.GetComponent<RawImage>().enabled = true;
		// Only the landed and crushed states have a matching panel.
		if (SC.gameState == GameStates.landed) {
			panel = SingleEyeCanvas.transform.Find("Back/LandedPanel").gameObject;
		}
		if (SC.gameState == GameStates.crushed) {
			panel = SingleEyeCanvas.transform.Find("Back/CrashedPanel").gameObject;
		}
		if (panel != null) {
			panel.SetActive(true);
		}
		// Formats with one decimal place, so 1234.56 is shown as "1234.6 meters".
		string distanceText = string.Format("{0:0.0}",SC.distance) + " meters";
		panel.transform.FindChild("DistanceText").GetComponent<Text>().text = distanceText;
		panel.transform.FindChild("DistanceText/DistanceTextShadow").GetComponent<Text>().text = distanceText;
	}

	void OnCollisionEnter() {
		Debug.Log("Collision");
	}

	void OnTriggerEnter(Collider other) {
		// Triggers are ignored outside the running state; once a run ends, later contacts do
		// nothing.
		if (SC.gameState != GameStates.running) {
			return;
		}
		if (other.name == "TerrainCalc" || other.name == "FinishTerr" || other.tag == "FlyBy") {
			ResourceManager.instance.Warning.SetActive(false);
			// TerrainCalc and FlyBy contacts crash the run, while FinishTerr lands it and adds the
			// 1000-point landing bonus.
			if (other.name == "TerrainCalc" || other.tag == "FlyBy") {SC.gameState = GameStates.crushed;
				TurnCamerasOff();}
			if (other.name == "FinishTerr") {SC.gameState = GameStates.landed;scoreCounter.LandingBonus(); TurnCamerasOff();}
			this.GetComponent<Planer>().TurnPhysics(false);
			StartCoroutine(EndOfGame());
		}
		// The finish trigger does not end the game; it only removes thrust and starts the
		// parachute.
		if (other.name == "FinishTrigger") {
			PlayerFinishFlight();
		}
	}
	
	void PlayerFinishFlight() {
		// Speed restarts from zero, and with forceK at 0 only gravity and the lift terms keep
		// acting.
		planer.velocity = Vector3.zero;
		planer.forceK = 0;
		this.GetComponent<WingsuitWind>().StartParachute();
		this.GetComponent<Animation>().Play("PullUp");
		this.GetComponent<AudioSource>().loop = false;
	}

	/// <summary>
	/// Turns on Planer physics and aligns the body with the current heading, so flight starts
	/// facing where the head looks.
	/// </summary>
	public void StartFreeFlight() {//Initialize player in VR mode.
		this.GetComponent<Planer>().TurnPhysics(true);
		GameObject.Find("Player/Human/3").GetComponent<Renderer>().enabled = true;
		transform.rotation = t.rotation;
		ResourceManager.instance.Warning.SetActive(true);
		GameObject.Find("Player/Trail").GetComponent<ParticleSystem>().enableEmission = true;
	}
	
	public void TurnControlOff() {
		ControlComponent = GameObject.Find("VR_Camera").GetComponent<VRCamera>();
		ControlComponent.enabled = false;
		startFinishRotation = vrCameraGear.transform.localRotation;
		// Turns the gear's X angle into a signed value and adds 60; a pitch of 350 gives -10 + 60
		// = 50.
		angleToRotateFinishAnim = 60 + (startFinishRotation.eulerAngles.x > 180 ? startFinishRotation.eulerAngles.x - 360 : startFinishRotation.eulerAngles.x);
		Debug.Log("  == " + angleToRotateFinishAnim);
	}
	
	/// <summary>
	/// Must come after TurnControlOff, which sets ControlComponent. Clearing it afterward stops
	/// FixedUpdate from overriding the gear's rotation.
	/// </summary>
	public void TurnControlOn() {
		ControlComponent.enabled = true;
		ControlComponent = null;
		BoxCollider collider = this.GetComponent<BoxCollider>();
		collider.size = new Vector3(collider.size.x, 2.5f, collider.size.x);
	}

	void TurnCamerasOff() {
		// In mode 0 the two eye cameras are turned off and the cloned ones are cleared to black.
		if (SC.flightVRMode == 0) {
			GameObject.Find("VR_Camera/VRCamera/RCamera").SetActive(false);
			GameObject.Find("VR_Camera/VRCamera/LCamera").SetActive(false);
			GameObject.Find("VR_Camera/VRCamera/New Game Object/LCamera(Clone)").GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
			GameObject.Find("VR_Camera/VRCamera/New Game Object/RCamera(Clone)").GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
			GameObject.Find("VR_Camera/VRCamera/New Game Object/LCamera(Clone)").GetComponent<Camera>().backgroundColor = Color.black;
			GameObject.Find("VR_Camera/VRCamera/New Game Object/RCamera(Clone)").GetComponent<Camera>().backgroundColor = Color.black;
		}
		// Found with SC.GameObjectFind because the camera may be inactive at this point.
		GameObject _singleEyeCamera = SC.GameObjectFind("SingleEyeCamera");
		_singleEyeCamera.SetActive(true);
		_singleEyeCamera.GetComponent<Camera>().cullingMask = 32;
		_singleEyeCamera.GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
	}
	
	public void PlayStepSound() {
		// Hands the sound off to the StepSound component on the child object.
		transform.FindChild("StepSound").GetComponent<StepSound>().PlayStepSound();
	}
}
