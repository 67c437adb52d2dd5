/*
 * Checks the menu scene: which panels each button brings up, the notice shown without a gyroscope,
 * the two mode buttons loading the flight scene, and the music fade.
 */
using System.Linq;
using GameMenu;
using UnityEngine;
using Xunit;

public class MenuTests {
	static readonly string[] panels = {"MainPanel", "Information1", "Information2", "Credits", "ChooseMode", "WearOnGlassesPanel", "LoadingPanel"};

	/// <summary>
	/// Lists the panels present, in the array's fixed order, joined by commas; empty when none
	/// remain.
	/// </summary>
	static string Shown() {
		return string.Join(",", panels.Where(p => Game.Find(p) != null));
	}

	[Fact]
	public void EachButtonShowsItsPanelAndAnUnknownOneKeepsIt() {
		// A button with no panel of its own, added before start, must leave the main panel
		// showing.
		Game.StartMenu(beforeStart: () => new GameObject("OtherBut").AddComponent<CustomSoundButtonScript>().transform.SetParent(SC.GameObjectFind("BodyPanel").transform));
		Assert.Equal("MainPanel", Shown());
		Game.Click("OtherBut");
		Assert.Equal("MainPanel", Shown());
		foreach (string step in new string[] {"InformationBut Information1", "MoreBut1 Information2", "MoreBut2 Credits", "BackBut3 Information2", "BackBut2 Information1", "BackBut1 MainPanel", "FlightBut ChooseMode", "BackBut4 MainPanel"}) {
			Game.Click(step.Split(' ')[0]);
			Assert.Equal(step.Split(' ')[1], Shown());
		}
	}

	[Fact]
	public void WithoutGyroscopeTheNoticeReplacesTheFlightButton() {
		Game.StartMenu(gyro: false);
		Assert.Null(Game.Find("FlightBut"));
		Assert.NotNull(Game.Find("NoGyroPanel"));
	}

	[Theory]
	[InlineData("VRBut", 0, "WearOnGlassesPanel")]
	[InlineData("NOVRBut", 1, "LoadingPanel")]
	public void ModeButtonStartsTheFlightSceneInItsMode(string button, int vrMode, string panel) {
		Game.StartMenu();
		Game.Click("FlightBut");
		Assert.True(Engine.Click(button));
		Assert.Equal(panel, Shown());
		// The scene swap happens after the frame, so one short run replaces the menu and none of
		// its panels remain.
		Game.Run(0.02f);
		Assert.Equal(vrMode, SC.flightVRMode);
		Assert.NotNull(Game.Find("MarkerPlayableScene"));
		Assert.Equal("", Shown());
	}

	[Fact]
	public void MusicFadesInOnTheMenuAndOutInFlight() {
		// Volume climbs to about 0.2 after a second and 0.7 by four; after the music is switched
		// off and on it ends back at 0.7, and flying stops it.
		Game.StartMenu();
		AudioSource music = Game.Find("MusicBox").GetComponent<AudioSource>();
		Game.Run(1);
		Assert.True(music.isPlaying);
		Assert.InRange(music.volume, 0.15f, 0.25f);
		Game.Run(3);
		Assert.Equal(0.7f, music.volume, 3);
		MusicBox box = Game.Find("MusicBox").GetComponent<MusicBox>();
		box.isMusicEnabled = false;
		Game.Run(1);
		box.isMusicEnabled = true;
		Game.Run(4);
		Assert.True(music.isPlaying);
		Assert.Equal(0.7f, music.volume, 3);
		Game.Fly();
		Assert.False(music.isPlaying);
	}
}
