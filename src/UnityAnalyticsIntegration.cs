using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// One custom analytics event for each: a won flight, a lost flight, the credits shown.
/// </summary>
public static class UnityAnalyticsIntegration {

	public static void WinEvent(int score, int distance) {
		Analytics.CustomEvent("Win", new Dictionary<string, object> {{"score", score}, {"distance", distance}});
	}

	public static void LooseEvent(int distance) {
		Analytics.CustomEvent("Loose", new Dictionary<string, object> {{"distance", distance}});
	}

	public static void CreditsShowEvent() {
		Analytics.CustomEvent("CreditsShow", new Dictionary<string, object>());
	}
}
