// A stand-in for the Unity engine, not Unity itself: the value types and maths that the game's
// scripts call.
namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (float d, Vector3 a) {
			return new Vector3 (d * a.x, d * a.y, d * a.z);
		}
	}

	public struct Vector2 {
		public float x, y;
	}

	public struct Quaternion {
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>t is clamped to 0..1.</summary>
		public static Color Lerp (Color a, Color b, float t) {
			t = System.Math.Clamp (t, 0f, 1f);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Mathf {
		public static float Abs (float f) {
			return System.Math.Abs (f);
		}

		public static int Min (int a, int b) {
			return System.Math.Min (a, b);
		}

		public static float Sin (float f) {
			return (float)System.Math.Sin (f);
		}
	}

	public static class Random {
		static System.Random source = new System.Random ();

		/// <summary>Uniform between min and max.</summary>
		public static float Range (float min, float max) {
			// Max is never returned here, since NextDouble stays below 1, whereas Unity's float
			// Range includes max.
			return min + (float)source.NextDouble () * (max - min);
		}
	}
}
