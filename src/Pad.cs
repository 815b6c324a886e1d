using UnityEngine;

/// <summary>
/// One player's pad, read once a frame. Bits: 1 left, 2 right, 4 up, 8 down, 16 shot, 32 jump,
/// 64 bomb, 128 start. The shot, jump and bomb buttons follow the player's assignment in the
/// save data (0..7 = RL, RU, RR, RD, L1, R1, L2, R2); player 1 also has the assigned keys and
/// the shared Horizontal/Vertical axes. In replay mode the bits come from the title demo's
/// recorded input.
/// </summary>
public class Pad {
	static string[] _ButtonTbl = { "RL", "RU", "RR", "RD", "L1", "R1", "L2", "R2" };

	int m_Lev;
	int m_Trg;

	public void Update( int PadIndex, bool isReplay )
	{
		if( isReplay ){
			m_Lev = GameMain._GameMain.ReadReplayKeyLev( PadIndex );
			m_Trg = GameMain._GameMain.ReadReplayKeyTrg( PadIndex );
			return;
		}

		string Pn = "P" + ( PadIndex + 1 ) + " ";
		Common.PlayerData Data = Common.m_SaveData.m_PlayerData[ PadIndex ];

		float h = Input.GetAxis( Pn + "Horizontal" );
		float v = Input.GetAxis( Pn + "Vertical" );
		if( PadIndex == 0 ){
			h += Input.GetAxis( "Horizontal" );
			v += Input.GetAxis( "Vertical" );
		}

		int Lev = 0;
		if( h <= -0.5f ){ Lev |= 1; }
		if( h >=  0.5f ){ Lev |= 2; }
		if( v >=  0.5f ){ Lev |= 4; }
		if( v <= -0.5f ){ Lev |= 8; }
		if( Input.GetButton( Pn + _ButtonTbl[ Data.m_KeyShot ] ) ){ Lev |= 16; }
		if( Input.GetButton( Pn + _ButtonTbl[ Data.m_KeyJump ] ) ){ Lev |= 32; }
		if( Input.GetButton( Pn + _ButtonTbl[ Data.m_KeyBomb ] ) ){ Lev |= 64; }
		if( PadIndex == 0 ){
			if( Input.GetKey( Data.m_KeyCodeShot ) ){ Lev |= 16; }
			if( Input.GetKey( Data.m_KeyCodeJump ) ){ Lev |= 32; }
			if( Input.GetKey( Data.m_KeyCodeBomb ) ){ Lev |= 64; }
			if( Input.GetButton( "Start" ) ){ Lev |= 128; }
		}

		m_Trg = Lev & ~m_Lev;
		m_Lev = Lev;
	}

	/// <summary>
	/// Bits pressed this frame.
	/// </summary>
	public int GetTrg()
	{
		return m_Trg;
	}

	/// <summary>
	/// Bits held.
	/// </summary>
	public int GetLev()
	{
		return m_Lev;
	}
}
