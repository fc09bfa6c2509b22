// Stand-in for the Unity engine, written from what the scripts call: the frame loop, plain physics, input and resources.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// The host's handle on the engine: the live scene, one frame, and a clean start
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static List<(Object obj, float time)> destroys = new List<(Object, float)> ();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		public static void Reset () {
			objects.Clear ();
			destroys.Clear ();
			started.Clear ();
			Physics.touching.Clear ();
			Physics.boxes.Clear ();
			Resources.assets.Clear ();
			Input.axes.Clear ();
			Input.buttons.Clear ();
			Input.held.Clear ();
			Time.time = 0;
			Time.timeScale = 1;
		}

		public static void Frame (float dt) {
			// Physics steps once per frame here, using this scaled frame time, and no FixedUpdate
			// message is sent; Unity steps physics in FixedUpdate on its own fixed timestep.
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = Behaviours ();
			foreach (MonoBehaviour b in behaviours) if (started.Add (b)) Send (b, "Start", null);
			// As in Unity, the physics step and its messages come before Update
			Physics.Step (Time.deltaTime);
			foreach (MonoBehaviour b in behaviours) Send (b, "Update", null);
			foreach (MonoBehaviour b in Behaviours ()) if (started.Contains (b)) Send (b, "LateUpdate", null);
			foreach (var due in destroys.Where (d => d.time <= Time.time).ToList ()) {
				destroys.Remove (due);
				if (due.obj is GameObject g) foreach (GameObject dead in g.Tree ().ToList ()) {
					dead.destroyed = true;
					objects.Remove (dead);
				}
			}
			Input.held = new HashSet<string> (Input.buttons);
		}

		static List<MonoBehaviour> Behaviours () => objects.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		// Calls a message by name, private or not, with its parameter where it takes one; a script's exception is logged, as Unity does
		internal static void Send (GameObject target, string message, object arg) {
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour> ().ToList ()) Send (b, message, arg);
		}
		static void Send (MonoBehaviour b, string message, object arg) {
			if (!b) return;
			(Type, string) key = (b.GetType (), message);
			if (!methods.TryGetValue (key, out MethodInfo m)) methods[key] = m = key.Item1.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (b, m.GetParameters ().Length > 0 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}
	}

	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

	public struct RaycastHit {
		public Transform transform;
	}

	public struct LayerMask {
		int value;
		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	// Plain physics: bodies move by their forces, box colliders are taken as world-aligned boxes around their turned, scaled shape
	public static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		internal static List<(BoxCollider collider, Rigidbody body, Vector3 min, Vector3 max)> boxes = new List<(BoxCollider, Rigidbody, Vector3, Vector3)> ();

		internal static void Step (float dt) {
			foreach (GameObject g in Engine.objects.ToList ()) {
				foreach (Rigidbody r in g.components.OfType<Rigidbody> ()) {
					if (r.useGravity) r.force.y -= 9.81f * r.mass;
					r.velocity = (r.velocity + r.force * (dt / r.mass)) * Math.Max (0, 1 - r.drag * dt);
					// Torque here is divided by the body's mass, whereas Unity divides it by the
					// body's inertia tensor.
					r.angularVelocity = (r.angularVelocity + r.torque * (dt / r.mass)) * Math.Max (0, 1 - r.angularDrag * dt);
					r.force = r.torque = new Vector3 ();
					r.transform.position += r.velocity * dt;
					Vector3 turn = r.angularVelocity * (dt * 180 / MathF.PI);
					r.transform.rotation = Quaternion.Euler (turn.x, turn.y, turn.z) * r.transform.rotation;
				}
				foreach (ParticleSystem p in g.components.OfType<ParticleSystem> ()) {
					// A burst on the first frame, then each particle moves by its velocity
					if (!p.emitted) p.particles = Enumerable.Range (0, p.burst).Select (i => new ParticleSystem.Particle {
						position = p.transform.position,
						velocity = new Vector3 (Random.Range (-5f, 5f), Random.Range (-5f, 5f), Random.Range (-5f, 5f))
					}).ToArray ();
					else for (int i = 0; i < p.particles.Length; i++) p.particles[i].position += p.particles[i].velocity * dt;
					p.emitted = true;
				}
			}
			boxes = Engine.objects.SelectMany (g => g.components.OfType<BoxCollider> ()).Where (c => c.enabled).Select (Bounds).ToList ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					var a = boxes[i];
					var b = boxes[j];
					// Needs a body on one side; parts of one body do not touch each other
					if (a.body == b.body) continue;
					if (a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z)
						now.Add ((a.collider, b.collider));
				}
			}
			foreach ((Collider a, Collider b) in now) {
				bool trigger = a.isTrigger || b.isTrigger;
				if (!touching.Contains ((a, b))) {
					if (trigger) Both (a, b, "OnTriggerEnter");
					else {
						Engine.Send (a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Engine.Send (b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
				if (trigger) Both (a, b, "OnTriggerStay");
			}
			// Only trigger pairs get an exit message here; colliding pairs never receive
			// OnCollisionStay or OnCollisionExit, unlike in Unity.
			foreach ((Collider a, Collider b) in touching) if (!now.Contains ((a, b)) && (a.isTrigger || b.isTrigger)) Both (a, b, "OnTriggerExit");
			touching = now;
		}

		static void Both (Collider a, Collider b, string message) {
			if (a) Engine.Send (a.gameObject, message, b);
			if (b) Engine.Send (b.gameObject, message, a);
		}

		static (BoxCollider, Rigidbody, Vector3, Vector3) Bounds (BoxCollider c) {
			Transform t = c.transform;
			Quaternion q = t.rotation;
			Vector3 x = q * new Vector3 (c.size.x * t.localScale.x / 2, 0, 0);
			Vector3 y = q * new Vector3 (0, c.size.y * t.localScale.y / 2, 0);
			Vector3 z = q * new Vector3 (0, 0, c.size.z * t.localScale.z / 2);
			Vector3 extent = new Vector3 (Math.Abs (x.x) + Math.Abs (y.x) + Math.Abs (z.x), Math.Abs (x.y) + Math.Abs (y.y) + Math.Abs (z.y), Math.Abs (x.z) + Math.Abs (y.z) + Math.Abs (z.z));
			return (c, c.gameObject.GetComponentInParent<Rigidbody> (), t.position - extent, t.position + extent);
		}

		// The nearest box along the ray, as they stood at the last physics step; a box the ray starts inside is passed by
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach (var box in boxes) {
				BoxCollider c = box.collider;
				if (!c || !c.enabled || (layerMask & 1 << c.gameObject.layer) == 0 || c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) continue;
				float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
				Slab (origin.x, d.x, box.min.x, box.max.x, ref enter, ref leave);
				Slab (origin.y, d.y, box.min.y, box.max.y, ref enter, ref leave);
				Slab (origin.z, d.z, box.min.z, box.max.z, ref enter, ref leave);
				if (enter >= 0 && enter <= leave && enter <= nearest) {
					nearest = enter;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}

		static void Slab (float origin, float d, float min, float max, ref float enter, ref float leave) {
			float t1 = (min - origin) / d, t2 = (max - origin) / d;
			enter = Math.Max (enter, Math.Min (t1, t2));
			leave = Math.Min (leave, Math.Max (t1, t2));
		}
	}

	// The host sets the axes and the buttons held for each frame
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static HashSet<string> buttons = new HashSet<string> ();
		internal static HashSet<string> held = new HashSet<string> ();
		/// <summary>
		/// An axis or button name that was never set gives 0 or false here, whereas Unity throws
		/// for a name not defined in its input settings.
		/// </summary>
		public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);
		public static bool GetButton (string buttonName) => buttons.Contains (buttonName);
		public static bool GetButtonDown (string buttonName) => buttons.Contains (buttonName) && !held.Contains (buttonName);
	}

	// The host registers assets by path; a registered GameObject is an asset, not in the scene
	public static class Resources {
		internal static List<(string path, Object asset)> assets = new List<(string, Object)> ();
		public static void Register (string path, Object asset) {
			assets.Add ((path, asset));
			if (asset is GameObject g) foreach (GameObject o in g.Tree ()) Engine.objects.Remove (o);
		}
		public static Object Load (string path) => assets.FirstOrDefault (a => a.path == path).asset;
		public static Object[] LoadAll (string path) => assets.Where (a => a.path.StartsWith (path + "/")).Select (a => a.asset).ToArray ();
	}
}
