// Stand-in for the Android plug-ins: Play Games services (sign-in, achievements, leaderboards), the
// Etcetera review prompt and the Chartboost more-apps ads. They keep the state their answers need
// (sign-in, toast settings, best scores, cached pages) and print through EngineHost.Print what a
// player would see.
using System.Collections.Generic;
using UnityEngine;

public enum GPGToastPlacement {
	TOP_RIGHT
}

public class PlayGameServices {

	public static bool signedIn;
	public static GPGToastPlacement achievementToastPlacement;
	public static int achievementToastOffset;
	public static GPGToastPlacement welcomeBackToastPlacement;
	public static int welcomeBackToastOffset;
	// Best score per leaderboard id. The game's leaderboards hold times, so smaller is better.
	public static Dictionary<string, long> scores = new Dictionary<string, long>();

	public static void authenticate () {
		signedIn = true;
		EngineHost.Print("[Play Games] signed in");
	}

	public static bool isSignedIn () {
		return signedIn;
	}

	public static void setAchievementToastSettings (GPGToastPlacement placement, int offset) {
		achievementToastPlacement = placement;
		achievementToastOffset = offset;
	}

	public static void setWelcomeBackToastSettings (GPGToastPlacement placement, int offset) {
		welcomeBackToastPlacement = placement;
		welcomeBackToastOffset = offset;
	}

	public static void submitScore (string leaderboardId, long score) {
		long best;
		if (!scores.TryGetValue(leaderboardId, out best) || score < best) scores[leaderboardId] = score;
		EngineHost.Print("[Play Games] score " + score + " submitted to " + leaderboardId);
	}

	public static void showLeaderboards () {
		if (!signedIn) {
			EngineHost.Print("[Play Games] sign in to see the leaderboards");
			return;
		}
		EngineHost.Print("[Play Games] leaderboards (" + scores.Count + ")");
		foreach (KeyValuePair<string, long> kv in scores) {
			EngineHost.Print("[Play Games]   " + kv.Key + ": " + kv.Value);
		}
	}

	public static void unlockAchievement (string achId, bool showsCompletionNotification) {
		EngineHost.Print("[Play Games] achievement unlocked: " + achId);
	}
}

public class EtceteraAndroid {

	public static void askForReview (int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore) {
		EngineHost.Print("[Review prompt] " + title + ": " + message);
	}
}

public class ChartboostAndroid {

	public static HashSet<string> cachedMoreApps = new HashSet<string>();

	public static void init (string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) {
	}

	public static void cacheMoreApps (string location) {
		cachedMoreApps.Add(location);
	}

	public static bool hasCachedMoreApps (string location) {
		return cachedMoreApps.Contains(location);
	}

	// Showing uses up the cached page, as the ad SDK does.
	public static void showMoreApps (string location) {
		if (!cachedMoreApps.Remove(location)) {
			EngineHost.Print("[Chartboost] no more-apps page cached (" + location + "): nothing shown");
			return;
		}
		EngineHost.Print("[Chartboost] more-apps page (" + location + ")");
	}
}
