// Plain stand-in for Steam, written from the calls the game makes: achievements (Unlock, the boss
// objects, Title's debug reset, NetSys) and the leaderboards NetSys uses, all kept in memory.
// Leaderboard replies come through SteamAPI.RunCallbacks, one call after the request.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUserStats
	{
		static HashSet<string> s_Achieved = new HashSet<string>();
		// Each board's rows, best score first; equal scores keep upload order.
		static Dictionary<string, List<LeaderboardEntry>> s_Boards = new Dictionary<string, List<LeaderboardEntry>>();

		//---------------------------------------------------------
		// Achievements
		//---------------------------------------------------------
		/// <summary>Unlocks in memory; logs "achievement NAME" the first time (Steam's pop-up).</summary>
		public static bool SetAchievement(string name)
		{
			if (string.IsNullOrEmpty(name)) return false;
			if (s_Achieved.Add(name)) SteamAPI.Write("achievement " + name);
			return true;
		}

		/// <summary>There are no stats besides the achievements, which go too when asked.</summary>
		public static bool ResetAllStats(bool achievementsToo)
		{
			if (achievementsToo) s_Achieved.Clear();
			return true;
		}

		/// <summary>Sends the unlocked achievements to the server: fails offline (they stay unlocked
		/// here and go with a later call).</summary>
		public static bool StoreStats()
		{
			return Online();
		}

		//---------------------------------------------------------
		// Leaderboards (a reply of null means the request failed)
		//---------------------------------------------------------
		/// <summary>The server knows every board the game asks for, so a name finds an empty board
		/// the first time.</summary>
		public static void FindLeaderboard(string name, Action<SteamLeaderboard> done)
		{
			SteamAPI.Post(() => done(Online() && !string.IsNullOrEmpty(name) ? new SteamLeaderboard(name) : null));
		}

		/// <summary>Keeps the user's best score (a lower one changes nothing) and answers with the
		/// user's row as the board now holds it. Logs "leaderboard NAME SCORE".</summary>
		public static void UploadLeaderboardScore(SteamLeaderboard board, int score, int[] details, Action<LeaderboardEntry> done)
		{
			string user = SteamFriends.GetPersonaName();
			int[] sent = details != null ? (int[])details.Clone() : new int[0];
			SteamAPI.Post(() =>
			{
				if (!Online() || board == null) { done(null); return; }
				List<LeaderboardEntry> rows = Rows(board);
				int own = rows.FindIndex(x => x.Name == user);
				if (own < 0 || rows[own].Score < score)
				{
					if (own >= 0) rows.RemoveAt(own);
					int at = rows.FindIndex(x => x.Score < score);
					rows.Insert(at < 0 ? rows.Count : at, new LeaderboardEntry { Name = user, Score = score, Details = sent });
				}
				SteamAPI.Write("leaderboard " + board.Name + " " + score);
				int rank = rows.FindIndex(x => x.Name == user);
				done(rows[rank].Copy(rank + 1));
			});
		}

		/// <summary>Rows first..last by rank (1-based, inclusive); fewer when the board is shorter.</summary>
		public static void DownloadLeaderboardEntries(SteamLeaderboard board, int first, int last, Action<LeaderboardEntry[]> done)
		{
			SteamAPI.Post(() =>
			{
				if (!Online() || board == null) { done(null); return; }
				List<LeaderboardEntry> rows = Rows(board);
				List<LeaderboardEntry> got = new List<LeaderboardEntry>();
				for (int rank = Math.Max(first, 1); rank <= last && rank <= rows.Count; rank++)
					got.Add(rows[rank - 1].Copy(rank));
				done(got.ToArray());
			});
		}

		/// <summary>The user's own row: one entry, or none when the user has no score there.</summary>
		public static void DownloadLeaderboardEntryForUser(SteamLeaderboard board, Action<LeaderboardEntry[]> done)
		{
			string user = SteamFriends.GetPersonaName();
			SteamAPI.Post(() =>
			{
				if (!Online() || board == null) { done(null); return; }
				int rank = Rows(board).FindIndex(x => x.Name == user);
				done(rank < 0 ? new LeaderboardEntry[0] : new[] { Rows(board)[rank].Copy(rank + 1) });
			});
		}

		/// <summary>The server answers: logged on and not offline.</summary>
		static bool Online()
		{
			return SteamUser.BLoggedOn() && !SteamAPI.Offline;
		}

		static List<LeaderboardEntry> Rows(SteamLeaderboard board)
		{
			List<LeaderboardEntry> rows;
			if (!s_Boards.TryGetValue(board.Name, out rows))
			{
				rows = new List<LeaderboardEntry>();
				s_Boards.Add(board.Name, rows);
			}
			return rows;
		}

		internal static void Clear()
		{
			s_Achieved.Clear();
			s_Boards.Clear();
		}
	}
}
