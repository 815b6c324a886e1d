/*
 * Animates one character on the single-player select screen from flags that PlayerSelectSingle
 * sets. Selection brightens it and spreads it away from its shadow, and submission makes the name
 * and shadow blink. Its colour is kept in a static array shared with that screen.
 */
using UnityEngine;

public class PlSelPlayerSingle : MonoBehaviour {
	public GameMain.ChrIndex m_ChrIndex;
	public MeshRenderer m_Main;
	public MeshRenderer m_Shadow;
	public SFCGSpriteRenderer m_ChrName;
	public SFCGSpriteRenderer m_CursorL;
	public SFCGSpriteRenderer m_CursorR;

	bool m_Selected;
	bool m_Submit;
	float m_SelFade;
	float m_Fade;
	Vector3 m_StartPosMain;
	Vector3 m_StartPosShadow;
	float m_Timer;

	void Start() {
		m_StartPosMain = m_Main.transform.localPosition;
		m_StartPosShadow = m_Shadow.transform.localPosition;
	}
	
	void Update() {
		if (m_Selected) {
			// Selection eases in over 10 frames at 60 per second but drops to 0 at once on
			// deselect.
			m_SelFade += Time.deltaTime * 60f / 10f;
			m_SelFade = Mathf.Min(1.0f,m_SelFade);
		} else {
			m_SelFade = 0.0f;
		}
		m_Main.material.SetFloat("_Dmg",Mathf.Lerp(0.75f,0.0f,m_SelFade));
		m_Main.material.SetFloat("_Atb",PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] * 2);
		m_CursorL.enabled = (m_Selected && !m_Submit);
		m_CursorR.enabled = (m_Selected && !m_Submit);
		m_ChrName.m_Atb = m_Selected ? 0 : 1;

		if (m_Submit) {
			m_Timer += Time.deltaTime * 60f;
			if (m_Timer > 256f) {
				m_Timer -= 256f;
			}
			m_ChrName.m_Atb = (((int)m_Timer & 4) == 0) ? 0 : 2;
			m_Shadow.transform.SetLocalPosZ(40.0f);
			m_Shadow.material.SetFloat("_Atb",((int)m_Timer & 2));
		}
		// Spread factor around the midpoint of the two start positions: unselected at fade 1 gives
		// 0, so both sit at the midpoint; selected at fade 0 gives 1.5, half again the original
		// distance. Results are rounded to whole units.
		float f = 1.0f - m_Fade + m_SelFade * 0.5f;
		Vector3 center = Vector3.Lerp(m_StartPosMain,m_StartPosShadow,0.5f);
		m_Main.transform.SetLocalPosX(Mathf.Round(center.x + (m_StartPosMain.x - center.x) * f));
		m_Shadow.transform.SetLocalPosX(Mathf.Round(center.x + (m_StartPosShadow.x - center.x) * f));
	}

	public void ApplyFade(float Val) {
		m_Fade = Val;
	}

	public void Init(bool sw) {
		m_Selected = sw;
		m_SelFade = sw ? 1 : 0;
	}

	public void Select(bool sw)  {
		m_Selected = sw;
	}

	public void Submit() {
		m_Submit = true;
	}

	/// <summary>
	/// Wraps within the save-data maximum, e.g. with max 4, 3 plus 1 gives 0; the array index is
	/// the character enum value minus one.
	/// </summary>
	public void ColorAdd(int Val) {
		SoundManager.StartSound(0x4004,0.0f,1.0f);
		
		int colormax = Common.m_SaveData.m_ColorMax[(int)m_ChrIndex-1];
		PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] += Val;
		if (PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] < 0) {
			PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] = colormax - 1;
		}
		if (PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] >= colormax) {
			PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1] = 0;
		}
	}

	public int GetColor() {
		return PlayerSelectSingle.m_PlayerColor[(int)m_ChrIndex-1];
	}
}
