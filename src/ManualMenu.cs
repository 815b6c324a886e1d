/*
 * Pages through a set of manual panels picked by language, sliding the current page out and the
 * next one in on left/right input and returning to the option menu on cancel. The panel array is
 * chosen again in Awake and in both fade hooks, so a language change between openings is picked
 * up. While idle, input is ignored until the current panel's fade has finished, and pulsing arrows
 * show which directions still have pages.
 */
using UnityEngine;
using UnityEngine.UI;
//--------------------------------------------
public class ManualMenu : MenuBase {

	public ManualPanel[]	m_ManualPanelJp;
	public ManualPanel[]	m_ManualPanelEn;
	public Image			m_CurL;
	public Image			m_CurR;

	private ManualPanel[]	m_ManualPanel;
	private int				m_Timer;


	// 初期化
	void Awake()
	{
		SetManualPanel();
	}
	//---------------------------------------------
	// 開始
	void Start () {

		base.Start();
	}
	//---------------------------------------------
	void Update(){

		m_Timer++;

		switch( m_Step ){
		case Step.Idle:

			m_CurL.enabled = false;
			m_CurR.enabled = false;

			if(m_ManualPanel != null){
				// 切り替わり中で無理なら操作無効
				if( !m_ManualPanel[m_Cursor].FadeSync() )return;
			}

			// 操作受付
			if( m_Input.TrgCancel() ){

				SoundManager.StartSound(0x4050);
				m_MainMenu.ChangeMenu( MainMenu.MenuType.Option );
				return;
			}

			if( m_Input.RptLeft() && 0 < m_Cursor ){

				// The outgoing page fades out over 30 frames and the incoming one fades in. Their
				// opposite offset signs make both pages slide right when moving left, and left
				// when moving right.
				m_ManualPanel[m_Cursor].StartFade( -30, 1f );

				m_Cursor--;

				m_ManualPanel[m_Cursor].StartFade(  30, -1f );
			}
			if( m_Input.RptRight() && m_Cursor < m_ManualPanel.Length-1 ){

				m_ManualPanel[m_Cursor].StartFade( -30, -1f );

				m_Cursor++;

				m_ManualPanel[m_Cursor].StartFade(  30, 1f );
			}

			if(m_ManualPanel != null){

				// The arrow size pulses between 35 and 45 over a 32-frame cycle; for example,
				// m_Timer&31 = 8 gives sin(pi/2) = 1, so the size is 45.
				float size = 40f + Mathf.Sin( (2.0f*Mathf.PI) * (m_Timer&31) / 32 ) * 5f;

				if( m_Cursor != 0 ){

					m_CurL.enabled = true;
					m_CurL.rectTransform.sizeDelta = new Vector2( size, size*1.5f );
				}
				if( m_Cursor != m_ManualPanel.Length-1 ){

					m_CurR.enabled = true;
					m_CurR.rectTransform.sizeDelta = new Vector2( size, size*1.5f );
				}
			}
			break;
		}
	}
	//---------------------------------------------
	// 言語に応じたマニュアルパネルを選択
	void	SetManualPanel(){
		// An m_AutoMode of 0 selects the Japanese panels; any other value selects the English
		// ones.
		m_ManualPanel = ( ((int)LocalizeStrArray.m_AutoMode == 0) ? m_ManualPanelJp : m_ManualPanelEn );
	}
	//---------------------------------------------
	// フェードイン時動作開始
	public override void FadeInStart( ){

		SetVisible( true );

		SetManualPanel();

		// A zero offset scale makes the page fade in place without sliding.
		m_ManualPanel[m_Cursor].StartFade(  30, 0f );
	}
	// フェードアウト時動作開始
	public override void FadeOutStart( ){

		SetManualPanel();

		m_ManualPanel[m_Cursor].StartFade(  -30, 0f );
	}
	// 切り替わり待機
	public override bool FadeSync(){

		return m_ManualPanel[m_Cursor].FadeSync();
	}
}
