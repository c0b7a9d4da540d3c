// Stand-in for ChartboostSDK.Chartboost (Chartboost interstitial ads).
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    /// <summary>
    /// One interstitial can be cached per location; showing it logs it and uses it up.
    /// State is cleared with the engine.
    /// </summary>
    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        static Chartboost()
        {
            UnityEngine.Engine.Cleared += () => cached.Clear();
        }

        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location))
                Debug.Log("Chartboost interstitial shown at " + location);
            else
                Debug.Log("Chartboost has no interstitial cached at " + location);
        }
    }
}
