using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the rounds rest on: the difficulty tiers and the landing check.</summary>
public class RuleTests
{
	static DifficultyLevel Tier(int lower, int higher, int distance) =>
		new DifficultyLevel { LowerLimit = lower, HigherLimit = higher, DistanceMin = distance, DistanceMax = distance + 1, BuildingsToBeSpawned = new List<GameObject>() };

	[Theory]
	[InlineData(3, 10)]   // inside the first tier
	[InlineData(7, 20)]   // inside the second
	[InlineData(5, 10)]   // on the shared limit: both limits are exclusive, so no tier matches and the first is used
	[InlineData(100, 10)] // beyond every tier
	[InlineData(12, 30)]  // where tiers overlap the last match wins
	public void DifficultyTierIsChosenByExclusiveLimits(int score, int distance)
	{
		Play.Start();
		var manager = new GameObject("Difficulty").AddComponent<DifficultyManager>();
		manager.difficultyLevel = new List<DifficultyLevel> { Tier(0, 5, 10), Tier(5, 15, 20), Tier(10, 15, 30) };
		Assert.Equal(distance, manager.NextDistanceforBuilding(score));
	}

	[Fact]
	public void LandingCheckFindsABuildingUnderTheTipAndNotOverTheGap()
	{
		Session s = Play.Start();
		Play.StartPlaying(s);
		CheckLanding tip = s.Game.Bridge.GetComponentInChildren<CheckLanding>();
		Building next = Play.Next(s);
		tip.transform.position = next.TargetPoint.position + new Vector3(0.3f, 0, 0);
		Assert.True(tip.IsOnBuilding());
		tip.transform.position = next.TargetPoint.position - new Vector3(0.3f, 0, 0);
		Assert.False(tip.IsOnBuilding());
		s.Game.CurrentBuilding.tag = "Untagged";
		tip.transform.position = next.TargetPoint.position + new Vector3(0.3f, 0, 0);
		Assert.False(tip.IsOnBuilding());
	}
}
