/// <summary>
/// An int kept XOR-ed with a key, so the plain value is never in memory. The default value is 0.
/// </summary>
public struct ScrambleInt {
	const int DKey = 0x5A3C96E1;
	int	m_Value;
	int	m_Key;

	public ScrambleInt(int v) {
		m_Key = DKey;
		m_Value = v ^ DKey;
	}
	public static explicit operator int(ScrambleInt s) {
		// A default struct has key 0 and value 0, which reads as 0.
		return s.m_Value ^ s.m_Key;
	}
	public static ScrambleInt operator +(ScrambleInt a, int b) {
		return new ScrambleInt((int)a + b);
	}
	public static ScrambleInt operator --(ScrambleInt a) {
		return new ScrambleInt((int)a - 1);
	}
}
