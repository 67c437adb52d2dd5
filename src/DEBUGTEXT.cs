using UnityEngine;

/// <summary>
/// Update is empty and err_lines is not touched, so this behaviour does nothing.
/// </summary>
public class DEBUGTEXT : MonoBehaviour {
	private int err_lines;

	// Update is called once per frame
	void Update () {
	}
}
