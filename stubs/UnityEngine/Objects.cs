// Stand-in for the Unity engine: objects, components and the services that the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		internal virtual bool Dead => destroyed;
		static bool IsNull (Object o) => o is null || o.Dead;
		public static bool operator == (Object a, Object b) => a is null || b is null ? IsNull (a) && IsNull (b) : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => !IsNull (o);
		/// <summary>
		/// Only a GameObject can be cloned here, where Unity also accepts a component. No Awake or
		/// OnEnable is sent, and references from the prefab's components into its own tree are not
		/// redirected to the clone as Unity does.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var g = ((GameObject)original).Clone (null);
			g.name = original.name + "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}
		/// <summary>
		/// This takes effect at once, where Unity destroys at the end of the current frame; a
		/// component passed in fails the cast, where Unity would remove only that component.
		/// </summary>
		public static void Destroy (Object o) {
			foreach (var g in ((GameObject)o).Tree ()) {
				g.destroyed = true;
				Engine.objects.Remove (g);
			}
		}
		public static T FindObjectOfType<T> () where T : Object => Engine.All<T> ().FirstOrDefault ();
	}

	public class GameObject : Object {
		public string tag;
		public readonly Transform transform;
		internal List<Component> components = new List<Component> ();
		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponentsInChildren<T> () => Tree ().SelectMany (g => g.components.OfType<T> ()).ToArray ();
		internal IEnumerable<GameObject> Tree () => transform.children.SelectMany (c => c.gameObject.Tree ()).Prepend (this);
		/// <summary>
		/// This matches the exact name only, as Transform.Find below does, while Unity's Find also
		/// takes a path with slashes.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.Find (g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.objects.Where (g => g.tag == tag).ToArray ();
		internal GameObject Clone (Transform parent) {
			var g = new GameObject (name) { tag = tag };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			foreach (var c in components)
				g.components.Add (c.Copy (g));
			foreach (var c in transform.children)
				c.gameObject.Clone (g.transform);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool Dead => gameObject.Dead;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T> ();
		internal Component Copy (GameObject g) {
			var c = (Component)MemberwiseClone ();
			c.gameObject = g;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public static void print (object message) => Console.WriteLine (message);
		public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.repeats.Add ((this, methodName, Time.time + time, repeatRate));
	}

	public class Transform : Component {
		Transform p;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent {
			get => p;
			set {
				p?.children.Remove (this);
				p = value;
				p?.children.Add (this);
			}
		}
		internal Transform root => p ? p.root : this;
		public Vector3 position {
			get => p ? p.position + p.rotation * localPosition : localPosition;
			set => localPosition = p ? Quaternion.Inverse (p.rotation) * (value - p.position) : value;
		}
		public Quaternion rotation {
			get => p ? p.rotation * localRotation : localRotation;
			set => localRotation = p ? Quaternion.Inverse (p.rotation) * value : value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler (value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Transform Find (string name) => children.Find (c => c.gameObject.name == name);
		public Vector3 InverseTransformDirection (Vector3 direction) => Quaternion.Inverse (rotation) * direction;
		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation (worldPosition - position);
		public void Rotate (float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class TextMesh : Component {
		public string text;
	}

	// A sphere around its object's position
	public class Collider : Component {
		public float radius;
		public bool isTrigger;
	}

	public class Camera : Component {
		/// <summary>
		/// This returns the first Camera in the scene, while Unity returns the first one tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => Engine.All<Camera> ().FirstOrDefault ();
		// A perspective view of 60 degrees
		public Ray ViewportPointToRay (Vector3 position) {
			float size = 2 * MathF.Tan (MathF.PI / 6);
			return new Ray (transform.position, transform.rotation * new Vector3 ((position.x - 0.5f) * size, (position.y - 0.5f) * size, 1));
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public float distance;
		public Collider collider;
	}

	public static class Physics {
		// The nearest collider whose sphere the ray enters ahead of its origin
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Engine.All<Collider> ()) {
				var toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot (toCentre, ray.direction), outside = Vector3.Dot (toCentre, toCentre) - c.radius * c.radius;
				float distance = along - MathF.Sqrt (along * along - outside);
				if (outside > 0 && along > 0 && distance < hitInfo.distance)
					hitInfo = new RaycastHit { distance = distance, collider = c };
			}
			return hitInfo.collider;
		}
	}

	public static class Screen {
		public static bool lockCursor;
	}

	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();
		static HashSet<string> pressed = new HashSet<string> (), down = new HashSet<string> ();
		// The key or mouse button ("mouse 0") is down in the next frame
		public static void Press (string name) => pressed.Add (name);
		internal static void NextFrame () {
			down = pressed;
			pressed = new HashSet<string> ();
		}
		/// <summary>
		/// An unknown axis gives 0 here, while Unity throws for an axis it has not set up.
		/// </summary>
		public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);
		public static bool GetKeyDown (string name) => down.Contains (name);
		public static bool GetMouseButtonDown (int button) => down.Contains ("mouse " + button);
	}

	public static class Resources {
		static Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();
		// A prefab is an asset, not part of the scene
		public static void Register (string path, GameObject prefab) {
			foreach (var g in prefab.Tree ())
				Engine.objects.Remove (g);
			prefabs[path] = prefab;
		}
		public static Object Load (string path) => prefabs.GetValueOrDefault (path);
	}

	public static class Application {
		public static void LoadLevel (int index) => Engine.level = index;
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public Color color;
		public int fontSize;
	}
}
