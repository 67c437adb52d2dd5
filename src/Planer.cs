/*
 * Moves a flying body through one of two flight models, chosen by SC.flightModel, after Start
 * copies the tuning constants from SC into its fields. The arrow keys pitch the body in Update.
 * Physics runs only after TurnPhysics(true). From then on, each FixedUpdate adds path length to
 * SC.distance, moves the body, and casts a ray downward. The ray updates SC.altitude and
 * SC.flyByFlag, which ScoreCounter uses for scoring, and shows or hides the shared Warning object.
 */
using UnityEngine;

public class Planer : MonoBehaviour {
	public float gravityK;	//гравитация
	public float frictionK;	//трение
	public float forceK;	//ускорение вперед
	public float uK;		//подъем
	/// <summary>
	/// Pitch limits in degrees: Player clamps the body's signed X euler angle between minTangage
	/// and maxTangage, which are -25 and 90 with SC defaults.
	/// </summary>
	public float maxTangage;
	public float minTangage;
	/// <summary>
	/// Player adds this as an extra X rotation to the head heading before steering toward it.
	/// </summary>
	public float zeroAngle;
	/// <summary>
	/// Integrated state in OldModel but rebuilt from scratch every step in NewModel; Player zeroes
	/// it when the finish trigger is hit.
	/// </summary>
	public Vector3 velocity;
	public float velocity_mod;
	/// <summary>
	/// Starts false, so the body does not move until TurnPhysics(true) is called.
	/// </summary>
	private bool PhysicsFlag;
	public Vector3 animatedVector;	//вектор скоростей анимации
	/// <summary>
	/// Seconds spent continuously below 15 units over a FlyBy surface; 0.2 s sets the fly-by state.
	/// </summary>
	private float flybytimer;
	
	void Awake() { 
		
	}
	
	void Start () {
		// Overwrites any values set on the component, so tuning has to be changed in SC.
		SC.LoadValues(this);
		Debug.Log("Starting" + SC.flightModel);
	}
	
	void Update () {
		if (Input.GetKey(KeyCode.UpArrow)) {
			// 60 degrees per second about the local X axis, independent of frame rate.
			this.transform.Rotate(Vector3.right * Time.deltaTime * 60);
		}
		if (Input.GetKey(KeyCode.DownArrow)) {
			this.transform.Rotate(Vector3.right * Time.deltaTime * -60);
		}
		velocity_mod = velocity.magnitude;
	}
	
	void FixedUpdate () {
		if (PhysicsFlag) {
			// Uses the velocity from before this step's update, so distance lags the motion by one
			// step.
			SC.distance += velocity.magnitude*Time.deltaTime;
			CalculatePhysics();
			CheckAltitude();
		} else {
		}
	}

	void CalculatePhysics() {
		if (SC.flightModel == 1) {
			OldModel();
		} else {
			NewModel();
		}
	}

	void NewModel() {
		// No integration: with gravityK 10 and forceK 25 the body always drops 10 units/s and
		// advances 25 units/s along its facing, whatever its history.
		this.transform.position += Vector3.down*gravityK*Time.fixedDeltaTime;
		this.transform.position += this.transform.forward*forceK*Time.fixedDeltaTime;
		velocity = Vector3.down*gravityK+this.transform.forward*forceK;
	}

	void OldModel() {
		Vector3 acceleration = Vector3.zero;
		// Component of velocity along the body's backward axis; its length, not its sign, scales
		// the lift below.
		Vector3 pForward = Vector3.Project(velocity, this.transform.forward*-1f);
		acceleration+=Vector3.Cross(this.transform.forward, this.transform.right)*pForward.magnitude*uK;// up force.
		int upordown = 0;
		// The cross product of forward and right is the body's up axis; this sign picks which
		// way the extra normal force pushes.
		if (Vector3.Angle(velocity,Vector3.Cross(this.transform.forward, this.transform.right))<90) {
			// If velocity is exactly perpendicular to the up axis, upordown stays 0 and this extra
			// term vanishes.
			upordown = -1;
		}
		if (Vector3.Angle(velocity,Vector3.Cross(this.transform.forward, this.transform.right))>90) {
			upordown = 1;
		}
		// Adds a push as large as the full speed along the up axis, opposite to the side the
		// velocity points toward.
		acceleration+=velocity.magnitude*Vector3.Cross(this.transform.forward, this.transform.right).normalized*upordown;
		acceleration+=Vector3.down*gravityK;//default gravity force
		// Quadratic drag: at speed 50 with frictionK 0.002 the opposing acceleration is
		// 0.002*50*50 = 5.
		acceleration+=-1f*(velocity*velocity.magnitude*frictionK);//anti-air force.
		acceleration+= this.transform.forward*forceK;// relative forward force.
		// Velocity is updated before position, so the new velocity moves the body in the same
		// step.
		velocity+=acceleration*Time.fixedDeltaTime;
		this.transform.position+=velocity*Time.fixedDeltaTime;
	}

	public void TurnPhysics(bool flag) {
		PhysicsFlag = flag;
	}

	void CheckAltitude() {
		// 30 is the ray length, so this value stands for "nothing within range".
		SC.altitude = 30;
		// RaycastAll returns every collider crossed within 30 units, in no set order.
		RaycastHit[] hits = Physics.RaycastAll(this.transform.position, Vector3.down, 30);
		if (hits.Length == 0) {flybytimer = 0;}
		for(int i=0;i<hits.Length;i++) {
			RaycastHit hit = hits[i];
			// Fly-bys only count after 50 units of distance; when several FlyBy hits occur, the
			// last one checked sets altitude and timer.
			if (hit.collider.tag == "FlyBy" && SC.distance >50) {
				SC.altitude = Vector3.Distance(hit.point, this.transform.position);
				if (SC.altitude < 15) { flybytimer+=Time.fixedDeltaTime;
				} else {
					flybytimer = 0;
				}
			}
			if (hit.collider.name == "Cap" && SC.flightModel != 1) {
				// With maxRange 4, sqrDistance 0 gives SC.forceK*0.1 (2.5 with forceK 25) and 3
				// gives 10; from 3.6 upward the push reaches the SC.forceK cap. It reads
				// SC.forceK, so zeroing the component's forceK has no effect here.
				float maxRange = 4;
				float sqrDistance = (hit.point - this.transform.position).sqrMagnitude;
				sqrDistance = Mathf.Clamp(sqrDistance,0,maxRange);
				float magnitude = SC.forceK*0.4f/(maxRange-sqrDistance);
				magnitude = Mathf.Clamp(magnitude, 0, SC.forceK);
				this.transform.position+=Vector3.down*magnitude*Time.deltaTime;
			}
		}
		// A non-FlyBy hit leaves the timer untouched; it is reset only when nothing is hit or a
		// FlyBy hit is 15 or more away.
		if (flybytimer > 0.2f) {
			SC.flyByFlag = true;
			// The activeSelf checks make SetActive run only when the state actually changes.
			if (!ResourceManager.instance.Warning.activeSelf) {
				ResourceManager.instance.Warning.SetActive(true);
			}
		} else {
			SC.flyByFlag = false;
			if (ResourceManager.instance.Warning.activeSelf) {
				ResourceManager.instance.Warning.SetActive(false);
			}
		}
	}
}
