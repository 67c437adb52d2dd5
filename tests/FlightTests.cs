/*
 * Drives whole flights through the Game helpers and checks what the player sees: intro, both
 * flight models, scoring from distance, fly-bys and bonuses, crash and landing endings, pausing,
 * focus loss, camera effects and the VR rig helpers. Each test starts the menu afresh, advances
 * simulated time with Run or RunUntil, and asserts only once enough time has passed for scene
 * loads and timed panels to settle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class FlightTests {
	/// <summary>
	/// Found by name on every read, so it resolves to the player of whichever scene is current.
	/// </summary>
	static Transform Player {
		get { return Game.Find("Player").transform; }
	}

	/// <summary>
	/// Derives the expected prize from the name of the bonus's first child: blue gives 150, green
	/// 100, any other model 50.
	/// </summary>
	static float Prize(GameObject bonus) {
		string model = bonus.transform.GetChild(0).name;
		return model == "BlueBonusPrefab(Clone)" ? 150 : model == "GreenBonusPrefab(Clone)" ? 100 : 50;
	}

	[Fact]
	public void IntroEndsInFreeFlightThatFollowsTheHeadAndScores() {
		Game.StartMenu();
		Game.Click("FlightBut");
		Game.Click("NOVRBut");
		Game.Run(5);
		Assert.Equal(GameStates.running, SC.gameState);
		Assert.Equal(Scenes.start, Player.position);
		Game.Run(1.5f);
		Assert.True(Game.Find("Player/Human/3").GetComponent<Renderer>().enabled);
		Assert.True(Game.Find("Player/Trail").GetComponent<ParticleSystem>().enableEmission);
		// A gyro pitch of -60 is expected to show as 335, that is -25, on the player while the yaw
		// of 30 carries over whole, so pitch is not copied one-to-one.
		Input.gyro.attitude = Quaternion.Euler(-60, 30, 0);
		Game.Run(1);
		Assert.Equal(335, Player.rotation.eulerAngles.x, 0.5);
		Assert.Equal(30, Player.rotation.eulerAngles.y, 0.5);
		Assert.True(Player.position.x > 0 && SC.distance > 20);
		// Plain flight scores a tenth of the distance, e.g. 23.46 m gives 2.346; the info text
		// shows "23.5" over "2".
		Assert.Equal(SC.distance * 0.1f, SC.score, 2);
		Assert.Equal(string.Format("{0:0.0}\n{1:0.}", SC.distance, SC.score), Game.Text("Canvas/Panel/Info"));
	}

	[Fact]
	public void OtherFlightModelMovesTheGliderByItsForces() {
		Game.StartMenu();
		SC.flightModel = 1;
		Game.Fly();
		Game.Run(1);
		Assert.True(Player.position.z > 5 && SC.distance > 5);
		Assert.NotEqual(new Vector3(0, -10, 25), Game.Find("Player").GetComponent<Planer>().velocity);
	}

	[Fact]
	public void MessageFirstFlownInAColourGivesTheTextItsOwnColourBack() {
		Game.StartMenu();
		Game.Click("FlightBut");
		Game.Click("NOVRBut");
		// The message is started by hand in red, then shown again after 1.1 s through the normal
		// path, which must restore the colour the text had before.
		GameObject message = ResourceManager.instance.CanvasWorld.transform.Find("FlyMessage").gameObject;
		Color own = message.GetComponent<Text>().color;
		message.SetActive(true);
		message.GetComponent<FlyMessage>().StartFlying("+50", new Color(1, 0, 0, 1));
		Game.Run(1.1f);
		UX.instance.FlyMessage("+100");
		Assert.Equal(own, message.GetComponent<Text>().color);
	}

	[Fact]
	public void LowPassOverTheRidgeScoresTenfold() {
		Game.StartMenu();
		Game.Fly();
		Game.RunUntil(() => SC.flyByFlag);
		Assert.True(SC.distance > 50);
		Assert.True(ResourceManager.instance.Warning.activeSelf);
		// During a fly-by every metre scores a point instead of a tenth, so over 0.2 s the score
		// gain equals the distance gain, e.g. 3 m gives 3 points rather than 0.3.
		float score = SC.score, distance = SC.distance;
		Game.Run(0.2f);
		Assert.Equal(SC.distance - distance, SC.score - score, 2);
		Assert.True(SC.detailScore.FlybyScore > 0);
	}

	[Fact]
	public void BonusAddsItsPrizeShowsItAndHides() {
		Game.StartMenu();
		Game.Fly();
		GameObject bonus = Game.Find("Bonus");
		float prize = Prize(bonus);
		Game.RunUntil(() => SC.detailScore.BonusScore > 0);
		Assert.Equal(prize, SC.detailScore.BonusScore);
		Assert.Equal("+" + prize, Game.Text("FlyMessage"));
		Assert.False(bonus.transform.GetChild(0).GetComponent<Renderer>().enabled);
		Assert.False(bonus.GetComponent<SphereCollider>().enabled);
		Game.Run(2);
		Assert.True(bonus == null);
		Assert.Null(Game.Find("FlyMessage"));
		float second = Prize(Game.Find("Bonus"));
		Game.RunUntil(() => SC.detailScore.BonusScore > prize);
		Assert.True(SC.distance > 500);
		// The second bonus counts one and a half times its prize, e.g. 50 then a green 100 gives
		// 50 + 150 = 200.
		Assert.Equal(prize + 1.5f * second, SC.detailScore.BonusScore);
	}

	[Fact]
	public void DiveCrashesIntoTheCrashedPanel() {
		Game.StartMenu();
		Game.Fly();
		Input.gyro.attitude = Quaternion.Euler(60, 0, 0);
		Game.RunUntil(() => SC.gameState == GameStates.crushed);
		Assert.NotNull(Game.Find("EndOfGamePanel/Crashed"));
		Assert.Null(Game.Find("EndOfGamePanel/Landed"));
		float distance = SC.distance;
		Game.Run(2);
		Assert.Equal(distance, SC.distance);
		Assert.Null(Game.Find("EndOfGamePanel"));
		Assert.Equal(string.Format("{0:0.0} meters", distance), Game.Text("CrashedPanel/DistanceText"));
		Assert.Equal(0, SC.detailScore.LandedScore);
		AudioSource music = Game.Find("MusicBox").GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.time == 44);
	}

	[Fact]
	public void GlideLandsAndTheVrModeEndsOnTheSingleScreen() {
		Game.StartMenu();
		Game.Fly("VRBut");
		Game.RunUntil(() => SC.gameState == GameStates.landed);
		Assert.Equal(1000, SC.detailScore.LandedScore);
		Assert.NotNull(Game.Find("EndOfGamePanel/Landed"));
		Assert.Null(Game.Find("VRCamera/LCamera"));
		Assert.Equal(CameraClearFlags.SolidColor, Game.Find("New Game Object/RCamera(Clone)").GetComponent<Camera>().clearFlags);
		Assert.Equal(32, Game.Find("SingleEyeCamera").GetComponent<Camera>().cullingMask);
		// Timed panels follow the landing: the end panel gives way to the glasses notice, then the
		// VR rig and canvas go and the flat-screen input modules take over.
		Game.Run(4.6f);
		Assert.Null(Game.Find("EndOfGamePanel"));
		Assert.NotNull(Game.Find("WearOffGlassesPanel"));
		Game.Run(4.1f);
		Assert.Null(Game.Find("VR_Camera"));
		Assert.Null(Game.Find("Canvas"));
		Assert.True(Game.Find("Back").GetComponent<RawImage>().enabled);
		GameObject eventSystem = Game.Find("EventSystem");
		Assert.True(eventSystem.GetComponent<StandaloneInputModule>().enabled && eventSystem.GetComponent<TouchInputModule>().enabled);
		Assert.False(eventSystem.GetComponent<VRInputModule>().enabled);
		Assert.Equal(string.Format("{0:0.0} meters", SC.distance), Game.Text("LandedPanel/DistanceText/DistanceTextShadow"));
	}

	[Fact]
	public void ResultsShowTheFourPartsAndTheirSum() {
		Game.StartMenu();
		Game.Fly();
		Assert.False(Engine.Click("ResultsBut"));
		Game.RunUntil(() => SC.gameState == GameStates.landed);
		Game.Run(2);
		Game.Click("ResultsBut");
		DetailScore parts = SC.detailScore;
		// Each part is cut to an int before summing, so the shown total is the sum of the cut
		// parts, e.g. 12.7 and 3.4 give 12 + 3 = 15, not 16.
		int[] shown = {(int)parts.DistanceScore, (int)parts.FlybyScore, (int)parts.BonusScore, (int)parts.LandedScore};
		Assert.All(shown, part => Assert.True(part > 0));
		Assert.Equal(string.Format("Distance: {0}\nFlyby: {1}\nBonus: {2}\nLanding: {3}\nTotal: {4}", shown[0], shown[1], shown[2], shown[3], shown[0] + shown[1] + shown[2] + shown[3]), Game.Text("Score"));
	}

	[Fact]
	public void EscapeGoesBackToTheMenuAndASecondFlightScores() {
		Game.StartMenu();
		Game.Fly();
		// Input reports a pressed key only from the frame after Press, so the run must reach that
		// frame for Escape to be seen.
		Input.Press(KeyCode.Escape);
		Game.Run(0.04f);
		Assert.Equal(GameStates.paused, SC.gameState);
		Assert.NotNull(Game.Find("MainPanel"));
		Assert.Null(Game.Find("Player"));
		Game.Fly();
		Game.Run(1);
		Assert.Equal(GameStates.running, SC.gameState);
		Assert.True(SC.score > 0);
		Assert.Equal(Game.Find("Main").GetComponent<UX>(), UX.instance);
	}

	[Fact]
	public void LosingFocusFreezesTheFlightUntilItReturns() {
		Game.StartMenu();
		Game.Fly();
		Engine.Focus(false);
		float distance = SC.distance;
		Game.Run(1);
		Assert.Equal(distance, SC.distance);
		Engine.Focus(true);
		Game.Run(1);
		Assert.True(SC.distance > distance);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void PostEffectsSettingFromPrefsSwitchesTheCameraEffects(int setting, bool effectsOn) {
		Game.StartMenu();
		PlayerPrefs.SetInt("PostEffectSettings", setting);
		PlayerPrefs.Save();
		Game.Click("FlightBut");
		Game.Click("VRBut");
		foreach (string eye in new string[] {"VRCamera/LCamera", "VRCamera/RCamera", "New Game Object/LCamera(Clone)"}) {
			Assert.Equal(effectsOn, Game.Find(eye).GetComponent<VignetteAndChromaticAberration>().enabled);
			Assert.Equal(effectsOn, Game.Find(eye).GetComponent<BloomAndFlares>().enabled);
		}
	}

	[Fact]
	public void ShakeReadingShowsThenGoesBackToDashes() {
		Game.StartMenu();
		Game.Fly();
		Assert.Equal("--", UX.str);
		// Though the acceleration stays at (1, 0, 0), the reading changes within 0.1 s and falls
		// back to dashes within three seconds.
		Input.acceleration = new Vector3(1, 0, 0);
		Game.Run(0.1f);
		Assert.NotEqual("--", UX.str);
		Game.Run(3);
		Assert.Equal("--", UX.str);
	}

	[Fact]
	public void RigHelpersFadeFollowFaceAndTurnFlaresOff() {
		Game.StartMenu();
		Game.Click("FlightBut");
		Game.Click("VRBut");
		Transform canvas = Game.Find("CanvasWorld").transform, rig = Game.Find("VR_Camera").transform;
		Vector3 offset = canvas.position - rig.position;
		Game.Run(4.5f);
		float gap = (rig.position - Game.Find("Human").transform.position).magnitude;
		// The alpha of Human/2 tracks half the distance from the rig to the Human model, within
		// 0.05, e.g. a gap of 1.2 gives about 0.6.
		Assert.InRange(Game.Find("Human/2").GetComponent<Renderer>().material.color.a, gap / 2 - 0.05f, gap / 2 + 0.05f);
		Game.Run(1);
		Assert.False(Game.Find("Human").GetComponent<HumanModelFader>().enabled);
		// The canvas follows the rig gradually: half a second later its lag must have shrunk below
		// 90% yet not reached zero, and it must face away from the rig within a degree.
		float lag = (rig.position + offset - canvas.position).magnitude;
		Game.Run(0.5f);
		Assert.InRange((rig.position + offset - canvas.position).magnitude, 0.01f, lag * 0.9f);
		Assert.True(Vector3.Angle(canvas.forward, canvas.position - rig.position) < 1);
		Assert.True(Game.Find("VRCamera/LCamera").GetComponent<FlareLayer>().enabled);
		Assert.False(Game.Find("New Game Object/LCamera(Clone)").GetComponent<FlareLayer>().enabled);
	}
}
