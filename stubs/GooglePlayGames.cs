// Stand-in for the Google Play Games plug-in and the Android Games API types that src/ names.
// PlayGamesPlatform increments achievements in the Social stand-in's memory; the rest are the
// bare types that only src/'s interface files name.
using System;
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();

		public void IncrementAchievement(string id, int steps, Action<bool> callback) {
			Social.achievements.TryGetValue(id, out double done);
			Social.achievements[id] = done + steps;
			Engine.print("achievement " + id + " +" + steps + " = " + (done + steps));
			callback(true);
		}
	}

	public class PlayGamesLocalUser {
		public class PlayerStats {
		}
	}
}

namespace GooglePlayGames.BasicApi {
	public enum CommonStatusCodes {
	}
}

namespace GooglePlayGames.Native.PInvoke {
	public class PlatformConfiguration {
	}

	public class TokenClient {
	}
}

namespace Com.Google.Android.Gms.Common.Api {
	public class Status {
	}

	public class PendingResult<R> {
	}

	public class GoogleApiClient {
	}
}

namespace Com.Google.Android.Gms.Games.Stats {
	public class PlayerStats {
	}

	public class Stats_LoadPlayerStatsResultObject {
	}
}
