using UnityEngine;

public class LookAt : MonoBehaviour {
	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Forward points from the target toward this object, so it faces away from the target.
		transform.rotation = Quaternion.LookRotation (transform.position - target.transform.position, Vector3.up);
	
	}
}
