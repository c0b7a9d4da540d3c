// Stand-in for UnityEngine's player services: Time, Input, KeyCode, Screen, Application, PlayerPrefs, Debug and Camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double elapsed;
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; private set; }
		public static float time => (float)elapsed;
		internal static void Advance()
		{
			// Each frame counts as a fixed sixtieth of a second times timeScale (timeScale 0.5
			// gives about 0.0083 s), where Unity measures the real frame time.
			deltaTime = timeScale / 60f;
			elapsed += deltaTime;
		}
		internal static void Reset() { elapsed = 0; timeScale = 1f; deltaTime = 0; }
	}

	public enum KeyCode { None, Space, Escape, C }

	public static class Input
	{
		static bool held, wasHeld;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		/// <summary>Set by the host: whether the screen is held in the next frame.</summary>
		public static bool MouseHeld { get; set; }
		/// <summary>Set by the host: keys held in the next frame.</summary>
		public static HashSet<KeyCode> KeysHeld => nextKeys;

		internal static void BeginFrame()
		{
			wasHeld = held;
			held = MouseHeld;
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			keys.Clear();
			keys.UnionWith(nextKeys);
		}
		internal static void Reset() { held = wasHeld = MouseHeld = false; keys.Clear(); lastKeys.Clear(); nextKeys.Clear(); mousePosition = Vector3.zero; }
		/// <summary>
		/// Only button 0 is ever reported as held, where Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
	}

	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
	}

	public static class Application
	{
		/// <summary>The folder that GAME_DATA_DIR names, else one under the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void Quit() => Engine.QuitRequested = true;
	}

	/// <summary>Kept in prefs.txt in persistentDataPath, one "key=value" a line.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints;
		static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.txt");

		internal static void Load()
		{
			ints = new Dictionary<string, int>();
			if (!File.Exists(FilePath)) return;
			foreach (var line in File.ReadAllLines(FilePath))
			{
				int eq = line.LastIndexOf('=');
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) ints[line.Substring(0, eq)] = v;
			}
		}
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue)
		{
			if (ints == null) Load();
			return ints.TryGetValue(key, out int v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value)
		{
			if (ints == null) Load();
			ints[key] = value;
			// Every SetInt rewrites the whole file at once, where Unity writes PlayerPrefs to disk
			// only on Save or on quit.
			File.WriteAllLines(FilePath, ints.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.SceneManagement { }
