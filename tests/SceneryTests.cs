/*
 * Drives the running scene through a Session from Play.Start. Each test advances frames, then
 * reads transforms, colours, particles, scales and the log. Together they check the day and night
 * cycle, rain and snow, moving scenery, button and title animations, and the VR cursor. Each test
 * starts its own session. Scenery is looked up by child name under CommonBackground through
 * Common, so renaming a child breaks these lookups.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Day and night, weather, scenery, UI effects and the VR cursor, as they run in the scene.</summary>
public class SceneryTests
{
	/// <summary>
	/// Transform.Find without a path searches only direct children and returns null for a missing
	/// name, so a later GetComponent or property read then throws.
	/// </summary>
	static Transform Common(Session s, string name) => s.Game.CommonBackground.transform.Find(name);

	[Fact]
	public void DayTurnsToNightWithTheSunAndMoonAndTheWeatherFollows()
	{
		Session s = Play.Start();
		SpriteRenderer night = Common(s, "NightSky").GetComponent<SpriteRenderer>();
		SpriteRenderer sky0 = Common(s, "Skies").GetChild(0).GetComponent<SpriteRenderer>();
		// 60 * 30 frames is 30 s at sixty frames a second; by then the night sky must have faded
		// below full alpha while the first sky layer is still above 0.75.
		s.Frames(60 * 30);
		Assert.True(night.color.a < 1f);
		Assert.True(sky0.color.a > 0.75f);
		Assert.NotEqual(0, Common(s, "Sun").eulerAngles.z);
		Assert.Equal(GameTheme.Day, s.Game.gameTheme);
		// 100 s more, 130 s in all, must reach night, and the weather check accepts either rain or
		// snow.
		s.Frames(60 * 100);
		Assert.Equal(GameTheme.Night, s.Game.gameTheme);
		Assert.NotEqual(0, Common(s, "Moon").eulerAngles.z);
		Assert.True(s.Game.rainScript.RainIntensity > 0 || s.Game.snowParticle.isPlaying);

		GamePlayView play = UIManager.GetView<GamePlayView>();
		// themeNo 2 must give rain at exactly 0.3 with no snow, and themeNo 1 must give snow with
		// no rain.
		s.Game.themeNo = 2;
		play.RainOrSnow();
		Assert.Equal(0.3f, s.Game.rainScript.RainIntensity);
		Assert.False(s.Game.snowParticle.isPlaying);
		// Only the score changes here, with no second RainOrSnow call, yet the intensity must move
		// off 0.3.
		DataManager.me.Score = 2;
		Assert.NotEqual(0.3f, s.Game.rainScript.RainIntensity);
		s.Game.themeNo = 1;
		play.RainOrSnow();
		Assert.True(s.Game.snowParticle.isPlaying);
		Assert.Equal(0, s.Game.rainScript.RainIntensity);
		// Snow must not outlive the gameplay view.
		play.Hide();
		Assert.False(s.Game.snowParticle.isPlaying);
	}

	[Fact]
	public void SceneryMovesOnItsOwnAndWithTheHero()
	{
		Session s = Play.Start();
		Transform balloon = Common(s, "Balloon"), plane = Common(s, "Plane"), clouds = Common(s, "Clouds");
		var logo = Object().pixels;
		// The plane's first flight starts 1.5 to 4.5 s in and lasts 8 s, so it may be parked again at 10 s.
		float planeFurthest = plane.position.x;
		// Sampling every frame catches the flight even if it ended before the loop did.
		for (int i = 0; i < 60 * 10; i++) { s.Frames(1); planeFurthest = System.Math.Max(planeFurthest, plane.position.x); }
		Assert.True(balloon.position.y > -8f);
		Assert.True(planeFurthest > -12f);
		Assert.Single(logo, p => p.sprite?.name == "white");
		s.Frames(60 * 20);
		// The plane is either parked at -12 or still short of 12 in mid-flight.
		Assert.True(plane.position.x == -12f || plane.position.x < 12f);

		Play.NextBuildings(s, 0);
		Play.StartPlaying(s);
		float cloudsX = clouds.position.x;
		Transform piece = s.Game.CommonBackground.GetComponent<BackgroundManager>().lastMonumentBuilding.transform;
		float pieceX = piece.position.x;
		s.Hold(Play.FramesTo(s, Play.Plain));
		Play.Until(() => s.Scene.Hero.characterState == CharacterState.WalkingtoNextBuilding);
		s.Frames(5);
		Assert.True(piece.position.x < pieceX);
		Play.Settle(s);
		s.Frames(30);
		Assert.NotEqual(cloudsX, clouds.position.x);
		// The follower must sit 2 units ahead of the hero's x, compared to 3 decimal places.
		Assert.Equal(s.Scene.Hero.transform.position.x + 2f, Common(s, "PlayerFollower").position.x, 3);
		GameObject dust = Engine.AllObjects.First(g => g.name == "Dust(Clone)");
		s.Frames(180);
		// Unity's == treats a destroyed object as null, so this passes once the dust has removed
		// itself within 180 frames.
		Assert.True(dust == null);
		for (int i = 0; i < 8; i++) Play.Round(s, Play.Plain);
		Assert.True(piece == null);

		LogoEffect Object() => UIManager.GetView<MainMenuView>().GetComponentInChildren<LogoEffect>();
	}

	[Fact]
	public void PressedButtonShrinksAndComesBackAndViewsSlideTheTitle()
	{
		Session s = Play.Start();
		GameObject play = UIManager.GetView<MainMenuView>().Play_Btn_obj.gameObject;
		var data = new PointerEventData { pointerPressRaycast = new RaycastResult { gameObject = play } };
		play.GetComponent<PointerHandler>().OnPointerDown(data);
		s.Frames(10);
		Assert.Equal(0.8f, play.transform.localScale.x, 3);
		Assert.Equal("buttonSound", SoundManager.instance.GetComponent<AudioSource>().lastPlayed.name);
		play.GetComponent<PointerHandler>().OnPointerUp(data);
		s.Frames(10);
		Assert.Equal(1f, play.transform.localScale.x, 3);

		Transform title = UIManager.GetView<MainMenuView>().transform.Find("Title");
		s.Frames(60);
		// The title rests at 700 on the main menu and stays there through the shop's 60 frames.
		// Hiding the shop moves it to 1200 at once, with no frame in between.
		Assert.Equal(700f, title.localPosition.y, 3);
		Assert.True(s.Click("Shop_Btn"));
		s.Frames(60);
		Assert.Equal(700f, title.localPosition.y, 3);
		UIManager.GetView<ShopScreenView>().Hide();
		Assert.Equal(1200f, title.localPosition.y, 3);

		Transform badge = UIManager.GetView<MainMenuView>().transform.Find("ShakeBadge");
		Vector3 at = badge.position;
		Input.KeysHeld.Add(KeyCode.Space);
		s.Frames(2);
		Input.KeysHeld.Clear();
		Assert.NotEqual(at, badge.position);
	}

	[Fact]
	public void VrCursorFollowsTheMouseAndClicksWhatItIsOver()
	{
		Session s = Play.Start();
		Transform cursor = Engine.AllObjects.First(g => g.name == "VRCursor").transform;
		GameObject target = Engine.AllObjects.First(g => g.name == "VR_Leaderboard_Btn");
		Input.mousePosition = new Vector3(500, 500, 0);
		s.Frames(2);
		Assert.Equal(new Vector3(5, 4, 0), cursor.position);
		s.Hold(1);
		Assert.Contains("Leaderboards:", Play.Log.ToString());
		Assert.True(target.transform.localScale.x < 1f);
		s.Frames(10);
		Assert.Equal(1f, target.transform.localScale.x, 3);
		Assert.Empty(Engine.Errors);
		Input.mousePosition = new Vector3(100, 100, 0);
		s.Frames(2);
		// Only log text written after this point is searched, so the earlier click on the button
		// does not count.
		int length = Play.Log.ToString().Length;
		s.Hold(1);
		Assert.DoesNotContain("Leaderboards:", Play.Log.ToString().Substring(length));
	}
}
