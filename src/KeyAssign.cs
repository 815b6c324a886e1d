/*
 * Maps a fixed set of Unity key codes to display captions with two variants each, and polls those
 * keys. GetKeyCode returns the first table key pressed down this frame. KeyCode2Caption picks the
 * caption variant from LocalizeStrArray.m_AutoMode. Both read only the static table Tbl.
 */
using UnityEngine;

public class KeyAssign {

	public KeyCode	m_KeyCode;
	public string	m_JpCaption;
	public string	m_UsCaption;

	/// <summary>
	/// When UsCaption is omitted or null, the second caption copies the first, so most entries give
	/// one string that serves both modes.
	/// </summary>
	public KeyAssign( KeyCode KeyCode, string JpCaption, string UsCaption = null )
	{
		m_KeyCode = KeyCode;
		m_JpCaption = JpCaption;
		m_UsCaption = UsCaption;
		if( UsCaption == null ) m_UsCaption = JpCaption;
	}
	/// <summary>
	/// Order matters to GetKeyCode: if several listed keys go down in the same frame, the earliest
	/// entry wins, so A beats Space. A key that is not listed here can never be picked or
	/// captioned.
	/// </summary>
	private static KeyAssign[] Tbl = new KeyAssign[]{
		new KeyAssign( KeyCode.A, "A" ),
		new KeyAssign( KeyCode.B, "B" ),
		new KeyAssign( KeyCode.C, "C" ),
		new KeyAssign( KeyCode.D, "D" ),
		new KeyAssign( KeyCode.E, "E" ),
		new KeyAssign( KeyCode.F, "F" ),
		new KeyAssign( KeyCode.G, "G" ),
		new KeyAssign( KeyCode.H, "H" ),
		new KeyAssign( KeyCode.I, "I" ),
		new KeyAssign( KeyCode.J, "J" ),
		new KeyAssign( KeyCode.K, "K" ),
		new KeyAssign( KeyCode.L, "L" ),
		new KeyAssign( KeyCode.M, "M" ),
		new KeyAssign( KeyCode.N, "N" ),
		new KeyAssign( KeyCode.O, "O" ),
		new KeyAssign( KeyCode.P, "P" ),
		new KeyAssign( KeyCode.Q, "Q" ),
		new KeyAssign( KeyCode.R, "R" ),
		new KeyAssign( KeyCode.S, "S" ),
		new KeyAssign( KeyCode.T, "T" ),
		new KeyAssign( KeyCode.U, "U" ),
		new KeyAssign( KeyCode.V, "V" ),
		new KeyAssign( KeyCode.W, "W" ),
		new KeyAssign( KeyCode.X, "X" ),
		new KeyAssign( KeyCode.Y, "Y" ),
		new KeyAssign( KeyCode.Z, "Z" ),

		new KeyAssign( KeyCode.Alpha1, "1" ),
		new KeyAssign( KeyCode.Alpha2, "2" ),
		new KeyAssign( KeyCode.Alpha3, "3" ),
		new KeyAssign( KeyCode.Alpha4, "4" ),
		new KeyAssign( KeyCode.Alpha5, "5" ),
		new KeyAssign( KeyCode.Alpha6, "6" ),
		new KeyAssign( KeyCode.Alpha7, "7" ),
		new KeyAssign( KeyCode.Alpha8, "8" ),
		new KeyAssign( KeyCode.Alpha9, "9" ),
		new KeyAssign( KeyCode.Alpha0, "0" ),
		new KeyAssign( KeyCode.Minus, "-" ),
		new KeyAssign( KeyCode.Quote, "^", "'" ),
		new KeyAssign( KeyCode.BackQuote, "@", "`" ),
		new KeyAssign( KeyCode.LeftBracket, "[" ),
		new KeyAssign( KeyCode.Equals, ";", "=" ),
		new KeyAssign( KeyCode.Semicolon, ":", ";" ),
		new KeyAssign( KeyCode.RightBracket, "]" ),
		new KeyAssign( KeyCode.Comma, "," ),
		new KeyAssign( KeyCode.Period, "." ),
		new KeyAssign( KeyCode.Slash, "/" ),
		new KeyAssign( KeyCode.Backslash, "\\" ),

		new KeyAssign( KeyCode.Space, "Space" ),
	};
    public static KeyCode GetKeyCode()
	{
		for( int i=0; i<Tbl.Length; i++ ) if( Input.GetKeyDown( Tbl[i].m_KeyCode ) ) return Tbl[i].m_KeyCode;
		return KeyCode.None;
	}
    public static string KeyCode2Caption( KeyCode KeyCode )
	{
		// Mode 0 returns the first caption and any other mode the second, so KeyCode.Equals shows
		// ";" or "=". A key not in the table returns null.
		for( int i=0; i<Tbl.Length; i++ ) if( Tbl[i].m_KeyCode == KeyCode ) return LocalizeStrArray.m_AutoMode == 0 ? Tbl[i].m_JpCaption : Tbl[i].m_UsCaption;
		return null;
	}
}
