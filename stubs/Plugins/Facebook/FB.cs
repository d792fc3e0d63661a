// Stands in for the Facebook SDK for Unity (Facebook.Unity): it initializes as the SDK does (its game object answers
// on the next frame; no user signed in), but never signs in: log-in and Graph calls answer with an error; no deferred
// app link brought the game here. Records Init and the app-link request in Calls.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IAppLinkResult : IResult { string Url { get; } }

    internal class Result : ILoginResult, IGraphResult, IAppLinkResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; }
        public Texture2D Texture { get; set; }
        public string Url { get; set; }
    }

    public static class FB
    {
        private const string NotLoggedIn = "Not signed in to Facebook: sign-in is not available on this machine.";

        public static readonly List<string> Calls = new List<string>();
        public static bool IsInitialized { get; internal set; }
        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            CallLog.Add(Calls, "Init");
            var sdk = Object.FindObjectOfType<FacebookGameObject>();
            if (sdk == null)
            {
                sdk = new GameObject("UnityFacebookSDKPlugin").AddComponent<FacebookGameObject>();
                Object.DontDestroyOnLoad(sdk.gameObject);
            }
            sdk.pending.Add(onInitComplete);
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (callback != null) callback(new Result { Error = NotLoggedIn });
        }

        public static void LogOut() { IsLoggedIn = false; }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            if (callback != null) callback(new Result { Error = NotLoggedIn });
        }

        public static class Mobile
        {
            /// <summary>No app link brought the game here: the result holds none.</summary>
            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
            {
                CallLog.Add(Calls, "Mobile.FetchDeferredAppLinkData");
                if (callback != null) callback(new Result { Url = "", RawResult = "" });
            }
        }
    }

    /// <summary>The SDK's game object, which the native side answers: an init completes on the frame after FB.Init.</summary>
    public sealed class FacebookGameObject : MonoBehaviour
    {
        internal readonly List<InitDelegate> pending = new List<InitDelegate>();

        void Update()
        {
            if (pending.Count == 0) return;
            FB.IsInitialized = true;
            var answered = pending.ToArray();
            pending.Clear();
            foreach (var onInitComplete in answered) if (onInitComplete != null) onInitComplete();
        }
    }
}
