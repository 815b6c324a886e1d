// A plain stand-in for the Unity engine, written from the calls that src/ makes:
// uGUI (Graphic, Image, Text), the EventSystem, the blur image effect and immediate-mode GUI.
// Text shown is the renderer's output: a UI Text or GUI label that shows or changes writes `text "..."` to the event log.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		// Label texts drawn in the previous OnGUI pass and in this one: a label is logged when it appears.
		static HashSet<string> s_Prev = new HashSet<string>(), s_Now = new HashSet<string>();
		static GUISkin s_Skin;

		public static GUISkin skin { get { return s_Skin ?? (s_Skin = new GUISkin()); } }

		internal static void BeginPass() { s_Now.Clear(); }

		internal static void EndPass()
		{
			HashSet<string> t = s_Prev;
			s_Prev = s_Now;
			s_Now = t;
		}

		public static void Label(Rect position, string text) { Show(text); }
		public static void Box(Rect position, string text) { Show(text); }

		static void Show(string text)
		{
			if( string.IsNullOrEmpty(text) ) { return; }
			if( s_Now.Add(text) && !s_Prev.Contains(text) ) { EngineHost.Log("text \"" + text + "\""); }
		}
	}

	public sealed class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> m_Styles = new Dictionary<string, GUIStyle>();

		/// A style by name (made on first use).
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if( !m_Styles.TryGetValue(styleName, out s) ) { s = new GUIStyle(); m_Styles[styleName] = s; }
			return s;
		}
	}

	public sealed class GUIStyle
	{
		public GUIStyle() { padding = new RectOffset(); lineHeight = 16f; }

		public GUIStyle(GUIStyle other)
		{
			padding = new RectOffset { top = other.padding.top, bottom = other.padding.bottom };
			lineHeight = other.lineHeight;
		}

		public RectOffset padding { get; private set; }
		public float lineHeight { get; private set; }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : EventSystems.UIBehaviour
	{
		static Material s_DefaultMaterial;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] Material m_Material;

		public Color color { get { return m_Color; } set { m_Color = value; } }

		/// Never null: a shared default material when none was set.
		public Material material
		{
			get { return m_Material ? m_Material : (s_DefaultMaterial ? s_DefaultMaterial : (s_DefaultMaterial = new Material(Shader.Find("UI/Default")))); }
			set { m_Material = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";

		/// Shown text is logged as `text "..."`: when a shown Text gets a different text, and when a
		/// Text with a text is shown (made active or enabled).
		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if( value == m_Text ) { return; }
				m_Text = value;
				if( m_OnEnabled ) { EngineHost.Log("text \"" + value + "\""); }
			}
		}

		void OnEnable()
		{
			if( m_Text != "" ) { EngineHost.Log("text \"" + m_Text + "\""); }
		}
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class PostEffectsBase : UnityEngine.MonoBehaviour { }

	public class BlurOptimized : PostEffectsBase { }
}
