// Plain stand-in for Steam, written from the calls the game makes: NetSys shows the persona name.
namespace Steamworks
{
	public static class SteamFriends
	{
		public const string DefaultPersonaName = "Player";

		/// <summary>The local user's name; leaderboard entries are kept per name.</summary>
		public static string PersonaName = DefaultPersonaName;

		public static string GetPersonaName()
		{
			return PersonaName;
		}
	}
}
