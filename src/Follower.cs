using UnityEngine;

public class Follower : MonoBehaviour {

	// Use this for initialization


	public GameObject myTarget;
	public Vector3 distanceVect;

	void Start () {
		// A value of (-1,-1,-1) means the offset is taken from the starting positions.
		if (distanceVect == new Vector3(-1, -1, -1)) {
			distanceVect = this.transform.position - myTarget.transform.position;
		}

	}
	
	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate(){
		// Each step covers a deltaTime fraction of the remaining gap, giving an eased follow.
		this.transform.position = Vector3.Lerp (this.transform.position, myTarget.transform.position + distanceVect, Time.deltaTime);
	}




}
