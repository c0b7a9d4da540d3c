using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One run of the game as the Unity player would give it: the scene built afresh, frames stepped,
/// typed commands turned into touches and keys, and what a player would see described.
/// </summary>
public class Session
{
	public readonly Scene Scene;
	public GameManager Game => Scene.Game;

	public Session()
	{
		Engine.Reset();
		Scene = Scene.Build();
		Engine.Frame();
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
	}

	/// <summary>Holds the screen for n frames and releases it in the next.</summary>
	public void Hold(int n)
	{
		Input.MouseHeld = true;
		Frames(n);
		Input.MouseHeld = false;
		Frames(1);
	}

	/// <summary>Clicks the active UI button whose object has that name, then runs a frame.</summary>
	public bool Click(string name)
	{
		GameObject button = Engine.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && g.GetComponent<Button>() != null
			&& CanvasShown(g.transform));
		bool clicked = button != null && PointerInput.Click(button);
		Frames(1);
		return clicked;
	}

	static bool CanvasShown(Transform t)
	{
		for (; t != null; t = t.parent)
			if (t.GetComponent<Canvas>() != null) return t.GetComponent<Canvas>().enabled;
		return true;
	}

	public void Key(KeyCode key)
	{
		Input.KeysHeld.Add(key);
		Frames(1);
		Input.KeysHeld.Remove(key);
		Frames(1);
	}

	/// <summary>Runs one typed command; false when it isn't one.</summary>
	public bool Run(string line)
	{
		string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1].Trim() : "";
		int.TryParse(arg, out int n);
		switch (w[0])
		{
			case "wait": Frames(Math.Max(n, 1)); return true;
			case "hold": Hold(Math.Max(n, 1)); return true;
			case "tap": Hold(1); return true;
			case "click":
				if (!Click(arg)) Console.WriteLine("nothing to click named " + arg);
				return true;
			case "key":
				if (!Enum.TryParse(arg, true, out KeyCode key)) return false;
				Key(key);
				return true;
			case "mouse":
				var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				Input.mousePosition = new Vector3(xy[0], xy[1], 0);
				Frames(1);
				return true;
			case "gui": Engine.GuiClick = arg; Frames(1); return true;
			case "pause": Engine.Pause(true); Frames(1); return true;
			case "resume": Engine.Pause(false); Frames(1); return true;
			case "quit": Application.Quit(); return true;
		}
		return false;
	}

	static string F(float v) => v.ToString("0.00", CultureInfo.InvariantCulture);

	/// <summary>The screens shown with their texts, then a line of the world.</summary>
	public string Describe()
	{
		var sb = new StringBuilder();
		foreach (var view in Scene.Views.Where(v => v.GetComponent<Canvas>().enabled))
		{
			sb.Append("[" + view.name + "]");
			foreach (var t in view.GetComponentsInChildren<Text>().Where(t => t.text != ""))
				sb.Append(" " + (t.transform.parent == view.transform ? "" : t.transform.parent.name + "/") + t.name + ": " + t.text + ";");
			foreach (var popup in view.GetComponentsInChildren<Image>().Where(i => i.name.Contains("Popup") || i.name.Contains("Message") || i.name.Contains("Off")))
				sb.Append(" (" + popup.name + ")");
			foreach (var button in view.GetComponentsInChildren<Button>().Where(b => !b.interactable))
				sb.Append(" (" + button.name + " off)");
			sb.AppendLine();
		}
		Character hero = Scene.Hero;
		Vector3 h = hero.transform.position;
		sb.Append("hero " + hero.characterState + (hero.characterFlipState == CharacterFlipState.Flipped ? " flipped" : "") + " at (" + F(h.x) + ", " + F(h.y) + ")");
		sb.Append(", " + hero.char_Animation.skeleton?.GetAttachmentName("Helmet"));
		sb.Append(", score " + DataManager.me.Score + ", best " + DataManager.me.BestScore + ", stars " + DataManager.me.CurrentStar + ", friends " + DataManager.me.TotalRescuedFriends);
		if (Game.Bridge != null && Game.CurrentBuilding != null)
		{
			Vector3 foot = Game.Bridge.transform.position;
			var next = Game.CurrentBuilding.GetComponent<Building>();
			sb.Append(", bridge " + F(Game.Bridge.transform.localScale.y) + " " + Game.Bridge.GetComponent<Bridge>()?.bridgeState);
			sb.Append(", next building from the bridge's foot: near " + F(next.TargetPoint.position.x - foot.x) + " far " + F(next.BridgePoint.position.x - foot.x)
				+ " top " + F(next.BridgePoint.position.y - foot.y) + " (" + Game.nextBuildingHieght + ")");
			GiftBox gift = next.GetComponentInChildren<GiftBox>();
			if (gift != null) sb.Append(", gift box at " + F(gift.transform.position.x - foot.x));
			foreach (Transform star in Game.StarParent) sb.Append(", star at " + F(star.position.x - foot.x) + " " + F(star.position.y - foot.y));
		}
		Transform common = Game.CommonBackground.transform;
		sb.AppendLine().Append("scenery: night sky " + F(common.Find("NightSky").GetComponent<SpriteRenderer>().color.a) + ", sun " + F(common.Find("Sun").eulerAngles.z)
			+ ", moon " + F(common.Find("Moon").eulerAngles.z) + ", rain " + F(Game.rainScript.RainIntensity) + (Game.snowParticle.isPlaying ? ", snowing" : "")
			+ ", balloon y " + F(common.Find("Balloon").position.y) + ", plane x " + F(common.Find("Plane").position.x));
		return sb.ToString();
	}
}
