using UnityEngine;

/// <summary>
/// Every lifecycle method is empty, so this panel script does nothing.
/// </summary>
public class EndGamePanel : MonoBehaviour {


	void Awake(){
	}
	// Use this for initialization
	void OnEnable () {
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
