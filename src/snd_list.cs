/// <summary>
/// Sound ids of the ranking screen (this table's own picks in the free part of the system range).
/// </summary>
public static class snd_list
{
	public const int hsPush = 0x4030;		// L1/R1 changes the board
	public const int rankcls = 0x4031;		// the ranking closes
}
