/*
 * Bonus tests play whole sessions through the Play helpers and check what the game pays for
 * perfect landings, gift boxes and stars picked up over the gaps. Each test starts on fresh data
 * and, where needed, counts the static CheckLanding events with local counters. It then holds the
 * bridge for a computed number of frames and reads the score, the stars and the scene objects.
 * UnderTheStar sets up both star tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Perfect landings, gift boxes and stars on the way.</summary>
public class BonusTests
{
	[Fact]
	public void PerfectLandingDropsTheEnemiesAndFliesTheStarsToTheCounter()
	{
		Session s = Play.Start();
		Play.StartPlaying(s);
		GameObject enemy = Play.Next(s).GetComponentInChildren<EnemyCharacter>().gameObject;
		var stars = s.Game.BuildingParent.GetComponentsInChildren<BuildingStars>();
		Assert.Equal(2, stars.Length);
		int landings = 0;
		CheckLanding.OnPerfectLanding += () => landings++;
		// A fromMiddle of 0 aims the tip at the exact middle of the next roof, inside the 0.1
		// perfect zone, so one perfect landing is raised.
		Play.Round(s, 0f);
		Assert.Equal(1, landings);
		// Unity's overloaded equality reports a destroyed object as null, so this checks that the
		// enemy on the next building was removed; the same holds for the stars below.
		Assert.True(enemy == null);
		s.Frames(60);
		// Both starting buildings' stars listen until the hero leaves the first one.
		Assert.Equal(2 * 5, DataManager.me.CurrentStar);
		Assert.All(stars, star => Assert.True(star == null));
		Assert.Equal("10", DataManager.me.star_GamePlay_text.text);
	}

	[Fact]
	public void OnlyOneBonusALandingUntilTheHeroArrives()
	{
		Session s = Play.Start();
		Play.StartPlaying(s);
		int landings = 0, gifts = 0;
		CheckLanding.OnPerfectLanding += () => landings++;
		CheckLanding.OnGiftLanding += () => gifts++;
		CheckLanding tip = s.Game.Bridge.GetComponentInChildren<CheckLanding>();
		// The tip is moved straight onto the next building, so IsOnBuilding can be called by hand
		// without growing a bridge.
		tip.transform.position = Play.Next(s).transform.position;
		// A gift box on the perfection point: the perfect landing takes the one bonus.
		Object.Instantiate(s.Game.GiftBoxPrefab[0], s.Game.CurrentBuilding.transform).transform.position = tip.transform.position;
		Assert.True(tip.IsOnBuilding());
		Assert.True(tip.IsOnBuilding());
		Assert.Equal(1, landings);
		Assert.Equal(0, gifts);
		Assert.False(GameManager.LookForIsLastBridgePerfect);
	}

	[Fact]
	public void GiftBoxAddsItsBonusAndGoesWhenTheHeroMovesOn()
	{
		Session s = Play.Start(null, () => PlayerPrefs.SetInt("RescuedFriends", 1));
		Play.NextBuildings(s, 0);
		Play.StartPlaying(s);
		Play.Round(s, Play.Plain);
		int score = DataManager.me.Score;
		GameObject building = s.Game.CurrentBuilding;
		GiftBox gift = building.GetComponentInChildren<GiftBox>();
		Assert.False(building.GetComponent<Building>().EnemyGroup[0].activeSelf);
		Building b = building.GetComponent<Building>();
		// The offset is the gift's x minus the roof's middle, so the tip comes down right on the
		// gift box.
		Play.Round(s, gift.transform.position.x - (b.TargetPoint.position.x + b.BridgePoint.position.x) / 2);
		// 1 + 1 friend for the landing, 1 * 2 + 2 for the gift.
		Assert.Equal(score + 2 + 4, DataManager.me.Score);
		s.Frames(100);
		Assert.True(s.Game.fireworks[0].isPlaying);
		Assert.Contains(Engine.AllObjects, g => g.name == "Perfect(Clone)" && g.GetComponentInChildren<TextMesh>().text == "+ 4");
		Assert.True(gift != null);
		Play.Round(s, Play.Plain);
		Assert.True(gift == null);
	}

	/// <summary>A star in every gap; the hero flips under it while crossing.</summary>
	static Session UnderTheStar(bool flipBack)
	{
		Session s = Play.Start();
		Play.NextBuildings(s, 0);
		s.Game.collectableManager.collectableChances = 10;
		s.Game.collectableManager.DistanceRatio = new System.Collections.Generic.List<float> { 2f };
		Play.StartPlaying(s);
		Play.Round(s, Play.Plain);
		Assert.Equal(1, s.Game.StarParent.childCount);
		// The test holds without settling and then waits for the walk, so the presses below land
		// while the hero is crossing.
		s.Hold(Play.FramesTo(s, Play.Plain));
		Play.Until(() => s.Scene.Hero.characterState == CharacterState.WalkingtoNextBuilding);
		// A one-frame press during the walk flips the hero under the bridge, where he passes the
		// star.
		s.Hold(1);
		Play.Until(() => s.Scene.Hero.transform.position.x > s.Game.StarParent.GetChild(0).position.x + 0.2f);
		// Without this second press he arrives flipped and the run ends.
		if (flipBack) s.Hold(1);
		return s;
	}

	[Fact]
	public void CollectedStarCountsWhenTheHeroArrives()
	{
		Session s = UnderTheStar(true);
		Assert.Equal(0, DataManager.me.CurrentStar);
		Play.Settle(s);
		// A score of 2 comes from the setup's plain landing and this crossing; the star counts
		// only now that he has arrived.
		Assert.Equal(2, DataManager.me.Score);
		Assert.Equal(1, DataManager.me.CurrentStar);
	}

	[Fact]
	public void CollectedStarIsLostWhenTheRunEndsFirst()
	{
		Session s = UnderTheStar(false);
		Play.Settle(s);
		s.Frames(200);
		Assert.Equal(CharacterState.dead, s.Scene.Hero.characterState);
		Assert.Equal(0, DataManager.me.CurrentStar);
	}

	[Fact]
	public void NoStarsWhileTheyAreDisabledInTheStorePanel()
	{
		Session s = Play.Start();
		Play.NextBuildings(s, 0);
		s.Game.collectableManager.collectableChances = 10;
		Assert.True(s.Click("IAP_Panel_Btn"));
		Assert.True(s.Click("DisableStar_Btn"));
		Assert.Equal("ENABLE STAR", UIManager.GetView<IAPScreenView>().DisableStarText.text);
		Input.mousePosition = new Vector3(20, 20, 0);
		s.Hold(1);
		Assert.False(Play.Shown<IAPScreenView>());
		Play.StartPlaying(s);
		Play.Round(s, Play.Plain);
		Assert.Equal(0, s.Game.StarParent.childCount);
		UIManager.GetView<IAPScreenView>().DisableStar_Btn();
		Assert.Equal("DISABLE STAR", UIManager.GetView<IAPScreenView>().DisableStarText.text);
		Play.Round(s, Play.Plain);
		Assert.Equal(1, s.Game.StarParent.childCount);
	}
}
