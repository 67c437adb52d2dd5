using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Sits on "Main" in both scenes: starts a flight from the menu and shows and hides the flight
/// scene's panels. ResourceManager.instance is read when a method is called, as it is set in its
/// own Awake.
/// </summary>
public class UX : MonoBehaviour {
	public static UX instance;
	// The shake reading that Controller writes, "--" when there is none.
	public static string str = "--";

	public void UXInit() {
		TurnTopPanel(true);
		StartCoroutine(RunWhenInitialized());
	}

	IEnumerator RunWhenInitialized() {
		while (!MainGameClass.instance.AmIInitialized()) {
			yield return null;
		}
		// Player.Initialize waits in starting until this switch.
		SC.gameState = GameStates.running;
	}

	public void StartWithVR() {
		StartFlight(0);
	}

	public void StartWithNoVR() {
		StartFlight(1);
	}

	void StartFlight(int vrMode) {
		SC.flightVRMode = vrMode;
		SceneManager.LoadScene(SC.gameSceneName);
	}

	public void FlyMessage(string message) {
		GameObject text = ResourceManager.instance.CanvasWorld.transform.Find("FlyMessage").gameObject;
		text.SetActive(true);
		text.GetComponent<global::FlyMessage>().StartFlying(message);
	}

	public GameObject ShowEndOfFlightPanel(GameStates state) {
		GameObject panel = ResourceManager.instance.EndOfGamePanel;
		panel.transform.Find("Landed").gameObject.SetActive(state == GameStates.landed);
		panel.transform.Find("Crashed").gameObject.SetActive(state == GameStates.crushed);
		panel.SetActive(true);
		return panel;
	}

	public GameObject ShowWearOffGlassesPanel() {
		GameObject panel = ResourceManager.instance.CanvasWorld.transform.Find("WearOffGlassesPanel").gameObject;
		panel.SetActive(true);
		return panel;
	}

	public RawImage ShowBackPanel() {
		GameObject singleEyeCanvas = SC.GameObjectFind("singleEyeCanvas");
		singleEyeCanvas.SetActive(true);
		GameObject back = singleEyeCanvas.transform.Find("Back").gameObject;
		back.SetActive(true);
		return back.GetComponent<RawImage>();
	}

	public void TurnTopPanel(bool on) {
		SC.GameObjectFind("Canvas").transform.Find("Panel").gameObject.SetActive(on);
	}

	public void TurnSingleEyeCanvasRaycast(bool on) {
		SC.GameObjectFind("singleEyeCanvas").GetComponent<GraphicRaycaster>().enabled = on;
	}
}
