using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The palette of an SFC-style background. Stage scripts set palette entries and start palette
/// animations that cycle a list of colours through a run of entries; the entries are handed to
/// the material as _Pal0.._Pal255.
/// </summary>
public class SFCGBGRenderer : MonoBehaviour {
	class PalAnm {
		public int m_Slot;
		public int m_Num;
		public Color[] m_Cols;
		public float m_Spd;
		public float m_Phase;
	}

	public Texture2D m_LUTTex;
	public Renderer m_Renderer;

	List<PalAnm> m_PalAnm = new List<PalAnm>();

	public void SetPaletteHDR( int Slot, Color Col )
	{
		Slot &= 255;
		m_Renderer.material.SetColor( "_Pal" + Slot, Col );
	}

	/// <summary>
	/// Num entries from Slot show the colours in turn, moving on by Spd a frame. A new animation
	/// on the same slot replaces the old one.
	/// </summary>
	public void AddPalAnm( int Slot, int Num, Color[] Cols, float Spd )
	{
		m_PalAnm.RemoveAll( a => a.m_Slot == Slot );
		if( Cols.Length == 0 ){ return; }
		PalAnm Anm = new PalAnm();
		Anm.m_Slot = Slot;
		Anm.m_Num = Num;
		Anm.m_Cols = Cols;
		Anm.m_Spd = Spd;
		m_PalAnm.Add( Anm );
		Apply( Anm );
	}

	/// <summary>
	/// As AddPalAnm, with the colours taken from the look-up texture's first row.
	/// </summary>
	public void AddPalAnmLUT( int Slot, int Num, int[] LutIndex, float Spd )
	{
		Color[] Cols = new Color[ LutIndex.Length ];
		for( int i = 0; i < LutIndex.Length; i++ ){
			Cols[ i ] = m_LUTTex.GetPixel( LutIndex[ i ], 0 );
		}
		AddPalAnm( Slot, Num, Cols, Spd );
	}

	void Update()
	{
		foreach( PalAnm a in m_PalAnm ){
			a.m_Phase += a.m_Spd * Time.deltaTime * 60;
			Apply( a );
		}
	}

	void Apply( PalAnm a )
	{
		int Ofs = (int)a.m_Phase;
		for( int k = 0; k < a.m_Num; k++ ){
			SetPaletteHDR( a.m_Slot + k, a.m_Cols[ ( Ofs + k ) % a.m_Cols.Length ] );
		}
	}
}
