// A plain stand-in for the Unity engine, written from the calls that src/ makes:
// the value types (vectors, colour, rect), Mathf, Random and AnimationCurve.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	[Serializable]
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return Normalize(this); } }

		public static Vector3 Normalize(Vector3 v)
		{
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}

	[Serializable]
	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Vector4 Lerp(Vector4 a, Vector4 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		}

		public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }

		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0f); }
		public static implicit operator Vector3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }
	}

	public struct Quaternion
	{
		/// Only the identity is used (rotation is not modelled).
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	[Serializable]
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }

		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
	}

	[Serializable]
	public struct Rect
	{
		[SerializeField] float m_X, m_Y, m_Width, m_Height;

		public Rect(float x, float y, float width, float height) { m_X = x; m_Y = y; m_Width = width; m_Height = height; }

		public float x { get { return m_X; } set { m_X = value; } }
		public float y { get { return m_Y; } set { m_Y = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
	}

	public class RectOffset
	{
		public int top, bottom;
	}

	public struct Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same sequence, whereas Unity seeds its generator
		/// differently at startup; the value below also never reaches 1, while Unity's Random.value
		/// can return 1.
		/// </summary>
		internal static System.Random s_Random = new System.Random(0);

		/// A number in [0, 1).
		public static float value { get { return (float)s_Random.NextDouble(); } }
	}

	[Serializable]
	public struct Keyframe
	{
		/// <summary>
		/// Keys here hold only a time and a value, with no tangents or weights, and expose them
		/// read-only, unlike Unity's Keyframe, whose properties can be set.
		/// </summary>
		[SerializeField] float m_Time, m_Value;

		public Keyframe(float time, float value) { m_Time = time; m_Value = value; }

		public float time { get { return m_Time; } }
		public float value { get { return m_Value; } }
	}

	/// A curve through its keys, linear between them, constant outside them.
	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = (Keyframe[])(keys ?? new Keyframe[0]).Clone();
			Array.Sort(m_Keys, (p, q) => p.time.CompareTo(q.time));
		}

		/// <summary>
		/// Between two keys the result follows a straight line, where Unity follows the keys'
		/// tangents: with keys (0, 0) and (2, 10), t = 0.5 gives 0 + (10 - 0) × (0.5 - 0) / 2 = 2.5
		/// here.
		/// </summary>
		public float Evaluate(float t)
		{
			if( m_Keys == null || m_Keys.Length == 0 ) { return 0f; }
			if( t <= m_Keys[0].time ) { return m_Keys[0].value; }
			for( int i = 1; i < m_Keys.Length; i++ )
			{
				Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
				if( t <= k1.time )
				{
					float span = k1.time - k0.time;
					return span <= 0f ? k1.value : k0.value + (k1.value - k0.value) * (t - k0.time) / span;
				}
			}
			return m_Keys[m_Keys.Length - 1].value;
		}
	}
}
