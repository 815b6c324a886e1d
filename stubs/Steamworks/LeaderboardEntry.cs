// Plain stand-in for Steam, written from the calls the game makes: one row of a board as NetSys
// reads it back (the user's name, 1-based rank, score and the int details uploaded with it).
namespace Steamworks
{
	public sealed class LeaderboardEntry
	{
		public string Name;
		public int GlobalRank;
		public int Score;
		public int[] Details;

		internal LeaderboardEntry Copy(int rank)
		{
			return new LeaderboardEntry { Name = Name, GlobalRank = rank, Score = Score, Details = (int[])Details.Clone() };
		}
	}
}
