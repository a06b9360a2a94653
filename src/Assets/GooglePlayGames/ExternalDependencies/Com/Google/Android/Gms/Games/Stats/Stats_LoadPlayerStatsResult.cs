namespace Com.Google.Android.Gms.Games.Stats
{
	// Signature: Lcom/google/android/gms/games/stats/Stats$LoadPlayerStatsResult;
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		// Methods
		// Signature: ()Lcom/google/android/gms/games/stats/PlayerStats;
		Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}
