using UnityEngine;

//################################
// Menuの基底
//################################
/// <summary>
/// A menu of MenuPanelA panels (its children, in order) shown by MainMenu. FadeInStart fades the
/// panels in and the menu enters Operation once they are in; FadeOutStart fades them out and
/// holds the menu in Wait. Subclasses run UpdateCursor in their Operation step.
/// </summary>
public class MenuBase : MonoBehaviour {
	/// <summary>
	/// Idle must stay the default: ManualMenu works only in Idle and never leaves it.
	/// </summary>
	public enum Step{
		Idle,
		Operation,
		Wait,
	}

	protected Step			m_Step;
	protected int			m_Cursor;
	protected Common.InputManager m_Input = new Common.InputManager();
	protected MainMenu		m_MainMenu;
	protected MenuPanelA[]	m_Panel;

	private bool			m_FadeIn;			//フェードイン待ち

	private const int		FadeInFrame = 12;
	private const int		FadeInDelay = 2;	//パネルごとの開始遅れ
	private const int		FadeOutFrame = 8;

	// ManualMenu declares its own Awake, so Start looks the parts up again for it.
	void Awake()
	{
		SetUp();
	}
	protected void Start()
	{
		if( m_MainMenu == null ) SetUp();
	}
	void SetUp()
	{
		m_Panel = GetComponentsInChildren<MenuPanelA>();
		m_MainMenu = FindObjectOfType<MainMenu>();
	}

	/// <summary>
	/// Operation starts on the first frame that every panel has faded in. The flag, not m_Step,
	/// tells this, because the subclasses hold Wait themselves during a submit flash.
	/// </summary>
	void LateUpdate()
	{
		if( m_FadeIn && FadeSync() ){
			m_FadeIn = false;
			m_Step = Step.Operation;
			Common.SetButtonCaption();
		}
	}

	//---------------------------------------------
	// フェードイン時動作開始
	public virtual void FadeInStart()
	{
		SetVisible( true );
		SetActivePanel( m_Cursor );
		for( int i=0; i<m_Panel.Length; i++ ) m_Panel[i].StartFade( FadeInFrame, i * FadeInDelay );
		m_Step = Step.Wait;
		m_FadeIn = true;
	}
	// フェードアウト時動作開始
	public virtual void FadeOutStart()
	{
		for( int i=0; i<m_Panel.Length; i++ ) m_Panel[i].StartFade( -FadeOutFrame );
		m_Step = Step.Wait;
		m_FadeIn = false;
		Common.SetCaptionText( null );
	}
	// 切り替わり待機
	public virtual bool FadeSync()
	{
		for( int i=0; i<m_Panel.Length; i++ ) if( !m_Panel[i].FadeSync() ) return false;
		return true;
	}

	/// <summary>
	/// A hidden menu is inactive, so it runs no Update and takes no input.
	/// </summary>
	public void SetVisible( bool sw )
	{
		gameObject.SetActive( sw );
	}

	protected void SetActivePanel( int idx )
	{
		m_Cursor = idx;
		for( int i=0; i<m_Panel.Length; i++ ) m_Panel[i].SetActive( i == m_Cursor );
	}

	/// <summary>
	/// Up and Down move the cursor with repeat and wrap round. Left and Right (with repeat) go to
	/// the panel under the cursor, and its caption is shown.
	/// </summary>
	protected void UpdateCursor()
	{
		if( m_Input.RptUp() ){
			SoundManager.StartSound( SoundManager.ESE.Cursor );
			SetActivePanel( ( m_Cursor + m_Panel.Length - 1 ) % m_Panel.Length );
		}else if( m_Input.RptDown() ){
			SoundManager.StartSound( SoundManager.ESE.Cursor );
			SetActivePanel( ( m_Cursor + 1 ) % m_Panel.Length );
		}
		m_Panel[m_Cursor].Operation( m_Input.RptLeft(), m_Input.RptRight(), m_Input );
		// Looked up every frame, so a language change shows at once.
		Common.SetCaptionText( m_Panel[m_Cursor].m_CaptionKeyword );
	}
}
