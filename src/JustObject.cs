/*
 * Shows on the Info text the VR camera heading's rotation relative to the Player, as Euler angles.
 */
using UnityEngine;

public class JustObject : MonoBehaviour {

	public Transform t;
	public Transform playerTransform;
	VRCamera vrCamera;
	UnityEngine.UI.Text textComp;

	// Use this for initialization
	void Awake () {
		vrCamera = GameObject.Find("VR_Camera").GetComponent<VRCamera>();
		t = vrCamera.vrCameraHeading;
		textComp = GameObject.Find ("Canvas/Panel/Info").GetComponent<UnityEngine.UI.Text> ();
		playerTransform = GameObject.Find ("Player").transform;

	}
	
	// Update is called once per frame
	void Update () {
		// The player's rotation is removed first, then the result is turned about the up axis by
		// the negative of its own y Euler angle.
		Quaternion rot = t.rotation * Quaternion.Inverse(playerTransform.rotation);
		float angle = rot.eulerAngles.y * -1;
		rot *= Quaternion.AngleAxis (angle, Vector3.up);
		Vector3 eulerRot = rot.eulerAngles;
		textComp.text = "x: " + eulerRot.x.ToString () + "\ny: " + eulerRot.y.ToString () + "\nz: " + eulerRot.z.ToString ();
	}
}
