using UnityEngine;

public static class SFC {
	/// <summary>
	/// A 15-bit BGR555 palette word to a colour: red in bits 0-4, green 5-9, blue 10-14.
	/// </summary>
	public static Color Pal2Color(int v) {
		return new Color((v & 31) / 31f, ((v >> 5) & 31) / 31f, ((v >> 10) & 31) / 31f, 1f);
	}
}
