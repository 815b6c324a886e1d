public struct ScrambleInt {
	int	m_Value;
	public ScrambleInt(int v) { m_Value = v; }
	public static explicit operator int(ScrambleInt s) { return s.m_Value; }
	public static ScrambleInt operator +(ScrambleInt a, int b) { return new ScrambleInt((int)a + b); }
	public static ScrambleInt operator --(ScrambleInt a) { return new ScrambleInt((int)a - 1); }
}
