// Stand-in for the Unity engine: the vectors, rotations, colours, chance and time that the scripts use.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3 (N.Vector3 v) : this (v.X, v.Y, v.Z) { }
		internal N.Vector3 N => new N.Vector3 (x, y, z);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => -right;
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator - (Vector3 a) => a * -1;
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public static Vector3 operator * (float f, Vector3 a) => a * f;
		public static Vector3 operator / (Vector3 a, float f) => a * (1 / f);
		public float magnitude => MathF.Sqrt (Dot (this, this));
		/// <summary>
		/// A zero vector gives NaN here, while Unity's normalized returns the zero vector.
		/// </summary>
		public Vector3 normalized => this / magnitude;
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Angle (Vector3 a, Vector3 b) => MathF.Acos (Math.Clamp (Dot (a.normalized, b.normalized), -1, 1)) * Mathf.Rad2Deg;
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		N.Quaternion q;
		Quaternion (N.Quaternion q) { this.q = q; }
		public static Quaternion identity => new Quaternion (N.Quaternion.Identity);
		// Unity's order: z, then x, then y
		public static Quaternion Euler (float x, float y, float z) => new Quaternion (N.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		public static Quaternion Euler (Vector3 angles) => Euler (angles.x, angles.y, angles.z);
		public static Quaternion AngleAxis (float angle, Vector3 axis) => new Quaternion (N.Quaternion.CreateFromAxisAngle (axis.normalized.N, angle * Mathf.Deg2Rad));
		public static Quaternion LookRotation (Vector3 forward) => Euler (-MathF.Asin (forward.normalized.y) * Mathf.Rad2Deg, MathF.Atan2 (forward.x, forward.z) * Mathf.Rad2Deg, 0);
		public static Quaternion Inverse (Quaternion rotation) => new Quaternion (N.Quaternion.Inverse (rotation.q));
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (a.q * b.q);
		public static Vector3 operator * (Quaternion rotation, Vector3 v) => new Vector3 (N.Vector3.Transform (v.N, rotation.q));
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				return new Vector3 (Degrees (MathF.Asin (Math.Clamp (-f.y, -1, 1))), Degrees (MathF.Atan2 (f.x, f.z)), Degrees (MathF.Atan2 (r.y, u.y)));
			}
		}
		static float Degrees (float radians) => (radians * Mathf.Rad2Deg + 360) % 360;
	}

	public static class Mathf {
		public const float Rad2Deg = 180 / MathF.PI, Deg2Rad = MathF.PI / 180;
		public static float Sign (float f) => f >= 0 ? 1 : -1;
		public static float Min (float a, float b) => Math.Min (a, b);
		public static float Acos (float f) => MathF.Acos (f);
		public static float Sqrt (float f) => MathF.Sqrt (f);
	}

	public struct Color {
		public float r, g, b, a;
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static void InitState (int seed) => random = new System.Random (seed);
		public static float value => (float)random.NextDouble ();
		public static int Range (int min, int max) => random.Next (min, max);
		public static Quaternion rotation => Quaternion.Euler (value * 360, value * 360, value * 360);
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// This is read-only and fixed at 0.02, where Unity lets it be set; deltaTime equals it
		/// here, while Unity's deltaTime is the measured time of the last frame.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
		public static float deltaTime => fixedDeltaTime;
	}
}
