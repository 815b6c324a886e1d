/*
 * Loads the saved aspect, scale and scanline values into their panels on Start, then copies the
 * panel values back into the save data on every Operation-step frame, until cancel returns to the
 * Option menu.
 */
using UnityEngine;

//################################
// 画面設定メニュー
//################################
/// <summary>
/// Aspect (100..112), scale (80..100) and scanlines (0..10); Common.Refresh applies them every
/// frame, so they show while they change.
/// </summary>
public class DisplayMenu : MenuBase {
	public enum PnlIdx{
		Aspect,
		Scale,
		ScanLine,
	}

	void Start()
	{
		base.Start();
		m_Panel[(int)PnlIdx.Aspect].SetValue( Common.m_SaveData.m_DispAspect );
		m_Panel[(int)PnlIdx.Scale].SetValue( Common.m_SaveData.m_DispScale );
		m_Panel[(int)PnlIdx.ScanLine].SetValue( Common.m_SaveData.m_DispScanLine );
	}

	void Update()
	{
		switch( m_Step ){
		case Step.Operation:
			UpdateCursor();
			// Writing back each frame means there is no confirm step, and cancelling keeps the
			// edited values because nothing restores the earlier ones.
			Common.m_SaveData.m_DispAspect = m_Panel[(int)PnlIdx.Aspect].GetValue();
			Common.m_SaveData.m_DispScale = m_Panel[(int)PnlIdx.Scale].GetValue();
			Common.m_SaveData.m_DispScanLine = m_Panel[(int)PnlIdx.ScanLine].GetValue();

			if( m_Input.TrgCancel() ){
				SoundManager.StartSound( SoundManager.ESE.Cancel );
				m_MainMenu.ChangeMenu( MainMenu.MenuType.Option );
			}
			break;
		}
	}
}
