using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

//################################
// Menuシーンの管理
//################################
/// <summary>
/// Controller of the additive "MainMenu" scene. It opens the options over the title or the pause
/// menu over a stage, switches between the menus, and closes the scene again.
/// </summary>
public class MainMenu : MonoBehaviour {
	public enum Mode{
		Title,							//タイトルからオプション
		Pause,							//ゲーム中のポーズ
	}
	public enum MenuType{
		Pause,
		Option,
		Display,
		Input,
		Keyboard,
		Manual,
	}
	/// <summary>
	/// Set by the caller before the scene loads.
	/// </summary>
	public static Mode	m_Mode;

	public MenuBase[]	m_Menu;				//MenuType順

	private MenuType	m_Current;

	void Awake()
	{
		for( int i=0; i<m_Menu.Length; i++ ) m_Menu[i].SetVisible( false );
	}

	void Start()
	{
		m_Current = ( m_Mode == Mode.Title ) ? MenuType.Option : MenuType.Pause;
		m_Menu[(int)m_Current].FadeInStart();
	}

	/// <summary>
	/// The settings apply while they are being changed.
	/// </summary>
	void LateUpdate()
	{
		Common.SoundRefresh();
	}

	public void ChangeMenu( MenuType Type )
	{
		StartCoroutine( ChangeMenuSeq( Type ) );
	}
	IEnumerator ChangeMenuSeq( MenuType Type )
	{
		MenuBase menu = m_Menu[(int)m_Current];
		menu.FadeOutStart();
		while( !menu.FadeSync() ) yield return null;
		menu.SetVisible( false );
		m_Current = Type;
		m_Menu[(int)m_Current].FadeInStart();
	}

	/// <summary>
	/// Fades the menu out, saves the settings and unloads the scene; the title or the paused game
	/// waits for the unload.
	/// </summary>
	public void UnLoadScene()
	{
		StartCoroutine( UnLoadSceneSeq() );
	}
	IEnumerator UnLoadSceneSeq()
	{
		MenuBase menu = m_Menu[(int)m_Current];
		menu.FadeOutStart();
		while( !menu.FadeSync() ) yield return null;
		Common.SetCaptionText( null );
		Common.ClearButtonCaption();

		Common.EnableSaveAnm( true );
		SaveDataManager.Save();
		while( SaveDataManager.state == SaveDataSys.State.Working ) yield return null;
		Common.EnableSaveAnm( false );

		SceneManager.UnloadSceneAsync( "MainMenu" );
	}

	/// <summary>
	/// Leaves the pause for another scene the way the game goes to the title: sound stops, the
	/// screen fades, and the scene replaces the game and this menu.
	/// </summary>
	public void LoadScene( string Name )
	{
		StartCoroutine( LoadSceneSeq( Name ) );
	}
	IEnumerator LoadSceneSeq( string Name )
	{
		SoundManager.StopAll( 0.5f );
		Common.SubFadeOut( 0.25f );
		while( !Common.FadeSync() ) yield return null;
		yield return new WaitForSeconds( 0.5f );
		SceneManager.LoadScene( Name );
	}
}
