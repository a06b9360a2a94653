using System;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames {
    /// <summary>
    /// Only this assembly can implement this interface. GetPlayerStats returns nothing; its outcome
    /// reaches the caller through the callback as a status code plus stats.
    /// </summary>
    internal interface IClientImpl {
        /// <summary>
        /// Creates a new platform configuration. for this client
        /// </summary>
        /// <returns>Platform configuration.</returns>
        PlatformConfiguration CreatePlatformConfiguration();

        /// <summary>
        /// Creates the token client.
        /// </summary>
        /// <returns>The token client.</returns>
        /// <param name="reset">If set to <c>true</c> reset.</param>
        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Gets the player stats.
        /// </summary>
        /// <param name="callback">Callback.</param>
        void GetPlayerStats(IntPtr apiClient,
            Action<GooglePlayGames.BasicApi.CommonStatusCodes, PlayGamesLocalUser.PlayerStats> callback);
    }
}
