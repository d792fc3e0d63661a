using System;
using GooglePlayGames.BasicApi;


namespace GooglePlayGames {
    /// <summary>
    /// This interface covers the per-platform steps: build the platform configuration, make a token
    /// client, and load player stats.
    /// </summary>
    internal interface IClientImpl {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration
            CreatePlatformConfiguration();

        TokenClient CreateTokenClient(string playerId, bool reset);

        /// <summary>
        /// apiClientPtr is a raw native handle. The outcome comes back only through callback, as a
        /// status code plus the stats.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);
    }//end interface IClientImpl

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    /// <summary>
    /// The email can be read directly or through a callback that also carries a status code.
    /// </summary>
    internal interface TokenClient {
        string GetEmail();

        void GetEmail(Action<CommonStatusCodes, string> callback);

        string GetAccessToken();

        /// <summary>
        /// Fetches the ID token.
        /// </summary>
        /// <param name="serverClientId">Server Client ID is the client id of
        /// the backend server.  This
        /// web client id may be found in the Google Api Console Credentials
        /// screen.</param>
        /// <param name="idTokenCallback">Receives the ID token.</param>
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }//TokenClient
}//namespace GooglePlayGames
