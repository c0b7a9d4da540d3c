/*
 * Exercises screenshot capture and sharing, leaderboard sign-in and score submission, Facebook SDK
 * start-up, events and menu commands, pause and resume, and the C key capture, all inside a
 * running Session. Screenshot checks count the PNG files in Application.persistentDataPath through
 * Shots, so files left there by a session affect the counts.
 */
using System.IO;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>Screenshots and sharing, the leaderboard, Facebook, pause and the developer key.</summary>
public class ServiceTests
{
	static string[] Shots() => Directory.GetFiles(Application.persistentDataPath, "*.png");

	[Fact]
	public void FirstNewBestOfASessionIsCapturedShownAndShared()
	{
		Session s = Play.Start();
		Play.NextBuildings(s, 0);
		Play.StartPlaying(s);
		Play.Round(s, Play.Plain);
		// Assert.Single checks that the first new best made exactly one capture and also returns
		// that file's path.
		string shot = Assert.Single(Shots());
		Assert.Contains("_HighScore", shot);
		// The file's leading bytes are compared, so an empty or misnamed file fails.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(shot).Take(4));
		NativeSharing sharing = s.Game.nativeSharing;
		Assert.True(sharing.ScreenshotPoup.activeSelf && sharing.ScreenshotPopup_GamePlay.activeSelf);
		Assert.NotNull(sharing.ScreenShot_img.sprite);
		s.Frames(120);
		Assert.Equal(new Vector2(700, 700), UIManager.GetView<GamePlayView>().ScreenShotWindow.GetComponent<RectTransform>().anchoredPosition);
		Assert.Contains(SoundManager.instance.screenCaptureSound, new[] { SoundManager.instance.GetComponent<AudioSource>().lastPlayed });
		// A second new best in the same session must not capture again.
		Play.Round(s, Play.Plain);
		Assert.Single(Shots());

		Assert.True(s.Click("ShareBest_Btn"));
		Assert.Contains("NativeShare: file " + shot, Play.Log.ToString());
		sharing.ShareScreenshotWithText("beat me");
		s.Frames(5);
		Assert.Contains("body \"beat me\"", Play.Log.ToString());
		// Sharing with text writes a second file beside the high-score capture. Clearing then
		// removes every png and closes the popup.
		Assert.Equal(2, Shots().Length);
		sharing.Clear_SavedScreenShots();
		Assert.Empty(Shots());
		Assert.False(sharing.ScreenshotPoup.activeSelf);
	}

	[Fact]
	public void LeaderboardSignsInAtStartKeepsTheBestAndShowsIt()
	{
		Session s = Play.Start();
		Assert.True(Social.localUser.authenticated);
		Assert.Same(PlayGamesPlatform.Instance, Social.Active);
		// The lower, later score must not replace 7.
		LeaderboardScript.me.SubmitScore(7);
		LeaderboardScript.me.SubmitScore(3);
		Assert.True(s.Click("Leaderboard_Btn"));
		Assert.Contains("Leaderboards: YOUR_LEADERBOARD_ID: 7", Play.Log.ToString());
	}

	[Fact]
	public void FacebookActivatesAtStartAndOnResumeAndLogsEvents()
	{
		Session s = Play.Start();
		Assert.True(FB.IsInitialized);
		Assert.Single(Play.Log.ToString().Split('\n'), l => l.Trim() == "FB.ActivateApp");
		FacebookHandler.instance.LogCountryInWhichPlayerDiedEvent("Chile", 3);
		var e = FB.LoggedEvents.Last();
		Assert.Equal("CountryInWhichPlayerDied", e.Name);
		Assert.Equal("Chile", e.Parameters["Country"]);
		Assert.Equal(3, e.Parameters["TripCount"]);
		s.Run("gui Refresh Access Token");
		s.Run("gui Fetch Deferred App Link");
		Assert.Contains("Facebook result error: No user is signed in", Play.Log.ToString());
		Assert.Contains("Facebook result: No app link", Play.Log.ToString());

		Play.StartPlaying(s);
		s.Hold(10);
		// With Time.timeScale at 0, the bridge that was turning while the input was held must stay
		// frozen over 60 frames.
		Assert.True(s.Run("pause"));
		Assert.Equal(0, Time.timeScale);
		Quaternion turned = s.Game.Bridge.transform.rotation;
		s.Frames(60);
		Assert.Equal(turned, s.Game.Bridge.transform.rotation);
		Assert.True(s.Run("resume"));
		// Resuming logs a second ActivateApp on top of the one at start.
		Assert.Equal(2, Play.Log.ToString().Split('\n').Count(l => l.Trim() == "FB.ActivateApp"));
		Play.Settle(s);
		// The round in progress finishes after resume and scores 1.
		Assert.Equal(1, DataManager.me.Score);
	}

	[Fact]
	public void HoldingCSavesNumberedScreenshots()
	{
		Session s = Play.Start();
		Input.KeysHeld.Add(KeyCode.C);
		s.Frames(3);
		Input.KeysHeld.Clear();
		// Three frames with C held give one numbered file per frame, counting from 0.
		Assert.All(new[] { "Demo0.png", "Demo1.png", "Demo2.png" }, f => Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, f))));
	}
}
