/*
 * Round tests start play and land the bridge on roofs of equal, lower and taller height, checking
 * the score, the bridge's angle and where the hero ends up. NextBuildings fixes the prefab spawned
 * from then on, so each test knows the height of the coming roof.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The start and rounds of play: the bridge, its landing, the steps, the score.</summary>
public class RoundTests
{
	[Fact]
	public void StartThenTwoRoundsScoreAndTheBestIsKept()
	{
		Session s = Play.Start();
		string dir = Environment();
		Play.NextBuildings(s, 0);
		Assert.Contains("[MainMenuView]", s.Describe());
		Assert.Equal("Helmet1", s.Scene.Hero.GetComponent<CharacterAnimation>().skeleton.GetAttachmentName("Helmet"));
		Play.StartPlaying(s);
		Assert.Contains("[GamePlayView]", s.Describe());

		Play.Round(s, Play.Plain);
		Assert.Equal(1, DataManager.me.Score);
		Assert.Equal("1", DataManager.me.gameplay_highScore_text.text);
		Assert.Equal(3, s.Game.BuildingParent.childCount);
		float cameraX = Camera.main.transform.position.x;
		Play.Round(s, Play.Plain);
		Assert.Equal(2, DataManager.me.Score);
		Assert.True(Camera.main.transform.position.x > cameraX);

		// Reopening the folder read at the start shows that the best score of 2 was saved.
		Session again = Play.Start(dir);
		Assert.Equal(2, DataManager.me.BestScore);
		Assert.Contains("best 2", again.Describe());
		Assert.Empty(Engine.Errors);
	}

	static string Environment() => System.Environment.GetEnvironmentVariable("GAME_DATA_DIR");

	[Theory]
	[InlineData(0, NextBuildingHieght.equal)]
	[InlineData(2, NextBuildingHieght.small)]
	public void BridgeLiesFlatOnAnEqualOrLowerRoofAndTheHeroWalksOrSlidesThere(int prefab, NextBuildingHieght step)
	{
		Session s = Play.Start();
		Play.NextBuildings(s, prefab);
		Play.StartPlaying(s);
		Play.Round(s, Play.Plain);
		Assert.Equal(step, s.Game.nextBuildingHieght);
		// normal and equal are the same enum value, so an equal roof also reads as normal.
		Assert.Equal(NextBuildingHieght.normal == NextBuildingHieght.equal, true);
		GameObject bridge = s.Game.Bridge;
		Building next = Play.Next(s);
		Play.Round(s, Play.Plain);
		Assert.Equal(2, DataManager.me.Score);
		// At 270 degrees on z the bridge lies flat.
		Assert.Equal(270, Mathf.RoundToInt(bridge.transform.eulerAngles.z));
		Assert.Equal(next.BridgePoint.position.y, s.Scene.Hero.transform.position.y, 3);
		// The hero stops at the roof's BridgePoint height, 0.26 short of its x.
		Assert.Equal(next.BridgePoint.position.x - 0.26f, s.Scene.Hero.transform.position.x, 3);
	}

	[Fact]
	public void TallerRoofCapsTheBridgeAtItsEdgeAndTheChildBridgeLiesOnTop()
	{
		Session s = Play.Start();
		Play.NextBuildings(s, 1);
		Play.StartPlaying(s);
		Play.Round(s, Play.Plain);
		Assert.Equal(NextBuildingHieght.tall, s.Game.nextBuildingHieght);
		Bridge bridge = s.Game.Bridge.GetComponent<Bridge>();
		Building next = Play.Next(s);
		// On a taller roof the bridge's limit is the distance from its base to the roof's
		// TargetPoint.
		Assert.Equal(Vector3.Distance(bridge.transform.position, next.TargetPoint.position), bridge.BridgeLimit, 3);
		// These are extra frames held past the cap, about 0.6 / (0.05 * limit): a limit of 2 gives
		// 6.
		int extra = Mathf.RoundToInt(0.6f / (0.05f * bridge.BridgeLimit));
		// The prefab switches to the lower one before this landing spawns the next building, so
		// the roof after it is small.
		Play.NextBuildings(s, 2);
		s.Hold(Play.FramesFor(bridge.BridgeLimit) + extra);
		Assert.Equal(bridge.BridgeLimit, bridge.transform.localScale.y, 3);
		GameObject child = bridge.ChildBridge;
		Play.Settle(s);
		Assert.Equal(2, DataManager.me.Score);
		Assert.Equal(270, Mathf.RoundToInt(child.transform.eulerAngles.z));
		Assert.Equal(next.BridgePoint.position.y, s.Scene.Hero.transform.position.y, 3);

		// A lower roof after the taller one is checked on the main bridge again.
		Assert.Equal(NextBuildingHieght.small, s.Game.nextBuildingHieght);
		Assert.False(s.Game.isNextBuildingTall);
		Play.Round(s, Play.Plain);
		Assert.Equal(3, DataManager.me.Score);
	}

	[Fact]
	public void TallerRoofMissedWithoutAChildBridgeEndsTheRun()
	{
		Session s = Play.Start();
		Play.NextBuildings(s, 1);
		Play.StartPlaying(s);
		Play.Round(s, Play.Plain);
		Bridge bridge = s.Game.Bridge.GetComponent<Bridge>();
		// Releasing two frames short of the cap leaves no child bridge, so the hero falls and the
		// score stays at the first landing's 1.
		s.Hold(Play.FramesFor(bridge.BridgeLimit) - 2);
		Play.Settle(s);
		Assert.Equal(CharacterState.dead, s.Scene.Hero.characterState);
		Assert.Equal(1, DataManager.me.Score);
	}
}
