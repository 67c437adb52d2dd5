using GameMenu;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The two scenes as the engine would load them, built in code: only the objects, components and
/// field values that the scripts look up or read. Sounds and bonus models are blank placeholders.
/// The level: a level glide from the start passes a bonus, goes low over the "FlyBy" ridge and the
/// "Cap", takes a second bonus past 500 distance units and reaches "FinishTrigger" above
/// "FinishTerr"; a dive hits the ridge or the "TerrainCalc" ground.
/// </summary>
public static class Scenes {
	public static readonly Vector3 start = new Vector3(0, 300, 0);

	public static void Register(bool headingReadout) {
		Engine.Register("MainMenu", BuildMenu);
		Engine.Register(SC.gameSceneName, () => BuildFlight(headingReadout));
		foreach (string color in new string[] {"Blue", "Green", "Red"}) {
			GameObject model = new GameObject(color + "BonusPrefab");
			model.AddComponent<Renderer>();
			Resources.Register("Prefabs/" + color + "BonusPrefab", model);
		}
	}

	static void BuildMenu() {
		Resource();
		GameObject main = Make("Main", null);
		main.AddComponent<UX>();
		main.AddComponent<MainSceneMenu>();
		main.AddComponent<SoundBox>();
		main.AddComponent<AudioSource>();
		GameObject panel = Make("Panel", main);
		GameObject body = Make("BodyPanel", MenuPanel(panel, "MainPanel", "Main menu"));
		MenuButtons(body, "FlightBut", "InformationBut");
		Label("NoGyroPanel", body, "No gyroscope: flights need one").SetActive(false);
		MenuPanel(panel, "Information1", "Information, page 1", "MoreBut1", "BackBut1");
		MenuPanel(panel, "Information2", "Information, page 2", "MoreBut2", "BackBut2");
		MenuPanel(panel, "Credits", "Credits", "BackBut3");
		MenuPanel(panel, "ChooseMode", "Choose the mode", "VRBut", "NOVRBut", "BackBut4");
		MenuPanel(panel, "WearOnGlassesPanel", "Put on the glasses");
		MenuPanel(panel, "LoadingPanel", "Loading");
		GameObject musicBox = Make("MusicBox", null);
		musicBox.AddComponent<AudioSource>();
		musicBox.AddComponent<MusicBox>();
	}

	static void BuildFlight(bool headingReadout) {
		ResourceManager resources = Resource();
		GameObject main = Make("Main", null);
		main.AddComponent<UX>();
		MainGameClass mainGame = main.AddComponent<MainGameClass>();
		main.AddComponent<Controller>();
		Make("MarkerPlayableScene", null);

		// The camera rig starts behind the flyer and closes in during the intro.
		GameObject rig = Make("VR_Camera", null);
		rig.transform.position = start + new Vector3(0, 1, -3);
		GameObject gear = Make("VRCamera", rig);
		foreach (string eye in new string[] {"LCamera", "RCamera"}) {
			GameObject eyeCamera = Make(eye, gear);
			eyeCamera.AddComponent<Camera>();
			eyeCamera.AddComponent<FlareLayer>();
			eyeCamera.AddComponent<FlareLayerTurnOff>();
			eyeCamera.AddComponent<VignetteAndChromaticAberration>();
			eyeCamera.AddComponent<BloomAndFlares>();
		}
		rig.AddComponent<VRCamera>().vrCameraHeading = gear.transform;

		GameObject player = Make("Player", null);
		player.transform.position = start;
		player.AddComponent<Planer>();
		player.AddComponent<Player>();
		player.AddComponent<WingsuitWind>();
		player.AddComponent<AudioSource>();
		player.AddComponent<BoxCollider>();
		Animation animation = player.AddComponent<Animation>();
		animation.clips["PlayerStart"] = new AnimationClip {length = 0.5f, events = {(0.5f, "StartFreeFlight")}};
		animation.clips["PullUp"] = new AnimationClip {length = 2, phaseField = "rotateAnglePhase", events = {(0, "TurnControlOff"), (1.5f, "PlayStepSound"), (2, "TurnControlOn")}};
		GameObject human = Make("Human", player);
		foreach (string part in new string[] {"1", "2", "3"}) {
			Make(part, human).AddComponent<Renderer>().enabled = part != "3";
		}
		human.AddComponent<HumanModelFader>();
		Make("Trail", player).AddComponent<ParticleSystem>();
		GameObject steps = Make("StepSound", player);
		steps.AddComponent<StepSound>();
		steps.AddComponent<AudioSource>();

		GameObject hud = Make("Canvas", null);
		Label("Info", Make("Panel", hud), "").AddComponent<InfoPanel>();
		if (headingReadout) {
			hud.AddComponent<JustObject>();
		}

		// The world canvas hangs in front of the rig and faces away from it, as world UI is read.
		GameObject world = Make("CanvasWorld", null);
		world.transform.position = rig.transform.position + new Vector3(0, 0, 5);
		Follower follower = world.AddComponent<Follower>();
		follower.myTarget = rig;
		follower.distanceVect = new Vector3(-1, -1, -1);
		world.AddComponent<LookAt>().target = rig;
		resources.CanvasWorld = world;
		Label("FlyMessage", world, "").AddComponent<FlyMessage>();
		resources.Warning = Label("Warning", world, "Low pass: flyby score");
		resources.EndOfGamePanel = Make("EndOfGamePanel", world);
		Label("Landed", resources.EndOfGamePanel, "Landed!");
		Label("Crashed", resources.EndOfGamePanel, "Crashed!");
		Label("WearOffGlassesPanel", world, "Take off the glasses");
		// Everything on the world canvas starts hidden.
		for (int i = 0; i < 4; i++) {
			world.transform.GetChild(i).gameObject.SetActive(false);
		}

		GameObject singleEyeCanvas = Make("singleEyeCanvas", null);
		singleEyeCanvas.AddComponent<GraphicRaycaster>();
		GameObject back = Make("Back", singleEyeCanvas);
		back.AddComponent<RawImage>().enabled = false;
		foreach (string state in new string[] {"Landed", "Crashed"}) {
			GameObject panel = Label(state + "Panel", back, state);
			Label("DistanceTextShadow", Label("DistanceText", panel, ""), "");
			Make("ResultsBut", panel).AddComponent<Button>().onClick.AddListener(mainGame.ShowResultsAndPost);
			panel.SetActive(false);
		}
		back.SetActive(false);
		GameObject results = Make("ResultsPanel", singleEyeCanvas);
		Label("Score", results, "").AddComponent<ScoreShowScript>();
		Make("PurchaseNoAd", results);
		results.SetActive(false);
		singleEyeCanvas.SetActive(false);
		Make("SingleEyeCamera", null).AddComponent<Camera>().gameObject.SetActive(false);

		GameObject eventSystem = Make("EventSystem", null);
		eventSystem.AddComponent<StandaloneInputModule>().enabled = false;
		eventSystem.AddComponent<TouchInputModule>().enabled = false;
		eventSystem.AddComponent<VRInputModule>();

		Box("TerrainCalc", new Vector3(0, -5, 500), new Vector3(2000, 10, 2000));
		// Its top is 15 units below the glide path at z 120 and 3 units at its end, z 150.
		Box("FlyBy", new Vector3(0, 118.5f, 112.5f), new Vector3(40, 237, 75)).tag = "FlyBy";
		Box("Cap", new Vector3(0, 196, 255), new Vector3(40, 1, 10));
		Bonus(new Vector3(0, 284, 40));
		Bonus(new Vector3(0, 90, 520));
		Box("FinishTrigger", new Vector3(0, 60, 620), new Vector3(40, 60, 40));
		Box("FinishTerr", new Vector3(0, 15, 620), new Vector3(60, 30, 60));
	}

	static ResourceManager Resource() {
		ResourceManager resources = Make("ResourceManager", null).AddComponent<ResourceManager>();
		resources.soundResource = new ResourceManager.Sounds {Bonus = Clip("bonus"), music = Clip("music"), wind = Clip("wind"), parashute = Clip("parachute"), btnSound = Clip("button"), crashSound = Clip("crash")};
		for (int i = 0; i < resources.soundResource.stepSound.Length; i++) {
			resources.soundResource.stepSound[i] = Clip("step" + (i + 1));
		}
		return resources;
	}

	static AudioClip Clip(string name) {
		return new AudioClip {name = name};
	}

	static GameObject Make(string name, GameObject parent) {
		GameObject made = new GameObject(name);
		if (parent != null) {
			made.transform.SetParent(parent.transform);
			made.transform.localPosition = Vector3.zero;
		}
		return made;
	}

	static GameObject Label(string name, GameObject parent, string text) {
		GameObject label = Make(name, parent);
		label.AddComponent<Text>().text = text;
		return label;
	}

	static GameObject MenuPanel(GameObject parent, string name, string title, params string[] buttons) {
		GameObject panel = Label(name, parent, title);
		MenuButtons(panel, buttons);
		panel.SetActive(false);
		return panel;
	}

	static void MenuButtons(GameObject parent, params string[] names) {
		foreach (string name in names) {
			Make(name, parent).AddComponent<CustomSoundButtonScript>();
		}
	}

	static GameObject Box(string name, Vector3 center, Vector3 size) {
		GameObject box = Make(name, null);
		box.transform.position = center;
		box.AddComponent<BoxCollider>().size = size;
		return box;
	}

	static void Bonus(Vector3 position) {
		GameObject bonus = Make("Bonus", null);
		bonus.transform.position = position;
		bonus.AddComponent<SphereCollider>().radius = 3;
		bonus.AddComponent<AudioSource>();
		bonus.AddComponent<BonusScrpt>();
	}
}
