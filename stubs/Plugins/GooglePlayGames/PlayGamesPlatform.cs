// Stands in for Google Play Games' PlayGamesPlatform: it becomes the active social platform but never signs anyone in.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly ILocalUser user = new UnityEngine.SocialPlatforms.Impl.LocalUser();

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static bool DebugLogEnabled { get; set; }

        /// <summary>
        /// The configuration is ignored; the real plug-in builds its client with it.
        /// </summary>
        public static void InitializeInstance(GooglePlayGames.BasicApi.PlayGamesClientConfiguration configuration) { }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }
        public bool IsAuthenticated() { return user.authenticated; }
        public string GetUserId() { return user.id; }
        public void SignOut() { }
    }
}
