/// <summary>
/// Sound ids of the menu effects StageSelect plays. Cursor and decision are the ids the other
/// menus pass by number; the rest are this table's own picks in the free part of the system range.
/// </summary>
public static class SystemSE
{
	public const int MenuCursor = 0x4004;
	public const int MenuDecision = 0x4005;
	public const int MenuShort = 0x4020;		// the drum starts rolling
	public const int MenuShortEnd = 0x4021;		// the drum stops
	public const int TitleSelect = 0x4022;		// stage select opens
	public const int TitleTouch = 0x4023;		// the good-luck roulette stops
}
