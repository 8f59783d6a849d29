// Stand-in for the Unity engine: the scene, the levels and the frame loop that the host runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static List<Action> levels = new List<Action> ();
		internal static List<(MonoBehaviour behaviour, string method, float next, float rate)> repeats = new List<(MonoBehaviour, string, float, float)> ();
		internal static int level = -1;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static int frame;

		internal static IEnumerable<T> All<T> () => objects.SelectMany (g => g.components.OfType<T> ());

		public static void Load (int index) {
			foreach (var g in objects)
				g.destroyed = true;
			objects.Clear ();
			repeats.Clear ();
			touching.Clear ();
			levels[index] ();
		}

		public static void Run (float seconds) {
			for (int i = (int)MathF.Round (seconds / Time.fixedDeltaTime); i > 0; i--)
				Frame ();
		}

		static void Frame () {
			Time.time = ++frame * Time.fixedDeltaTime;
			Input.NextFrame ();
			var behaviours = All<MonoBehaviour> ().ToList ();
			foreach (var b in behaviours.Where (b => !b.started)) {
				b.started = true;
				Send (b, "Start");
			}
			foreach (var b in behaviours)
				Send (b, "FixedUpdate");
			Triggers ();
			foreach (var b in behaviours)
				Send (b, "Update");
			repeats.RemoveAll (r => r.behaviour.Dead);
			for (int i = 0; i < repeats.Count; i++) {
				var r = repeats[i];
				if (r.next <= Time.time + Time.fixedDeltaTime / 2) {
					repeats[i] = (r.behaviour, r.method, r.next + r.rate, r.rate);
					Send (r.behaviour, r.method);
				}
			}
			if (level >= 0) {
				int index = level;
				level = -1;
				Load (index);
			}
		}

		// OnTriggerEnter for trigger colliders of different root objects that begin to overlap
		static void Triggers () {
			// Both colliders of a pair must be triggers here, where Unity needs just one, and no
			// Rigidbody is asked for, where Unity needs one on either object.
			var colliders = All<Collider> ().Where (c => c.isTrigger).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			foreach (var a in colliders)
				foreach (var b in colliders)
					if (a.transform.root != b.transform.root && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius) {
						now.Add ((a, b));
						if (!touching.Contains ((a, b)))
							foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour> ())
								Send (behaviour, "OnTriggerEnter", b);
					}
			touching = now;
		}

		// Messages are found by name; an exception is written to standard error and the frame goes on
		static void Send (MonoBehaviour behaviour, string message, params object[] args) {
			var method = behaviour.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (behaviour.Dead || method == null)
				return;
			try {
				method.Invoke (behaviour, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (behaviour.GetType ().Name + ": " + e.InnerException.Message);
			}
		}
	}
}
