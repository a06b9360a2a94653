namespace Com.Google.Android.Gms.Games.Stats
{
	// Signature: Lcom/google/android/gms/games/stats/Stats;
	public interface Stats
	{
		// Methods
		// Signature: (Lcom/google/android/gms/common/api/GoogleApiClient;Z)Lcom/google/android/gms/common/api/PendingResult<Lcom/google/android/gms/games/stats/Stats$LoadPlayerStatsResult;>;
		Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
