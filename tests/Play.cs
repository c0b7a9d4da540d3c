using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host's scene afresh for a test and plays it through the same frame call and input.</summary>
public static class Play
{
	static Dictionary<FieldInfo, object> initial;

	/// <summary>A new run; a fresh data folder unless one is given (to start again on saved data).</summary>
	public static Session Start(string dataDir = null, Action saved = null)
	{
		dataDir ??= Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		Log = new StringWriter();
		Console.SetOut(Log);
		Engine.Reset();
		ResetStatics();
		saved?.Invoke();
		return new Session();
	}

	/// <summary>What the run wrote to standard output (Debug.Log, the stand-ins' logs).</summary>
	public static StringWriter Log;

	public static bool Shown<T>() where T : View => UIManager.GetView<T>().GetComponent<Canvas>().enabled;

	// The game's static flags go back to their first values, and handlers of destroyed objects
	// leave its static events, as if the program had started again.
	static void ResetStatics()
	{
		var fields = typeof(GameManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToList();
		initial ??= fields.Where(f => f.FieldType.IsValueType).ToDictionary(f => f, f => f.GetValue(null));
		foreach (var f in fields)
		{
			if (initial.TryGetValue(f, out var v)) f.SetValue(null, v);
			else if (f.GetValue(null) is Delegate d)
				f.SetValue(null, Delegate.Combine(d.GetInvocationList().Where(h => !(h.Target is UnityEngine.Object o) || o != null).ToArray()));
			else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		}
	}

	public static void Until(Func<bool> done, int maxFrames = 1200)
	{
		for (int i = 0; i < maxFrames && !done(); i++) Engine.Frame();
	}

	public static Building Next(Session s) => s.Game.CurrentBuilding.GetComponent<Building>();

	/// <summary>Frames to hold for a bridge of at least this length (1.15 after the first frame, 0.15 more each).</summary>
	public static int FramesFor(float length) => Math.Max(1, (int)Math.Ceiling((length - 1f) / 0.15f - 1e-4));

	/// <summary>Holds for a bridge whose tip comes down this far from the middle of the next roof (the roof
	/// is 1.2 wide; gift boxes lie 0.2 to 0.4 each side, the perfect zone 0.1), then waits till play goes
	/// on or the run ends.</summary>
	public static void Round(Session s, float fromMiddle)
	{
		s.Hold(FramesTo(s, fromMiddle));
		Settle(s);
	}

	public static int FramesTo(Session s, float fromMiddle)
	{
		Building next = Next(s);
		float middle = (next.TargetPoint.position.x + next.BridgePoint.position.x) / 2;
		return Math.Max(1, (int)Math.Round((middle + fromMiddle - s.Game.Bridge.transform.position.x - 1f) / 0.15f));
	}

	public const float Plain = -0.5f, Miss = 1f;

	/// <summary>Waits till input is open again or the hero falls.</summary>
	public static void Settle(Session s) =>
		Until(() => (InputManager.GameInput && s.Scene.Hero.characterState == CharacterState.Idle) || s.Scene.Hero.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Dynamic);

	/// <summary>Every building GameManager makes from now on is this prefab, 3 units on from the last.</summary>
	public static void NextBuildings(Session s, int prefab)
	{
		foreach (var level in s.Game.difficultyManager.difficultyLevel)
		{
			level.BuildingsToBeSpawned = new List<GameObject> { s.Game.BuildingPrefabs[prefab] };
			level.DistanceMin = 3;
			level.DistanceMax = 4;
		}
	}

	public static void StartPlaying(Session s)
	{
		Assert.True(s.Click("Play_Btn"));
		Until(() => InputManager.GameInput);
	}
}
