// Stand-in for UnityEngine.Advertisements.Advertisement (Unity Ads, test mode).
namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Test mode: every placement is ready once initialized, and a shown ad is watched to the end.
    /// State is cleared with the engine.
    /// </summary>
    public static class Advertisement
    {
        static bool isInitialized;

        static Advertisement()
        {
            Engine.Cleared += () => isInitialized = false;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("Advertisement.Initialize test mode " + testMode);
        }

        public static bool IsReady(string placementId = null)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Advertisement.Show " + placementId + ": " + result);
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}
