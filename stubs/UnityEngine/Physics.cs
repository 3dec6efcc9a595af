// Stand-in for Unity's engine (UnityEngine): physics kept to axis-aligned boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum CollisionFlags {
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	[Flags]
	public enum RigidbodyConstraints {
		/// <summary>
		/// Only these three members exist here. Unity's RigidbodyConstraints also has None,
		/// FreezePositionZ, the single-axis rotation freezes, FreezePosition and FreezeAll.
		/// </summary>
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezeRotation = 112
	}

	public struct RaycastHit {
		/// <summary>
		/// Only the collider is filled in here. Unity's RaycastHit also gives point, normal and
		/// distance.
		/// </summary>
		public Collider collider;
	}

	public class ControllerColliderHit {
		public Collider collider;
		public Vector3 normal;
		public Vector3 moveDirection;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Collision {
		/// <summary>
		/// Only the other collider is given here. Unity's Collision also carries contacts and
		/// relativeVelocity.
		/// </summary>
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collider : Component {
		static int nextId;
		internal int id;

		public bool enabled { get; set; }
		public bool isTrigger { get; set; }

		public Collider() {
			enabled = true;
		}

		// The Rigidbody on this collider's object, or else on the nearest parent (a compound body).
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		// World axis-aligned box.
		public Bounds bounds {
			get { return Box(); }
		}

		internal virtual Bounds Box() {
			return new Bounds(transform.position, Vector3.zero);
		}

		// Local offset to world: scaled, rotated, added to the position.
		internal Vector3 WorldCenter(Vector3 local) {
			return transform.position + transform.rotation * Vector3.Scale(local, transform.lossyScale);
		}

		internal bool Takes() {
			return enabled && gameObject.inScene && gameObject.activeInHierarchy;
		}

		// The id is taken here, after Instantiate has copied the original's fields.
		internal override void OnAdded() {
			id = ++nextId;
			Physics.colliders.Add(this);
		}

		internal override void OnRemoved() {
			Physics.colliders.Remove(this);
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		public BoxCollider() {
			size = Vector3.one;
		}

		internal override Bounds Box() {
			Vector3 s = transform.lossyScale;
			Vector3 world = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z));
			// Only a quarter turn about z is honoured (it swaps width and height); other turns are ignored.
			float z = transform.eulerAngles.z % 180f;
			if (z < 0f)
				z += 180f;
			if (z > 45f && z < 135f)
				world = new Vector3(world.y, world.x, world.z);
			return new Bounds(WorldCenter(center), world);
		}
	}

	public class CharacterController : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; }
		public float height { get; set; }
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }

		public CharacterController() {
			radius = 0.5f;
			height = 2f;
		}

		// The capsule's box: radius scaled by the larger of x and z, height by y, always upright.
		internal override Bounds Box() {
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
			float h = Mathf.Max(height * Mathf.Abs(s.y), 2f * r);
			return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(2f * r, h, 2f * r));
		}

		// Moves one axis at a time (x, y, z), stopping at the first solid collider in the way.
		public CollisionFlags Move(Vector3 motion) {
			// This stub has no step offset or slope limit, unlike Unity's CharacterController, so
			// a ledge or slope in the way blocks that axis like a wall.
			CollisionFlags flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			if (Takes()) {
				for (int axis = 0; axis < 3; axis++) {
					float d = Physics.Get(motion, axis);
					if (d == 0f)
						continue;
					List<Collider> blockers = new List<Collider>();
					Bounds box = bounds;
					float allowed = d;
					foreach (Collider c in Physics.colliders) {
						if (c == this || c.gameObject == gameObject || !Physics.Solid(c) || Physics.Ignored(this, c))
							continue;
						float a = Physics.Sweep(box, c.bounds, axis, d);
						if (Mathf.Abs(a) >= Mathf.Abs(d) || Mathf.Abs(a) > Mathf.Abs(allowed) + Physics.Skin * 0.1f)
							continue;
						if (Mathf.Abs(a) < Mathf.Abs(allowed) - Physics.Skin * 0.1f)
							blockers.Clear();
						if (Mathf.Abs(a) < Mathf.Abs(allowed))
							allowed = a;
						blockers.Add(c);
					}
					transform.position = Physics.With(transform.position, axis, Physics.Get(transform.position, axis) + allowed);
					if (blockers.Count == 0)
						continue;
					if (axis == 1)
						flags |= d < 0f ? CollisionFlags.Below : CollisionFlags.Above;
					else
						flags |= CollisionFlags.Sides;
					box = bounds;
					Vector3 normal = Physics.With(Vector3.zero, axis, d < 0f ? 1f : -1f);
					foreach (Collider c in blockers) {
						if (hits.Exists(h => h.collider == c))
							continue;
						ControllerColliderHit hit = new ControllerColliderHit();
						hit.collider = c;
						hit.normal = normal;
						hit.moveDirection = motion.normalized;
						hits.Add(hit);
					}
				}
			}
			isGrounded = (flags & CollisionFlags.Below) != 0;
			collisionFlags = flags;
			foreach (ControllerColliderHit hit in hits)
				EngineHost.Send(gameObject, "OnControllerColliderHit", hit);
			return flags;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; }
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public float mass { get; set; }
		Vector3 force;

		public Rigidbody() {
			useGravity = true;
			mass = 1f;
		}

		// ForceMode.Force: the sum of the forces acts over the next physics step.
		public void AddForce(Vector3 force) {
			this.force = this.force + force;
		}

		internal override void OnAdded() {
			Physics.bodies.Add(this);
		}

		internal override void OnRemoved() {
			Physics.bodies.Remove(this);
		}

		internal bool Frozen(int axis) {
			// Only the position bits (2 << axis) are read. Rotation is never simulated in this
			// stub, so FreezeRotation changes nothing, unlike in Unity.
			return ((int)constraints & (2 << axis)) != 0;
		}

		// Gravity and forces, then a move axis by axis against solid colliders.
		internal void Step(float dt, HashSet<long> contacts) {
			// No drag is applied here, unlike Unity's Rigidbody.
			Vector3 v = velocity;
			if (useGravity)
				v = v + Physics.gravity * dt;
			v = v + force / mass * dt;
			force = Vector3.zero;
			List<Collider> own = new List<Collider>();
			foreach (Collider c in Physics.colliders)
				if (Physics.Solid(c) && c.attachedRigidbody == this)
					own.Add(c);
			for (int axis = 0; axis < 3; axis++) {
				if (Frozen(axis)) {
					v = Physics.With(v, axis, 0f);
					continue;
				}
				float d = Physics.Get(v, axis) * dt;
				if (d == 0f)
					continue;
				float allowed = d;
				foreach (Collider o in own) {
					Bounds box = o.bounds;
					foreach (Collider c in Physics.colliders) {
						if (!Physics.Solid(c) || c.attachedRigidbody == this || Physics.Ignored(o, c))
							continue;
						float a = Physics.Sweep(box, c.bounds, axis, d);
						if (Mathf.Abs(a) < Mathf.Abs(allowed))
							allowed = a;
					}
				}
				transform.position = Physics.With(transform.position, axis, Physics.Get(transform.position, axis) + allowed);
				if (allowed != d)
					v = Physics.With(v, axis, 0f);
			}
			velocity = v;
			// First contact with a solid collider: OnCollisionEnter to both sides (sent after the scan,
			// so a receiver may add or remove colliders).
			List<KeyValuePair<GameObject, Collision>> sends = new List<KeyValuePair<GameObject, Collision>>();
			// Only OnCollisionEnter is sent. This stub never sends OnCollisionStay or
			// OnCollisionExit, which Unity does.
			foreach (Collider o in own) {
				foreach (Collider c in Physics.colliders) {
					if (!Physics.Solid(c) || c.attachedRigidbody == this || Physics.Ignored(o, c) || !Physics.Touching(o.bounds, c.bounds))
						continue;
					long key = Physics.Key(o, c);
					if (!contacts.Add(key) || Physics.contacts.Contains(key))
						continue;
					Collision mine = new Collision();
					mine.collider = c;
					Collision theirs = new Collision();
					theirs.collider = o;
					sends.Add(new KeyValuePair<GameObject, Collision>(gameObject, mine));
					sends.Add(new KeyValuePair<GameObject, Collision>(c.gameObject, theirs));
				}
			}
			foreach (KeyValuePair<GameObject, Collision> p in sends)
				EngineHost.Send(p.Key, "OnCollisionEnter", p.Value);
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal const float Skin = 0.001f;
		internal static List<Collider> colliders = new List<Collider>();
		internal static List<Rigidbody> bodies = new List<Rigidbody>();
		internal static HashSet<long> contacts = new HashSet<long>();
		static HashSet<long> ignoredPairs = new HashSet<long>();
		static HashSet<int> ignoredLayers = new HashSet<int>();
		static List<Collider[]> triggerPairs = new List<Collider[]>();

		public static void IgnoreCollision(Collider collider1, Collider collider2) {
			IgnoreCollision(collider1, collider2, true);
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) {
			if (collider1 == null || collider2 == null)
				return;
			if (ignore)
				ignoredPairs.Add(Key(collider1, collider2));
			else
				ignoredPairs.Remove(Key(collider1, collider2));
		}

		public static void IgnoreLayerCollision(int layer1, int layer2) {
			IgnoreLayerCollision(layer1, layer2, true);
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) {
			if (ignore)
				ignoredLayers.Add(LayerKey(layer1, layer2));
			else
				ignoredLayers.Remove(LayerKey(layer1, layer2));
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			return Cast(ray.origin, ray.direction, float.PositiveInfinity, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) {
			RaycastHit hit;
			return Cast(origin, direction, distance, out hit);
		}

		// Nearest box the ray enters within distance; triggers are hit too (Unity 4's default), a box
		// holding the origin is not, nor is the Ignore Raycast layer (2).
		static bool Cast(Vector3 origin, Vector3 direction, float distance, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f)
				return false;
			bool found = false;
			float nearest = 0f;
			foreach (Collider c in colliders) {
				if (!c.Takes() || c.gameObject.layer == 2)
					continue;
				Bounds b = c.bounds;
				if (Inside(b, origin))
					continue;
				float enter = 0f, exit = float.PositiveInfinity;
				int face = -1;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++) {
					float o = Get(origin, axis), d = Get(dir, axis), lo = Get(b.min, axis), hi = Get(b.max, axis);
					if (d == 0f) {
						miss = o < lo || o > hi;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) {
						float t = t1;
						t1 = t2;
						t2 = t;
					}
					if (t1 > enter || face < 0 && t1 >= enter) {
						enter = t1;
						face = axis;
					}
					exit = Mathf.Min(exit, t2);
					miss = enter > exit;
				}
				if (miss || face < 0 || enter > distance || found && enter >= nearest)
					continue;
				found = true;
				hitInfo.collider = c;
				nearest = enter;
			}
			return found;
		}

		// Once a frame after FixedUpdate: bodies move, then trigger pairs are updated.
		internal static void Step() {
			// This stub runs one step per frame with the frame's deltaTime. Unity instead steps at
			// Time.fixedDeltaTime, possibly several times a frame.
			float dt = Time.deltaTime;
			HashSet<long> now = new HashSet<long>();
			foreach (Rigidbody body in bodies.ToArray())
				if (body.gameObject.inScene && body.gameObject.activeInHierarchy && !body.isKinematic)
					body.Step(dt, now);
			contacts = now;
			StepTriggers();
		}

		// A pair is one trigger and one side with a Rigidbody or CharacterController. Enter and Exit
		// go to both sides when the boxes start or stop overlapping. As Unity documents, a pair that
		// ends because a side is disabled, deactivated, destroyed or ignored gets no Exit.
		static void StepTriggers() {
			// Only Enter and Exit are sent. Unity also sends OnTriggerStay while a pair overlaps,
			// which this stub does not.
			List<Collider> live = colliders.FindAll(c => c.Takes());
			List<Collider[]> pairs = new List<Collider[]>();
			HashSet<long> keys = new HashSet<long>();
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live[i], b = live[j];
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject)
						continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra != null && ra == rb)
						continue;
					if (ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController))
						continue;
					if (Ignored(a, b) || !Overlap(a.bounds, b.bounds))
						continue;
					pairs.Add(new Collider[] { a, b });
					keys.Add(Key(a, b));
				}
			}
			HashSet<long> old = new HashSet<long>();
			List<Collider[]> exits = new List<Collider[]>();
			foreach (Collider[] p in triggerPairs) {
				old.Add(Key(p[0], p[1]));
				if (!keys.Contains(Key(p[0], p[1])) && p[0].Takes() && p[1].Takes() && !Ignored(p[0], p[1]))
					exits.Add(p);
			}
			triggerPairs = pairs;
			foreach (Collider[] p in exits) {
				EngineHost.Send(p[0].gameObject, "OnTriggerExit", p[1]);
				EngineHost.Send(p[1].gameObject, "OnTriggerExit", p[0]);
			}
			foreach (Collider[] p in pairs) {
				if (old.Contains(Key(p[0], p[1])))
					continue;
				EngineHost.Send(p[0].gameObject, "OnTriggerEnter", p[1]);
				EngineHost.Send(p[1].gameObject, "OnTriggerEnter", p[0]);
			}
		}

		// Orthographic camera helpers for Camera.ScreenPointToRay / WorldToScreenPoint (pixels, origin
		// at the bottom left; z of a screen point is the distance along the camera's forward).
		internal static Ray OrthoScreenPointToRay(Camera cam, Vector3 screenPos) {
			Rect px = PixelRect(cam);
			float h = 2f * cam.orthographicSize, w = h * px.width / px.height;
			Quaternion q = cam.transform.rotation;
			float dx = ((screenPos.x - px.x) / px.width - 0.5f) * w;
			float dy = ((screenPos.y - px.y) / px.height - 0.5f) * h;
			Vector3 origin = cam.transform.position + q * Vector3.right * dx + q * Vector3.up * dy;
			return new Ray(origin, q * Vector3.forward);
		}

		internal static Vector3 OrthoWorldToScreenPoint(Camera cam, Vector3 world) {
			Rect px = PixelRect(cam);
			float h = 2f * cam.orthographicSize, w = h * px.width / px.height;
			Quaternion q = cam.transform.rotation;
			Vector3 d = world - cam.transform.position;
			float vx = Vector3.Dot(d, q * Vector3.right) / w + 0.5f;
			float vy = Vector3.Dot(d, q * Vector3.up) / h + 0.5f;
			return new Vector3(px.x + vx * px.width, px.y + vy * px.height, Vector3.Dot(d, q * Vector3.forward));
		}

		static Rect PixelRect(Camera cam) {
			Rect r = cam.rect;
			return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
		}

		// Helpers shared by the controller and the bodies.

		internal static bool Solid(Collider c) {
			return !c.isTrigger && c.Takes();
		}

		internal static bool Ignored(Collider a, Collider b) {
			return ignoredPairs.Contains(Key(a, b)) || ignoredLayers.Contains(LayerKey(a.gameObject.layer, b.gameObject.layer));
		}

		internal static long Key(Collider a, Collider b) {
			int lo = Math.Min(a.id, b.id), hi = Math.Max(a.id, b.id);
			return ((long)lo << 32) | (uint)hi;
		}

		static int LayerKey(int a, int b) {
			return Math.Min(a, b) * 32 + Math.Max(a, b);
		}

		internal static float Get(Vector3 v, int axis) {
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		internal static Vector3 With(Vector3 v, int axis, float value) {
			if (axis == 0)
				v.x = value;
			else if (axis == 1)
				v.y = value;
			else
				v.z = value;
			return v;
		}

		// How far box can go along axis (signed, up to d) before it comes within Skin of other. A box
		// already overlapping other deeper than Skin, or not across its path, is not stopped.
		internal static float Sweep(Bounds box, Bounds other, int axis, float d) {
			for (int j = 0; j < 3; j++)
				if (j != axis && !(Get(box.min, j) < Get(other.max, j) && Get(box.max, j) > Get(other.min, j)))
					return d;
			float gap = d > 0f ? Get(other.min, axis) - Get(box.max, axis) : Get(box.min, axis) - Get(other.max, axis);
			if (gap < -Skin || gap - Skin >= Mathf.Abs(d))
				return d;
			float free = Mathf.Max(0f, gap - Skin);
			return d > 0f ? free : -free;
		}

		static bool Overlap(Bounds a, Bounds b) {
			for (int j = 0; j < 3; j++)
				if (!(Get(a.min, j) < Get(b.max, j) && Get(a.max, j) > Get(b.min, j)))
					return false;
			return true;
		}

		internal static bool Touching(Bounds a, Bounds b) {
			a.extents = a.extents + Vector3.one * (2f * Skin);
			return Overlap(a, b);
		}

		static bool Inside(Bounds b, Vector3 p) {
			for (int j = 0; j < 3; j++)
				if (!(Get(p, j) > Get(b.min, j) && Get(p, j) < Get(b.max, j)))
					return false;
			return true;
		}
	}
}
