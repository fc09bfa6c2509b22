// Stand-in for the Unity engine, written from what the scripts call: objects, components and the transform tree.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		internal virtual bool alive => !destroyed;
		// A destroyed object equals null and is false, as in Unity
		static bool Gone (Object o) => o is null || !o.alive;
		public static bool operator == (Object a, Object b) => Gone (a) ? Gone (b) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => !Gone (o);
		/// <summary>
		/// Only a GameObject can be copied here, and anything else fails the cast, whereas Unity
		/// also copies components and assets; the copy also keeps the original's name, where Unity
		/// adds "(Clone)".
		/// </summary>
		public static Object Instantiate (Object original) => ((GameObject)original).Clone ();
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Clone ();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		public static void Destroy (Object obj, float t = 0) => Engine.destroys.Add ((obj, Time.time + t));
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public GameObject gameObject => this;
		internal List<Component> components = new List<Component> ();
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
		public T GetComponentInParent<T> () where T : Component {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T> ();
				if (found != null) return found;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T> () where T : Component => Tree ().SelectMany (g => g.components.OfType<T> ()).ToArray ();
		internal IEnumerable<GameObject> Tree () => transform.children.SelectMany (c => c.gameObject.Tree ()).Prepend (this);
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.name == name);
		/// <summary>
		/// Any tag is accepted here, and one that no object has gives null or an empty array,
		/// whereas Unity throws for a tag that is not defined in its settings.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.FirstOrDefault (g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (g => g.tag == tag).ToArray ();
		// A copy with copies of its components (their field values) and children, put into the scene
		internal GameObject Clone () {
			GameObject copy = (GameObject)MemberwiseClone ();
			copy.components = components.Select (c => c.Copy (copy)).ToList ();
			copy.transform = copy.GetComponent<Transform> ();
			copy.transform.children = transform.children.Select (c => c.gameObject.Clone ().transform).ToList ();
			copy.transform.children.ForEach (c => c.parentTransform = copy.transform);
			Engine.objects.Add (copy);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal override bool alive => !destroyed && gameObject.alive;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
		internal Component Copy (GameObject owner) {
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.Euler (0, 0, 0);
		public Vector3 localScale = new Vector3 (1, 1, 1);
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		// Setting the parent keeps the world position and rotation
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position {
			// Parent scale plays no part in position here, whereas Unity scales a child's offset
			// by the scale of its parents.
			get => parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition;
			set => localPosition = parentTransform ? parentTransform.rotation.inverse * (value - parentTransform.position) : value;
		}
		public Quaternion rotation {
			get => parentTransform ? parentTransform.rotation * localRotation : localRotation;
			set => localRotation = parentTransform ? parentTransform.rotation.inverse * value : value;
		}
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 up => rotation * new Vector3 (0, 1, 0);
		public Vector3 forward => rotation * new Vector3 (0, 0, 1);
		public void LookAt (Vector3 target) {
			Vector3 d = (target - position).normalized;
			rotation = Quaternion.Euler (-MathF.Asin (d.y) * 180 / MathF.PI, MathF.Atan2 (d.x, d.z) * 180 / MathF.PI, 0);
		}
		public void Translate (float x, float y, float z) => position += rotation * new Vector3 (x, y, z);
		public void Rotate (float x, float y, float z) => rotation *= Quaternion.Euler (x, y, z);
		public void DetachChildren () => children.ToList ().ForEach (c => c.parent = null);
		public Transform FindChild (string name) => children.FirstOrDefault (c => c.gameObject.name == name);
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true;
		internal Vector3 force, torque;
		public void AddForce (Vector3 f) => force += f;
		public void AddTorque (Vector3 t) => torque += t;
		// Pushes away from the centre, weaker with distance, nothing beyond the radius
		public void AddExplosionForce (float explosionForce, Vector3 center, float radius) {
			Vector3 away = transform.position - center;
			if (away.magnitude < radius) AddForce (away.normalized * explosionForce * (1 - away.magnitude / radius));
		}
	}

	public class Collider : Component {
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Collision {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Light : Component {
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public Material () { }
		public Material (Material source) { name = source.name; colors = new Dictionary<string, Color> (source.colors); }
		public void SetColor (string property, Color color) => colors[property] = color;
		public Color GetColor (string property) => colors.GetValueOrDefault (property);
	}

	public class Renderer : Component {
		Material shared;
		Renderer owner;
		// Each renderer works on its own copy, also after being copied by Instantiate
		public Material material {
			get {
				if (!ReferenceEquals (owner, this)) {
					shared = shared == null ? new Material () : new Material (shared);
					owner = this;
				}
				return shared;
			}
			set { shared = value; owner = this; }
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public float pitch = 1;
		public AudioClip played;
		/// <summary>
		/// PlayOneShot only stores the clip in played and makes no sound, whereas Unity plays it.
		/// </summary>
		public void PlayOneShot (AudioClip clip) => played = clip;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class ParticleSystem : Component {
		public struct Particle { public Vector3 position, velocity; }
		public int burst;
		internal Particle[] particles = new Particle[0];
		internal bool emitted;
		public int particleCount => particles.Length;
		public int GetParticles (Particle[] into) {
			int count = Math.Min (into.Length, particles.Length);
			Array.Copy (particles, into, count);
			return count;
		}
		public void SetParticles (Particle[] from, int count) => particles = from.Take (count).ToArray ();
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor {
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Debug {
		public static void Log (object message) => Console.Error.WriteLine (message);
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
