public static class GameDebug {
	public static bool	Debug;
}
