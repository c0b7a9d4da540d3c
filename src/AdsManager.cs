/*
 * Plays Unity Ads rewarded videos for reviving and Chartboost interstitials at level complete and
 * game over. Awake publishes the instance and starts Unity Ads, and Start pre-caches both
 * Chartboost locations. A finished rewarded video revives the player through GameManager and hides
 * the revive popup. Interstitials play only while DataManager.me.removeAds is 0 and GameManager's
 * master ads flag is on, and each one shown is cached again for the next request.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class AdsManager : MonoBehaviour {
    
    /// <summary>
    /// Set in Awake; other scripts call the ads through it, and the last instance to wake replaces
    /// any earlier one.
    /// </summary>
    public static AdsManager me;
    string unityGameID = string.Empty;
    void Awake()
    {
        me = this;
        Advertisement.Initialize(unityGameID, true);
    }
    void Start ()
    {
        Chartboost.cacheInterstitial(CBLocation.LevelComplete);
        Chartboost.cacheInterstitial(CBLocation.GameOver);

    }
	void Update ()
    {

    }

    public bool IsRewardAdReady()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            // Set as soon as the video is requested, before any result; a skipped or failed ad
            // does not clear it here.
            GameManager.me.clickedonRevive = true;
        }
    }

    /// <summary>
    /// Only Finished grants the revive; Skipped and Failed are just logged.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                MyDebug.LogPurple("Ad was successfully completed");
                GameManager.me.RevivePlayer();
                UIManager.GetView<GamePlayView>().RevivePopup.SetActive(false);
                break;
            case ShowResult.Skipped:
                MyDebug.LogPurple("Ad Skipped");
                break;
            case ShowResult.Failed:
                MyDebug.LogPurple("Ad failed");
                break;
            default:
                break;
        }
    }

    public void ShowLevelCompleteAd()
    {
        MyDebug.LogBlue("Show Ad Called in actual");
        if (DataManager.me.removeAds == 0 && GameManager.me.isAdsEnabledMaster)
        {
            MyDebug.LogBlue("Show Ad+" + Chartboost.hasInterstitial(CBLocation.LevelComplete));
            if (Chartboost.hasInterstitial(CBLocation.LevelComplete))
            {
                UIManager.GetView<PopUpView>().ShowPopUp("Please Wait", false);
                // Invoke finds the method by its name string, so renaming CallLevelCompleteAd
                // breaks this silently; the popup stays up for the 1.2 second delay.
                Invoke("CallLevelCompleteAd", 1.2f);
            }
            else
            {
                // With nothing cached, no ad plays on this call; caching only prepares one for the
                // next call.
                Chartboost.cacheInterstitial(CBLocation.LevelComplete);
            }
        }
    }

    private void CallLevelCompleteAd()
    {
        Chartboost.showInterstitial(CBLocation.LevelComplete);
        Chartboost.cacheInterstitial(CBLocation.LevelComplete);
        UIManager.GetView<PopUpView>().Hide();
    }

    // GAMEOVER ACTUAL
    public void ShowGameOverAd()
    {
        // Also needs at least two rescued friends, and unlike the level-complete path it shows
        // without checking hasInterstitial.
        if (DataManager.me.removeAds == 0 && GameManager.me.isAdsEnabledMaster && DataManager.me.TotalRescuedFriends >= 2)
        {
            Chartboost.showInterstitial(CBLocation.GameOver);
            Chartboost.cacheInterstitial(CBLocation.GameOver);
        }
    }


}
