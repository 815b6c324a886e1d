using UnityEngine;

/// <summary>
/// Dolis: holding the shot charges her power (0..6); each power level adds a sub-cursor around
/// the cursor that fires with it. Letting go of the shot drops the power.
/// </summary>
public class wgObjPlayerDoris : wgObjPlayer {
	public const int PowMax = 6;
	public const int PowFrame = 60;

	[System.NonSerialized]
	public int m_Pow;
	[System.NonSerialized]
	public Vector2[] m_CurPos = new Vector2[0];

	int m_PowTimer;

	/// <summary>
	/// Offset of sub-cursor Index from the cursor.
	/// </summary>
	public Vector2 GetCurPos( int Index )
	{
		return m_CurPos[ Index ];
	}

	protected override void StepShot()
	{
		base.StepShot();
		if( m_Step0 != (int)Step.Shot ){
			SetPow( 0 );
			return;
		}
		if( m_Pow < PowMax && ++m_PowTimer >= PowFrame ){
			m_PowTimer = 0;
			SetPow( m_Pow + 1 );
		}
	}

	void SetPow( int Pow )
	{
		m_Pow = Pow;
		m_PowTimer = 0;
		// Sub-cursors sit evenly on a circle that widens with the power.
		m_CurPos = new Vector2[ Pow ];
		float r = 16 + 4 * Pow;
		for( int i = 0; i < Pow; i++ ){
			float a = Mathf.PI * 2 * i / Pow;
			m_CurPos[ i ] = new Vector2( Mathf.Cos( a ) * r, Mathf.Sin( a ) * r );
		}
	}

	protected override void Fire()
	{
		base.Fire();
		Vector3 Pos = m_ObjCurosr.transform.position;
		for( int i = 0; i < m_CurPos.Length; i++ ){
			GameObject go = ObjGen( m_ShotPrefab, Pos + (Vector3)m_CurPos[ i ], (int)GameMain.DISP_PRI.PlShot );
			go.GetComponent<wgObjPlShot>().SetShot( this, _ShotDmgTbl[ 0 ], _ShotSizeTbl[ 0 ], _ShotSizeTbl[ 0 ] );
		}
	}
}
