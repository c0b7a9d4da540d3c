// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin).
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// The social platform on this device: sign-in succeeds as a local player, and each
    /// leaderboard keeps its best reported score. The instance is cleared with the engine.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform()
        {
            UnityEngine.Engine.Cleared += () => Instance = null;
        }

        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (Instance == null)
                Instance = new PlayGamesPlatform();
        }

        /// <summary>Makes the instance (created if needed) Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            if (Instance == null)
                Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        readonly LocalPlayer player = new LocalPlayer();
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public ILocalUser localUser
        {
            get { return player; }
        }

        /// <summary>Best score reported to each leaderboard id.</summary>
        public IReadOnlyDictionary<string, long> BestScores
        {
            get { return bestScores; }
        }

        /// <summary>Keeps the score if it beats the board's best; fails when nobody is signed in.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool success = player.authenticated;
            if (success)
            {
                long best;
                if (!bestScores.TryGetValue(board, out best) || score > best)
                    bestScores[board] = score;
            }
            if (callback != null)
                callback(success);
        }

        public void ShowLeaderboardUI()
        {
            string boards = string.Join(", ", bestScores.Select(b => b.Key + ": " + b.Value));
            Debug.Log("Leaderboards: " + (boards.Length > 0 ? boards : "no scores"));
        }

        class LocalPlayer : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Play Games: signed in as local player");
                if (callback != null)
                    callback(true);
            }
        }
    }
}
