// Stand-in for UnityEngine.Social and the UnityEngine.SocialPlatforms interfaces it uses.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>Forwards to the active social platform (set by PlayGamesPlatform.Activate). Cleared with the engine.</summary>
    public static class Social
    {
        static Social()
        {
            Engine.Cleared += () => Active = null;
        }

        /// <summary>
        /// Active is null until set, so the members below throw; Unity falls back to a default
        /// platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
}
