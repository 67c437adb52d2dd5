/*
 * Static store shared by Planer, Player and ScoreCounter. It holds the flight tuning values,
 * per-run state such as distance, score, altitude, fly-by flag and game state, and user settings.
 * It also provides helpers: an object lookup that includes inactive objects, PlayerPrefs-backed
 * first-launch and post-effect flags, ad initialization, and a switch that disables image effects.
 * Being static, the values persist across scene loads for the life of the app.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.ImageEffects;

public static class SC  {
	/// <summary>
	/// Defaults that LoadValues copies into each Planer at its Start.
	/// </summary>
	public static float gravityK = 10f;
	public static float frictionK = 0.002f;
	public static float forceK = 25;
	public static float uK = 0.5f;
	public static float maxTangage = 90;
	public static float minTangage = -25;
	public static float zeroAngle;
	
	public const float maxCrushImpactVelocity = 4f;
	/// <summary>
	/// Divides the steering Slerp step, so smaller values turn faster.
	/// </summary>
	public static float inertia = 0.1f;
	
	public static float distance;
	public static float score;
	public static float altitude;
	public static DetailScore detailScore;
	public static bool flyByFlag = false;
	/// <summary>
	/// 1 selects OldModel and turns off the Cap push; any other value selects NewModel.
	/// </summary>
	public static int flightModel;
	
	/// <summary>
	/// 0 selects the headset paths in Player's camera shutdown and end-of-game sequence.
	/// </summary>
	public static int flightVRMode;
	public const string gameSceneName = "fallingdown2";

	public static GameStates gameState	= GameStates.running;
	public static bool isFirstLaunch = true;
	
	
	public static bool postEffectsSetting = true;
	public static bool farVisibilitySetting = true;
	
	public static void LoadValues(Planer _planer) {
		_planer.gravityK = gravityK;
		_planer.frictionK = frictionK;
		_planer.forceK = forceK;
		_planer.uK = uK;
		_planer.maxTangage = maxTangage;
		_planer.minTangage = minTangage;
		_planer.zeroAngle = zeroAngle;
	}
	
	
	public static GameObject GameObjectFind(string name)
	{
		// FindObjectsOfTypeAll also returns inactive objects; this scans all of them on every call
		// and returns the first name match, or null if none.
		GameObject[] gameObjects = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];
		foreach(GameObject gameObject in gameObjects)
		{
			if(gameObject.name == name)
				return gameObject;
		}
		return null;
	}

	/// <summary>
	/// The first run writes the key and returns true; every later launch returns false.
	/// </summary>
	private static bool SetAndCheckFirstLaunch() {
		if (!PlayerPrefs.HasKey("FirstLaunch")) {
			PlayerPrefs.SetInt("FirstLaunch", 1);
			PlayerPrefs.Save();
			isFirstLaunch = true;
		} else {
			isFirstLaunch = false;
		}
		return isFirstLaunch;
	}

	public static bool needToShowAd;
	public static void ShowAd() {
		needToShowAd = false;
		isFirstLaunch = false;
	}
	
	public static void LoadAd() {
		if (Advertisement.isSupported) {
			Advertisement.Initialize(ResourceManager.unityAdsID);
		} else {
			Debug.Log("Unity Ads: Platform not supported");
		}
	}



	public static void PostEffectsSwitching(bool _effsEnabled) {
		if (!_effsEnabled) {
			// Only the false branch acts; FindObjectsOfType returns only active cameras, whose two
			// effects are disabled.
			Camera[] cameras = Object.FindObjectsOfType(typeof(Camera)) as Camera[];
			foreach (Camera _camera in cameras) {
				GameObject _cam = _camera.gameObject;
				VignetteAndChromaticAberration vcObject = _cam.GetComponent<VignetteAndChromaticAberration>();
				if (vcObject != null) {
					vcObject.enabled = false;
				}
				BloomAndFlares bloomAndFlares = _cam.GetComponent<BloomAndFlares>();
				if (bloomAndFlares != null) {
					bloomAndFlares.enabled = false;
				}
				Debug.Log(_camera.name);
			}
		}
	}



	public static void SaveGameSettings() {
		// The bool is stored as 1 or 0.
		PlayerPrefs.SetInt("PostEffectSettings", System.Convert.ToInt32(postEffectsSetting));
		PlayerPrefs.Save();
	}

	public static void LoadGameSettings() {
		// On the first run the current default is stored; after that, the saved value replaces it.
		if (!PlayerPrefs.HasKey("PostEffectSettings")) {
			PlayerPrefs.SetInt("PostEffectSettings", System.Convert.ToInt32(postEffectsSetting));
			PlayerPrefs.Save();
		} else {
			postEffectsSetting = System.Convert.ToBoolean(PlayerPrefs.GetInt("PostEffectSettings"));
		}
	}
}

/// <summary>
/// Score breakdown: each amount ScoreCounter adds to SC.score is also added to one of these fields.
/// </summary>
public class DetailScore {
	public float DistanceScore;
	public float FlybyScore;
	public float BonusScore;
	public float LandedScore;
}
