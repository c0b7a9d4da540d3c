/*
 * Works out a daily star reward from the stored day and month of the last reward, and lets the
 * player claim it once with a button. The payout is rewardedCoins times a multiplier stored under
 * Count, which doubles after each reward and restarts at 1 once it reaches 65. With 10 coins the
 * run goes 10, 20, 40, 80, 160, 320, 640, then 10 again. Start loads the base amount,
 * DailyRewardButton decides whether today earns a reward and enables the button, and CollectReward
 * adds the amount to DataManager's stars.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewards : MonoBehaviour
{
    public static DailyRewards instance;
    public Button dailyRewardButton;

    int Collectcoins;
    private int currentDate;
    private int oldDate; 
    private int currentMonth;
    private int oldMonth;

    public int rewardedCoins = 10;
    public int count = 1;
    
    

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        MyDebug.LogRed("Debuggg");
        
        UpdateRewardedValue();
        dailyRewardButton.interactable = false;
        dailyRewardButton.onClick.AddListener(CollectReward);
        DailyRewardButton();
    }

    /// <summary>
    /// The reward button pays the coins worked out at start into the stars, once.
    /// </summary>
    void CollectReward()
    {
        DataManager.me.CurrentStar += Collectcoins;
        // The amount is cleared as it is paid, so a second press adds nothing.
        Collectcoins = 0;
        dailyRewardButton.interactable = false;
    }
    public void UpdateRewardedValue()
    {
        // A zero FirstLaunchs key marks the first launch, which stores the serialized base amount
        // and a multiplier of 1. Later launches read the base amount back.
        if (PlayerPrefs.GetInt("FirstLaunchs") == 0)
        {
            PlayerPrefs.SetInt("rewardedCoins", rewardedCoins);

            count = 1;
            PlayerPrefs.SetInt("Count", count);

            

            PlayerPrefs.SetInt("FirstLaunchs", 1);

        }
        
        else
        {

            rewardedCoins = PlayerPrefs.GetInt("rewardedCoins");

        }
    }

    /// <summary>
    /// Compares today's day and month with those saved at the last reward. When both match, no
    /// branch runs and the button stays disabled, as Start left it.
    /// </summary>
    public void DailyRewardButton()
    {
        currentDate = (int.Parse(System.DateTime.Now.ToString("dd")));
        oldDate = PlayerPrefs.GetInt("Dailyreward");

        currentMonth= (int.Parse(System.DateTime.Now.ToString("MM")));
        oldMonth = PlayerPrefs.GetInt("Dailyrewardmonth");
        

        // Only day-of-month and month numbers are compared: a day's difference of one within the
        // month, or a move to the next month (December to January too), is taken as the next day.
        int diffrenceDate = currentDate - oldDate;
        int diffrenceMonth = currentMonth - oldMonth;

        rewardedCoins = PlayerPrefs.GetInt("rewardedCoins");

        // The very first check always grants a reward and then sets Dailyfirst.
        if (PlayerPrefs.GetInt("Dailyfirst") == 0)
        {
            DailyReward();
            PlayerPrefs.SetInt("Dailyfirst", 1);


        }
        else
        if (diffrenceDate!= 0)
        {
            // A day difference of one in the same month continues the streak. Because the absolute
            // value is used, a difference of -1 also passes.
            if(Mathf.Abs(diffrenceDate) == 1 && diffrenceMonth == 0)
            {
                
                DailyReward();
            }
            else if(Mathf.Abs(diffrenceMonth) == 1 || diffrenceMonth == -11)
            {
                // In the next month the streak continues while the multiplier is under 65, and
                // otherwise takes the reset path below.
                if(PlayerPrefs.GetInt("Count") < 65)
                {
                    if (Mathf.Abs(diffrenceDate) >= 1)
                    {
                        DailyReward();
                    }
                }

                else
                {
                    // Reset path: pays the base amount once and stores 2 for the next reward.
                    PlayerPrefs.SetInt("rewardedCoins", rewardedCoins);

                    count = 1;
                    PlayerPrefs.SetInt("Count", count);
                    

                    Collectcoins = rewardedCoins * count;

                    PlayerPrefs.SetInt("Dailyreward", currentDate);
                    PlayerPrefs.SetInt("Dailyrewardmonth", currentMonth);

                    count *= 2;
                    PlayerPrefs.SetInt("Count", count);

                    dailyRewardButton.interactable = true;
                }

            }
            else
            {
                // Any other change of day, such as the 3rd to the 6th of the same month, restarts
                // the streak at the base amount.
                PlayerPrefs.SetInt("rewardedCoins", rewardedCoins);

                count = 1;
                PlayerPrefs.SetInt("Count", count);
                

                Collectcoins = rewardedCoins * count;

                PlayerPrefs.SetInt("Dailyreward", currentDate);
                PlayerPrefs.SetInt("Dailyrewardmonth", currentMonth);

                count *= 2;
                PlayerPrefs.SetInt("Count", count);

                dailyRewardButton.interactable = true;
               
            }
            

        }

        else if(diffrenceMonth != 0)
        {
            // This branch is reached only when the day numbers are equal and the months differ,
            // for example the 5th of March after the 5th of February, which restarts the streak.
            if(Mathf.Abs(diffrenceDate) == 0)
            {
                PlayerPrefs.SetInt("rewardedCoins", rewardedCoins);

                count = 1;
                PlayerPrefs.SetInt("Count", count);
               

                Collectcoins = rewardedCoins * count;

                PlayerPrefs.SetInt("Dailyreward", currentDate);
                PlayerPrefs.SetInt("Dailyrewardmonth", currentMonth);

                count *= 2;
                PlayerPrefs.SetInt("Count", count);

                dailyRewardButton.interactable = true;
            }
            else
            {
                DailyReward();
            }
        }
        
        
    }

    public void DailyReward()
    {
        count = PlayerPrefs.GetInt("Count");

        currentDate = (int.Parse(System.DateTime.Now.ToString("dd")));
        oldDate = PlayerPrefs.GetInt("Dailyreward");

        currentMonth = (int.Parse(System.DateTime.Now.ToString("MM")));
        oldMonth = PlayerPrefs.GetInt("Dailyrewardmonth");

        int diffrenceDate = currentDate - oldDate;
        int diffrenceMonth = currentMonth - oldMonth;




        // While the multiplier is under 65 the streak continues. After 64 doubles to 128, the next
        // call pays the base amount and stores 2.
        if (count < 65)
        {
           
            Collectcoins = rewardedCoins * count;

            // The date is saved when the reward is worked out, not when it is claimed, so
            // relaunching on the same day before claiming finds a match and offers nothing.
            PlayerPrefs.SetInt("Dailyreward", currentDate);
            PlayerPrefs.SetInt("Dailyrewardmonth", currentMonth);

            

            count *= 2;
            PlayerPrefs.SetInt("Count", count);

            gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("rewardedCoins", rewardedCoins);

            count = 1;
            PlayerPrefs.SetInt("Count", count);
 
            

            Collectcoins = rewardedCoins * count;

            

            PlayerPrefs.SetInt("Dailyreward", currentDate);
            PlayerPrefs.SetInt("Dailyrewardmonth", currentMonth);

           
            count *= 2;
            PlayerPrefs.SetInt("Count", count);

            
        }
        // Enabled on both paths so that the computed amount can be claimed.
        dailyRewardButton.interactable = true;
    }
}
