/*
 * Wraps one NetSys instance in a singleton that survives scene loads and pumps it every frame.
 * Each public request starts a coroutine that sets _busy, hands the call to NetSys, waits until
 * NetSys's state is None again, then clears _busy. Score registration looks up a save-data score
 * entry, finds its board ids in a fixed table, and submits to those boards one after another.
 * Initialize goes through the singleton instance, so that instance must exist when it is called.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class NetManager : SingletonMonoBehaviour<NetManager>
{
	public enum State
	{
		None,
		Working,
	}

	/// <summary>
	/// Reports Working while NetSys works or while a coroutine is between setting and clearing
	/// _busy, which covers the moments before and after NetSys changes its own state.
	/// </summary>
	public State state { get { return _netSys.state == NetSys.State.Working ? State.Working : (_busy ? State.Working : State.None); } }
	public NetSys.Result result { get { return _netSys.result; } }

	private bool _busy = false;
	private NetSys _netSys = NetSys.Create();

	#region Runtime 対応スコアエントリ index → 対応ボード id 一覧

	/// <summary>
	/// Rows are indexed by score entry index and list the boards that entry is submitted to; an
	/// empty row submits nothing. For example, index 5 is the second row of the normal group and
	/// goes to boards 5 and 7.
	/// </summary>
	private static readonly int[][] _scoreEntryIdxToBoardIds = new[]
	{
		// easy
		new int[] { 0, 1 },	// normal
		new int[] { 0, 2 },	// nightmare
		new int[] { 0, 3 },	// rosso
		new int[] { 0, 4 },	// yesterday
		// normal
		new int[] { 5, 6 },	// normal
		new int[] { 5, 7 },	// nightmare
		new int[] { 5, 8 },	// rosso
		new int[] { 5, 9 },	// yesterday
		// hard
		new int[] { 10, 11 },	// normal
		new int[] { 10, 12 },	// nightmare
		new int[] { 10, 13 },	// rosso
		new int[] { 10, 14 },	// yesterday
		// extreme
		new int[0],
		new int[0],
		new int[0],
		new int[0],
		// othello
		new int[] { 20 },
		new int[] { 21 },	// otherworld
		new int[] { 22 },	// otherworld+
		new int[0],
	};

	#endregion

	#region Unity イベント

	void Awake()
	{
		// シーンを遷移しても残るオブジェクトにする。
		DontDestroyOnLoad(this);
	}

	void Update()
	{
		// The coroutines' WaitUntil checks read NetSys's state, which is pumped here once per
		// frame.
		if (_netSys != null)
			_netSys.Update();
	}

	#endregion

	public static void Initialize()
	{
		instance._netSys.Initialize();
	}

	public void RegisterScore(int scoreEntryIdx)
	{
		StartCoroutine(RegisterScoreCo(scoreEntryIdx));
	}

	public void GetRankList(int boardId, int firstIndex, int count, NetSys.OnGotRankListFunc func)
	{
		StartCoroutine(GetRankListCo(boardId, firstIndex, count, func));
	}

	public void GetOwnRank(int boardId, NetSys.OnGotOwnRankFunc func)
	{
		StartCoroutine(GetOwnRankCo(boardId, func));
	}

	public void CheckAvailability(NetSys.Mode mode)
	{
		StartCoroutine(CheckAvailabilityCo(mode));
	}

	public string GetOnlineId()
	{
		return _netSys.GetOnlineId();
	}

	public void UnlockTrophy(int trophyId)
	{
		_netSys.UnlockTrophy(trophyId);
	}

	private IEnumerator RegisterScoreCo(int scoreEntryIdx)
	{
		_busy = true;

		var scoreEntry = Common.m_SaveData.m_ScoreEntry[scoreEntryIdx];
		// Returns before any request and clears _busy first, so State does not stay Working.
		if (!scoreEntry.m_Registrable)
		{
			_busy = false;
			yield break;
		}

		var boardIds = _scoreEntryIdxToBoardIds[scoreEntryIdx];
		for (var i = 0; (i < boardIds.Length); ++i)
		{
			var boardId = boardIds[i];

			_netSys.RegisterScore(boardId, scoreEntry, (x) =>
			{
				if (x != null)
				{
					scoreEntry.m_Ranks[i] = x.rank;
					scoreEntry.m_RecordDates[i] = x.recordDate;
				}
			});

			// Waits for each board's request to finish before the next RegisterScore, so only one
			// is in flight at a time.
			yield return new WaitUntil(() => _netSys.state == NetSys.State.None);
		}

		_busy = false;
	}

	// RegisterScoreCo() の同期版。
	// シーンロード直前に呼び出し、完了するまでブロックする。
	public void RegisterScoreBlock(int scoreEntryIdx)
	{
		var scoreEntry = Common.m_SaveData.m_ScoreEntry[scoreEntryIdx];
		if (!scoreEntry.m_Registrable)
			return;

		var boardIds = _scoreEntryIdxToBoardIds[scoreEntryIdx];
		for (var i = 0; (i < boardIds.Length); ++i)
		{
			var boardId = boardIds[i];

			_netSys.RegisterScore(boardId, scoreEntry, (x) =>
			{
				if (x != null)
				{
					scoreEntry.m_Ranks[i] = x.rank;
					scoreEntry.m_RecordDates[i] = x.recordDate;
				}
			});

			// No coroutine here: NetSys is pumped directly in a loop until it leaves Working,
			// holding up the calling frame.
			while (_netSys.state == NetSys.State.Working)
				_netSys.Update();
		}
	}

	private IEnumerator GetRankListCo(int boardId, int firstIndex, int count, NetSys.OnGotRankListFunc func)
	{
		// Same start, wait, clear pattern as the other request coroutines.
		_busy = true;

		_netSys.GetRankList(boardId, firstIndex, count, func);

		yield return new WaitUntil(() => _netSys.state == NetSys.State.None);

		_busy = false;
	}

	private IEnumerator GetOwnRankCo(int boardId, NetSys.OnGotOwnRankFunc func)
	{
		_busy = true;

		_netSys.GetOwnRank(boardId, func);

		yield return new WaitUntil(() => _netSys.state == NetSys.State.None);

		_busy = false;
	}

	private IEnumerator CheckAvailabilityCo(NetSys.Mode mode)
	{
		_busy = true;

		_netSys.CheckAvailability(mode);

		yield return new WaitUntil(() => _netSys.state == NetSys.State.None);

		_busy = false;
	}
}
