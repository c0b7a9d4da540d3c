using UnityEngine;

/// <summary>
/// The daily bonus wheel: a spin pays one of the prizes, picked at random, into the stars.
/// </summary>
public class FortuneWheelManager : MonoBehaviour
{
    public delegate void SpinCompleted();
    public static event SpinCompleted spinCompleted;

    public int[] prizes = { 5, 10, 15, 20, 25, 50 };

    /// <summary>
    /// Called by the daily spin buttons; DailyRewardSystem disables them when the spin completes.
    /// </summary>
    public void Spin()
    {
        int prize = prizes[Random.Range(0, prizes.Length)];
        DataManager.me.CurrentStar += prize;
        MyDebug.LogGreen("Spin prize:" + prize);
        if (spinCompleted != null)
        {
            spinCompleted();
        }
    }
}
