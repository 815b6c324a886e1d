using UnityEngine;

//################################
// キーボード設定メニュー
//################################
/// <summary>
/// The keyboard keys of player 1: shot, jump and bomb, each a Keyboard-mode panel that takes the
/// next key of KeyAssign's table.
/// </summary>
public class KeyboardMenu : MenuBase {
	/// <summary>
	/// These values index m_Panel, so their order must match the panel order.
	/// </summary>
	public enum PnlIdx{
		Shot,
		Jump,
		Bomb,
	}

	void Start()
	{
		base.Start();
		Common.PlayerData data = Common.m_SaveData.m_PlayerData[0];
		m_Panel[(int)PnlIdx.Shot].SetKeyCode( data.m_KeyCodeShot );
		m_Panel[(int)PnlIdx.Jump].SetKeyCode( data.m_KeyCodeJump );
		m_Panel[(int)PnlIdx.Bomb].SetKeyCode( data.m_KeyCodeBomb );
	}

	void Update()
	{
		switch( m_Step ){
		case Step.Operation:
			UpdateCursor();
			Common.PlayerData data = Common.m_SaveData.m_PlayerData[0];
			data.m_KeyCodeShot = m_Panel[(int)PnlIdx.Shot].GetKeyCode();
			data.m_KeyCodeJump = m_Panel[(int)PnlIdx.Jump].GetKeyCode();
			data.m_KeyCodeBomb = m_Panel[(int)PnlIdx.Bomb].GetKeyCode();

			if( m_Input.TrgCancel() ){
				SoundManager.StartSound( SoundManager.ESE.Cancel );
				m_MainMenu.ChangeMenu( MainMenu.MenuType.Option );
			}
			break;
		}
	}
}
