// Stand-in for the Unity player loop: frames, messages by name, coroutines, Invoke, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Behaviour> behaviours = new List<Behaviour>();
		static List<Behaviour> pendingStart = new List<Behaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool endOfFrame;

		/// <summary>Raised once a frame after coroutines and Invokes, before LateUpdate.</summary>
		public static event Action Tick;
		/// <summary>Raised by Reset so the other stand-ins drop their state.</summary>
		public static event Action Cleared;
		/// <summary>Exceptions thrown by scripts, as Unity logs them and goes on.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested { get; internal set; }
		public static int FrameCount { get; private set; }
		/// <summary>The label that GUILayout.Button answers true for in the next OnGUI pass.</summary>
		public static string GuiClick { get; set; }

		public static IEnumerable<GameObject> AllObjects => objects.ToList();

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			FrameCount++;
			Input.BeginFrame();
			Time.Advance();
			foreach (var b in pendingStart.ToList())
			{
				if (b.destroyed || b.started) { pendingStart.Remove(b); continue; }
				if (!b.isActiveAndEnabled) continue;
				b.started = true;
				pendingStart.Remove(b);
				Call(b, "Start");
			}
			ForEachRunning("Update");
			// Physics advances once per frame, after Update, and no FixedUpdate is sent; Unity
			// steps physics on a fixed timestep before Update and sends FixedUpdate at each step.
			Physics2D.Step();
			foreach (var co in coroutines.ToList())
				if (!co.done && !(co.waitingFor is WaitForEndOfFrame) && co.readyFrame <= FrameCount && Ready(co)) Run(co);
			foreach (var inv in invokes.ToList())
			{
				if (inv.owner == null) { invokes.Remove(inv); continue; }
				if (Time.elapsed + 1e-6 < inv.due || !inv.owner.gameObject.activeInHierarchy) continue;
				invokes.Remove(inv);
				Call(inv.owner, inv.method);
			}
			Tick?.Invoke();
			ForEachRunning("LateUpdate");
			// OnGUI is called once a frame here, so GuiClick is answered in that single pass
			// before being cleared; Unity calls OnGUI several times a frame, once per GUI event
			// such as layout and repaint.
			ForEachRunning("OnGUI");
			GuiClick = null;
			endOfFrame = true;
			foreach (var co in coroutines.ToList())
				if (!co.done && co.waitingFor is WaitForEndOfFrame && co.readyFrame <= FrameCount) Run(co);
			endOfFrame = false;
			foreach (var d in destroys.ToList())
				if (Time.elapsed + 1e-6 >= d.due) { destroys.Remove(d); DestroyNow(d.obj); }
		}

		/// <summary>Clears all engine state: every object is destroyed with its messages.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToList())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); pendingStart.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			Errors.Clear();
			QuitRequested = false;
			FrameCount = 0;
			GuiClick = null;
			Time.Reset();
			Input.Reset();
			LayerMask.Reset();
			PlayerPrefs.Load();
			Cleared?.Invoke();
		}

		static void ForEachRunning(string message)
		{
			foreach (var b in behaviours.ToList())
				if (b.started && b.isActiveAndEnabled) Call(b, message);
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				if (found != null) break;
			}
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a message method by name, as Unity does; an exception is logged and play goes on.</summary>
		internal static void Call(Behaviour b, string name, object arg = null)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { LogError(e.InnerException, b.GetType().Name + "." + name); }
		}

		internal static void LogError(Exception e, string where)
		{
			string line = e.GetType().Name + " in " + where + ": " + e.Message;
			Errors.Add(line);
			Console.Error.WriteLine(line);
			Console.Error.WriteLine(e.StackTrace);
		}

		/// <summary>Sends a message to every awake behaviour on the object.</summary>
		public static void Send(GameObject go, string message, object arg = null)
		{
			foreach (var b in go.components.OfType<Behaviour>().ToList())
				if (b.awake && !b.destroyed) Call(b, message, arg);
		}

		/// <summary>Sends OnApplicationPause(paused) to every behaviour, as the phone does.</summary>
		public static void Pause(bool paused)
		{
			foreach (var b in behaviours.ToList())
				if (!b.destroyed) Call(b, "OnApplicationPause", paused);
		}

		internal static void Wake(Behaviour b)
		{
			if (b.awake) { Enable(b); return; }
			b.awake = true;
			behaviours.Add(b);
			Call(b, "Awake");
			Enable(b);
		}

		static void Enable(Behaviour b)
		{
			if (b.destroyed || b.wasEnabled || !b.isActiveAndEnabled) return;
			b.wasEnabled = true;
			Call(b, "OnEnable");
			if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
		}

		static void Disable(Behaviour b)
		{
			if (!b.wasEnabled) return;
			b.wasEnabled = false;
			Call(b, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.isEnabled) Enable(b); else Disable(b);
		}

		static List<GameObject> Subtree(GameObject go)
		{
			var all = new List<GameObject> { go };
			foreach (Transform c in go.transform.children.ToList()) all.AddRange(Subtree(c.gameObject));
			return all;
		}

		internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
		{
			foreach (var g in Subtree(go))
			{
				foreach (var b in g.components.OfType<Behaviour>().ToList())
				{
					if (nowActive && g.activeInHierarchy) Wake(b);
					else if (!nowActive)
					{
						foreach (var body in g.GetComponents<Rigidbody2D>()) body.velocity = Vector2.zero;
						Disable(b);
						foreach (var co in coroutines.Where(c => c.owner == b).ToList()) Stop(co);
					}
				}
			}
		}

		internal static void QueueDestroy(Object obj, float delay) => destroys.Add((obj, Time.elapsed + delay));

		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				var all = Subtree(go);
				if (go.activeInHierarchy) foreach (var g in all) foreach (var b in g.components.OfType<Behaviour>().ToList()) Disable(b);
				foreach (var g in all)
				{
					foreach (var c in g.components.ToList()) Remove(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.parentT?.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is Behaviour b) Disable(b);
				Remove(c);
				c.gameObject.components.Remove(c);
			}
		}

		static void Remove(Component c)
		{
			if (c is Behaviour b && b.awake && !b.destroyed) Call(b, "OnDestroy");
			c.destroyed = true;
			if (c is Behaviour beh) { behaviours.Remove(beh); pendingStart.Remove(beh); }
			foreach (var co in coroutines.Where(x => x.owner == c).ToList()) Stop(co);
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Errors.Add("Coroutine couldn't be started because " + owner.name + " is inactive");
				Console.Error.WriteLine(Errors[Errors.Count - 1]);
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Run(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, object routine)
		{
			foreach (var co in coroutines.Where(c => c.owner == owner && (routine == null || c == routine || c.root == routine)).ToList()) Stop(co);
		}

		static void Stop(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		static bool Ready(Coroutine co)
		{
			if (co.waitingFor is WaitForSeconds) return Time.elapsed + 1e-6 >= co.resumeTime;
			if (co.waitingFor is Coroutine other) return other.done;
			return true;
		}

		static void Run(Coroutine co)
		{
			while (true)
			{
				if (co.owner == null || co.stack.Count == 0) { Stop(co); return; }
				IEnumerator e = co.stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { LogError(ex, co.owner.GetType().Name + " coroutine"); Stop(co); return; }
				if (!moved) { co.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waitingFor = y;
				co.readyFrame = y is WaitForEndOfFrame && !endOfFrame ? FrameCount : FrameCount + 1;
				if (y is WaitForSeconds w) co.resumeTime = Time.elapsed + w.seconds;
				return;
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.elapsed + delay));

		internal static void CancelInvoke(MonoBehaviour owner, string method) =>
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));

		// Instantiate

		internal static T Clone<T>(T original, Transform parent) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
			GameObject root = CloneTree(source, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			root.name = source.name + "(Clone)";
			if (parent != null)
			{
				root.transform.parentT = parent;
				parent.children.Add(root.transform);
			}
			if (root.activeInHierarchy) HierarchyActiveChanged(root, true);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.active = src.active;
			if (src.transform is RectTransform rt)
			{
				go.transform.BecomeRect();
				((RectTransform)go.transform).sizeDelta = rt.sizeDelta;
			}
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = t;
			foreach (var c in src.components.Skip(1))
			{
				var copy = go.AddInternal((Component)Activator.CreateInstance(c.GetType()));
				if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentT = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		/// <summary>As Unity's serializer does, a script's serialized lists, arrays and strings are never null.</summary>
		internal static void InitSerialized(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only string, array and List fields are filled; a null field of a
					// serializable class stays null, whereas Unity's serializer gives it a new
					// instance.
					if (f.GetValue(c) != null || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour || !(from is Component);
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized) continue;
					if (script && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object u: return map.TryGetValue(u, out var m) ? m : u;
				case string _: return value;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
					return arr;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			if (type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type))
			{
				object copy = Activator.CreateInstance(type);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
