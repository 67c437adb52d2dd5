/*
 * Scene bootstrap: Awake claims the static instance if empty, prepares the UX only where
 * MarkerPlayableScene exists, starts Initialize and applies post effects. Initialize loads
 * settings and sets the flag AmIInitialized reports after 0.1 seconds. ShowResultsAndPost opens
 * results with the score breakdown; focus changes pause or resume.
 */
using UnityEngine;
using System.Collections;

public class MainGameClass : MonoBehaviour {

	public static MainGameClass instance=null;

	private bool initMainAppFlag = false;
	private int applicationFPSRate=0;

	public bool AmIInitialized(){
		return initMainAppFlag;
	}

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		Debug.Log("This line must be the first");
		PrepareTheUI();
		StartCoroutine(Initialize());
		// StartCoroutine runs Initialize up to its first yield at once, so settings are loaded
		// before post effects are switched here.
		SC.PostEffectsSwitching(SC.postEffectsSetting);
	}

	// Use this for initialization
	void Start () {
		if (GameObject.Find ("MarkerPlayableScene")!=null)
			GameObject.Find ("MusicBox").GetComponent<MusicBox>().StopMusic();

	}
	
	// Update is called once per frame
	void Update () {

	}

	public IEnumerator Initialize(){
		// загрузка предварительных параметров игры
		SC.LoadGameSettings();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Дадим время на обработку самых важных для загрузки операций
		yield return new WaitForSeconds(0.1f);

		initMainAppFlag = true;
	}

	void PrepareTheUI(){
		if (GameObject.Find ("MarkerPlayableScene") == null) {
			return;
		}
		if (UX.instance == null){
			UX.instance = GameObject.Find("Main").GetComponent<UX>();
		}
		UX.instance.UXInit();
	}

	public void ShowResultsAndPost(){

		GameObject resultsPanel = SC.GameObjectFind("ResultsPanel");
		resultsPanel.SetActive (true);
		GameObject PurchaseNoAdButton=resultsPanel.transform.Find("PurchaseNoAd").gameObject;

		// Breakdown order is distance, flyby, bonus, landed, each truncated to int.
		int[] scoreArray = {(int)(SC.detailScore.DistanceScore),
			(int)(SC.detailScore.FlybyScore),
			(int)(SC.detailScore.BonusScore), 
			(int)SC.detailScore.LandedScore};

		GameObject.Find ("Score").GetComponent<ScoreShowScript> ().ShowStatistic (scoreArray);
	
	}


	void OnApplicationFocus(bool focusStatus){
		if (!focusStatus){
			Debug.Log("Application to background");
			// The frame-rate target is saved so regaining focus restores it, while time scale 0
			// freezes game time.
			this.applicationFPSRate = Application.targetFrameRate;
			Application.targetFrameRate = 0;
			Time.timeScale = 0;
		}
		else{
			Debug.Log("Application continues working");
			Application.targetFrameRate = this.applicationFPSRate;
			Time.timeScale = 1.0f;
		}

	}
}
