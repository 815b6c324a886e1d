// Plain stand-in for Steam, written from the calls the game makes: Common.Start asks the language.
namespace Steamworks
{
	public static class SteamApps
	{
		public const string DefaultLanguage = "english";

		/// <summary>The host's --lang (Steam's API language names, e.g. "english", "japanese").</summary>
		public static string Language = DefaultLanguage;

		public static string GetCurrentGameLanguage()
		{
			return Language;
		}
	}
}
