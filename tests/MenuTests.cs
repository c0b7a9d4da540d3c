/*
 * Menu tests click through the main menu's buttons and keys and check the state each one leaves.
 * They often start a second session on the same data folder to prove that the choice was saved.
 * Claimed writes the prefs that a past daily-reward claim would leave.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu's jobs: sound, shop, store panel, daily bonus wheel, daily reward, back key, popups.</summary>
public class MenuTests
{
	static string Dir() => Environment.GetEnvironmentVariable("GAME_DATA_DIR");

	[Fact]
	public void SoundButtonTurnsTheSoundOffAndItStaysOff()
	{
		Session s = Play.Start();
		AudioSource effects = SoundManager.instance.GetComponent<AudioSource>();
		Assert.True(s.Click("Sound_Btn"));
		Assert.False(SoundManager.isSoundOn);
		Assert.True(DataManager.me.SoundOffImage.gameObject.activeSelf);
		Assert.True(SoundManager.instance.BgSound.mute);
		Assert.Equal("buttonSound", effects.lastPlayed.name);
		Assert.True(s.Click("Shop_Btn"));
		Assert.Equal("buttonSound", effects.lastPlayed.name);
		// lastPlayed staying buttonSound after PlayFlip shows that no flip clip was played with
		// sound off.
		SoundManager.instance.PlayFlip();
		Assert.Equal("buttonSound", effects.lastPlayed.name);

		// A new session on the same folder starts with the sound still off, and one click turns it
		// back on.
		Session again = Play.Start(Dir());
		Assert.False(SoundManager.isSoundOn);
		Assert.True(DataManager.me.SoundOffImage.gameObject.activeSelf);
		Assert.True(SoundManager.instance.BgSound.mute);
		Assert.True(again.Click("Sound_Btn"));
		Assert.True(SoundManager.isSoundOn);
		Assert.False(SoundManager.instance.BgSound.mute);
	}

	[Fact]
	public void ShopPutsTheChosenHelmetOnTheHeroAndKeepsIt()
	{
		Session s = Play.Start();
		Assert.True(s.Click("Shop_Btn"));
		Assert.False(s.Game.GameplayObjects.activeSelf);
		Assert.True(Play.Shown<ShopScreenView>());
		// The Helmet4 button stores index 4 and shows the attachment named Helmet7 on the hero,
		// which a reopened session restores.
		Assert.True(s.Click("Helmet4"));
		Assert.Equal(4, DataManager.me.currentHalmet);
		Assert.Equal("Helmet7", s.Scene.Hero.char_Animation.skeleton.GetAttachmentName("Helmet"));
		s.Key(KeyCode.Escape);
		Assert.True(Play.Shown<MainMenuView>());
		Assert.True(s.Game.GameplayObjects.activeSelf);
		Assert.True(s.Click("Shop_Btn"));
		Assert.True(s.Click("Home_Btn"));
		Assert.True(Play.Shown<MainMenuView>());
		Assert.False(Engine.QuitRequested);

		Session again = Play.Start(Dir());
		Assert.Equal("Helmet7", again.Scene.Hero.char_Animation.skeleton.GetAttachmentName("Helmet"));
	}

	[Fact]
	public void StorePanelSlidesInAndOutOnAPressOutsideOrBack()
	{
		Session s = Play.Start();
		RectTransform panel = UIManager.GetView<IAPScreenView>().UIPanel;
		Assert.True(s.Click("IAP_Panel_Btn"));
		s.Frames(40);
		Assert.Equal(Vector2.zero, panel.anchoredPosition);
		// A press at the screen middle, inside the panel, keeps it open; a press at the corner
		// closes it and slides it to y 4000.
		Input.mousePosition = new Vector3(540, 960, 0);
		s.Hold(1);
		Assert.True(Play.Shown<IAPScreenView>());
		Input.mousePosition = new Vector3(20, 20, 0);
		s.Hold(1);
		s.Frames(20);
		Assert.False(Play.Shown<IAPScreenView>());
		Assert.Equal(new Vector2(0, 4000), panel.anchoredPosition);
		Assert.True(s.Click("IAP_Panel_Btn"));
		s.Key(KeyCode.Escape);
		Assert.False(Play.Shown<IAPScreenView>());
		Assert.True(Play.Shown<MainMenuView>());
		Assert.False(Engine.QuitRequested);
		Assert.Equal(0, DataManager.me.removeAds);
	}

	[Fact]
	public void WheelSpinPaysAPrizeOnceADay()
	{
		Session s = Play.Start();
		Assert.True(s.Click("SpinWheel"));
		Assert.True(Play.Shown<DailyBonusView>());
		Assert.True(s.Click("Spin_Btn"));
		int stars = DataManager.me.CurrentStar;
		// On fresh data the count after one spin is checked against the wheel's prize list, so the
		// whole balance must be a single prize.
		Assert.Contains(stars, UIManager.GetView<DailyBonusView>().GetComponentInChildren<FortuneWheelManager>().prizes);
		Assert.False(s.Click("Spin_Btn"));
		Assert.False(s.Click("DailySpin_Btn"));
		Assert.Equal(stars, DataManager.me.CurrentStar);
		UIManager.GetView<PopUpView>().ShowPopUp("Hello", true);
		// Escape closes the popup first and leaves the wheel view; a second Escape returns to the
		// menu.
		s.Key(KeyCode.Escape);
		Assert.True(Play.Shown<DailyBonusView>());
		Assert.False(Play.Shown<PopUpView>());
		s.Key(KeyCode.Escape);
		Assert.True(Play.Shown<MainMenuView>());

		Session again = Play.Start(Dir());
		Assert.True(again.Click("SpinWheel"));
		Assert.False(again.Click("Spin_Btn"));
		Assert.True(again.Click("Home_Btn"));
		Assert.True(Play.Shown<MainMenuView>());
	}

	[Fact]
	public void BackOnTheMenuQuitsAndThePopupClosesOnOkOrCancel()
	{
		Session s = Play.Start();
		UIManager.GetView<PopUpView>().ShowPopUp("Hello", true);
		Assert.Contains("[PopUpView] Description: Hello;", s.Describe());
		Assert.True(s.Click("Ok_Btn"));
		Assert.False(Play.Shown<PopUpView>());
		UIManager.GetView<PopUpView>().ShowPopUp("Hello", false);
		Assert.False(UIManager.GetView<PopUpView>().ok_btn.gameObject.activeSelf);
		Assert.True(s.Click("Cancel_Btn"));
		Assert.False(Play.Shown<PopUpView>());
		s.Key(KeyCode.Escape);
		Assert.True(Engine.QuitRequested);
	}

	static int Today => DateTime.Now.Day;
	static int Month => DateTime.Now.Month;

	/// <summary>
	/// Writes the prefs that a past claim would leave: launched before, Count as given, and the day
	/// and month of the claim.
	/// </summary>
	static void Claimed(int day, int month, int count)
	{
		PlayerPrefs.SetInt("FirstLaunchs", 1);
		PlayerPrefs.SetInt("Dailyfirst", 1);
		PlayerPrefs.SetInt("rewardedCoins", 10);
		PlayerPrefs.SetInt("Count", count);
		PlayerPrefs.SetInt("Dailyreward", day);
		PlayerPrefs.SetInt("Dailyrewardmonth", month);
	}

	/// <summary>
	/// A kept streak pays 10 times the saved Count and doubles it, so Count 4 pays 40 and saves 8.
	/// A first launch, a gap or Count 128 pays 10 and saves 2, and the same day pays nothing.
	/// </summary>
	[Theory]
	[InlineData("first launch", 10, 2)]
	[InlineData("same day", 0, 4)]
	[InlineData("next day", 40, 8)]
	[InlineData("a gap", 10, 2)]
	[InlineData("a new month", 40, 8)]
	[InlineData("streak over", 10, 2)]
	public void DailyRewardFollowsTheSavedDay(string when, int paid, int nextCount)
	{
		DateTime yesterday = DateTime.Now.AddDays(-1);
		// This is a day five away from today in the same month, never today or yesterday: on the
		// 3rd it is the 8th, and on the 20th it is the 15th.
		int other = Today > 5 ? Today - 5 : Today + 5;
		Session s = Play.Start(null, () =>
		{
			if (when == "same day") Claimed(Today, Month, 4);
			if (when == "next day") Claimed(yesterday.Day, yesterday.Month, 4);
			if (when == "a gap") Claimed(other, Month, 4);
			if (when == "a new month") Claimed(other, Month - 1, 4);
			if (when == "streak over") Claimed(yesterday.Day, yesterday.Month, 128);
		});
		// Click returns whether the button acted, so the first click succeeds only when stars are
		// paid, and the second click is always refused.
		Assert.Equal(paid > 0, s.Click("DailyReward_Btn"));
		Assert.Equal(paid, DataManager.me.CurrentStar);
		Assert.Equal(nextCount, PlayerPrefs.GetInt("Count"));
		Assert.False(s.Click("DailyReward_Btn"));
		Assert.Equal(paid, DataManager.me.CurrentStar);
	}

	[Theory]
	[InlineData("same day", false)]
	[InlineData("an earlier day", true)]
	[InlineData("a new month", true)]
	[InlineData("a later month last year", true)]
	public void WheelOpensOnceADay(string when, bool open)
	{
		Session s = Play.Start(null, () =>
		{
			// Month % 12 + 1 is next month, with December wrapping to 1; with today's date that
			// saved day lies later in the calendar and is read as last year.
			PlayerPrefs.SetInt("LastClamiedMonth", when == "a new month" ? Month - 1 : when == "a later month last year" ? Month % 12 + 1 : Month);
			PlayerPrefs.SetInt("LastClamiedDate", when == "same day" || when == "a later month last year" ? Today : when == "a new month" ? 31 : Today - 1);
		});
		Assert.True(s.Click("SpinWheel"));
		Assert.Equal(open, s.Click("Spin_Btn"));
	}
}
