/// <summary>
/// Developer switch: shows GameMain's debug overlay.
/// </summary>
public static class GameDebug {
	public static bool	Debug;
}
