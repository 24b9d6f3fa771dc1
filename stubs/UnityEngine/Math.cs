// Stand-in for Unity's math types (Vector3, Vector2, Quaternion, Color, Mathf, Random).
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 back => new Vector3 (0, 0, -1);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt (sqrMagnitude);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object o) => o is Vector3 v && v == this;
		public override int GetHashCode () => HashCode.Combine (x, y, z);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01 (t); return a + (b - a) * t; }
		public static Vector3 ClampMagnitude (Vector3 v, float max) => v.sqrMagnitude > max * max ? v.normalized * max : v;
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Min (Vector3 a, Vector3 b) => new Vector3 (Math.Min (a.x, b.x), Math.Min (a.y, b.y), Math.Min (a.z, b.z));
		public static Vector3 Max (Vector3 a, Vector3 b) => new Vector3 (Math.Max (a.x, b.x), Math.Max (a.y, b.y), Math.Max (a.z, b.z));
		public override string ToString () => string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () => string.Format (System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		static Quaternion Axis (Vector3 axis, float deg)
		{
			float h = deg * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin (h);
			axis = axis.normalized;
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (h));
		}
		public static Quaternion AngleAxis (float angle, Vector3 axis) => Axis (axis, angle);
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => Axis (Vector3.up, y) * Axis (Vector3.right, x) * Axis (Vector3.forward, z);
		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);

		public Vector3 eulerAngles {
			get {
				// Rows of the rotation matrix, read for the Y-X-Z order.
				float sinx = 2f * (w * x - y * z);
				float ex, ey, ez;
				if (Math.Abs (sinx) > 0.9999f) {
					ex = Math.Sign (sinx) * 90f;
					ey = (float)Math.Atan2 (-2f * (x * z - w * y), 1f - 2f * (y * y + z * z)) * Mathf.Rad2Deg;
					ez = 0f;
				} else {
					ex = (float)Math.Asin (sinx) * Mathf.Rad2Deg;
					ey = (float)Math.Atan2 (2f * (x * z + w * y), 1f - 2f * (x * x + y * y)) * Mathf.Rad2Deg;
					ez = (float)Math.Atan2 (2f * (x * y + w * z), 1f - 2f * (x * x + z * z)) * Mathf.Rad2Deg;
				}
				return new Vector3 (Mathf.Repeat (ex, 360f), Mathf.Repeat (ey, 360f), Mathf.Repeat (ez, 360f));
			}
			set { this = Euler (value); }
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2f;
			return v + t * q.w + Vector3.Cross (u, t);
		}
		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);
		public static Quaternion LookRotation (Vector3 forward)
		{
			if (forward.sqrMagnitude < 1e-10f) return identity;
			forward = forward.normalized;
			float yaw = (float)Math.Atan2 (forward.x, forward.z) * Mathf.Rad2Deg;
			float pitch = -(float)Math.Asin (Mathf.Clamp (forward.y, -1f, 1f)) * Mathf.Rad2Deg;
			return Euler (pitch, yaw, 0f);
		}
		public override string ToString () => eulerAngles.ToString ();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b) : this (r, g, b, 1f) { }
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color (1, 1, 1);
		public static Color black => new Color (0, 0, 0);
		public static Color clear => new Color (0, 0, 0, 0);
		public static Color red => new Color (1, 0, 0);
		public static Color green => new Color (0, 1, 0);
		public static Color cyan => new Color (0, 1, 1);
		public static Color gray => new Color (0.5f, 0.5f, 0.5f);
		public static Color Lerp (Color x, Color y, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public static bool operator == (Color x, Color y) => Math.Abs (x.r - y.r) < 1e-5f && Math.Abs (x.g - y.g) < 1e-5f && Math.Abs (x.b - y.b) < 1e-5f && Math.Abs (x.a - y.a) < 1e-5f;
		public static bool operator != (Color x, Color y) => !(x == y);
		public override bool Equals (object o) => o is Color c && c == this;
		public override int GetHashCode () => HashCode.Combine (r, g, b, a);
		public override string ToString () => string.Format (System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Clamp (float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01 (float v) => Clamp (v, 0f, 1f);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static float Abs (float v) => Math.Abs (v);
		public static float Min (float a, float b) => Math.Min (a, b);
		public static int Min (int a, int b) => Math.Min (a, b);
		public static float Max (float a, float b) => Math.Max (a, b);
		public static float Sin (float v) => (float)Math.Sin (v);
		public static float Cos (float v) => (float)Math.Cos (v);
		public static float Sqrt (float v) => (float)Math.Sqrt (v);
		public static int FloorToInt (float v) => (int)Math.Floor (v);
		public static int RoundToInt (float v) => (int)Math.Round (v, MidpointRounding.ToEven);
		/// <summary>
		/// The tolerance here is a fixed 1e-5, while Unity scales its tolerance with the size of
		/// the two numbers, so large values compare differently.
		/// </summary>
		public static bool Approximately (float a, float b) => Math.Abs (a - b) < 1e-5f;
		public static float Repeat (float t, float length) => Clamp (t - (float)Math.Floor (t / length) * length, 0f, length);
		public static float PingPong (float t, float length) { t = Repeat (t, length * 2f); return length - Math.Abs (t - length); }
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random ();
		public static int Range (int min, int max) => max <= min ? min : rng.Next (min, max);
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned here, while Unity's float
		/// Range and value can both return their upper bound.
		/// </summary>
		public static float Range (float min, float max) => min + (float)rng.NextDouble () * (max - min);
		public static float value => (float)rng.NextDouble ();
		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}
	}
}
