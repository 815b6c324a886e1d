// Plain stand-in for Steam, written from the calls the game makes: NetSys checks the log-on first.
namespace Steamworks
{
	public static class SteamUser
	{
		/// <summary>Logged on once SteamAPI.Init has run, unless the host runs offline.</summary>
		public static bool BLoggedOn()
		{
			return SteamAPI.IsInitialized && !SteamAPI.Offline;
		}
	}
}
