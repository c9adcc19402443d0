// Stand-in for the engine (UnityEngine): box colliders in 2D and 3D, ray and box casts by layer
// mask, and after each fixed step the 2D bodies' motion, trigger and collision messages and the
// push out of solid colliders. Boxes are axis-aligned in world space. Not the engine's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] internal bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

		internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }

		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 min, max;
			float d;
			if (!m_enabled || !gameObject.activeInHierarchy || !Box(out min, out max) || !Physics.Slab(ray.origin, ray.direction, min, max, maxDistance, out d)) return false;
			hit.collider = this; hit.distance = d; hit.point = ray.origin + ray.direction * d;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(size, transform.lossyScale);
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = c - s / 2; max = c + s / 2;
			return true;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		internal static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, float maxDistance, out float dist)
		{
			float t0 = 0, t1 = maxDistance;
			dist = 0;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return false; continue; }
				float a = (lo - oi) / di, b = (hi - oi) / di;
				if (a > b) { float t = a; a = b; b = t; }
				t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
				if (t0 > t1) return false;
			}
			dist = t0;
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = -1)
		{
			return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
		}

		/// <summary>
		/// A ray whose origin lies inside a box hits it at distance 0 here, unlike Unity, whose
		/// Physics.Raycast does not detect colliders that contain its origin. The default mask of
		/// -1 also includes the Ignore Raycast layer, which Unity's default
		/// Physics.DefaultRaycastLayers leaves out.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = -1)
		{
			hit = new RaycastHit();
			bool found = false;
			var ray = new Ray(origin, direction);
			foreach (Component c in Engine.registry)
			{
				var col = c as Collider;
				RaycastHit h;
				if (col == null || (layerMask & (1 << col.gameObject.layer)) == 0 || !col.Raycast(ray, out h, maxDistance)) continue;
				if (!found || h.distance < hit.distance) { hit = h; found = true; }
			}
			return found;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal virtual bool Box(out Vector2 min, out Vector2 max) { min = max = Vector2.zero; return false; }

		internal bool Live { get { return m_enabled && !IsDead && gameObject.activeInHierarchy; } }

		internal Rigidbody2D Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_parent)
				{
					var b = t.gameObject.GetComponent<Rigidbody2D>();
					if (b != null) return b;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override bool Box(out Vector2 min, out Vector2 max)
		{
			Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0)), s = Vector3.Scale(new Vector3(size.x, size.y, 1), transform.lossyScale);
			var h = new Vector2(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2);
			min = new Vector2(c.x - h.x, c.y - h.y); max = new Vector2(c.x + h.x, c.y + h.y);
			return true;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		static HashSet<long> contacts = new HashSet<long>();
		static Dictionary<Collider2D, int> ids = new Dictionary<Collider2D, int>();

		static IEnumerable<Collider2D> Live(int layerMask)
		{
			foreach (Component c in Engine.registry.ToArray())
			{
				var col = c as Collider2D;
				if (col != null && col.Live && (layerMask & (1 << col.gameObject.layer)) != 0) yield return col;
			}
		}

		/// <summary>
		/// The default mask of -1 includes the Ignore Raycast layer, unlike Unity, whose default
		/// Physics2D.DefaultRaycastLayers leaves it out.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			return Cast(origin, Vector2.zero, direction, distance, layerMask);
		}

		// The box, turned angle degrees counter-clockwise, swept along direction: on each axis of
		// both boxes the span of travel where their shadows overlap; point is the first touched
		// collider's point nearest the box's centre then.
		public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
		{
			var best = new RaycastHit2D();
			Vector2 dir = direction.normalized, u = new Vector2((float)Math.Cos(angle * Math.PI / 180), (float)Math.Sin(angle * Math.PI / 180)), v = new Vector2(-u.y, u.x);
			foreach (Collider2D col in Live(layerMask))
			{
				Vector2 min, max;
				col.Box(out min, out max);
				Vector2 c = (min + max) / 2, h = (max - min) / 2;
				float t0 = 0, t1 = distance;
				foreach (Vector2 n in new[] { new Vector2(1, 0), Vector2.up, u, v })
				{
					float r = h.x * Math.Abs(n.x) + h.y * Math.Abs(n.y) + size.x / 2 * Math.Abs(Dot(u, n)) + size.y / 2 * Math.Abs(Dot(v, n));
					float o = Dot(origin - c, n), dn = Dot(dir, n);
					if (Math.Abs(dn) < 1e-9f) { if (Math.Abs(o) > r) t0 = float.MaxValue; continue; }
					float a = (-r - o) / dn, b = (r - o) / dn;
					t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
				}
				if (t0 > t1 || (best.collider != null && t0 >= best.distance)) continue;
				Vector2 at = origin + dir * t0;
				best.collider = col; best.distance = t0;
				best.point = new Vector2(Mathf.Clamp(at.x, min.x, max.x), Mathf.Clamp(at.y, min.y, max.y));
			}
			return best;
		}

		static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

		// The nearest box along the normalised direction; a ray that starts inside a box hits it at
		// its origin, and a zero direction finds a box containing the origin.
		static RaycastHit2D Cast(Vector2 origin, Vector2 half, Vector2 direction, float distance, int layerMask)
		{
			var best = new RaycastHit2D();
			Vector2 dir = direction.normalized;
			foreach (Collider2D col in Live(layerMask))
			{
				Vector2 min, max;
				col.Box(out min, out max);
				min -= half; max += half;
				float d;
				if (!Physics.Slab(new Vector3(origin.x, origin.y, 0), new Vector3(dir.x, dir.y, 0), new Vector3(min.x, min.y, -1), new Vector3(max.x, max.y, 1), distance, out d)) continue;
				if (best.collider == null || d < best.distance)
				{
					best.collider = col; best.distance = d; best.point = origin + dir * d;
				}
			}
			return best;
		}

		static long Key(Collider2D a, Collider2D b)
		{
			int x, y;
			if (!ids.TryGetValue(a, out x)) ids[a] = x = ids.Count + 1;
			if (!ids.TryGetValue(b, out y)) ids[b] = y = ids.Count + 1;
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		// After each fixed step: bodies move, then every overlapping pair where one side has a body
		// gets its messages, and a body is pushed out of a solid collider.
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Component c in Engine.registry.ToArray())
			{
				var body = c as Rigidbody2D;
				if (body == null || !body.gameObject.activeInHierarchy) continue;
				body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * body.gravityScale * dt);
				body.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
			}
			var cols = new List<Collider2D>(Live(-1));
			var bodies = cols.ConvertAll(col => col.Body);
			var now = new HashSet<long>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					Rigidbody2D ba = bodies[i], bb = bodies[j];
					if ((ba == null && bb == null) || ba == bb || !a.Live || !b.Live) continue;
					Vector2 amin, amax, bmin, bmax;
					a.Box(out amin, out amax); b.Box(out bmin, out bmax);
					float ox = Math.Min(amax.x, bmax.x) - Math.Max(amin.x, bmin.x), oy = Math.Min(amax.y, bmax.y) - Math.Max(amin.y, bmin.y);
					if (ox < -1e-4f || oy < -1e-4f) continue;
					bool touching = ox <= 1e-4f || oy <= 1e-4f;
					if ((a.isTrigger || b.isTrigger) && touching) continue;
					long key = Key(a, b);
					now.Add(key);
					bool began = !contacts.Contains(key);
					if (a.isTrigger || b.isTrigger)
					{
						// Trigger pairs that stop overlapping get no OnTriggerExit2D here, unlike
						// Unity, which sends one when the overlap ends.
						string m = began ? "OnTriggerEnter2D" : "OnTriggerStay2D";
						a.gameObject.SendMessage(m, b);
						b.gameObject.SendMessage(m, a);
						continue;
					}
					if (!touching)
					{
						// Only one side is moved: the first collider's body if it has one, even
						// when both sides have bodies. Unity's solver moves every dynamic body of
						// the pair.
						Rigidbody2D mover = ba != null ? ba : bb;
						bool moverIsA = mover == ba;
						Vector2 mc = moverIsA ? (amin + amax) / 2 : (bmin + bmax) / 2, oc = moverIsA ? (bmin + bmax) / 2 : (amin + amax) / 2;
						Vector3 push = ox < oy ? new Vector3(mc.x < oc.x ? -ox : ox, 0, 0) : new Vector3(0, mc.y < oc.y ? -oy : oy, 0);
						mover.transform.position += push;
						if (push.x != 0 && Math.Sign(mover.velocity.x) == -Math.Sign(push.x)) mover.velocity = new Vector2(0, mover.velocity.y);
						if (push.y != 0 && Math.Sign(mover.velocity.y) == -Math.Sign(push.y)) mover.velocity = new Vector2(mover.velocity.x, 0);
					}
					// Only the entering contact is reported: unlike Unity, this never sends
					// OnCollisionStay2D or OnCollisionExit2D.
					if (began)
					{
						a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
						b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
					}
				}
			contacts = now;
		}
	}
}
