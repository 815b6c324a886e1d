/*
 * Runs one player's slot on the multiplayer character select screen. It shows which of four
 * characters is chosen, lets that player change character and cycle its colour from their own pad,
 * and reports when they have confirmed. The chosen character and colour live in static arrays on
 * PlayerSelectMulti, indexed by m_Index. Update is a step machine: the slot stays in Init until
 * PlayerSelectMulti calls SetStepWait. In Wait it reads input, FadeInit and FadeMove animate a
 * change and return to Wait, and Submit or Cancel are end steps reached by input or SetStepCancel.
 */
using UnityEngine;

public class PlSelPlayerMulti : MonoBehaviour {
	enum Step {
		Init,
		Wait,
		FadeInit,
		FadeMove,
		Submit,
		Cancel,
	}

	Pad m_Pad;
	public int m_Index;
	public GameObject m_MainObject;
	public MeshRenderer[] m_Main;
	public MeshRenderer[] m_Shadow;
	public SFCGSpriteRenderer[] m_ChrName;
	public SFCGSpriteRenderer m_PlayerNum;
	public SFCGSpriteRenderer m_PlayerCurL;
	public SFCGSpriteRenderer m_PlayerCurR;
	public SFCGSpriteRenderer m_ColorCol;
	public SFCGSpriteRenderer m_ColorNum;

	/// <summary>
	/// Offset added to the shadow texture, picked by m_Index so each slot's shadow shifts by a
	/// different amount; the sign flips for mirrored renderers.
	/// </summary>
	static float[] UOfs = new float[]{ 0.025f, -0.025f, 0.05f, -0.05f };

	/// <summary>
	/// Reads and writes this slot's entry in the shared static array, so PlayerSelectMulti reads
	/// the same choice and it outlives reloading the scene.
	/// </summary>
	int PlayerIndex { get { return PlayerSelectMulti.m_ChrIndex[m_Index]; } set { PlayerSelectMulti.m_ChrIndex[m_Index] = value; } }
	/// <summary>
	/// Base _MainTex_ST of each character material, cached in Start; shadow offsets and the slide
	/// are always computed from these so they never accumulate.
	/// </summary>
	Vector4[] m_TexCoord = new Vector4[4];
	int m_PlayerIndexOld;
	float m_Fade;
	float m_Sign;
	Step m_Step;
	float m_Timer;
	
	public void SetStepWait() {
		m_Step = Step.Wait;
	}

	public void SetStepCancel() {
		m_Step = Step.Cancel;
	}

	/// <summary>
	/// Colour is stored per slot and per character, so switching away and back restores that
	/// character's colour.
	/// </summary>
	int GetPlayerColor(int ChrIdx) {
		return PlayerSelectMulti.m_ColIndex[m_Index][ChrIdx];
	}

	void SetPlayerColor(int ChrIdx,int Val) {
		PlayerSelectMulti.m_ColIndex[m_Index][ChrIdx] = Val;
	}

	void Start() {
		m_Pad = new Pad();
		// Hide all four characters and names, cache base texture coordinates and set masks to
		// value 1 without reversal, then enable only the stored character below.
		for (int i=0;i<4;i++) {
			m_Main[i].enabled = false;
			m_Main[i].material.SetFloat("_MaskRev",0.0f);
			m_Main[i].material.SetFloat("_MaskVal",1.0f);
			m_TexCoord[i] = m_Main[i].material.GetVector("_MainTex_ST");
			m_Shadow[i].enabled = false;
			m_Shadow[i].material.SetFloat("_Atb",0.0f);
			m_Shadow[i].material.SetFloat("_AtbBank",1.0f);
			m_Shadow[i].material.SetFloat("_MaskRev",0.0f);
			m_Shadow[i].material.SetFloat("_MaskVal",1.0f);

			Vector4 v = m_TexCoord[i] + new Vector4(0f,0f,UOfs[m_Index] * Mathf.Sign(m_Shadow[i].transform.localScale.x),-0.025f);
			m_Shadow[i].material.SetVector("_MainTex_ST",v);

			m_PlayerNum.m_SpriteNum = 32 + m_Index;
			m_ChrName[i].gameObject.SetActive(false);
		}
		m_Main[PlayerIndex].enabled = true;
		m_Shadow[PlayerIndex].enabled = true;
		m_ChrName[PlayerIndex].gameObject.SetActive(true);
	}
	
	void Update() {
		// Frame count at 60 per second, wrapped back after passing 256; bit tests on it make
		// blinks, e.g. bit 8 flips every 8 frames.
		m_Timer += Time.deltaTime * 60f;
		if (m_Timer > 256f) {
			m_Timer -= 256f;
		}
		
		m_Pad.Update(m_Index,false);

		// Reapplied every frame from the cached base, so the shadow follows any change in the
		// renderer's mirroring.
		for (int i=0;i<4;i++) {
			Vector4 v = m_TexCoord[i] + new Vector4(0f,0f,UOfs[m_Index] * Mathf.Sign(m_Shadow[i].transform.localScale.x),-0.025f);
			m_Shadow[i].material.SetVector("_MainTex_ST",v);
		}
		
		switch (m_Step) {
		case Step.Init:
			m_Main[PlayerIndex].material.SetFloat("_Atb",GetPlayerColor(PlayerIndex) * 2);
			m_ColorCol.m_SpriteNum = 13;
			
			break;
		case Step.Wait:
			m_PlayerCurL.enabled = false;
			m_PlayerCurR.enabled = false;
			// Arrows blink with timer bit 8 and are hidden at the ends of the range: left at
			// character 0, right at character 3.
			if (((int)m_Timer & 8) == 0) {
				if (PlayerIndex != 0) {
					m_PlayerCurL.enabled = true;
				}
				if (PlayerIndex != 3) {
					m_PlayerCurR.enabled = true;
				}
			}
			
			// Only slot 0 also accepts the shared Submit button, tested as held rather than
			// freshly pressed; submit beats any move pressed in the same frame.
			bool submit = m_Index == 0 ? Input.GetButton("Submit") : false;
			if ((m_Pad.GetTrg() & 144) != 0 || submit) {
				SoundManager.StartSound(0x4005,0.0f,1.0f);
				m_Step = Step.Submit;
				break;
			}
			if ((m_Pad.GetTrg() & 1)!=0) {
				m_PlayerIndexOld = PlayerIndex;
				// A move records the old index for the change animation and sets m_Sign, the
				// direction of the slide offset. At either end the press is ignored and the colour
				// input below is still read.
				if (PlayerIndex>0) {
					SoundManager.StartSound(0x4004,0.0f,1.0f);
					PlayerIndex--;
					m_Sign = 1.0f;
					m_Step = Step.FadeInit;
					break;
				}
			}
			if ((m_Pad.GetTrg() & 2)!=0) {
				m_PlayerIndexOld = PlayerIndex;
				if (PlayerIndex<3) {
					SoundManager.StartSound(0x4004,0.0f,1.0f);
					PlayerIndex++;
					m_Sign = -1.0f;
					m_Step = Step.FadeInit;
					break;
				}
			}
			{
				int p = GetPlayerColor(PlayerIndex);
				if ((m_Pad.GetTrg() & 4)!=0) {
					SoundManager.StartSound(0x4004,0.0f,1.0f);
					p--;
				}
				if ((m_Pad.GetTrg() & 8)!=0) {
					SoundManager.StartSound(0x4004,0.0f,1.0f);
					p++;
				}

				// Colour wraps within the per-character maximum from save data, e.g. with max 3, 0
				// minus 1 gives 2 and 2 plus 1 gives 0. The result is written back every frame
				// even without input.
				int max = Common.m_SaveData.m_ColorMax[(int)PlayerSelectMulti.ChrIndexTbl[PlayerIndex]-1];
				if (p<0) {
					p = max - 1;
				}
				if (p>=max) {
					p = 0;
				}
				m_ColorNum.m_SpriteNum = 16 + p;
				m_ColorCol.m_SpriteNum = (((int)m_Timer & 8) == 0) ? 13 : 14;
				
				m_Main[PlayerIndex].material.SetFloat("_Atb",p * 2);
				SetPlayerColor(PlayerIndex,p);
			}
			break;
		case Step.FadeInit:
			m_Fade = 0.0f;
			m_Step = Step.FadeMove;
			
			// Only the new and old characters stay visible during the change: the new one uses an
			// unreversed mask, the old one a reversed mask, and FadeMove drives both with the same
			// m_Fade.
			for (int i=0;i<4;i++) {
				m_Main[i].enabled = false;
				m_ChrName[i].gameObject.SetActive(false);
			}
			m_ChrName[PlayerIndex].gameObject.SetActive(true);
			
			m_Main[PlayerIndex].enabled = true;
			m_Main[PlayerIndex].material.SetFloat("_MaskRev",0.0f);
			m_Main[PlayerIndex].material.SetFloat("_MaskVal",0.0f);
			m_Main[PlayerIndex].material.SetFloat("_Atb",GetPlayerColor(PlayerIndex) * 2);
			
			m_Shadow[PlayerIndex].enabled = true;
			m_Shadow[PlayerIndex].material.SetFloat("_MaskRev",0.0f);
			m_Shadow[PlayerIndex].material.SetFloat("_MaskVal",0.0f);
			
			m_Main[m_PlayerIndexOld].enabled = true;
			m_Main[m_PlayerIndexOld].material.SetFloat("_MaskRev",1.0f);
			m_Main[m_PlayerIndexOld].material.SetFloat("_MaskVal",1.0f);
			
			m_Shadow[m_PlayerIndexOld].enabled = true;
			m_Shadow[m_PlayerIndexOld].material.SetFloat("_MaskRev",1.0f);
			m_Shadow[m_PlayerIndexOld].material.SetFloat("_MaskVal",1.0f);
			// Falls through so the first fade step is applied in this same frame.
			goto case Step.FadeMove;
		case Step.FadeMove:
			// Reaches 1 after 20 frames at 60 per second, then the slot returns to Wait.
			m_Fade += Time.deltaTime * 60f / 20f;
			if (m_Fade >= 1.0f) {
				m_Fade = 1.0f;
				m_Step = Step.Wait;
			}
			
			{
				Vector3 v = (Vector3)m_TexCoord[PlayerIndex];
				// Slide offset eases out quadratically: 0.1 at the start, 0.025 halfway, 0 at the
				// end, signed by mirroring and move direction.
				v.z += (1.0f - m_Fade) * (1.0f - m_Fade) * 0.1f * Mathf.Sign(m_Main[PlayerIndex].transform.localScale.x) * m_Sign;
				m_Main[PlayerIndex].material.SetVector("_MainTex_ST",v);
				m_Main[PlayerIndex].material.SetFloat("_MaskVal",m_Fade);
				m_Main[m_PlayerIndexOld].material.SetFloat("_MaskVal",m_Fade);
				m_Shadow[PlayerIndex].material.SetFloat("_MaskVal",m_Fade);
				m_Shadow[m_PlayerIndexOld].material.SetFloat("_MaskVal",m_Fade);
			}
			break;
		case Step.Submit:
			// Shadow attribute alternates between 0 and 2 with timer bit 2 while confirmed.
			m_Shadow[PlayerIndex].material.SetFloat("_Atb",((int)m_Timer & 2));
			m_PlayerCurL.enabled = false;
			m_PlayerCurR.enabled = false;
			m_ColorNum.enabled = false;
			m_ColorCol.enabled = false;
			break;
		case Step.Cancel:
			m_Shadow[PlayerIndex].material.SetFloat("_Atb",0);
			m_PlayerCurL.enabled = false;
			m_PlayerCurR.enabled = false;
			m_ColorNum.enabled = false;
			m_ColorCol.enabled = false;
			break;
		}
	}

	public int GetColor() {
		return GetPlayerColor(PlayerIndex);
	}

	public int GetChrIndex() {
		return PlayerIndex;
	}

	/// <summary>
	/// Polled by PlayerSelectMulti; once true it stays true, since no code leaves Submit except
	/// SetStepWait.
	/// </summary>
	public bool isSubmit() {
		return (m_Step == Step.Submit);
	}

	/// <summary>
	/// Used for slots beyond the player count: dims the number, hides the characters and stops this
	/// component's Update.
	/// </summary>
	public void Disable() {
		m_PlayerNum.m_SpriteNum = 32 + m_Index;
		m_PlayerNum.m_Renderer.material.SetColor("_TintColor",new Color(0.4f,0.4f,0.4f,1.0f));
		m_MainObject.SetActive(false);
		this.enabled = false;
	}
}
