// Stand-in for Unity's engine (UnityEngine): the value types and maths that the game's scripts use.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 up => new Vector2(0f, 1f);
		public static Vector2 down => new Vector2(0f, -1f);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// Unity returns zero below a magnitude of 1e-5; here only an exact zero stays as it is.
		/// </summary>
		public Vector3 normalized => magnitude > 0f ? this * (1f / magnitude) : this;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toward = target - current;
			return toward.magnitude <= maxDistanceDelta ? target : current + toward.normalized * maxDistanceDelta;
		}
	}

	/// <summary>
	/// No fields here, unlike Unity's x, y, z and w, so a rotation carries nothing.
	/// </summary>
	public struct Quaternion {
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static float Pow(float f, float p) => (float)System.Math.Pow(f, p);
		public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		// A whole number from min up to, not including, max.
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
