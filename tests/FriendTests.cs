/*
 * Friend tests play sessions up to a friend's rescue and then check the line of rescued friends
 * behind the hero. RescuedFriends is written into the prefs before the session is built, so a run
 * can begin with friends already rescued. The unlock threshold, the spacing behind the hero and
 * the landing score all grow with that count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Rescuing friends: the unlock threshold, the rescue, the line behind the hero.</summary>
public class FriendTests
{
	[Fact]
	public void TenthBuildingHoldsAFriendWhoIsRescuedAndFollows()
	{
		Session s = Play.Start();
		string dir = System.Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		Play.NextBuildings(s, 0);
		Play.StartPlaying(s);
		GameObject friend = FriendsManager.me.FriendsinScene[0];
		// With no friends rescued the threshold is 10, so after nine plain rounds the tenth
		// building is next and its friend waits there, waving.
		for (int i = 0; i < 9; i++) Play.Round(s, Play.Plain);
		Assert.True(friend.activeSelf);
		Assert.Equal(s.Game.CurrentBuilding.GetComponent<Building>().friendSpawnPoint.position, friend.transform.position);
		Assert.Equal("wave", friend.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.GetCurrent(0).AnimationName);
		Play.Round(s, Play.Plain);
		Assert.Equal(1, DataManager.me.TotalRescuedFriends);
		Assert.Equal(10, DataManager.me.Score);
		Assert.Contains(Engine.AllObjects, g => g.name == "RescueBanner(Clone)");
		Assert.True(UIManager.GetView<GamePlayView>().RescueMessage.activeSelf);
		Assert.Contains("Please Wait", UIManager.GetView<PopUpView>().descriptionText.text);
		s.Frames(300);
		Assert.Contains(Engine.AllObjects, g => g.name == "LevelComplete(Clone)" && g.GetComponent<TextMesh>().text == " Level 2 Started");
		Assert.Contains("interstitial shown at LevelComplete", Play.Log.ToString());
		// After a crossing the line stands one 0.12 step further back than at the start, so one
		// friend trails by 0.24 here but by 0.12 after the restart below.
		Assert.Equal(s.Scene.Hero.transform.position.x - 0.24f, friend.transform.position.x, 2);
		Assert.Equal(0, UIManager.GetView<GamePlayView>().ProgressImage.fillAmount);

		Play.Round(s, Play.Plain);
		Assert.Equal(12, DataManager.me.Score);
		Assert.Equal(s.Scene.Hero.transform.position.x - 0.24f, friend.transform.position.x, 2);
		Assert.True(InputManager.GameInput);
		Assert.Empty(Engine.Errors);

		// Reopening the saved folder restores the friend already standing behind the hero, idle
		// rather than waving.
		Session again = Play.Start(dir);
		again.Frames(1);
		GameObject restored = FriendsManager.me.FriendsinScene[0];
		Assert.True(restored.activeSelf);
		Assert.Equal(again.Scene.Hero.transform.position.x - 0.12f, restored.transform.position.x, 3);
		Assert.Equal("idle", restored.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.GetCurrent(0).AnimationName);
	}

	/// <summary>
	/// Each row pairs the friends already rescued with the building count for the next unlock: 0 or
	/// 1 gives 10, 2 gives 15, 5 gives 20, 7 gives 25 and 9 gives 30.
	/// </summary>
	[Theory]
	[InlineData(0, 10)]
	[InlineData(1, 10)]
	[InlineData(2, 15)]
	[InlineData(5, 20)]
	[InlineData(7, 25)]
	[InlineData(9, 30)]
	public void UnlockThresholdGrowsWithTheFriendsRescued(int rescued, int threshold)
	{
		Session s = Play.Start(null, () => PlayerPrefs.SetInt("RescuedFriends", rescued));
		Play.StartPlaying(s);
		s.Hold(Play.FramesTo(s, Play.Plain));
		// The threshold is read once the hero walks off after one plain hold.
		Play.Until(() => s.Scene.Hero.characterState == CharacterState.WalkingtoNextBuilding);
		Assert.Equal(threshold, s.Game.CharacterUnlockAfterNoofBuilding);
	}

	[Fact]
	public void FriendsFollowInLineAndEachLandingScoresOnePlusThem()
	{
		Session s = Play.Start(null, () => PlayerPrefs.SetInt("RescuedFriends", 3));
		Play.NextBuildings(s, 0);
		s.Frames(1);
		var friends = FriendsManager.me.RescuedCharcter.Select(f => f.transform).ToList();
		// At the start the three friends stand 0.12, 0.24 and 0.36 behind the hero; the offsets
		// are rounded to two places to absorb float error.
		Assert.Equal(new[] { 0.12f, 0.24f, 0.36f }, friends.Select(f => (float)System.Math.Round(s.Scene.Hero.transform.position.x - f.position.x, 2)));
		Play.StartPlaying(s);
		s.Hold(Play.FramesTo(s, Play.Plain));
		Play.Until(() => s.Scene.Hero.characterState == CharacterState.Idle && s.Scene.Hero.transform.position.x > 0);
		// One landing with three friends scores 1 + 3 = 4, and input stays closed until the
		// friends catch up.
		Assert.Equal(4, DataManager.me.Score);
		Assert.False(InputManager.GameInput);
		Assert.True(friends[0].position.x > friends[1].position.x && friends[1].position.x > friends[2].position.x);
		Play.Until(() => InputManager.GameInput);
		Assert.Equal(CharacterState.Idle, friends[2].GetComponent<Character>().characterState);
		Assert.Equal(new[] { 0.24f, 0.36f, 0.48f }, friends.Select(f => (float)System.Math.Round(s.Scene.Hero.transform.position.x - f.position.x, 2)));
	}

	[Fact]
	public void FriendsFallWithTheHeroLineUpOnReviveAndComeBackOnReplay()
	{
		Session s = Play.Start(null, () => PlayerPrefs.SetInt("RescuedFriends", 2));
		Play.NextBuildings(s, 0);
		Play.StartPlaying(s);
		var friends = FriendsManager.me.RescuedCharcter.ToList();
		Play.Round(s, Play.Miss);
		Play.Until(() => UIManager.GetView<GamePlayView>().RevivePopup.activeSelf);
		Assert.All(friends, f => Assert.True(f.transform.position.y < -3));
		Assert.True(s.Click("Revive_Btn"));
		Vector3 hero = s.Scene.Hero.transform.position;
		// Revive lines up each friend 0.12 times its friendIndex behind the hero.
		Assert.All(friends, f => Assert.Equal(hero.x - 0.12f * f.GetComponent<FriendCharacter>().friendIndex, f.transform.position.x, 3));

		Play.Round(s, Play.Miss);
		Play.Until(() => UIManager.GetView<GamePlayView>().RevivePopup.activeSelf);
		Assert.True(s.Click("CloseRevive_Btn"));
		Assert.True(s.Click("Replay_Btn"));
		s.Frames(60);
		// Replay keeps the same friend objects in the same order and stands them at the hero's
		// starting height.
		Assert.Equal(friends, FriendsManager.me.RescuedCharcter);
		Assert.All(friends, f => Assert.Equal(s.Game.playerInitalPoint.y, f.transform.position.y, 3));
		Assert.Empty(Engine.Errors);
	}
}
