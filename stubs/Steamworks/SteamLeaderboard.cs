// Plain stand-in for Steam, written from the calls the game makes: the handle FindLeaderboard gives
// NetSys for one board.
namespace Steamworks
{
	public sealed class SteamLeaderboard
	{
		public readonly string Name;

		internal SteamLeaderboard(string name)
		{
			Name = name;
		}
	}
}
