/*
 * Run-end tests miss a landing on purpose and follow what comes after: the revive popup when ads
 * are on, the game-over screen, revive, replay, home and the Escape key. Missed makes one plain
 * landing and then aims the tip past the roof, so each of those runs ends with a score of 1.
 * Crossing instead taps during the walk to flip the hero under the bridge and back.
 */
using System.IO;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>A run ends: a miss, the revive popup, the game-over screen, revive, replay, home and the flip.</summary>
public class RunEndTests
{
	static Session Missed(bool adsOn = true, System.Action saved = null)
	{
		Session s = Play.Start(null, saved);
		// The flag is set before play starts, and it decides whether the miss offers a revive
		// first.
		s.Game.isAdsEnabledMaster = adsOn;
		Play.NextBuildings(s, 0);
		Play.StartPlaying(s);
		Play.Round(s, Play.Plain);
		// Miss puts the tip 1 past the roof's middle, beyond its 0.6 half-width, so the hero
		// falls.
		Play.Round(s, Play.Miss);
		Assert.Equal(CharacterState.dead, s.Scene.Hero.characterState);
		return s;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MissEndsTheRunWithTheRevivePopupOnlyWhenAdsAreOn(bool adsOn)
	{
		Session s = Missed(adsOn);
		GamePlayView play = UIManager.GetView<GamePlayView>();
		Play.Until(() => play.RevivePopup.activeSelf || Play.Shown<GameOverView>());
		Assert.Equal(adsOn, play.RevivePopup.activeSelf);
		Assert.Equal(!adsOn, Play.Shown<GameOverView>());
		Assert.Equal(RigidbodyType2D.Dynamic, s.Scene.Hero.GetComponent<Rigidbody2D>().bodyType);
		// The final score reaches the Facebook event, the Play Games leaderboard and one saved
		// game-over screenshot.
		Assert.Equal(1, FB.LoggedEvents.Single(e => e.Name == "Score").Parameters["Score"]);
		Assert.Equal(1, PlayGamesPlatform.Instance.BestScores.Values.Single());
		Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*_GameOver*.png"));
		if (adsOn)
		{
			// With ads on, the popup holds the screen for at least 250 frames before the game-over
			// view replaces it.
			s.Frames(250);
			Assert.False(Play.Shown<GameOverView>());
			Play.Until(() => Play.Shown<GameOverView>(), 100);
			Assert.True(Play.Shown<GameOverView>());
			Assert.False(play.RevivePopup.activeSelf);
		}
		Assert.Contains("ScoreText: 1; BestText: 1;", s.Describe());
		s.Frames(70);
		Assert.DoesNotContain("interstitial shown at GameOver", Play.Log.ToString());
	}

	[Fact]
	public void GameOverInterstitialShowsWithTwoFriendsRescued()
	{
		// With two friends rescued, the game-over interstitial appears between 50 and 70 frames
		// after the popup is closed.
		Session s = Missed(true, () => PlayerPrefs.SetInt("RescuedFriends", 2));
		Play.Until(() => UIManager.GetView<GamePlayView>().RevivePopup.activeSelf);
		Assert.True(s.Click("CloseRevive_Btn"));
		s.Frames(50);
		Assert.DoesNotContain("interstitial shown at GameOver", Play.Log.ToString());
		s.Frames(20);
		Assert.Contains("interstitial shown at GameOver", Play.Log.ToString());
	}

	[Fact]
	public void ReviveStandsTheHeroOnHisBuildingAndPlayGoesOn()
	{
		Session s = Missed();
		GameObject from = s.Game.PreviousBuilding;
		Play.Until(() => UIManager.GetView<GamePlayView>().RevivePopup.activeSelf);
		Assert.True(s.Click("Revive_Btn"));
		// Revive stands the hero at the friend point of the roof he fell from and resets the
		// bridge to that roof's edge.
		Assert.Equal(from.GetComponent<Building>().friendSpawnPoint.position, s.Scene.Hero.transform.position);
		Assert.False(UIManager.GetView<GamePlayView>().RevivePopup.activeSelf);
		Assert.Equal(BridgeState.IntialSteady, s.Game.Bridge.GetComponent<Bridge>().bridgeState);
		Assert.Equal(from.GetComponent<Building>().BridgePoint.position, s.Game.Bridge.transform.position);
		s.Frames(400);
		Assert.False(Play.Shown<GameOverView>());
		// The landing after a revive leaves the building count as it was.
		int buildings = s.Game.BuildingParent.Cast<Transform>().Count();
		Play.Round(s, Play.Plain);
		Assert.Equal(2, DataManager.me.Score);
		Assert.Equal(buildings, s.Game.BuildingParent.Cast<Transform>().Count());
	}

	[Fact]
	public void CloseOnThePopupGoesToTheGameOverScreen()
	{
		Session s = Missed();
		Play.Until(() => UIManager.GetView<GamePlayView>().RevivePopup.activeSelf);
		Assert.True(s.Click("CloseRevive_Btn"));
		Assert.True(Play.Shown<GameOverView>());
		s.Frames(400);
		Assert.True(Play.Shown<GameOverView>());
	}

	[Fact]
	public void ReplayStartsAFreshRunAndHomeAndBackGoToTheMenu()
	{
		Session s = Missed(false);
		Play.Until(() => Play.Shown<GameOverView>());
		Assert.True(s.Click("Replay_Btn"));
		Play.Until(() => InputManager.GameInput);
		Assert.True(Play.Shown<GamePlayView>());
		Assert.Equal(0, DataManager.me.Score);
		// Replay restores the first bridge point, the hero's starting point and a static body.
		Assert.Equal(s.Game.firstBridgePoint, s.Game.Bridge.transform.position);
		Assert.Equal(s.Game.playerInitalPoint, s.Scene.Hero.transform.position);
		Assert.Equal(RigidbodyType2D.Static, s.Scene.Hero.GetComponent<Rigidbody2D>().bodyType);
		Play.Round(s, Play.Plain);
		Assert.Equal(1, DataManager.me.Score);

		Play.Round(s, Play.Miss);
		Play.Until(() => Play.Shown<GameOverView>());
		Assert.True(s.Click("Home_Btn"));
		Assert.True(Play.Shown<MainMenuView>());
		Play.StartPlaying(s);
		// The first bridge after a restart missed, then a revive.
		s.Game.isAdsEnabledMaster = true;
		Play.Round(s, Play.Miss);
		Play.Until(() => UIManager.GetView<GamePlayView>().RevivePopup.activeSelf);
		Assert.True(s.Click("Revive_Btn"));
		Assert.Equal(s.Game.PreviousBuilding.GetComponent<Building>().friendSpawnPoint.position, s.Scene.Hero.transform.position);
		Assert.True(Play.Shown<GamePlayView>());
		// Ads go off again so that the next miss goes straight to game over; the 400 frames let
		// the revived round settle before that miss.
		s.Game.isAdsEnabledMaster = false;
		s.Frames(400);
		Play.Round(s, Play.Miss);
		Play.Until(() => Play.Shown<GameOverView>());
		// Escape on the game-over screen returns to the menu and does not quit.
		s.Key(KeyCode.Escape);
		Assert.True(Play.Shown<MainMenuView>());
		Assert.False(Play.Shown<GameOverView>());
		Assert.False(Engine.QuitRequested);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Holds for a landing in the middle of the next roof, then taps the given frames into the crossing.</summary>
	static Session Crossing(params int[] taps)
	{
		Session s = Play.Start();
		Play.StartPlaying(s);
		s.Hold(Play.FramesTo(s, Play.Plain));
		Play.Until(() => s.Scene.Hero.characterState == CharacterState.WalkingtoNextBuilding);
		int done = 0;
		// Taps are frame offsets from the start of the walk, and each one-frame hold counts as two
		// frames, so Crossing(2, 10) waits 2 frames, taps, waits 6 and taps again.
		foreach (int at in taps) { s.Frames(at - done); s.Hold(1); done = at + 2; }
		Play.Settle(s);
		return s;
	}

	[Fact]
	public void FlipUnderTheBridgeAndBackLands()
	{
		// Two taps flip the hero under the bridge and back, so he lands upright and scores.
		Session s = Crossing(2, 10);
		Assert.Equal(1, DataManager.me.Score);
		Assert.True(s.Scene.Hero.transform.localScale.y > 0);
	}

	[Fact]
	public void ArrivingFlippedEndsTheRun()
	{
		// One tap leaves him flipped on arrival, so the run ends at 0 and the revive popup
		// follows.
		Session s = Crossing(2);
		Assert.Equal(CharacterState.dead, s.Scene.Hero.characterState);
		Assert.Equal(CharacterFlipState.Flipped, s.Scene.Hero.characterFlipState);
		Assert.Equal(0, DataManager.me.Score);
		Play.Until(() => UIManager.GetView<GamePlayView>().RevivePopup.activeSelf);
		Assert.True(UIManager.GetView<GamePlayView>().RevivePopup.activeSelf);
	}

	[Fact]
	public void OneFlipAPress()
	{
		Session s = Play.Start();
		Play.StartPlaying(s);
		s.Hold(10);
		Play.Until(() => s.Scene.Hero.characterState == CharacterState.WalkingtoNextBuilding);
		Input.MouseHeld = true;
		s.Frames(5);
		Assert.Equal(CharacterFlipState.Flipped, s.Scene.Hero.characterFlipState);
		Input.MouseHeld = false;
	}
}
