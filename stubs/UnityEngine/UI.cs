// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: UI components hold their state; clicks go through PointerInput.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		public void AddListener(Action call) => listeners.Add(call);
		public void Invoke()
		{
			foreach (var l in listeners.ToArray()) l();
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>True when the screen point is inside the rect of sizeDelta centred on the transform's position.</summary>
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			Vector3 c = rect.position, s = rect.lossyScale;
			float hw = Math.Abs(rect.sizeDelta.x * s.x) / 2, hh = Math.Abs(rect.sizeDelta.y * s.y) / 2;
			return Math.Abs(screenPoint.x - c.x) <= hw && Math.Abs(screenPoint.y - c.y) <= hh;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	public class PointerEventData
	{
		public RaycastResult pointerPressRaycast { get; set; }
	}

	/// <summary>The event system's part: pointer events to an object's handlers, and button clicks.</summary>
	public static class PointerInput
	{
		static PointerEventData Data(GameObject go) => new PointerEventData { pointerPressRaycast = new RaycastResult { gameObject = go } };

		static void Each<T>(GameObject go, Action<T> send)
		{
			foreach (var h in go.GetComponents<T>())
			{
				try { send(h); }
				catch (Exception e) { Engine.LogError(e, typeof(T).Name); }
			}
		}

		public static void Enter(GameObject go) => Each<IPointerEnterHandler>(go, h => h.OnPointerEnter(Data(go)));
		public static void Exit(GameObject go) => Each<IPointerExitHandler>(go, h => h.OnPointerExit(Data(go)));

		/// <summary>Pointer down and up, then onClick when the button is active, interactable and its canvas enabled. False when nothing was clicked.</summary>
		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return false;
			Each<IPointerDownHandler>(go, h => h.OnPointerDown(Data(go)));
			Each<IPointerUpHandler>(go, h => h.OnPointerUp(Data(go)));
			var button = go.GetComponent<UI.Button>();
			Canvas canvas = null;
			for (Transform t = go.transform; t != null && canvas == null; t = t.parent) canvas = t.GetComponent<Canvas>();
			if (button == null || !button.enabled || !button.interactable || (canvas != null && !canvas.enabled)) return false;
			try { button.onClick.Invoke(); }
			catch (Exception e) { Engine.LogError(e, go.name + " onClick"); }
			return true;
		}
	}
}
