using UnityEngine;

public static class SFC {
	public static Color Pal2Color(int v) { return new Color((v & 31) / 31f, ((v >> 5) & 31) / 31f, ((v >> 10) & 31) / 31f, 1f); }
}
