/*
 * Reads standard input a line at a time, splits each line into words and hands them to Command,
 * which acts on the first word. Only "quit" or the end of input stops the loop. The startup flags
 * are set before the first scene is loaded. "click" and "key" each advance one frame, while
 * "head", "shake" and "focus" only change the input or focus state, which takes effect on a later
 * "run".
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: does the engine's part. It registers both scenes, starts with MainMenu and turns
/// typed commands, one a line, into the phone's input and the frame loop. Flags: --no-gyro (a
/// phone without a gyroscope), --heading (JustObject's heading readout in the Info text),
/// --old-model (SC.flightModel 1).
/// </summary>
static class Program {
	const string usage = "commands: click NAME, key NAME, head PITCH YAW, shake X Y Z, focus 0|1, run SECONDS, show, quit";

	static void Main(string[] args) {
		SystemInfo.supportsGyroscope = !args.Contains("--no-gyro");
		SC.flightModel = args.Contains("--old-model") ? 1 : 0;
		Scenes.Register(args.Contains("--heading"));
		Engine.Load("MainMenu");
		// One frame runs so the menu's objects are live before the first command.
		Engine.Step();
		Console.WriteLine(usage);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				// Blank lines are skipped.
				if (words.Length > 0 && !Command(words)) {
					return;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine(usage);
			}
		}
	}

	static bool Command(string[] words) {
		switch (words[0]) {
		case "click":
			Console.WriteLine(Engine.Click(words[1]) ? "clicked " + words[1] : "no button to click: " + words[1]);
			Engine.Step();
			break;
		case "key":
			// Parsing ignores case, so "escape" gives KeyCode.Escape. A pressed key is only down
			// during the next frame, which is why a Step follows.
			Input.Press(Enum.Parse<KeyCode>(words[1], true));
			Engine.Step();
			break;
		case "head":
			// For example, "head 10 90" sets the attitude to Euler(10, 90, 0). VRCamera applies it
			// on its next Update, but only while the gyroscope is enabled.
			Input.gyro.attitude = Quaternion.Euler(Number(words[1]), Number(words[2]), 0);
			break;
		case "shake":
			Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
			break;
		case "focus":
			// Any word other than "1" counts as losing focus.
			Engine.Focus(words[1] == "1");
			break;
		case "run":
			Engine.Run(Number(words[1]));
			break;
		case "show":
			Show();
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine(usage);
			break;
		}
		return true;
	}

	static float Number(string word) {
		// The invariant culture makes "0.5" parse the same under every locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Show() {
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "state: {0}  score: {1:0}  distance: {2:0.0}  shake: {3}", SC.gameState, SC.score, SC.distance, UX.str.Replace("\n", " / ")));
		foreach (Text text in UnityEngine.Object.FindObjectsOfType(typeof(Text))) {
			Console.WriteLine(text.name + ": " + text.text.Replace("\n", " | "));
		}
		Console.WriteLine("buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType(typeof(Button)).Select(b => b.name)));
	}
}
