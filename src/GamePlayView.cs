/*
 * Runs the in-game HUD. Show starts the game on a deferred call, fades in the tutorial text and
 * sets up the friend progress bar. It then plays the level-start banner, or, straight after a
 * revive, animates the progress fill back to the current building count. Banners slide up from an
 * off-screen frame and stay until the next mouse press hides them and resets their positions.
 * Weather is switched by theme and stopped on Hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine.UI;

public class GamePlayView : View
{
    #region public_variables
    public Text TutorialText;
    public Image ProgressImage;
    public Sprite[] friendsIcon;
    public Image pgbarFriendIcon;
    public GameObject ProgressbarObject;
    public RectTransform pgbarRect;
    public GameObject ScreenShotWindow;
    public GameObject RescueMessage;
    public GameObject LevelStartMessage;
    public Image RescueTimePlayerName, LevelStartIndex, LevelStartPlayerName;
    public GameObject LevelStartMessage_AfterCharacter;
    public Text Level_text;
    public GameObject RevivePopup;
    public Image timerBar;
    public Image videoIcon;

    #endregion



    #region DefaultMethods
    private void OnEnable()
    {
        // Any mouse press while this component is enabled dismisses both level-start banners,
        // whether or not one is showing.
        InputManager.mouseDown += DisableLevelStartMessage;
    }

    private void OnDisable()
    {
        InputManager.mouseDown -= DisableLevelStartMessage;

    }
    void BackkeyClicked()
    {
        MyDebug.LogBlue("GamePalyView back Called");
    }

    #endregion

    #region Custom_Methods

    public override void Show()
    {
        base.Show();
        InputManager.BackKeyClicked += BackkeyClicked;
        // These are called by name, so renaming StartGame or EnableTutorial means updating the
        // strings; the zero delay defers the call instead of running it inline.
        Invoke("StartGame", 0);
        MyDebug.Log("Called");
        Invoke("EnableTutorial", 1.2f);

        // Ten or more rescued friends hides the bar. Below that, the count (0 to 9) indexes
        // friendsIcon, so the array needs at least ten sprites.
        if (DataManager.me.TotalRescuedFriends > 9)
        {
            UIManager.GetView<GamePlayView>().ProgressbarObject.SetActive(false);
        }
        else
        {
            ProgressImage.fillAmount = 0;
            pgbarFriendIcon.sprite = friendsIcon[DataManager.me.TotalRescuedFriends];
        }

        if (!GameManager.me.isImmidiateAfterRevive)
        {
            if (DataManager.me.TotalRescuedFriends < 10)
                StartCoroutine(ShowLevelStartMessage());
            else
                StartCoroutine(ShowLevelStartMessageafterLevel10());
        }
        else
        {
            // The cast makes the division floating point: at pillar 3 of 5 the fill target is 0.6,
            // where integer division would give 0.
            float temp = (float)GameManager.me.pillarNo / GameManager.me.CharacterUnlockAfterNoofBuilding;
            StartCoroutine(GameManager.me.LerpProgressImage(temp));
        }
    }

    public IEnumerator ScreensShotEffect()
    {
        yield return new WaitForSeconds(0.7f);
        // After a 0.7 s pause the window slides to anchored position (700, 700) over 1 s;
        // ResetPosofSsWindow returns it to (0, 0) for the next shot.
        ScreenShotWindow.GetComponent<RectTransform>().DOAnchorPosX(700, 1f);
        ScreenShotWindow.GetComponent<RectTransform>().DOAnchorPosY(700, 1f);

    }
    public void ResetPosofSsWindow()
    {
        ScreenShotWindow.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

    }
    public IEnumerator ShowPlayerRescueMessage()
    {
        // The rescued count is the index into CharacterNames, so it must be below that array's
        // length.
        RescueTimePlayerName.sprite = FriendsManager.me.CharacterNames[DataManager.me.TotalRescuedFriends];

        RescueMessage.SetActive(true);


        DG.Tweening.ShortcutExtensions46.DOAnchorPosY(RescueMessage.GetComponent<RectTransform>(), -530, 1.5f);
        MyDebug.LogBlue("ShowAd Called");
        AdsManager.me.ShowLevelCompleteAd();
        // The 1.6 s wait outlasts the 1.5 s slide, so the banner reaches y = -530 before it is
        // hidden.
        yield return new WaitForSeconds(1.6f);
        RescueMessage.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        if (DataManager.me.TotalRescuedFriends < 10)
            StartCoroutine(ShowLevelStartMessage());
        else
            StartCoroutine(ShowLevelStartMessageafterLevel10());
    }

    public IEnumerator ShowLevelStartMessage()
    {
        // In the shown paths this runs only with fewer than ten rescued friends, so both sprite
        // arrays are read at indexes 0 to 9.
        LevelStartIndex.sprite = FriendsManager.me.CharacterLevelIndexes[DataManager.me.TotalRescuedFriends];
        LevelStartPlayerName.sprite = FriendsManager.me.CharacterNames[DataManager.me.TotalRescuedFriends];
        LevelStartMessage.SetActive(true);
        DG.Tweening.ShortcutExtensions46.DOAnchorPosY(LevelStartMessage.GetComponent<RectTransform>(), -530, 1.5f);
        yield return new WaitForSeconds(1.6f);

    }
    public IEnumerator ShowLevelStartMessageafterLevel10()
    {
        Level_text.text = DataManager.me.CurrentPlayerLevel.ToString();
        LevelStartMessage_AfterCharacter.SetActive(true);
        yield return new WaitForSeconds(1.6f);
    }

    void DisableLevelStartMessage()
    {
        LevelStartMessage.SetActive(false);
        LevelStartMessage_AfterCharacter.SetActive(false);
        ResetMessageFrames();
    }

    void ResetMessageFrames()
    {
        // Both banners go back to y = -600, so each slide to -530 starts from the same place.
        LevelStartMessage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -600);
        RescueMessage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -600);
    }

    public void RainOrSnow()
    {
        int num = Random.Range(0, 2);
        // Themes 2 and 4 get rain and every other theme gets snow; each branch also turns off the
        // other effect.
        if (GameManager.me.themeNo == 2 || GameManager.me.themeNo == 4)
        {
            GameManager.IsRaining = true;
            GameManager.me.rainScript.RainIntensity = 0.3f;
            GameManager.me.snowParticle.Stop();
        }
        else
        {
            GameManager.IsRaining = false;
            GameManager.me.snowParticle.Play();
            GameManager.me.rainScript.RainIntensity = 0;
        }
    }
    public void StopRainOrSnow()
    {
        GameManager.IsRaining = false;
        GameManager.me.snowParticle.Stop();
        GameManager.me.rainScript.RainIntensity = 0;
    }
    void EnableTutorial()
    {
        TutorialText.DOColor(new Color(0f, 0f, 0f, 255f), 0.2f).SetEase(Ease.InBounce);
    }
    public void DisbleTutorial()
    {
        TutorialText.DOColor(new Color(0f, 0f, 0f, 0f), 0.2f).SetEase(Ease.InOutBounce);
    }
    void StartGame()
    {
        // Enables game input, activates the current building and puts the camera back at the
        // origin with z = -10.
        InputManager.GameInput = true;
        GameManager.me.CurrentBuilding.SetActive(true);
        Camera.main.transform.position = new Vector3(0f, 0f, -10f);
    }

    #endregion



    public override void Hide()
    {
        base.Hide();
        InputManager.BackKeyClicked -= BackkeyClicked;
        // Weather is stopped here so rain or snow does not carry over into other screens.
        GameManager.me.rainScript.RainIntensity = 0;
        GameManager.me.snowParticle.Stop();
    }
}
