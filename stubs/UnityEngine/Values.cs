// Stand-in for the Unity engine's value types (Vector2, Vector3, Quaternion, Mathf, Random): only
// the members that the game's scripts, the start and the tests call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		/// <summary>
		/// Compares exactly, unlike Unity, whose == also counts vectors a tiny distance apart as
		/// equal.
		/// </summary>
		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector2 v && v == this; }
		public override int GetHashCode () { return HashCode.Combine (x, y); }
	}

	/// <summary>
	/// Has no == here, unlike Unity's Vector3; Equals compares the fields exactly.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 up = new Vector3 (0, 1, 0);
		public static readonly Vector3 forward = new Vector3 (0, 0, 1);

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		// A turn of angle degrees about a unit axis; a positive angle about Vector3.forward turns x towards y.
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			double half = angle * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3 (v.x + q.w * tx + q.y * tz - q.z * ty,
				v.y + q.w * ty + q.z * tx - q.x * tz,
				v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0, 1); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
	}

	public static class Random {
		static readonly System.Random source = new System.Random ();

		// Between its two ends, in either order.
		public static float Range (float a, float b) { return a + (b - a) * (float)source.NextDouble (); }
		// The upper end is left out.
		public static int Range (int min, int max) { return source.Next (min, max); }
	}
}
