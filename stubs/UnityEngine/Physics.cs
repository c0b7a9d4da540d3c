// Stand-in for Unity's physics: Rigidbody2D, box colliders (2D and 3D), contact messages and Physics2D.Raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
		public float gravityScale = 1f;
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody2D>() != null) return t.GetComponent<Rigidbody2D>();
				return null;
			}
		}
		internal virtual Vector2[] Corners() => new Vector2[0];
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2[] Corners()
		{
			float hx = size.x / 2, hy = size.y / 2;
			return new[] { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) }
				.Select(c => (Vector2)transform.TransformPoint(new Vector3(offset.x + c.x, offset.y + c.y, 0))).ToArray();
		}
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal bool Overlaps(BoxCollider o)
		{
			Vector3 a = transform.TransformPoint(center), b = o.transform.TransformPoint(o.center);
			Vector3 sa = Vector3.Scale(size, transform.lossyScale) / 2, sb = Vector3.Scale(o.size, o.transform.lossyScale) / 2;
			return Math.Abs(a.x - b.x) <= Math.Abs(sa.x) + Math.Abs(sb.x) && Math.Abs(a.y - b.y) <= Math.Abs(sa.y) + Math.Abs(sb.y)
				&& Math.Abs(a.z - b.z) <= Math.Abs(sa.z) + Math.Abs(sb.z);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
		public static int NameToLayer(string name)
		{
			if (name == "Default") return 0;
			// A name that is not known gets the next free layer number from 8 up, so "Ground" then
			// "Water" give 8 then 9, where Unity returns -1 for a layer name that is not defined.
			if (!layers.TryGetValue(name, out int layer)) layers[name] = layer = 8 + layers.Count;
			return layer;
		}
		internal static void Reset() => layers.Clear();
	}

	public static class Physics2D
	{
		/// <summary>
		/// A fixed downward pull of this size, where Unity has a settable Physics2D.gravity vector.
		/// </summary>
		public const float Gravity = 9.81f;
		static HashSet<(Object, Object)> touching = new HashSet<(Object, Object)>();

		static IEnumerable<T> Live<T>() where T : Behaviour =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).Where(c => c.enabled);

		/// <summary>
		/// Bodies only fall and move here: overlapping colliders are reported but never pushed
		/// apart, unlike Unity, which resolves the contact.
		/// </summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
			{
				// Kinematic bodies are held still here, where Unity moves a kinematic Rigidbody2D
				// by its velocity.
				if (body.bodyType != RigidbodyType2D.Dynamic) { body.velocity = Vector2.zero; continue; }
				body.velocity = body.velocity + new Vector2(0, -Gravity * body.gravityScale * dt);
				body.transform.position += (Vector3)(body.velocity * dt);
			}
			var now = new HashSet<(Object, Object)>();
			var entered = new List<(Collider2D, Collider2D)>();
			var c2 = Live<Collider2D>().ToList();
			for (int i = 0; i < c2.Count; i++)
				for (int j = i + 1; j < c2.Count; j++)
				{
					Collider2D a = c2[i], b = c2[j];
					if (a.gameObject == b.gameObject || (a.attachedRigidbody == null && b.attachedRigidbody == null)) continue;
					if (!Overlap(a.Corners(), b.Corners())) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)) && !touching.Contains((b, a))) entered.Add((a, b));
				}
			var c3 = Live<BoxCollider>().ToList();
			var exited = new List<(BoxCollider, BoxCollider)>();
			var entered3 = new List<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < c3.Count; i++)
				for (int j = i + 1; j < c3.Count; j++)
				{
					// Any two overlapping enabled boxes send OnTriggerEnter, whatever their
					// isTrigger flags, and with no Rigidbody, where Unity needs a trigger and a
					// Rigidbody on one of the pair.
					if (!c3[i].Overlaps(c3[j])) continue;
					now.Add((c3[i], c3[j]));
					if (!touching.Contains((c3[i], c3[j]))) entered3.Add((c3[i], c3[j]));
				}
			// Only 3D box pairs get exit messages: 2D pairs that stop touching send no
			// OnTriggerExit2D or OnCollisionExit2D, as Unity would.
			foreach (var pair in touching)
				if (pair.Item1 is BoxCollider a && !now.Contains(pair)) exited.Add((a, (BoxCollider)pair.Item2));
			touching = now;
			foreach (var (a, b) in entered)
			{
				if (a.isTrigger || b.isTrigger)
				{
					Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
					Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
				}
				else
				{
					Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
					Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
				}
			}
			foreach (var (a, b) in entered3) { Engine.Send(a.gameObject, "OnTriggerEnter", b); Engine.Send(b.gameObject, "OnTriggerEnter", a); }
			foreach (var (a, b) in exited) { Engine.Send(a.gameObject, "OnTriggerExit", b); Engine.Send(b.gameObject, "OnTriggerExit", a); }
		}

		// Separating axis test of two convex quads.
		static bool Overlap(Vector2[] a, Vector2[] b)
		{
			foreach (var poly in new[] { a, b })
				for (int i = 0; i < poly.Length; i++)
				{
					Vector2 e = poly[(i + 1) % poly.Length] - poly[i];
					var axis = new Vector2(-e.y, e.x);
					if (axis.magnitude < 1e-6f) continue;
					float amin = a.Min(p => Dot(p, axis)), amax = a.Max(p => Dot(p, axis));
					float bmin = b.Min(p => Dot(p, axis)), bmax = b.Max(p => Dot(p, axis));
					if (amax < bmin || bmax < amin) return false;
				}
			return true;
		}

		static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

		/// <summary>The nearest enabled collider on an active object whose layer is in the mask.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var best = new RaycastHit2D();
			float bestT = float.MaxValue;
			Vector2 dir = direction * (1f / direction.magnitude);
			foreach (var c in Live<Collider2D>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float? t = Hit(c.Corners(), origin, dir);
				if (t.HasValue && t.Value <= distance && t.Value < bestT)
				{
					bestT = t.Value;
					best = new RaycastHit2D { collider = c, point = origin + dir * t.Value };
				}
			}
			return best;
		}

		// Entry distance of a ray into a convex quad (0 when it starts inside), or null.
		static float? Hit(Vector2[] poly, Vector2 o, Vector2 d)
		{
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < poly.Length; i++)
			{
				Vector2 e = poly[(i + 1) % poly.Length] - poly[i];
				var n = new Vector2(e.y, -e.x);
				Vector2 centre = new Vector2(poly.Average(p => p.x), poly.Average(p => p.y));
				if (Dot(n, centre - poly[i]) > 0) n = n * -1;
				float denom = Dot(n, d), num = Dot(n, poly[i] - o);
				if (Math.Abs(denom) < 1e-9f) { if (num < 0) return null; continue; }
				float t = num / denom;
				if (denom < 0) tmin = Math.Max(tmin, t); else tmax = Math.Min(tmax, t);
				if (tmin > tmax) return null;
			}
			return tmin;
		}
	}
}
