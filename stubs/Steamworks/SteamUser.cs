// Plain stand-in for Steam, written from the calls the game makes: NetSys checks the log-on first.
namespace Steamworks
{
	public static class SteamUser
	{
		/// <summary>Logged on once SteamAPI.Init has run (offline too: then the server requests fail).</summary>
		public static bool BLoggedOn()
		{
			return SteamAPI.IsInitialized;
		}
	}
}
