// Plain stand-in for Steam, written from the calls the game makes (Common, Title, Unlock, the boss
// objects and NetSys). Not Steamworks.NET: every reply to an online request is an Action delivered
// by the next RunCallbacks() call, and an offline switch makes every online request fail.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamAPI
	{
		/// <summary>The host's --offline: logged on, but every leaderboard and stats request fails while it is set.</summary>
		public static bool Offline;

		/// <summary>Event lines ("achievement NAME", "leaderboard NAME SCORE"); the host wires it to its log.</summary>
		public static Action<string> Log;

		static bool s_Initialized;
		static List<Action> s_Pending = new List<Action>();

		public static bool IsInitialized { get { return s_Initialized; } }

		public static bool Init()
		{
			s_Initialized = true;
			return true;
		}

		/// <summary>Delivers the replies to the requests made before this call; replies posted while
		/// delivering wait for the next call.</summary>
		public static void RunCallbacks()
		{
			if (s_Pending.Count == 0) return;
			Action[] due = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (Action reply in due) reply();
		}

		/// <summary>Back to a fresh start for tests: not initialised, online, no pending replies,
		/// no boards or achievements, default language and persona name.</summary>
		public static void Reset()
		{
			Offline = false;
			s_Initialized = false;
			s_Pending.Clear();
			SteamUserStats.Clear();
			SteamApps.Language = SteamApps.DefaultLanguage;
			SteamFriends.PersonaName = SteamFriends.DefaultPersonaName;
		}

		internal static void Post(Action reply)
		{
			s_Pending.Add(reply);
		}

		internal static void Write(string line)
		{
			if (Log != null) Log(line);
		}
	}
}
