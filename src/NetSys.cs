using System.Collections.Generic;
using Steamworks;

/// <summary>
/// The platform's online side through Steam: leaderboards and achievements. One request runs at a
/// time: state is Working from the request until its reply, and the request's callback runs
/// before state returns to None. result holds the last request's outcome.
/// Update must be called once a frame; it delivers Steam's replies.
/// </summary>
public class NetSys
{
	public enum Result
	{
		OK,
		NotInitialized,		// Initialize has not brought Steam up
		NotLoggedOn,		// offline
		Failed,				// the request was refused or the board is unknown
	}

	public enum Mode
	{
		RegisterScore,
		GetRankList,
	}

	public enum State
	{
		None,
		Working,
		Idle = None,
	}

	/// <summary>
	/// In GameMain.TrophyIndex order.
	/// </summary>
	public enum TrophyId
	{
		TrophyID0, TrophyID1, TrophyID2, TrophyID3, TrophyID4, TrophyID5,
		TrophyID6, TrophyID7, TrophyID8, TrophyID9, TrophyID10, TrophyID11,
		TrophyID12, TrophyID13, TrophyID14, TrophyID15, TrophyID16, TrophyID17,
	}

	public class RankInfo
	{
		public int rank;
		public ulong recordDate;		// Unix time (seconds) of the upload the board keeps
		public string name;
		public GameMain.ScoreEntry scoreEntry;
	}

	public delegate void OnRegisteredScoreFunc(RankInfo info);
	public delegate void OnGotRankListFunc(List<RankInfo> list);
	public delegate void OnGotOwnRankFunc(RankInfo info);

	/// <summary>
	/// Steam achievement names by TrophyId.
	/// </summary>
	static readonly string[] s_TrophyNames = {
		"WGR_BOSS1", "WGR_BOSS2", "WGR_BOSS3", "WGR_BOSS4", "WGR_BOSS5", "WGR_BOSS6", "WGR_BOSS7", "WGR_BOSS8",
		"WGR_NoContinueEasy", "WGR_NoContinueAllEasy",
		"WGR_NoContinueNormal", "WGR_NoContinueAllNormal",
		"WGR_NoContinueHard", "WGR_NoContinueAllHard",
		"WGR_ColorClint", "WGR_ColorAnnie", "WGR_ColorDoris", "WGR_ColorBullet",
	};

	State m_State = State.None;
	Result m_Result = Result.NotInitialized;

	public State state { get { return m_State; } }
	public Result result { get { return m_Result; } }

	public static NetSys Create()
	{
		return new NetSys();
	}

	public void Initialize()
	{
		m_Result = SteamAPI.Init() ? Result.OK : Result.NotInitialized;
	}

	public void Update()
	{
		SteamAPI.RunCallbacks();
	}

	/// <summary>
	/// Both modes need the same: Steam up and logged on. Answers at once.
	/// </summary>
	public void CheckAvailability(Mode mode)
	{
		m_Result = Availability();
	}

	public void RegisterScore(int boardId, GameMain.ScoreEntry entry, OnRegisteredScoreFunc func)
	{
		if (!Begin(boardId)) return;
		int[] details = Pack(entry, (ulong)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		FindBoard(boardId, board => SteamUserStats.UploadLeaderboardScore(board, entry.m_Score, details, row =>
		{
			if (row == null) { End(Result.Failed); return; }
			if (func != null) func(ToRankInfo(row));
			End(Result.OK);
		}));
	}

	/// <summary>
	/// count rows from rank firstIndex (1-based); the list may be shorter or empty.
	/// </summary>
	public void GetRankList(int boardId, int firstIndex, int count, OnGotRankListFunc func)
	{
		if (!Begin(boardId)) return;
		FindBoard(boardId, board => SteamUserStats.DownloadLeaderboardEntries(board, firstIndex, firstIndex + count - 1, rows =>
		{
			if (rows == null) { End(Result.Failed); return; }
			List<RankInfo> list = new List<RankInfo>();
			foreach (LeaderboardEntry row in rows) list.Add(ToRankInfo(row));
			if (func != null) func(list);
			End(Result.OK);
		}));
	}

	/// <summary>
	/// The user's own row; null when the user has no score on the board.
	/// </summary>
	public void GetOwnRank(int boardId, OnGotOwnRankFunc func)
	{
		if (!Begin(boardId)) return;
		FindBoard(boardId, board => SteamUserStats.DownloadLeaderboardEntryForUser(board, rows =>
		{
			if (rows == null) { End(Result.Failed); return; }
			if (func != null) func(rows.Length > 0 ? ToRankInfo(rows[0]) : null);
			End(Result.OK);
		}));
	}

	public string GetOnlineId()
	{
		return SteamAPI.IsInitialized ? SteamFriends.GetPersonaName() : null;
	}

	public void UnlockTrophy(TrophyId id)
	{
		UnlockTrophy((int)id);
	}

	/// <summary>
	/// Unlocks at once; result tells whether it also reached the server.
	/// </summary>
	public void UnlockTrophy(int id)
	{
		if (!SteamAPI.IsInitialized) { m_Result = Result.NotInitialized; return; }
		SteamUserStats.SetAchievement(s_TrophyNames[id]);
		m_Result = SteamUserStats.StoreStats() ? Result.OK : Result.NotLoggedOn;
	}

	//---------------------------------------------------------
	// Requests
	//---------------------------------------------------------
	Result Availability()
	{
		if (!SteamAPI.IsInitialized) return Result.NotInitialized;
		return SteamUser.BLoggedOn() ? Result.OK : Result.NotLoggedOn;
	}

	/// <summary>
	/// Starts a request on a board: false when it cannot run (result says why).
	/// </summary>
	bool Begin(int boardId)
	{
		Result r = Availability();
		if (r == Result.OK && BoardName(boardId) == null) r = Result.Failed;
		if (r != Result.OK) {
			m_Result = r;
			return false;
		}
		m_State = State.Working;
		return true;
	}

	void End(Result r)
	{
		m_Result = r;
		m_State = State.None;
	}

	void FindBoard(int boardId, System.Action<SteamLeaderboard> next)
	{
		SteamUserStats.FindLeaderboard(BoardName(boardId), board =>
		{
			if (board == null) End(Result.Failed);
			else next(board);
		});
	}

	/// <summary>
	/// Boards 0..14 are RankingBoard's single modes (mode*5 + tab), 20..22 its multi modes:
	/// "SingleEasy_All" ... "SingleHard_Bullet", "Multi2P" ... "Multi4P".
	/// </summary>
	static string BoardName(int boardId)
	{
		if (boardId >= 0 && boardId < 15) {
			return (RankingBoard.Mode)(boardId / 5) + "_" + (RankingBoard.TabIndex)(boardId % 5);
		}
		if (boardId >= 20 && boardId <= 22) {
			return ((RankingBoard.Mode)(boardId - 20 + (int)RankingBoard.Mode.Multi2P)).ToString();
		}
		return null;
	}

	//---------------------------------------------------------
	// Score entry <-> Steam details
	//---------------------------------------------------------
	static int[] Pack(GameMain.ScoreEntry entry, ulong date)
	{
		List<int> d = new List<int>();
		d.Add(entry.m_ClearCount);
		d.Add(entry.m_SingleDifficulty);
		d.Add(entry.m_MultiPlayerNum);
		d.AddRange(entry.m_ClearOrder);
		foreach (GameMain.ChrIndex c in entry.m_Character) d.Add((int)c);
		d.AddRange(entry.m_CharacterCol);
		d.Add((int)(uint)date);
		d.Add((int)(uint)(date >> 32));
		return d.ToArray();
	}

	static RankInfo ToRankInfo(LeaderboardEntry row)
	{
		int[] d = row.Details;
		int at = 0;
		System.Func<int> next = () => at < d.Length ? d[at++] : 0;
		GameMain.ScoreEntry entry = new GameMain.ScoreEntry();
		entry.m_Registrable = true;
		entry.m_Score = row.Score;
		entry.m_ClearCount = next();
		entry.m_SingleDifficulty = next();
		entry.m_MultiPlayerNum = next();
		for (int i = 0; i < entry.m_ClearOrder.Length; i++) entry.m_ClearOrder[i] = next();
		for (int i = 0; i < entry.m_Character.Length; i++) entry.m_Character[i] = (GameMain.ChrIndex)next();
		for (int i = 0; i < entry.m_CharacterCol.Length; i++) entry.m_CharacterCol[i] = next();
		ulong date = (uint)next();
		date |= (ulong)(uint)next() << 32;
		for (int i = 0; i < 2; i++) {
			entry.m_Ranks[i] = row.GlobalRank;
			entry.m_RecordDates[i] = date;
		}

		RankInfo info = new RankInfo();
		info.rank = row.GlobalRank;
		info.recordDate = date;
		info.name = row.Name ?? "";
		info.scoreEntry = entry;
		return info;
	}
}
