/*
 * Captures the screen into PNG files under persistentDataPath and passes them to NativeShare for
 * sharing. Screenshot runs GetScreenshot, which reads the finished frame into a texture and saves
 * it under a timestamped name. It records that path in one of two fields, and for non-game-over
 * captures it also shows the image in both popups. Share later waits for the recorded file and
 * shares it. ShareScreenshotWithText takes a separate route through ScreenCapture with a fixed
 * file name, and Clear_SavedScreenShots deletes every PNG in that folder.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class NativeSharing : MonoBehaviour
{
    public GameObject ScreenshotPoup, ScreenshotPopup_GamePlay;
    public Image screenshotIMG;
    public Image ScreenShot_img;
    /// <summary>
    /// Set by Save_Screenshot. Share reads it, so Screenshot with the same flag must run first.
    /// </summary>
    string pathOfScreenShot;
    string pathOfScreenShotGameOver;
    public string ScreenshotName = "Urbancross_screenshot.png";
    private void Start()
    {

    }

    private void Update()
    {

    }

    public void Share(bool isGameOver)
    {
        if (isGameOver)
            StartCoroutine(DelayedShare_Image(pathOfScreenShotGameOver, true));
        else
            StartCoroutine(DelayedShare_Image(pathOfScreenShot, false));
    }

    void SetBox(Texture2D texture)
    {
        ScreenshotPoup.SetActive(true);
        ScreenshotPopup_GamePlay.SetActive(true);
        Debug.Log("Sprite Set....");
        // The rect covers the whole texture, pivot (0,0) is the bottom-left corner, and 100 is
        // pixels per unit. The same sprite is assigned to both images.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.0f, 0.0f), 100.0f);
        Debug.Log("Sprite created");
        screenshotIMG.sprite = sprite;
        ScreenShot_img.sprite = sprite;
        SoundManager.instance.PlayScreenCaptureSound();
        StartCoroutine(UIManager.GetView<GamePlayView>().ScreensShotEffect());
    }

    public void Screenshot(bool isGameOver)
    {
        if(isGameOver)
            StartCoroutine(GetScreenshot(isGameover: true));
        else
            StartCoroutine(GetScreenshot(isGameover: false));
    }

    float width
    {
        get
        {
            return Screen.width;
        }
    }

    float height
    {
        get
        {
            return Screen.height;
        }
    }

    public IEnumerator GetScreenshot(bool isGameover)
    {
        //capture the screenshot
        yield return new WaitForEndOfFrame();
        // Waiting for the end of the frame lets ReadPixels copy a fully rendered frame. RGB24
        // drops alpha, and the final false means no mipmaps.
        Texture2D screenshot = new Texture2D((int)width, (int)height, TextureFormat.RGB24, false);
        screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
        // Apply uploads the read pixels to the GPU, which the sprite shown by SetBox needs.
        screenshot.Apply();
        if (isGameover)
        {
            Save_Screenshot(screenshot, true);
            // The game-over texture is only needed for its file, so it is freed. The other one is
            // kept because SetBox builds sprites from it.
            Destroy(screenshot);
        }
        else
        {
            Save_Screenshot(screenshot, false);
            SetBox(screenshot);
        }
    }

    private void Save_Screenshot(Texture2D screenshot, bool isGameOver)
    {
        string screenShotPath;
        if (isGameOver)
        {
            // The name is day-month-year_hour:minute:second, then "_GameOver", then
            // ScreenshotName. Two captures of the same kind within one second get the same name,
            // and the later write replaces the earlier file.
            screenShotPath = Application.persistentDataPath + "/" + DateTime.Now.ToString("dd-MM-yyyy_HH:mm:ss") + "_GameOver" + ScreenshotName;
            pathOfScreenShotGameOver = screenShotPath;
        }
        else
        {
            screenShotPath = Application.persistentDataPath + "/" + DateTime.Now.ToString("dd-MM-yyyy_HH:mm:ss") + "_HighScore" + ScreenshotName;
            pathOfScreenShot = screenShotPath;
        }
        // The write is synchronous, so a pending Share coroutine polling for this path cannot see
        // a half-written file.
        File.WriteAllBytes(screenShotPath, screenshot.EncodeToPNG());
    }

    public void Clear_SavedScreenShots()
    {
        string screenShotPath = Application.persistentDataPath;
        DirectoryInfo folder = new DirectoryInfo(screenShotPath);
        // This matches every PNG in persistentDataPath, not only captures made by this class.
        FileInfo[] files = folder.GetFiles("*.png");
        foreach (FileInfo file in files)
        {
            File.Delete(file.FullName);
        }
        ScreenshotPoup.SetActive(false);
    }

    public void ShareScreenshotWithText(string text)
    {
        string screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;

        // Removing the old file first makes delayedShare's existence check wait for the new
        // capture rather than succeed at once on a stale file.
        if (File.Exists(screenShotPath))
            File.Delete(screenShotPath);

        ScreenCapture.CaptureScreenshot(ScreenshotName);

        StartCoroutine(delayedShare(screenShotPath, text));
    }

    IEnumerator delayedShare(string screenShotPath, string text)
    {
        // wait until screenshot is captured
        while (!File.Exists(screenShotPath))
            yield return new WaitForSeconds(.05f);

        NativeShare.Share(text, screenShotPath, string.Empty, string.Empty, "image/png", true, string.Empty);
    }

    IEnumerator DelayedShare_Image(string screenShotPath, bool isGameOver)
    {
        // wait until screenshot is captured
        while (!File.Exists(screenShotPath))
            yield return new WaitForSeconds(.05f);

        // Polling every 0.05 seconds continues until the file exists, then the image is handed to
        // the share sheet with a caption and a chooser title.
        NativeShare_Image(screenShotPath);
    }

    void NativeShare_Image(string screenShotPath)
    {
        string ImagePath = String.Empty;
        string CaptionText = String.Empty;
        string MyURL = String.Empty;
        string sharingAppSelection = "Select sharing app";
        CaptionText = "UrbanCross";
        NativeShare.Share(ImagePath, screenShotPath, MyURL, CaptionText, "image/png", true, sharingAppSelection);
    }
}
