/*
 * Scene-wide holder of shared objects and audio clips, reached by other scripts through the static
 * instance that Awake sets, plus identifier constants for ads and analytics.
 */
using UnityEngine;

public class ResourceManager : MonoBehaviour {
	public const string FbID = "YOUR_FACEBOOK_APP_ID";
	/// <summary>
	/// Set in Awake, so scripts that read it in Start or later see this scene's object.
	/// </summary>
	public static ResourceManager instance;
	
	[System.Serializable]
	public class Sounds {
		public AudioClip Bonus;
		public AudioClip music;
		public AudioClip wind;
		public AudioClip parashute;
		public AudioClip btnSound;
		public AudioClip crashSound;
		/// <summary>
		/// Five empty slots by default, filled in the inspector.
		/// </summary>
		public AudioClip[] stepSound = new AudioClip[5]; 
	}
	public const string projectIdUnityAnalytics = "YOUR_UNITY_ANALYTICS_PROJECT_ID";
	public const string unityAdsID = "YOUR_UNITY_ADS_GAME_ID";
	public GameObject EndOfGamePanel;
	public GameObject Warning;
	public GameObject CanvasWorld;
	public Sounds soundResource;
	void Awake() {
		instance = this;
	}

	void Start () {
	
	}

	void Update () {
	
	}
}
