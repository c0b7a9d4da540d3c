/*
 * Allows one spin per calendar day by comparing today's day and month with the last claim stored
 * in DataManager, and records the claim when FortuneWheelManager reports a finished spin. Both
 * buttons start disabled in Start until the check decides. With ISDAILYSYSTEMACTIVE off, the
 * buttons are simply enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardSystem : MonoBehaviour {
    public Button DailySpinButton;
    public Button SpinButton;
    public bool ISDAILYSYSTEMACTIVE = true;
    /// <summary>
    /// These are read once in CheckForReward and reused by OnSpinComplete, so a spin finished after
    /// midnight is stored under the day on which the check ran.
    /// </summary>
    int currentDate;
    int currentMonth;
    void OnEnable() {
        FortuneWheelManager.spinCompleted += OnSpinComplete;
    }
    void OnDisable() {
        FortuneWheelManager.spinCompleted -= OnSpinComplete;
    }
    void Start() {
        DailySpinButton.interactable = false;
        SpinButton.interactable = false;
        CheckForReward();
    }
    void CheckForReward() {
        if (!ISDAILYSYSTEMACTIVE) {
            DailySpinButton.interactable = true;
            SpinButton.interactable = true;
            return;
        }
        // Day and month only, with no year: any other stored month was an earlier one, this year
        // or last, so its day no longer counts.
        currentDate = int.Parse(System.DateTime.Now.ToString("dd"));
        currentMonth = int.Parse(System.DateTime.Now.ToString("MM"));
        if (DataManager.me.LastClaimedMonth == currentMonth) {
            CheckRewardsOnDateBasis();
        }
        else if (DataManager.me.LastClaimedMonth != currentMonth) {
            // Resetting the stored day to 0, which is saved, lets any day of the new month pass
            // the check below: a last claim on 28 May and a check on 3 June gives 0 < 3.
            DataManager.me.LastClaimedDate = 0;
            CheckRewardsOnDateBasis();
        }
        else {
            MyDebug.Log("Rewards Are Claimed!");
            DailySpinButton.interactable = false;
            SpinButton.interactable = false;
        }

    }
    void CheckRewardsOnDateBasis() {
        // Within one month, a claim on the 12th keeps the buttons off for the rest of the 12th and
        // enables them again from the 13th.
        if (DataManager.me.LastClaimedDate < currentDate) {
            DailySpinButton.interactable = true;
            SpinButton.interactable = true;

        }
        else {
            MyDebug.LogYellow("Daily Reward Claimed for This Day!");
            DailySpinButton.interactable = false;
            SpinButton.interactable = false;

        }
    }
    void OnSpinComplete() {
        DataManager.me.LastClaimedDate = currentDate;
        DataManager.me.LastClaimedMonth = currentMonth;
        SpinButton.interactable = false;
        DailySpinButton.interactable = false;
    }
}
