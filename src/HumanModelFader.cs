/*
 * Fades a two-part model as VR_Camera comes within vizDistance: child 1's material alpha becomes
 * distance over vizDistance and that material goes to both children.
 */
using UnityEngine;

public class HumanModelFader : MonoBehaviour {
	
	private GameObject vr_CameraObject;
	private Material fadeMaterial;
	private Renderer[] modelRenderer = new Renderer[2];
	
	public float vizDistance = 2f;
	
	void Awake () {

		vr_CameraObject = GameObject.Find ("VR_Camera");
		fadeMaterial = transform.FindChild("1").GetComponent<Renderer>().material;

		modelRenderer[0]=transform.FindChild("1").GetComponent<Renderer>();
		modelRenderer[1]=transform.FindChild("2").GetComponent<Renderer>();
	}
	
	void FixedUpdate () {

		float curDist = (vr_CameraObject.transform.position - transform.position).magnitude;

		if (curDist<vizDistance){
			// At distance 1 with vizDistance 2, alpha is 0.5; below 0.1 units the script disables
			// itself.
			fadeMaterial.color = new Color(fadeMaterial.color.r, fadeMaterial.color.g, fadeMaterial.color.b, curDist/vizDistance);
			foreach (Renderer rend in modelRenderer){
				rend.material = fadeMaterial;
			}
		}
		if(curDist<0.1f){
			this.enabled = false;
		}
	}
}
