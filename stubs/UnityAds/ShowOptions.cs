// Stand-in for UnityEngine.Advertisements.ShowOptions and ShowResult (Unity Ads).
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        /// <summary>Called with how the ad ended.</summary>
        public Action<ShowResult> resultCallback;
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
