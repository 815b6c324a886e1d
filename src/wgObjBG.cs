using UnityEngine;

/// <summary>
/// A stage background with a layer of breakable cells (the damage map). Shots break the cell
/// they land on while the stage script has this background in StageRoot's damage maps.
/// </summary>
public class wgObjBG : wgObjBase {
	public SFCGBGRenderer m_SFCBG;

	public int m_CellW = 16;
	public int m_CellH = 16;
	public int m_Cols;
	public int m_Rows;
	// Hits each cell takes before it breaks; 0 is a cell that cannot be broken or is gone.
	public int[] m_Cell = new int[0];
	public int m_BreakScore = 100;

	/// <summary>
	/// A hit at WorldPos. The cell there loses one hit, or all of them when isForce is set. When it
	/// breaks, the player gets the score if isScore is set. Returns the number of cells broken.
	/// </summary>
	public int BreakCell( Vector3 WorldPos, wgObjPlayer Player, bool isScore, bool isForce )
	{
		if( !StageRoot._StageRoot.m_DamageMap.Contains( this ) ){ return 0; }

		// The layer is centred on the background's x and stands on the ground line.
		int cx = (int)System.Math.Floor( ( WorldPos.x - transform.position.x + m_Cols * m_CellW * 0.5f ) / m_CellW );
		int cy = (int)System.Math.Floor( ( WorldPos.y - StageRoot.Ground ) / m_CellH );
		if( cx < 0 || cx >= m_Cols || cy < 0 || cy >= m_Rows ){ return 0; }

		int i = cy * m_Cols + cx;
		if( m_Cell[ i ] <= 0 ){ return 0; }

		m_Cell[ i ] = isForce ? 0 : m_Cell[ i ] - 1;
		if( m_Cell[ i ] > 0 ){ return 0; }

		if( isScore && Player ){
			Player.AddScore( m_BreakScore );
		}
		return 1;
	}
}
