/*
 * Every test starts with StartMenu, which resets the engine and deletes the temporary PlayerPrefs
 * file so settings from one test don't carry into the next. Tests share static engine state, which
 * is why parallel runs are disabled. Every Run asserts that the engine logged no errors.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game with the host's scenes and drives it through the stand-in's loop.</summary>
static class Game {
	public static void StartMenu(bool gyro = true, Action beforeStart = null) {
		Engine.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "glider-tests-prefs.txt");
		File.Delete(PlayerPrefs.path);
		SystemInfo.supportsGyroscope = gyro;
		SC.flightModel = 0;
		SC.postEffectsSetting = true;
		Scenes.Register(false);
		Engine.Load("MainMenu");
		// The hook runs after the menu is loaded but before its first frame.
		beforeStart?.Invoke();
		Run(0.02f);
	}

	public static void Click(string button) {
		Assert.True(Engine.Click(button), button);
		Run(0.02f);
	}

	/// <summary>From the menu to the free flight that follows the intro.</summary>
	public static void Fly(string modeButton = "NOVRBut") {
		Click("FlightBut");
		Click(modeButton);
		Run(6.5f);
	}

	public static void Run(float seconds) {
		Engine.Run(seconds);
		Assert.Empty(Engine.Errors);
	}

	public static void RunUntil(Func<bool> condition) {
		// This gives up after 2000 frames of 0.02 seconds each, which is 40 simulated seconds. The
		// assertion below then fails if the condition still doesn't hold.
		for (int frame = 0; frame < 2000 && !condition(); frame++) {
			Run(0.02f);
		}
		Assert.True(condition());
	}

	public static GameObject Find(string path) {
		return GameObject.Find(path);
	}

	public static string Text(string path) {
		return Find(path).GetComponent<Text>().text;
	}
}
