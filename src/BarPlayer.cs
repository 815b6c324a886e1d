using UnityEngine;

/// <summary>
/// One player's part of the status bar: score, stock, bombs, gun and bullets, the gatling gauge
/// and the face. Items collected fly to its position.
/// </summary>
public class BarPlayer : MonoBehaviour {
	public enum Face {
		Normal,
		Smile,
		LookOut,
		Damage,
	}

	public int m_PlIndex;
	public SFCGAsciiRenderer m_ScoreText;
	public SFCGAsciiRenderer m_StockText;
	public SFCGAsciiRenderer m_BombText;
	public SFCGAsciiRenderer m_BulletText;
	public SFCGSpriteRenderer m_FaceSprite;
	public SFCGSpriteRenderer m_GunSprite;
	public Transform m_GatlingGauge;

	Face m_Face;
	int m_FaceTimer;

	/// <summary>
	/// Shows the bar only for a slot in play.
	/// </summary>
	public void InitBar()
	{
		m_Face = Face.Normal;
		m_FaceTimer = 0;
		gameObject.SetActive( GameMain.GetPlayerInfo( m_PlIndex ).m_ChrIndex != GameMain.ChrIndex.Non );
		if( gameObject.activeSelf ){
			Reflesh();
		}
	}

	public void SetFace( Face _Face, int Frame )
	{
		m_Face = _Face;
		m_FaceTimer = Frame;
	}

	public void Reflesh()
	{
		if( !gameObject.activeSelf ){ return; }

		GameMain.PlayerInfo Info = GameMain.GetPlayerInfo( m_PlIndex );

		if( m_FaceTimer > 0 && --m_FaceTimer == 0 ){
			m_Face = Face.Normal;
		}

		m_ScoreText.m_Text = ( (int)Info.m_Score ).ToString( "00000000" );
		// One player shows its own stock, two or more the shared stock.
		int Stock = GameMain.m_StartPlayerNum <= 1 ? (int)Info.m_Zanki : (int)GameMain.m_TotalPlayerStock;
		m_StockText.m_Text = "x" + Stock;
		m_BombText.m_Text = "B" + Info.m_Bomb;
		m_BulletText.m_Text = Info.m_GunType == wgObjPlayer.GunType.Normal ? "--" : Info.m_GunType + " " + Info.m_Bullet;
		m_GunSprite.m_SpriteNum = (int)Info.m_GunType;
		// Faces 96..99 in character order; the attribute row picks the expression.
		m_FaceSprite.m_SpriteNum = 96 + (int)Info.m_ChrIndex - 1;
		m_FaceSprite.m_Atb = Info.isGameOver ? (int)Face.Damage : (int)m_Face;
		m_GatlingGauge.SetLocalSclX( Info.m_GatlingVal / GameMain.DGatlingPix );
	}
}
