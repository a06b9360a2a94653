// Stand-in for Unity's Social API (sign-in and achievements) and Game Center's achievement
// reporter: a local player that signs in, and achievements kept in memory. Not a real service.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms {
	public class LocalUser {
		public bool authenticated;

		public void Authenticate(Action<bool> callback) {
			if (!authenticated)
				Engine.print("signed in");
			authenticated = true;
			callback(true);
		}
	}
}

namespace UnityEngine {
	using UnityEngine.SocialPlatforms;

	public static class Social {
		public static LocalUser localUser = new LocalUser();
		// Achievement id to its progress in percent (or steps, for the incremental ones).
		public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		internal static void reset() {
			localUser = new LocalUser();
			achievements.Clear();
		}

		public static void ReportProgress(string id, double progress, Action<bool> callback) {
			achievements[id] = progress;
			Engine.print("achievement " + id + " " + progress + "%");
			callback(true);
		}

		public static void ShowAchievementsUI() => Engine.print("achievements shown");
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {
	public static class GKAchievementReporter {
		public static void ReportAchievement(string id, float percent, bool showsCompletionBanner) => Social.ReportProgress(id, percent, success => { });
	}
}

namespace UnityEngine.SceneManagement {
	// Bare: src/ names the namespace, and loads scenes through Application.
	public static class SceneManager {
	}
}
