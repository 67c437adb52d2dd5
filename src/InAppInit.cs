/*
 * Clears a static flag on the first Start of any instance.
 */
using UnityEngine;
using UnityEngine.UI;



public class InAppInit : MonoBehaviour {

	private static bool firstLoad = true;
	// Use this for initialization
	void Start () {
		if(firstLoad) {

			firstLoad = false;
		}
	}
}
