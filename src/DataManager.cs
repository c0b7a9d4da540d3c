/*
 * Singleton that keeps the game's lasting values in PlayerPrefs, with setters that also refresh
 * the matching score, best-score, star and sound UI. Getters always read PlayerPrefs, so these
 * values survive restarts. Only Score is held in memory, and setting it drives the best score,
 * rain changes, the tutorial and a once-per-session screenshot.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DataManager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake; other scripts reach the instance through this field, so they must not use
    /// it before this Awake has run.
    /// </summary>
    public static DataManager me;
    public Text gamePlay_score_text;
    public Text gameplay_highScore_text;
    
    public Text gameOver_score_text;
    public Text gameOver_BestScore_text;

    public Text star_GamePlay_text;
    public Text star_Store_text;
    public Text star_IapWindow_text;
    public Image SoundOffImage;
    public Image star_GamePlay_img;
    public NativeSharing nativeSharing;
    public const string HalmateDataKey = "HalmateData";
    /// <summary>
    /// Starts true and is cleared on the first new best score, so this instance takes only one
    /// screenshot.
    /// </summary>
    public bool HighScoreForSession = true;
    public bool isHighScoreSet;
    int _score;

    void Awake() {
        me = this;
        // Writes the stored count back to itself so the setter fills all three star texts from the
        // start.
        CurrentStar = CurrentStar;
    }
    public int Score {
        get { return _score; }
        set {
            MyDebug.LogRed("SCOREE:");
            _score = value;
            if (_score > 0) {
                UIManager.GetView<GamePlayView>().DisbleTutorial();
            }
            // Zero counts as even, so resetting the score to 0 also rerolls the rain intensity
            // while it is raining.
            if (_score % 2 == 0) {
                SetRain();
            }
            gamePlay_score_text.text = value.ToString();
            gameOver_score_text.text = value.ToString();
            if (Score > BestScore) {
                BestScore = Score;
                if (HighScoreForSession) {
                    HighScoreForSession = false;
                    nativeSharing.Screenshot(false);
                }
                
            }
            else {
                // Reassigning the stored best score runs the setter again, which refreshes both
                // best-score texts with no change to the saved value.
                BestScore = BestScore;
            }
        }
    }

    private void SetRain() {
        if (!GameManager.IsRaining) {
            return;
        }
        // Random.Range with floats can return any intensity from 0 to 0.6.
        GameManager.me.rainScript.RainIntensity = Random.Range(0f, 0.6f);
    }
    public int BestScore {
        get { return PlayerPrefs.GetInt("BestScore", 0); }
        set {
            PlayerPrefs.SetInt("BestScore", value);
            gameOver_BestScore_text.text = value.ToString();
            gameplay_highScore_text.text = value.ToString();
        }
    }
    public int CurrentStar {
        get { return PlayerPrefs.GetInt("CurrentStar", 0); }
        set {
            PlayerPrefs.SetInt("CurrentStar", value);
            star_GamePlay_text.text = value.ToString();
            star_Store_text.text = value.ToString();
            star_IapWindow_text.text = value.ToString();
        }
    }
    public int currentHalmet {
        get { return PlayerPrefs.GetInt("CurrentHalmet", 0); }
        set { PlayerPrefs.SetInt("CurrentHalmet", value); }
    }
    public int SFXState {
        get { return PlayerPrefs.GetInt("SFX", 0); }
        set {

            PlayerPrefs.SetInt("SFX", value);
            // 0 means sound on and 1 means sound off; any other value is saved but changes neither
            // the flag nor the icon.
            if (value == 0) {
                SoundManager.isSoundOn = true;
                SoundOffImage.gameObject.SetActive(false);
            }
            else if (value == 1) {
                SoundManager.isSoundOn = false;
                SoundOffImage.gameObject.SetActive(true);
            }
        }
    }
    public int LastClaimedDate {
        // The key strings must stay spelled as they are, or the saved claim data would read back
        // as 0.
        get { return PlayerPrefs.GetInt("LastClamiedDate", 0); }
        set { PlayerPrefs.SetInt("LastClamiedDate", value); }
    }
    public int LastClaimedMonth {
        get { return PlayerPrefs.GetInt("LastClamiedMonth", 0); }
        set { PlayerPrefs.SetInt("LastClamiedMonth", value); }
    }

    public int TotalRescuedFriends {
        get { return PlayerPrefs.GetInt("RescuedFriends", 0); }
        set { PlayerPrefs.SetInt("RescuedFriends", value); }
    }
    public int CurrentPlayerLevel {
        get { return PlayerPrefs.GetInt("currentPlayerLevel", 0); }
        set { PlayerPrefs.SetInt("currentPlayerLevel", value); }
    }
    public int removeAds {
        get { return PlayerPrefs.GetInt("removeAds", 0); }
        set { PlayerPrefs.SetInt("removeAds", value); }
    }
}
