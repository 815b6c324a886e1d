using UnityEngine;

/// <summary>
/// A player's shot landing at the cursor. On its first step it hits every enemy and enemy shot
/// whose defence rect meets its own rect (the Shot kind of attack), breaks the background cell
/// there, and cancels enemy shots inside its tamakeshi rect; then it shows for a few steps.
/// </summary>
public class wgObjPlShot : wgObjCharacter {
	public int m_Life = 8;

	protected wgObjPlayer m_Player;
	protected float m_Damage;
	protected Vector2 m_Size;
	protected Rect m_TamakeshiRect;

	public void SetShot( wgObjPlayer Player, float Damage, int W, int H )
	{
		m_Player = Player;
		m_Damage = Damage;
		m_Size = new Vector2( W, H );
	}

	/// <summary>
	/// Enemy shots whose defence rect meets this rect (centre offset x, y; size w, h) are
	/// cancelled.
	/// </summary>
	public void SetTamakeshiRect( int x, int y, int w, int h )
	{
		m_TamakeshiRect = new Rect( x, y, w, h );
	}

	public override void _Step()
	{
		if( m_Step1 == 0 ){
			Step1Inc();
			Hit();
		}
		if( --m_Life <= 0 ){
			Release();
		}
	}

	void Hit()
	{
		Vector3 Pos = transform.position;
		int Count = m_Player.HitEnemies( wgObjSys.PROCESS_MOVE.Object, Pos, m_Size.x, m_Size.y, m_Damage, AtbBit.Shot );
		Count += m_Player.HitEnemies( wgObjSys.PROCESS_MOVE.EnShot, Pos, m_Size.x, m_Size.y, m_Damage, AtbBit.Shot );
		m_Player.AddGatling( Count );
		GameMain.BGBreak( Pos, m_Player );
		if( m_TamakeshiRect.width > 0 ){
			Vector3 TPos = Pos + new Vector3( m_TamakeshiRect.x, m_TamakeshiRect.y, 0 );
			wgObjSys.CrawObject( wgObjSys.PROCESS_MOVE.EnShot, delegate( wgObjBase wgObj, object Data )
			{
				wgObjEnShot Work = wgObj as wgObjEnShot;
				if( Work == null ){ return false; }
				if( Work.ChkAtb( AtbBit.Shot ) ){ return false; }
				if( !ChkDefRect( Work, TPos, m_TamakeshiRect.width, m_TamakeshiRect.height ) ){ return false; }
				Work.ApplyDead();
				return false;
			}, null );
		}
	}

	/// <summary>
	/// True when any defence rect of the target meets the W x H rect centred on Pos.
	/// </summary>
	public static bool ChkDefRect( wgObjCharacter Target, Vector3 Pos, float W, float H )
	{
		Rect Hit = new Rect( Pos.x - W * 0.5f, Pos.y - H * 0.5f, W, H );
		for( int i = 0; i < Target.m_DefRectArray.Length; i++ ){
			if( ChkRectHit( Target.GetWorldRect( Target.m_DefRectArray[ i ] ), Hit ) ){
				return true;
			}
		}
		return false;
	}
}
