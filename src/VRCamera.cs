using UnityEngine;

/// <summary>
/// Head tracking on "VR_Camera": while enabled, the gyroscope's attitude turns vrCameraHeading.
/// The eye cameras LCamera and RCamera are cloned under a new object below the heading.
/// </summary>
public class VRCamera : MonoBehaviour {
	public Transform vrCameraHeading;

	void Awake() {
		Input.gyro.enabled = SystemInfo.supportsGyroscope;
		Transform eyes = new GameObject().transform;
		eyes.SetParent(vrCameraHeading);
		foreach (string eye in new string[] {"LCamera", "RCamera"}) {
			GameObject clone = Instantiate(vrCameraHeading.Find(eye).gameObject) as GameObject;
			clone.transform.SetParent(eyes);
		}
	}

	void Update() {
		if (Input.gyro.enabled) {
			vrCameraHeading.localRotation = Input.gyro.attitude;
		}
	}
}
