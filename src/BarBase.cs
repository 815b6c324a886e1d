using UnityEngine;

/// <summary>
/// The status bar: the stage timer, the stage fade and the four player bars. GameMain refreshes
/// it every step. When the stage is cleared it adds the clear bonus chosen at stage select to the
/// score, once.
/// </summary>
public class BarBase : MonoBehaviour {
	public BarPlayer[] m_BarPlayer = new BarPlayer[4];
	public SFCGAsciiRenderer m_TimerText;
	public MeshRenderer m_Fade;

	float m_Timer;
	int m_FlashTimer;
	bool m_isClearBonus;

	public BarPlayer GetBarPlayer( int Index )
	{
		return m_BarPlayer[ Index ];
	}

	public void SetTimer( float Timer )
	{
		m_Timer = Timer;
	}

	/// <summary>
	/// The timer blinks for Frame steps (time was taken off).
	/// </summary>
	public void FlashTimer( int Frame )
	{
		m_FlashTimer = Frame;
	}

	/// <summary>
	/// Covers the screen: Val 0 clear, 1 covered; type 0 black, otherwise white.
	/// </summary>
	public void SetStageFade( int Type, float Val )
	{
		float c = Type == 0 ? 0.0f : 1.0f;
		m_Fade.material.color = new Color( c, c, c, Val );
		m_Fade.enabled = Val > 0.0f;
	}

	public void AllReflesh()
	{
		m_TimerText.m_Text = ( (int)System.Math.Ceiling( m_Timer ) ).ToString( "00" );
		m_TimerText.m_Atb = ( m_FlashTimer & 2 ) != 0 ? 1 : 0;
		if( m_FlashTimer > 0 ){
			m_FlashTimer--;
		}

		// Once the stage script has marked the stage cleared (not at the end of an area).
		if( GameMain.ChkStageClear() && GameMain.isStageClear[ GameMain._GameMain.m_StageIndex ] && !m_isClearBonus ){
			m_isClearBonus = true;
			if( !GameMain.isTitleDemo && GameMain.m_StageClearBonus > 0 ){
				GameMain.AddBossScore( GameMain.m_StageClearBonus );
			}
		}

		for( int i = 0; i < m_BarPlayer.Length; i++ ){
			m_BarPlayer[ i ].Reflesh();
		}
	}
}
