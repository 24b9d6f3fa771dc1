// Stand-in for Unity's Physics: plain axis-aligned boxes (rotation ignored), gravity, push-out, contact messages and casts.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3 (0f, -9.81f, 0f);

		// Solid boxes this close count as touching, so a body resting on a box keeps its contact.
		const float contactEpsilon = 0.01f;

		// A box of an enabled collider of an active object, in world space, as seen this step.
		class Box
		{
			public Collider col;
			public Rigidbody body;
			public int mover;	// index of its body among the moving bodies, -1 if static or kinematic
			public Vector3 min, max;
			public bool trigger;
		}

		// A touching pair: a (a moving body's box) and b (the other box), with the bodies they had.
		class Contact
		{
			public Collider a, b;
			public Rigidbody bodyA, bodyB;
			public bool trigger;
		}

		// Pair of colliders, the same whichever way round; compared by reference.
		struct PairKey : IEquatable<PairKey>
		{
			public Collider a, b;
			public PairKey (Collider a, Collider b) { this.a = a; this.b = b; }
			public bool Equals (PairKey o) => (ReferenceEquals (a, o.a) && ReferenceEquals (b, o.b)) || (ReferenceEquals (a, o.b) && ReferenceEquals (b, o.a));
			public override bool Equals (object o) => o is PairKey k && Equals (k);
			public override int GetHashCode () => RuntimeHelpers.GetHashCode (a) ^ RuntimeHelpers.GetHashCode (b);
		}

		// Contact state between steps (static, not on components, since Instantiate shares reference fields).
		static Dictionary<PairKey, Contact> contacts = new Dictionary<PairKey, Contact> ();
		static Dictionary<PairKey, Contact> nextContacts = new Dictionary<PairKey, Contact> ();

		static List<Rigidbody> movers = new List<Rigidbody> ();
		static Dictionary<Rigidbody, int> moverIndex = new Dictionary<Rigidbody, int> (ReferenceEqualityComparer.Instance);
		static List<List<Box>> ownBoxes = new List<List<Box>> ();
		static List<Box> candidates = new List<Box> ();
		static List<float> candidateVolumes = new List<float> ();

		// Forgets the contacts (the engine's reset between tests).
		internal static void Reset ()
		{
			contacts.Clear ();
			nextContacts.Clear ();
		}

		internal static void Step ()
		{
			float dt = Time.fixedDeltaTime;

			// Move every active non-kinematic body.
			movers.Clear ();
			moverIndex.Clear ();
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody> ()) {
				if (rb.isKinematic)
					continue;
				moverIndex [rb] = movers.Count;
				movers.Add (rb);
			}
			foreach (Rigidbody rb in movers) {
				Vector3 v = rb.velocity;
				if (rb.useGravity)
					v += gravity * dt;
				rb.velocity = v;
				rb.transform.position += v * dt;
			}

			List<Box> boxes = CollectBoxes (moverIndex);
			while (ownBoxes.Count < movers.Count)
				ownBoxes.Add (new List<Box> ());
			for (int i = 0; i < movers.Count; i++)
				ownBoxes [i].Clear ();
			foreach (Box box in boxes) {
				if (box.mover >= 0)
					ownBoxes [box.mover].Add (box);
			}

			// Push each moving body out of the solid boxes it overlaps; the largest overlap first,
			// so that flush neighbouring boxes (road pieces end to end) do not catch on their edges.
			for (int i = 0; i < movers.Count; i++) {
				Rigidbody rb = movers [i];
				foreach (Box a in ownBoxes [i]) {
					if (a.trigger)
						continue;
					candidates.Clear ();
					candidateVolumes.Clear ();
					foreach (Box b in boxes) {
						if (b.trigger || !Eligible (i, b))
							continue;
						float volume = OverlapVolume (a, b);
						if (volume <= 0f)
							continue;
						int at = candidates.Count;
						while (at > 0 && candidateVolumes [at - 1] < volume)
							at--;
						candidates.Insert (at, b);
						candidateVolumes.Insert (at, volume);
					}
					foreach (Box b in candidates)
						PushOut (rb, ownBoxes [i], a, b);
				}
			}

			// Find the touching pairs.
			nextContacts.Clear ();
			for (int i = 0; i < movers.Count; i++) {
				foreach (Box a in ownBoxes [i]) {
					foreach (Box b in boxes) {
						if (!Eligible (i, b))
							continue;
						bool trigger = a.trigger || b.trigger;
						if (!Touching (a, b, trigger ? 0f : contactEpsilon))
							continue;
						PairKey key = new PairKey (a.col, b.col);
						if (!nextContacts.ContainsKey (key))
							nextContacts [key] = new Contact { a = a.col, b = b.col, bodyA = a.body, bodyB = b.body, trigger = trigger };
					}
				}
			}

			// Compare with the last step, then deliver: exits, then enters and stays.
			HashSet<Collider> present = new HashSet<Collider> (ReferenceEqualityComparer.Instance);
			foreach (Box box in boxes)
				present.Add (box.col);
			List<Contact> exits = new List<Contact> ();
			List<Contact> enters = new List<Contact> ();
			List<Contact> stays = new List<Contact> ();
			foreach (KeyValuePair<PairKey, Contact> kv in contacts) {
				if (nextContacts.ContainsKey (kv.Key))
					continue;
				Contact c = kv.Value;
				// As in Unity, a trigger pair whose collider was deactivated, disabled or destroyed gets no exit.
				if (c.trigger && !(present.Contains (c.a) && present.Contains (c.b)))
					continue;
				exits.Add (c);
			}
			foreach (KeyValuePair<PairKey, Contact> kv in nextContacts) {
				if (contacts.ContainsKey (kv.Key))
					stays.Add (kv.Value);
				else
					enters.Add (kv.Value);
			}
			Dictionary<PairKey, Contact> swap = contacts;
			contacts = nextContacts;
			nextContacts = swap;

			foreach (Contact c in exits)
				Deliver (c, c.trigger ? "OnTriggerExit" : "OnCollisionExit");
			foreach (Contact c in enters) {
				// A trigger whose collider an earlier message of this step deactivated or disabled (a pickup
				// met by two of the car's colliders at once) takes part in no further contacts.
				if (c.trigger && !(c.a.enabled && c.a.gameObject.activeInHierarchy && c.b.enabled && c.b.gameObject.activeInHierarchy))
					continue;
				Deliver (c, c.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
			}
			foreach (Contact c in stays) {
				if (!c.trigger)
					Deliver (c, "OnCollisionStay");
			}
		}

		// Another box that body i is tested against: not its own, and not one of a moving body
		// already tested against i.
		static bool Eligible (int i, Box b)
		{
			return b.mover != i && (b.mover < 0 || b.mover > i);
		}

		static List<Box> CollectBoxes (Dictionary<Rigidbody, int> moverOf)
		{
			List<Box> boxes = new List<Box> ();
			foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider> ()) {
				if (!c.enabled)
					continue;
				Transform t = c.transform;
				Vector3 scale = t.lossyScale;
				Vector3 centre = t.position + Vector3.Scale (c.center, scale);
				Vector3 size = Vector3.Scale (c.size, scale);
				Vector3 extents = new Vector3 (Math.Abs (size.x), Math.Abs (size.y), Math.Abs (size.z)) * 0.5f;
				Rigidbody body = c.attachedRigidbody;
				int mover;
				if (body == null || !moverOf.TryGetValue (body, out mover))
					mover = -1;
				boxes.Add (new Box { col = c, body = body, mover = mover, min = centre - extents, max = centre + extents, trigger = c.isTrigger });
			}
			return boxes;
		}

		static float OverlapVolume (Box a, Box b)
		{
			float x = Math.Min (a.max.x, b.max.x) - Math.Max (a.min.x, b.min.x);
			float y = Math.Min (a.max.y, b.max.y) - Math.Max (a.min.y, b.min.y);
			float z = Math.Min (a.max.z, b.max.z) - Math.Max (a.min.z, b.min.z);
			if (x <= 0f || y <= 0f || z <= 0f)
				return 0f;
			return x * y * z;
		}

		// Overlapping, or (with a margin) no further apart than the margin on every axis.
		static bool Touching (Box a, Box b, float margin)
		{
			if (margin <= 0f)
				return OverlapVolume (a, b) > 0f;
			return a.min.x <= b.max.x + margin && b.min.x <= a.max.x + margin
				&& a.min.y <= b.max.y + margin && b.min.y <= a.max.y + margin
				&& a.min.z <= b.max.z + margin && b.min.z <= a.max.z + margin;
		}

		// Moves body rb (whose boxes are own, box a among them) out of box b along the axis that
		// needs the shortest move, and drops its velocity into b along that axis.
		static void PushOut (Rigidbody rb, List<Box> own, Box a, Box b)
		{
			if (OverlapVolume (a, b) <= 0f)
				return;
			int axis = -1;
			float best = float.MaxValue, push = 0f;
			for (int k = 0; k < 3; k++) {
				float up = Get (b.max, k) - Get (a.min, k);
				float down = Get (a.max, k) - Get (b.min, k);
				if (up < best) { best = up; axis = k; push = up; }
				if (down < best) { best = down; axis = k; push = -down; }
			}
			Vector3 delta = Vector3.zero;
			Set (ref delta, axis, push);
			foreach (Box o in own) {
				o.min += delta;
				o.max += delta;
			}
			rb.transform.position += delta;
			Vector3 v = rb.velocity;
			float va = Get (v, axis);
			if ((push > 0f && va < 0f) || (push < 0f && va > 0f)) {
				Set (ref v, axis, 0f);
				rb.velocity = v;
			}
		}

		static float Get (Vector3 v, int k)
		{
			return k == 0 ? v.x : k == 1 ? v.y : v.z;
		}

		static void Set (ref Vector3 v, int k, float value)
		{
			if (k == 0) v.x = value;
			else if (k == 1) v.y = value;
			else v.z = value;
		}

		// Sends a contact's message to both sides, each with the other side: to the collider's
		// object and to its Rigidbody's object when that is another one. Inactive objects get nothing.
		static void Deliver (Contact c, string message)
		{
			object toA, toB;
			if (c.trigger) {
				toA = c.b;
				toB = c.a;
			} else {
				toA = new Collision { collider = c.b, rigidbody = c.bodyB };
				toB = new Collision { collider = c.a, rigidbody = c.bodyA };
			}
			SendToSide (c.a, c.bodyA, message, toA);
			SendToSide (c.b, c.bodyB, message, toB);
		}

		static void SendToSide (Collider col, Rigidbody body, string message, object arg)
		{
			GameObject own = col.gameObject;
			Send (own, message, arg);
			if (body != null && !ReferenceEquals (body.gameObject, own))
				Send (body.gameObject, message, arg);
		}

		static void Send (GameObject go, string message, object arg)
		{
			if (go == null || !go.activeInHierarchy)
				return;
			go.SendMessageInternal (message, arg);
		}

		static List<Box> CastBoxes ()
		{
			return CollectBoxes (new Dictionary<Rigidbody, int> (ReferenceEqualityComparer.Instance));
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider> ();
			foreach (Box box in CastBoxes ()) {
				Vector3 closest = Vector3.Max (box.min, Vector3.Min (box.max, position));
				if ((closest - position).sqrMagnitude <= radius * radius)
					found.Add (box.col);
			}
			return found.ToArray ();
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			return Cast (ray.origin, ray.direction, 0f, float.PositiveInfinity, out hitInfo);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast (origin, direction, 0f, maxDistance, out hitInfo);
		}

		public static bool SphereCast (Ray ray, float radius, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast (ray.origin, ray.direction, radius, maxDistance, out hitInfo);
		}

		// Slab test of the ray against every box grown by radius; the nearest entry within
		// maxDistance. As in Unity, a box that already holds the start is not hit.
		static bool Cast (Vector3 origin, Vector3 direction, float radius, float maxDistance, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			if (d.sqrMagnitude == 0f)
				return false;
			Vector3 grow = new Vector3 (radius, radius, radius);
			bool found = false;
			float nearest = 0f;
			foreach (Box box in CastBoxes ()) {
				Vector3 min = box.min - grow, max = box.max + grow;
				float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++) {
					float o = Get (origin, k), dk = Get (d, k), lo = Get (min, k), hi = Get (max, k);
					if (Math.Abs (dk) < 1e-8f) {
						miss = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / dk, t2 = (hi - o) / dk;
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					enter = Math.Max (enter, t1);
					leave = Math.Min (leave, t2);
					miss = enter > leave;
				}
				if (miss || enter < 0f || enter > maxDistance)
					continue;
				if (!found || enter < nearest) {
					found = true;
					nearest = enter;
					hitInfo = new RaycastHit { collider = box.col, point = origin + d * enter, distance = enter };
				}
			}
			return found;
		}
	}
}
