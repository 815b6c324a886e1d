// A plain stand-in for the Unity engine, written from the calls that src/ makes:
// the polled Input (state set by the host each frame through EngineHost) and the KeyCode values used.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// Held as the host sets them; held as this frame sees them (taken at its start); went down this frame.
		internal static readonly HashSet<string> s_Buttons = new HashSet<string>(), s_Prev = new HashSet<string>(), s_Down = new HashSet<string>();
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_PrevKeys = new HashSet<KeyCode>(), s_DownKeys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

		/// The edges of this frame: down = held now and not in the previous frame.
		internal static void BeginFrame()
		{
			s_Down.Clear();
			foreach( string b in s_Buttons ) { if( !s_Prev.Contains(b) ) { s_Down.Add(b); } }
			s_Prev.Clear();
			s_Prev.UnionWith(s_Buttons);
			s_DownKeys.Clear();
			foreach( KeyCode k in s_Keys ) { if( !s_PrevKeys.Contains(k) ) { s_DownKeys.Add(k); } }
			s_PrevKeys.Clear();
			s_PrevKeys.UnionWith(s_Keys);
		}

		/// Nothing held as far as edges go (the next frame sees what is held as pressed).
		internal static void Forget()
		{
			s_Prev.Clear();
			s_Down.Clear();
			s_PrevKeys.Clear();
			s_DownKeys.Clear();
		}

		public static bool GetButton(string buttonName) { return s_Prev.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return s_Down.Contains(buttonName); }
		public static bool GetKey(KeyCode key) { return s_PrevKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_DownKeys.Contains(key); }

		public static float GetAxis(string axisName)
		{
			float v;
			return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static string[] GetJoystickNames() { return (string[])EngineHost.JoystickNames.Clone(); }
	}

	/// The keys the game reads (Unity's names; the numbers are this stand-in's own).
	public enum KeyCode
	{
		None = 0,
		Space = 32, Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		PageUp = 280, PageDown = 281,
	}
}
