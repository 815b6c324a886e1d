/*
 * Renders one ranking row from a rank, a name and a score entry, clamping the numbers to the width
 * of the text fields. Entries that are missing or not registrable show "::::" placeholders with
 * all four character sprites hidden.
 */
using UnityEngine;

public class RankingPanel : MonoBehaviour
{
	public GameObject			m_Main;
	public SFCGAsciiRenderer	m_RankingAscii;
	public SFCGAsciiRenderer	m_ScoreAscii;
	public SFCGAsciiRenderer	m_NameAscii;
	public SFCGAsciiRenderer	m_NoData;

	public SFCGSpriteRenderer[]	m_PlayerSprite;
	// Use this for initialization
	void	Start ()
	{
	}
	
	// Update is called once per frame
	void	Update ()
	{
	}
	public void	RefreshPanel(int	Ranking,string Name, GameMain.ScoreEntry	ScoreEntry)
	{
		string	Name2	= Name;
		// Name must not be null, since reading Length on null throws.
		if ( Name2.Length > 16 )
		{
			Name2	= Name.Substring(0,16);
		}

		int	Score	= ScoreEntry != null ? ScoreEntry.m_Score : 0;
		// Score is clamped to 0..99999990 and rank to 0..9999.
		Score	= Mathf.Min( Score, 99999990 );
		Score	= Mathf.Max( Score, 0 );

		int	Rank	= Ranking;
		Rank	= Mathf.Min( Rank, 9999 );
		Rank	= Mathf.Max( Rank, 0 );

		if(ScoreEntry == null || !ScoreEntry.m_Registrable)
		{
			m_RankingAscii.m_Text	= "::::";

			m_NameAscii.m_Text	= Name2;
			m_ScoreAscii.m_Text	= "::::";

			m_PlayerSprite[0].m_Renderer.enabled	= false;
			m_PlayerSprite[1].m_Renderer.enabled	= false;
			m_PlayerSprite[2].m_Renderer.enabled	= false;
			m_PlayerSprite[3].m_Renderer.enabled	= false;
		}
		else
		{
			// Rank 0 shows the placeholder instead of a number.
			m_RankingAscii.m_Text	= Rank == 0 ? "::::" : Rank.ToString();

			m_NameAscii.m_Text	= Name2;
			m_ScoreAscii.m_Text	= Score.ToString();

			for (int Player = 0 ; Player < 4 ; Player++ )
			{
				switch ( ScoreEntry.m_Character[Player] )
				{
				case GameMain.ChrIndex.Non:
					{
						m_PlayerSprite[Player].m_Renderer.enabled	= false;
					}
					break;

				case GameMain.ChrIndex.Clint:
				case GameMain.ChrIndex.Annie:
				case GameMain.ChrIndex.Dolis:
				case GameMain.ChrIndex.Bullet:
					{
						m_PlayerSprite[Player].m_Renderer.enabled	= true;
						// Each character has its own block of ten sprites starting at 50, and rank
						// 1 adds 2; character value 3 at rank 1 gives (3-1)*10+50+2 = 72.
						m_PlayerSprite[Player].m_SpriteNum	= ((int)ScoreEntry.m_Character[Player] - 1) * 10 + 50 + (Ranking==1 ? 2 : 0);
						// The colour index is doubled before it is passed to the shader's _Atb
						// value.
						m_PlayerSprite[Player].m_Renderer.material.SetFloat("_Atb", ScoreEntry.m_CharacterCol[Player] * 2f);
					}
					break;
				}
			}
		}
	}
};
