// Stand-in for Facebook.Unity.FB (Facebook SDK for Unity): sign-in and analytics, played locally.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Init succeeds at once; app events are kept in LoggedEvents and logged. Nobody is ever signed
    /// in and there is no app link. State is cleared with the engine.
    /// </summary>
    public static class FB
    {
        static readonly List<LoggedAppEvent> loggedEvents = new List<LoggedAppEvent>();

        static FB()
        {
            UnityEngine.Engine.Cleared += () =>
            {
                IsInitialized = false;
                loggedEvents.Clear();
            };
        }

        public static bool IsInitialized { get; private set; }

        /// <summary>Every app event logged since the last engine reset, oldest first.</summary>
        public static IReadOnlyList<LoggedAppEvent> LoggedEvents
        {
            get { return loggedEvents; }
        }

        public static void Init(Action onInitComplete = null, Action<bool> onHideUnity = null)
        {
            IsInitialized = true;
            Debug.Log("FB.Init");
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("FB.ActivateApp");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            var appEvent = new LoggedAppEvent(logEvent, valueToSum, parameters);
            loggedEvents.Add(appEvent);
            Debug.Log("FB.LogAppEvent " + appEvent);
        }

        public static void GetAppLink(Action<IAppLinkResult> callback)
        {
            callback(Result.NoAppLink());
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(Action<IAccessTokenRefreshResult> callback)
            {
                callback(Result.NotSignedIn());
            }

            public static void FetchDeferredAppLinkData(Action<IAppLinkResult> callback)
            {
                callback(Result.NoAppLink());
            }
        }
    }
}
