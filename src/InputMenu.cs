using UnityEngine;

//################################
// パッド設定メニュー
//################################
/// <summary>
/// The pad buttons of each player: three Pad-mode panels a player (shot, jump, bomb), player 1
/// first. A panel's value is the button index 0..7 (RL, RU, RR, RD, L1, R1, L2, R2).
/// </summary>
public class InputMenu : MenuBase {
	/// <summary>
	/// The panels of player p are m_Panel[p*3 + PnlIdx].
	/// </summary>
	public enum PnlIdx{
		Shot,
		Jump,
		Bomb,
		Max,
	}

	void Start()
	{
		base.Start();
		for( int p=0; p<m_Panel.Length / (int)PnlIdx.Max; p++ ){
			Common.PlayerData data = Common.m_SaveData.m_PlayerData[p];
			m_Panel[p * (int)PnlIdx.Max + (int)PnlIdx.Shot].SetValue( data.m_KeyShot );
			m_Panel[p * (int)PnlIdx.Max + (int)PnlIdx.Jump].SetValue( data.m_KeyJump );
			m_Panel[p * (int)PnlIdx.Max + (int)PnlIdx.Bomb].SetValue( data.m_KeyBomb );
		}
	}

	void Update()
	{
		switch( m_Step ){
		case Step.Operation:
			UpdateCursor();
			for( int p=0; p<m_Panel.Length / (int)PnlIdx.Max; p++ ){
				Common.PlayerData data = Common.m_SaveData.m_PlayerData[p];
				data.m_KeyShot = m_Panel[p * (int)PnlIdx.Max + (int)PnlIdx.Shot].GetValue();
				data.m_KeyJump = m_Panel[p * (int)PnlIdx.Max + (int)PnlIdx.Jump].GetValue();
				data.m_KeyBomb = m_Panel[p * (int)PnlIdx.Max + (int)PnlIdx.Bomb].GetValue();
			}

			if( m_Input.TrgCancel() ){
				SoundManager.StartSound( SoundManager.ESE.Cancel );
				m_MainMenu.ChangeMenu( MainMenu.MenuType.Option );
			}
			break;
		}
	}
}
