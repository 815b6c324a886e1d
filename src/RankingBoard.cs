/*
 * Drives a ranking screen that slides in and out horizontally, keeps one Tab cache per TabIndex
 * and fills each from the network once. LoadDataFromNetwork starts LoadDataFromNetworkSeq, which
 * checks availability, then fetches the player's own entry, then the top list, each step waiting
 * until NetManager returns to State.None. RefreshBord then copies the current Tab into the local
 * panel and five list rows, and ChangeCursor pages through them five at a time. Tabs only apply to
 * the three single-player modes; multiplayer modes always use the first tab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class RankingBoard : MonoBehaviour
{
	public enum Mode
	{
		SingleEasy,
		SingleNormal,
		SingleHard,
		Multi2P,
		Multi3P,
		Multi4P,
	};
	public enum TabIndex
	{
		All,
		Clint,
		Annie,
		Dolis,
		Bullet,
	};

	private static readonly int[] m_LocalScoreEntryIndexTbl = new int[] {
		0,
		4,
		8,
		16,
		17,
		18,
	};

	/// <summary>
	/// Cached network result for one board, paged five rows at a time by m_RankIndex (a 0-based
	/// index into m_Name and m_ScoreEntry).
	/// </summary>
	public class Tab
	{
		public const int MaxIndex = 50;

		public int m_EntryNum;
		public int m_RankIndex;
		[System.NonSerialized] public string			m_NameLocal;
		[System.NonSerialized] public GameMain.ScoreEntry	m_ScoreEntryLocal = new GameMain.ScoreEntry();
		[System.NonSerialized] public GameMain.ScoreEntry[]	m_ScoreEntry = new GameMain.ScoreEntry[MaxIndex];
		[System.NonSerialized] public string[]				m_Name = new string[MaxIndex];
		/// <summary>
		/// Set once loading ends, even after a failed or skipped fetch, so LoadDataFromNetwork
		/// never reloads that tab.
		/// </summary>
		public bool isFnish = false;
	};

	public Mode	m_Mode;

	public SFCGAsciiRenderer[]	m_TabAscii;
	public RankingPanel		m_LocalPanel;
	public RankingPanel[]		m_Panel;
	public TabIndex			m_TabIndex;

	float	m_Fade;
	float	m_FadeSpd;
	bool	m_FadeIn;
	Tab[]	m_Tab;
	bool	isLoading = false;
	// Use this for initialization
	void	Awake ()
	{
		// One Tab per TabIndex value; multiplayer modes only ever use index 0.
		m_Tab = new Tab[System.Enum.GetNames(typeof(TabIndex)).Length];
		for ( int i = 0 ; i < m_Tab.Length ; i++ )
		{
			m_Tab[i] = new Tab();
		}
	}

	void Start ()
	{
		transform.SetPosX(512);
	}

	// Update is called once per frame
	void	Update ()
	{
		if ( m_FadeSpd != 0.0f )
		{
			// The sign of the speed picks the side the board slides to, so a negative speed moves
			// it through negative X.
			float	sx = Mathf.Sign(m_FadeSpd);
			if ( m_FadeIn )
			{
				m_Fade	-= Mathf.Abs(m_FadeSpd);
				if ( m_Fade < 0.0f )
				{
					m_Fade	= 0.0f;
					m_FadeSpd	= 0.0f;
				}
			}
			else
			{
				m_Fade	+= Mathf.Abs(m_FadeSpd);
				if ( m_Fade > 1.0f )
				{
					m_Fade	= 1.0f;
					m_FadeSpd	= 0.0f;
					gameObject.SetActive(false);
				}
			}
			// Quadratic easing: with fade 0.5 and positive speed, X = round(512*0.25) = 128.
			transform.SetPosX(Mathf.Round(512.0f*m_Fade*m_Fade*sx));
		}
	}

	public void RefreshBord()
	{
		Tab Tab = m_Tab[(int)m_TabIndex];

		int	localScoreEntryIndex;
		if ( (int)m_Mode < 3 )
		{
			for ( int i = 0 ; i < 5 ; i++ )
			{
				if ( i == (int)m_TabIndex )
				{
					m_TabAscii[i].m_Text	= "["+m_TabAscii[i].gameObject.name+"]";
					m_TabAscii[i].m_Atb	= 0;
				}
				else
				{
					m_TabAscii[i].m_Text	= m_TabAscii[i].gameObject.name;
					m_TabAscii[i].m_Atb	= 1;
				}
			}

			// Picks which element of m_Ranks to show: 0 on the All tab, 1 on a character tab;
			// multiplayer always uses 0.
			localScoreEntryIndex	= (int)m_TabIndex > 0 ? 1 : 0;
		}
		else
		{
			localScoreEntryIndex	= 0;
		}

		m_LocalPanel.RefreshPanel(Tab.m_ScoreEntryLocal.m_Ranks[localScoreEntryIndex], Tab.m_NameLocal, Tab.m_ScoreEntryLocal);
		for ( int i = 0 ; i < 5 ; i++ )
		{
			// Rows show 1-based ranks: with m_RankIndex 5 and m_EntryNum 7, rows 0 and 1 show
			// ranks 6 and 7 and rows 2 to 4 are hidden.
			int	index	= Tab.m_RankIndex + 1 + i;
			if ( index <= Tab.m_EntryNum )
			{
				m_Panel[i].gameObject.SetActive(true);
				m_Panel[i].RefreshPanel(index, Tab.m_Name[Tab.m_RankIndex + i], Tab.m_ScoreEntry[Tab.m_RankIndex + i]);
			}
			else
			{
				m_Panel[i].gameObject.SetActive(false);
			}
		}
	}

	public void	ChangeCursor(float	Spd)
	{
		Tab	Tab = m_Tab[(int)m_TabIndex];
		// Pages by five, so m_RankIndex stays a multiple of 5; with 12 entries it moves 0, 5, 10
		// and stops there because 15 is not below 12.
		if ( Spd < 0 && Tab.m_RankIndex > 0 )
		{
			SoundManager.StartSound(16388);
			Tab.m_RankIndex	-= 5;
		}
		if ( Spd > 0 && Tab.m_RankIndex + 5 < m_Tab[(int)m_TabIndex].m_EntryNum )
		{
			SoundManager.StartSound(16388);
			Tab.m_RankIndex	+= 5;
		}
		RefreshBord();
	}

	public void	ChangeTab(int	Spd)
	{
		if ( (int)m_Mode >= 3 )
		{
			return;
		}

		SoundManager.StartSound(16388);

		// Wraps in both directions across the five tabs. Only the index changes; the board shows
		// the new tab after RefreshBord or a load runs.
		m_TabIndex	= (TabIndex)((int)m_TabIndex + Spd);
		if ( (int)m_TabIndex < 0 )
		{
			m_TabIndex	= TabIndex.Bullet;
		}
		if ( (int)m_TabIndex > 4 )
		{
			m_TabIndex	= TabIndex.All;
		}
	}

	public void	FadeIn(float	Spd)
	{
		transform.SetPosZ(0);
		gameObject.SetActive(true);
		m_Fade		= 1.0f;
		// deltaTime is sampled once here, so at 60 fps each frame steps Spd/40 and Spd 1 takes
		// about 40 frames to finish.
		m_FadeSpd	= Time.deltaTime * 60.0f * Spd / 40.0f;
		RefreshBord();
		transform.SetPosX(Mathf.Round(512.0f*m_Fade*m_Fade*Mathf.Sign(m_FadeSpd)));
		m_FadeIn	= true;
	}

	public void	FadeOut(float	Spd)
	{
		// FadeOut runs from 0 to 1, sliding the board off to ±512, and Update then deactivates it.
		transform.SetPosZ(10);
		m_Fade		= 0.0f;
		m_FadeSpd	= Time.deltaTime * 60.0f * Spd / 40.0f;
		m_FadeIn	= false;
		transform.SetPosX(Mathf.Round(512.0f*m_Fade*m_Fade*Mathf.Sign(m_FadeSpd)));
	}

	public bool	FadeSync()
	{
		 return m_FadeSpd == 0.0f ;
	}

	public void LoadDataFromNetwork()
	{
		if (m_Tab[(int)m_TabIndex].isFnish) return;

		gameObject.SetActive(true);
		isLoading = true;
		// Started by name with the current Tab as argument; isLoading stays true until the
		// coroutine marks the tab finished.
		StartCoroutine("LoadDataFromNetworkSeq" , m_Tab[(int)m_TabIndex]);
	}

	IEnumerator LoadDataFromNetworkSeq(Tab _Tab)
	{
		// Placeholders stay in place if the network is skipped or fails.
		_Tab.m_NameLocal		= "????";
		_Tab.m_ScoreEntryLocal	= new GameMain.ScoreEntry();

		if ( !RankingMain.m_NetworkSkip )
		{
			Common.EnableNetworkAnm(true);

			int	boardId;
			int	rankIdx;

			if ( (int)m_Mode < 3 )
			{
				// Single modes get five boards each: SingleNormal (1) with tab 2 gives 1*5+2 = 7;
				// multiplayer maps Multi2P to 20 up to Multi4P at 22.
				boardId	= (int)m_Mode * 5 + (int)m_TabIndex;
				rankIdx	= boardId % 5 == 0 ? 0 : 1;
			}
			else
			{
				boardId	= (int)m_Mode - 3 + 20;
				rankIdx	= 0;
			}

			NetSys.Result netResult = NetSys.Result.OK;

			// Each stage runs only while every previous stage returned OK, and each waits for
			// NetManager to go idle before reading its result.
			if (netResult == NetSys.Result.OK)
			{
				float Begin = Time.unscaledTime;
				NetManager.instance.CheckAvailability(NetSys.Mode.GetRankList);
				yield return new WaitUntil(() => ( NetManager.instance.state == NetManager.State.None ));
				netResult = NetManager.instance.result;
				Debug.Log("CheckAvailability: "+(Time.unscaledTime - Begin)+" sec., netResult = "+netResult );
			}

			if (netResult == NetSys.Result.OK)
			{
				float Begin = Time.unscaledTime;
				NetManager.instance.GetOwnRank(	boardId,
												x =>
												{
													if ( x != null )
													{
														_Tab.m_ScoreEntryLocal = x.scoreEntry;
													}
												}
								);
				yield return new WaitUntil(() => ( NetManager.instance.state == NetManager.State.None ));
				netResult = NetManager.instance.result;
				Debug.Log("GetOwnRank: "+(Time.unscaledTime - Begin)+" sec., netResult = "+netResult );
			}

			// The GetOwnRank callback can store a null scoreEntry, so it is replaced with an empty
			// entry here.
			if (_Tab.m_ScoreEntryLocal == null)
			{
				_Tab.m_ScoreEntryLocal	= new GameMain.ScoreEntry();
			}

			if (netResult == NetSys.Result.OK)
			{
				float Begin = Time.unscaledTime;
				NetManager.instance.GetRankList(boardId,
												1,
												50,
												x =>
												{
													// Copies x.Count entries into arrays that hold
													// Tab.MaxIndex (50) slots, the same count the
													// request asks for.
													_Tab.m_EntryNum	= x.Count;
													for ( int i=0 ; i<_Tab.m_EntryNum ; i++ )
													{
														NetSys.RankInfo	RankInfo	= x[i];
														_Tab.m_Name[i]	= RankInfo.name;
														_Tab.m_ScoreEntry[i]	= RankInfo.scoreEntry;
													}
												});
				yield return new WaitUntil(() => ( NetManager.instance.state == NetManager.State.None ));
				netResult = NetManager.instance.result;
				Debug.Log("GetRankList: "+(Time.unscaledTime - Begin)+" sec., netResult = "+netResult );
			}
			if (netResult != NetSys.Result.OK)
			{
				// 失敗
				RankingMain.m_NetworkSkip	= true;
				Common.SetCaptionText("ScoreRankingFailedGetRankList",0f);
			}
			Common.EnableNetworkAnm(false);
		}

		{
			string	onlineId = NetManager.instance.GetOnlineId();
			if ( !string.IsNullOrEmpty(onlineId) )
			{
				_Tab.m_NameLocal		= onlineId;
			}

			isLoading = false;
			_Tab.isFnish = true;
		}

		yield return null;
	}
	/// <summary>
	/// Returns true while a load is still running.
	/// </summary>
	public bool LoadDataFromNetworkSync() { return isLoading; }
};
