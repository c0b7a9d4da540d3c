/*
 * Connects the game to a leaderboard through Unity's Social API backed by Google Play Games. Awake
 * configures and activates the Play Games platform and starts sign-in, after which scores can be
 * reported and the leaderboard UI opened.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms.GameCenter;

public class LeaderboardScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other scripts reach the component
    /// through it.
    /// </summary>
    public static LeaderboardScript me;
    string leaderboardId = "YOUR_LEADERBOARD_ID";

    private void Awake()
    {
        me = this;

        PlayGamesClientConfiguration clientConfiguration = new PlayGamesClientConfiguration.Builder().Build();

        PlayGamesPlatform.InitializeInstance(clientConfiguration);
        PlayGamesPlatform.Activate();

        SignIn();
    }
    void SignIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                MyDebug.LogBlue("LeaderBoard aunthnticated");
            }
            else
            {
                MyDebug.LogTeal("Leaderboard aunthtication failed" + success.ToString());
            }
        });
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SubmitScore(int currentBest)
    {
        // Authentication is not checked here, and the result is only logged, so a failed report is
        // not retried.
        Social.ReportScore(currentBest, leaderboardId,(bool success) =>
        {
            if (success)
            {
                MyDebug.LogBlue("Score Posted Successfully");
            }
            else
            {
                MyDebug.LogTeal("score posting failed");
            }
        });
    }

    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            // This only starts sign-in; the leaderboard UI does not open afterwards, so the caller
            // must invoke ShowLeaderboard again.
            SignIn();
        }
    }
}
