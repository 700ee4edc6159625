// Stand-in for Unity's physics step and queries: rigidbodies integrate, collider bounds overlap, no solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct ContactPoint
	{
		public Vector3 point;
		// Points from the other collider toward the one receiving the message.
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		// Boxes closer than this count as touching, like Unity's contact offset.
		const float Skin = 0.01f;

		class Contact
		{
			public Collider a, b;
			public bool trigger;
			public Vector3 point, normal;
		}

		static Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);
		public static Vector3 gravity = defaultGravity;
		static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static Dictionary<(int, int, bool), Contact> contacts = new Dictionary<(int, int, bool), Contact>();
		static Dictionary<Collider, Bounds> lastBounds = new Dictionary<Collider, Bounds>(ReferenceEqualityComparer.Instance);

		internal static void ResetState()
		{
			gravity = defaultGravity;
			ignored.Clear();
			contacts.Clear();
			lastBounds.Clear();
		}

		static (int, int) Pair(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x, y) : (y, x);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if(collider1 == null || collider2 == null) throw new NullReferenceException("IgnoreCollision needs two colliders");
			if(ignore) ignored.Add(Pair(collider1, collider2));
			else ignored.Remove(Pair(collider1, collider2));
		}

		static List<Collider> LiveColliders()
		{
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.Live).ToList();
		}

		static float At(Vector3 v, int k) { return k == 0 ? v.x : k == 1 ? v.y : v.z; }
		static Vector3 Axis(int k, float sign) { return new Vector3(k == 0 ? sign : 0f, k == 1 ? sign : 0f, k == 2 ? sign : 0f); }
		static float Depth(Bounds a, Bounds b, int k) { return Math.Min(At(a.max, k) - At(b.min, k), At(b.max, k) - At(a.min, k)); }

		// The nearest collider the ray enters (one it starts inside is not hit), within maxDistance,
		// on a layer in layerMask. Triggers are hit too, as in Unity 4.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 dir = direction.normalized;
			if(dir == Vector3.zero) return false;
			bool found = false;
			foreach(Collider c in LiveColliders())
			{
				if(((1 << c.gameObject.layer) & layerMask) == 0) continue;
				Bounds b = c.bounds;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				Vector3 normal = Vector3.zero;
				for(int k = 0; k < 3 && enter <= exit; k++)
				{
					float o = At(origin, k), d = At(dir, k), lo = At(b.min, k), hi = At(b.max, k);
					if(Math.Abs(d) < 1e-8f)
					{
						if(o < lo || o > hi) exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if(Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); normal = Axis(k, d > 0f ? -1f : 1f); }
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if(enter < 0f || enter > exit || enter > maxDistance || (found && enter >= hitInfo.distance)) continue;
				found = true;
				hitInfo = new RaycastHit { point = origin + dir * enter, normal = normal, distance = enter, collider = c };
			}
			return found;
		}

		// One fixed step. Bodies move; then every pair of live colliders with a rigidbody between them
		// whose boxes touch is a contact. A trigger pair gives OnTrigger*; a pair with a non-kinematic
		// body gives OnCollision*. The contact normal lies along an axis of least overlap, chosen as
		// ContactAxis says (so a fast side hit reads as a side hit, not as a hit on the thinnest face).
		// The one solver rule, so bodies can stand: on a vertical contact a moving body is put back
		// on the surface of a resting one (no rigidbody, kinematic or asleep) and its velocity into it
		// stops; between two moving bodies the upper one along gravity rests on the lower.
		// Contacts that end send Exit; a contact whose collider is gone or disabled is dropped silently.
		internal static void Simulate()
		{
			float dt = Time.fixedDeltaTime;
			List<Rigidbody> bodies = Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList();
			foreach(Rigidbody rb in bodies) if(!rb.destroyed) rb.Integrate(dt);

			List<Collider> cols = LiveColliders();
			Bounds[] box = cols.Select(c => c.bounds).ToArray();
			Rigidbody[] owner = cols.Select(c => c.attachedRigidbody).ToArray();
			Dictionary<(int, int, bool), Contact> now = new Dictionary<(int, int, bool), Contact>();
			for(int i = 0; i < cols.Count; i++)
			{
				for(int j = i + 1; j < cols.Count; j++)
				{
					Rigidbody ra = owner[i], rb = owner[j];
					if(ra == rb) continue;
					Collider a = cols[i], b = cols[j];
					bool trigger = a.isTrigger || b.isTrigger;
					if(!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
					if(ignored.Contains(Pair(a, b)) || !Touching(box[i], box[j])) continue;
					Contact contact = new Contact { a = a, b = b, trigger = trigger };
					if(!trigger)
					{
						int k = ContactAxis(a, b, box[i], box[j]);
						contact.normal = Axis(k, At(box[j].max, k) - At(box[i].min, k) <= At(box[i].max, k) - At(box[j].min, k) ? 1f : -1f);
						if(k == 1) Rest(ra, rb, contact.normal, Depth(box[i], box[j], 1), cols, owner, box);
						contact.point = new Vector3(Middle(box[i], box[j], 0), Middle(box[i], box[j], 1), Middle(box[i], box[j], 2));
					}
					(int, int) key = Pair(a, b);
					now[(key.Item1, key.Item2, trigger)] = contact;
				}
			}

			lastBounds.Clear();
			for(int i = 0; i < cols.Count; i++) lastBounds[cols[i]] = cols[i].bounds;
			Dictionary<(int, int, bool), Contact> before = contacts;
			contacts = now;
			foreach(KeyValuePair<(int, int, bool), Contact> old in before)
				if(!now.ContainsKey(old.Key) && old.Value.a.Live && old.Value.b.Live) Send(old.Value, "Exit");
			foreach(KeyValuePair<(int, int, bool), Contact> c in now) Send(c.Value, before.ContainsKey(c.Key) ? "Stay" : "Enter");
		}

		static float Middle(Bounds a, Bounds b, int k)
		{
			return (Math.Max(At(a.min, k), At(b.min, k)) + Math.Min(At(a.max, k), At(b.max, k))) * 0.5f;
		}

		static bool Touching(Bounds a, Bounds b)
		{
			for(int k = 0; k < 3; k++) if(Depth(a, b, k) < -Skin) return false;
			return true;
		}

		// Axes the pair touched along a step earlier come first, then axes it was apart along, then
		// the rest; the least overlap decides within a group.
		static int ContactAxis(Collider a, Collider b, Bounds ba, Bounds bb)
		{
			Bounds pa, pb;
			bool known = lastBounds.TryGetValue(a, out pa) & lastBounds.TryGetValue(b, out pb);
			int best = 0, bestRank = 3;
			float bestDepth = 0f;
			for(int k = 0; k < 3; k++)
			{
				float before = known ? Depth(pa, pb, k) : 0f, depth = Depth(ba, bb, k);
				int rank = before > Skin ? 2 : before < -Skin ? 1 : 0;
				if(rank < bestRank || (rank == bestRank && depth < bestDepth)) { best = k; bestRank = rank; bestDepth = depth; }
			}
			return best;
		}

		// Puts the moving body of a vertical contact back on the surface; normal is a's normal.
		static void Rest(Rigidbody ra, Rigidbody rb, Vector3 normal, float depth, List<Collider> cols, Rigidbody[] owner, Bounds[] box)
		{
			bool ma = ra != null && ra.Moves, mb = rb != null && rb.Moves;
			if(ma && mb)
			{
				if(Vector3.Dot(normal, gravity) < 0f) mb = false;
				else if(Vector3.Dot(normal, gravity) > 0f) ma = false;
				else return;
			}
			if(!ma && !mb) return;
			Rigidbody mover = ma ? ra : rb, support = ma ? rb : ra;
			float up = ma ? normal.y : -normal.y;
			float under = support == null ? 0f : support.RestingVelocity.y;
			if((mover.velocity.y - under) * up < 0f) mover.StopAlong(under);
			if(depth <= 0f) return;
			Vector3 push = new Vector3(0f, up * depth, 0f);
			mover.transform.position += push;
			for(int i = 0; i < cols.Count; i++)
				if(owner[i] == mover) box[i].center += push;
		}

		static void Send(Contact c, string phase)
		{
			if(c.trigger)
			{
				Deliver(c.a, "OnTrigger" + phase, c.b);
				Deliver(c.b, "OnTrigger" + phase, c.a);
				return;
			}
			Deliver(c.a, "OnCollision" + phase, new Collision { gameObject = c.b.gameObject, contacts = new[] { new ContactPoint { point = c.point, normal = c.normal } } });
			Deliver(c.b, "OnCollision" + phase, new Collision { gameObject = c.a.gameObject, contacts = new[] { new ContactPoint { point = c.point, normal = -c.normal } } });
		}

		// As Unity does: to the rigidbody's object, and to the collider's own object when it has no
		// rigidbody or is the trigger.
		static void Deliver(Collider to, string message, object info)
		{
			GameObject go = to.gameObject;
			Rigidbody rb = to.attachedRigidbody;
			if(rb != null) Engine.SendEngineMessage(rb.gameObject, message, info);
			if(rb == null || (to.isTrigger && rb.gameObject != go)) Engine.SendEngineMessage(go, message, info);
		}
	}
}
