// A plain stand-in for the Unity engine, written from the calls that src/ makes:
// materials as property bags, textures, renderers, camera, animation and particles as data. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		Shader() { }

		/// A named shader object (one per name).
		public static Shader Find(string name)
		{
			// A name that no shader has still yields a new shader here, and it is kept for later
			// calls, whereas Unity's Shader.Find returns null for such a name.
			Shader s;
			if( !s_Shaders.TryGetValue(name ?? "", out s) ) { s = new Shader { name = name }; s_Shaders[name ?? ""] = s; }
			return s;
		}
	}

	/// A property bag; a texture's scale and offset live in its `<name>_ST` vector (scale xy, offset zw).
	public class Material : Object
	{
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		readonly Shader m_Shader;

		public Material(Shader shader) { m_Shader = shader; name = shader ? shader.name : ""; }

		/// A copy of source's shader and properties.
		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			name = source.name;
			foreach( KeyValuePair<string, float> p in source.m_Floats ) { m_Floats[p.Key] = p.Value; }
			foreach( KeyValuePair<string, Color> p in source.m_Colors ) { m_Colors[p.Key] = p.Value; }
			foreach( KeyValuePair<string, Vector4> p in source.m_Vectors ) { m_Vectors[p.Key] = p.Value; }
			foreach( KeyValuePair<string, Texture> p in source.m_Textures ) { m_Textures[p.Key] = p.Value; }
		}

		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public void SetColor(string name, Color value) { m_Colors[name] = value; }
		public Color GetColor(string name) { Color v; return m_Colors.TryGetValue(name, out v) ? v : default(Color); }
		public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }

		public Vector4 GetVector(string name)
		{
			Vector4 v;
			if( m_Vectors.TryGetValue(name, out v) ) { return v; }
			return name.EndsWith("_ST") ? new Vector4(1f, 1f, 0f, 0f) : default(Vector4);
		}

		public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
		public Texture GetTexture(string name) { Texture v; return m_Textures.TryGetValue(name, out v) ? v : null; }

		public void SetTextureOffset(string name, Vector2 offset)
		{
			Vector4 st = GetVector(name + "_ST");
			m_Vectors[name + "_ST"] = new Vector4(st.x, st.y, offset.x, offset.y);
		}

		public void SetTextureScale(string name, Vector2 scale)
		{
			Vector4 st = GetVector(name + "_ST");
			m_Vectors[name + "_ST"] = new Vector4(scale.x, scale.y, st.z, st.w);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public Vector2 mainTextureOffset
		{
			get { Vector4 st = GetVector("_MainTex_ST"); return new Vector2(st.z, st.w); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { Vector4 st = GetVector("_MainTex_ST"); return new Vector2(st.x, st.y); }
			set { SetTextureScale("_MainTex", value); }
		}
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public sealed class Texture2D : Texture
	{
		readonly Color[] m_Pixels;

		/// Blank (transparent black) pixels.
		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[Math.Max(0, width * height)];
		}

		/// Coordinates are clamped to the edges.
		public Color GetPixel(int x, int y)
		{
			if( m_Pixels.Length == 0 ) { return default(Color); }
			return m_Pixels[Math.Clamp(y, 0, m_Height - 1) * m_Width + Math.Clamp(x, 0, m_Width - 1)];
		}

	}

	public class RenderTexture : Texture
	{
		bool m_Created;

		public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }

		public static RenderTexture active { get; set; }

		public bool IsCreated() { return m_Created; }
		public bool Create() { m_Created = true; return true; }
	}

	public sealed class Sprite : Object
	{
		Sprite() { }

		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// The pivot argument is ignored here, whereas Unity stores it on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	/// Not a Behaviour, but it has its own `enabled`. `material` makes a per-renderer copy of
	/// its material on first read; setting it installs the given instance as it is.
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;
		bool m_Owned;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material material
		{
			get
			{
				if( !m_Owned || !m_Material )
				{
					m_Material = m_Material ? new Material(m_Material) : new Material(Shader.Find("Default"));
					m_Owned = true;
				}
				return m_Material;
			}
			set { m_Material = value; m_Owned = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer { }

	public sealed class Camera : Behaviour
	{
		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
	}

	public sealed class Canvas : Behaviour { }

	/// Drawing is not done: these do nothing.
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat) { }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color, Material mat, int pass = -1) { }
	}

	/// <summary>
	/// These keep and change no state here, unlike Unity, where they push, pop and load the matrix
	/// used for immediate-mode drawing.
	/// </summary>
	public static class GL
	{
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
	}

	public sealed class Animation : Behaviour
	{
		/// <summary>
		/// Does nothing here, whereas Unity's Rewind sets every animation state back to its start.
		/// </summary>
		public void Rewind() { }
	}

	/// Only the data the game reads and writes (the pre-5.5 properties).
	public sealed class ParticleSystem : Component
	{
		[SerializeField] bool m_Loop = true;
		[SerializeField] float m_Duration = 5f;
		[SerializeField] float m_PlaybackSpeed = 1f;

		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float duration { get { return m_Duration; } set { m_Duration = value; } }
		public float playbackSpeed { get { return m_PlaybackSpeed; } set { m_PlaybackSpeed = value; } }
	}
}
