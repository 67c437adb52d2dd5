/*
 * Turns off this object's FlareLayer unless its parent is named VRCamera.
 */
using UnityEngine;

public class FlareLayerTurnOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log (this.transform.parent.name);
		if (this.transform.parent.name != "VRCamera")
			this.GetComponent<FlareLayer>().enabled = false;
	}
}
