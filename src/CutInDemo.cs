/*
 * Plays a title-screen attract cut-in and then loads a stage as a title demo. Start picks the demo
 * type, either from Title.m_DemoNum or from the inspector value. It then sets up the player slots,
 * the two character panels and the caption texture offsets, and launches StartSeq. Update starts
 * GoTitletSeq on a submit press, and that coroutine returns to the Title scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
    
public class CutInDemo : MonoBehaviour {
	/// <summary>
	/// Values 0–3 pair two playable characters. Values 4–7 pair one character with m_Kid. Start
	/// relies on this numeric order for the caption row and the stage index.
	/// </summary>
	public enum DemoType {
		Op0_Clint_Annie,
		Op1_Clint_Doris,
		Op2_Annie_Bullet,
		Op3_Doris_Bullet,
		Ed0_Clint,
		Ed0_Annie,
		Ed0_Doris,
		Ed0_Bullet,
	};

	public bool					m_isED;
	
	public DemoType				m_DemoType;

	public bool					m_ReplayRecMode;

	public CutInOpChara			m_Clint;
	public CutInOpChara			m_Annie;
	public CutInOpChara			m_Doris;
	public CutInOpChara			m_Bullet;
	public CutInOpChara			m_Kid;

	public MeshRenderer			m_TextU;
	public MeshRenderer			m_TextD;
	public MeshRenderer			m_Fade;

	public Material				m_MatOpText;
	public Material				m_MatEdText;

	/// <summary>
	/// Upper and lower panels chosen in Start. StartSeq animates these rather than the named
	/// character fields.
	/// </summary>
	private CutInOpChara		m_CharU;
	private CutInOpChara		m_CharD;

	private bool				m_isCancel;

	/// <summary>
	/// Indexed by DemoType &amp; 3, so an ending type reuses a stage. For example, Ed0_Annie (5)
	/// gives 5&amp;3 = 1, which is Stage3_1.
	/// </summary>
	private string[]			StageNameTbl = new string[] {
																"Stage2_1",
																"Stage3_1",
																"Stage4_2",
																"Stage5_1",
															};

    void Awake () {
        Common.LoadScene();
    }

	void Start() {

		if (Title.m_DemoNum != 0) {

			// Demo numbers count from 1. Masking with 3 reaches only the opening types, e.g.
			// m_DemoNum 6 gives 5&3 = 1, which is Op1_Clint_Doris.
			m_DemoType = (DemoType)((Title.m_DemoNum-1)&3);

		} else {
			
			Title.m_DemoNum = (int)m_DemoType+1;

			if (m_ReplayRecMode) {

				GameMain.isReplayRecMode = true;

			}
		
		}
		
		// Every character starts hidden, and only the two chosen below are reactivated.
		m_Clint.gameObject.SetActive(false);
		m_Annie.gameObject.SetActive(false);
		m_Doris.gameObject.SetActive(false);
		m_Bullet.gameObject.SetActive(false);
		m_Kid.gameObject.SetActive(false);

		// Ending types leave every slot at Non. Opening types fill slots 0 and 1.
		GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(0).m_Color = 0;
		GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(1).m_Color = 0;
		GameMain.GetPlayerInfo(2).m_ChrIndex = GameMain.ChrIndex.Non;
		GameMain.GetPlayerInfo(3).m_ChrIndex = GameMain.ChrIndex.Non;

		switch (m_DemoType) {
			case DemoType.Op0_Clint_Annie :
				m_CharU = m_Clint;
				m_CharD = m_Annie;
				GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Clint;
				GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Annie;
				break;
			case DemoType.Op1_Clint_Doris :
				m_CharU = m_Clint;
				m_CharD = m_Doris;
				GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Clint;
				GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Dolis;
				break;
			case DemoType.Op2_Annie_Bullet :
				m_CharU = m_Annie;
				m_CharD = m_Bullet;
				GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Annie;
				GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Bullet;
				break;
			case DemoType.Op3_Doris_Bullet :
				m_CharU = m_Doris;
				m_CharD = m_Bullet;
				GameMain.GetPlayerInfo(0).m_ChrIndex = GameMain.ChrIndex.Dolis;
				GameMain.GetPlayerInfo(1).m_ChrIndex = GameMain.ChrIndex.Bullet;
				break;

			case DemoType.Ed0_Clint:
				m_CharU = m_Clint;
				m_CharD = m_Kid;
				m_TextU.material = m_MatEdText;
				m_TextD.material = m_MatEdText;
				break;
			case DemoType.Ed0_Annie:
				m_CharU = m_Annie;
				m_CharD = m_Kid;
				m_TextU.material = m_MatEdText;
				m_TextD.material = m_MatEdText;
				break;
			case DemoType.Ed0_Doris:
				m_CharU = m_Doris;
				m_CharD = m_Kid;
				m_TextU.material = m_MatEdText;
				m_TextD.material = m_MatEdText;
				break;
			case DemoType.Ed0_Bullet:
				m_CharU = m_Bullet;
				m_CharD = m_Kid;
				m_TextU.material = m_MatEdText;
				m_TextD.material = m_MatEdText;
				break;
		}
		
		m_CharU.InitU();
		m_CharD.InitD();

		m_CharU.gameObject.SetActive(true);
		m_CharD.gameObject.SetActive(true);

		// Captions use one texture with rows 1/8 high. For example, Op2 (2) gives 1 - 2.5/8 =
		// 0.6875. Ending types shift down another half, so Ed0_Annie (5) gives 0.3125 - 0.5 =
		// -0.1875.
		float	uvy = 1.0f-((int)m_DemoType+0.5f)/8.0f;
		
		if ( (int)m_DemoType >= 4 ) {
			uvy -= 0.5f;
		}
		
		if ( LocalizeStrArray.m_AutoMode == LocalizeStrArray.AutoMode.US ) {
			uvy += 1.0f/2.0f;
		}
		
		m_TextU.material.SetTextureOffset("_MainTex",new Vector2(0.0f,uvy));
		// The lower caption samples 1/16 below the upper one.
		m_TextD.material.SetTextureOffset("_MainTex",new Vector2(0.0f,uvy-1.0f/16.0f));

		Common.SubFadeIn(0);

		SoundManager.StartSound(1);
	   
	   StartCoroutine("StartSeq");

	}

	public IEnumerator StartSeq() {

		m_Fade.material.SetColor("_Color",new Color(0,0,0,1));

		m_TextU.transform.SetLocalSclY(0);
		m_TextD.transform.SetLocalSclY(0);

		m_CharU.transform.SetPosX(-512);
		m_CharD.transform.SetPosX( 512);

		m_TextU.material.SetFloat("_MaskVal",1.0f);
		m_TextD.material.SetFloat("_MaskVal",1.0f);

		// Timers count 60 fps frames through Time.deltaTime*60, so durations hold at any frame
		// rate. x is multiplied by 0.85 for each elapsed frame. After 32 frames, 512 × 0.85^32 ≈
		// 2.8, so the snap to 0 below removes the remainder.
		for ( float tm = 32; tm >= 0 ; tm -= Time.deltaTime*60 ) {
			m_CharU.transform.SetPosX( m_CharU.transform.position.x*Mathf.Pow(0.85f,Time.deltaTime*60));
			m_CharD.transform.SetPosX( m_CharD.transform.position.x*Mathf.Pow(0.85f,Time.deltaTime*60));
			yield return null;
		}

		m_CharU.transform.SetPosX( 0 );
		m_CharD.transform.SetPosX( 0 );
		
		for ( float tm = 40; tm >= 0 ; tm -= Time.deltaTime*60 ) {
			// Alpha runs from 1 toward 0 over 40 frames, and then the overlay is disabled.
			float	fade = tm/40.0f;
			m_Fade.material.SetColor("_Color",new Color(0,0,0,fade));
			yield return null;
		}

		m_Fade.enabled = false;

		yield return new WaitForSeconds(0.2f);

		// The strip unfolds to scale 32 over 8 frames, and then the mask sweeps from 1 to 0 over
		// 64 frames to reveal the text.
		for ( float tm = 0; tm < 8; tm += Time.deltaTime*60 ) {
			m_TextU.transform.SetLocalSclY( 32*tm/8.0f );
			yield return null;
		}

		m_TextU.transform.SetLocalSclY( 32 );

		yield return new WaitForSeconds(0.1f);

		for ( float tm = 0; tm < 64; tm += Time.deltaTime*60 ) {
			m_TextU.material.SetFloat("_MaskVal",1.0f-tm/64.0f);
			yield return null;
		}

		m_TextU.material.SetFloat("_MaskVal",0);
		
		yield return new WaitForSeconds(1.0f);
	
		for ( float tm = 0; tm < 8; tm += Time.deltaTime*60 ) {
			m_TextD.transform.SetLocalSclY( 32*tm/8.0f );
			yield return null;
		}

		m_TextD.transform.SetLocalSclY( 32 );

		yield return new WaitForSeconds(0.2f);

		for ( float tm = 0; tm < 64; tm += Time.deltaTime*60 ) {
			m_TextD.material.SetFloat("_MaskVal",1.0f-tm/64.0f);
			yield return null;
		}
		
		m_TextD.material.SetFloat("_MaskVal",0);

		yield return new WaitForSeconds(1.0f);

		for ( float tm = 8; tm > 0; tm -= Time.deltaTime*60 ) {
			m_TextU.transform.SetLocalSclY( 32.0f*tm/8.0f );
			m_TextD.transform.SetLocalSclY( 32.0f*tm/8.0f );
			yield return null;
		}

		m_TextU.transform.SetLocalSclY( 0 );
		m_TextD.transform.SetLocalSclY( 0 );
		
		m_Fade.enabled = true;

		// The screen fades back to black over 20 frames, and the alpha is forced to 1 afterwards.
		for ( float tm = 0; tm < 20; tm += Time.deltaTime*60 ) {
			float	fade = tm/20.0f;
			m_Fade.material.SetColor("_Color",new Color(0,0,0,fade));
			yield return null;
		}

		m_Fade.material.SetColor("_Color",new Color(0,0,0,1));

		// Hidden behind the black overlay, the panels slide apart at 32 units per frame and reach
		// ±512 after 16 frames.
		for ( float tm = 0; tm < 16; tm += Time.deltaTime*60 ) {
			m_CharU.transform.SetPosX( tm*32 );
			m_CharD.transform.SetPosX( -tm*32 );
			yield return null;
		}

		GameMain.InitGame();

		GameMain.isTitleDemo = true;

		SceneManager.LoadScene(StageNameTbl[(int)m_DemoType&3]);

		yield return null;
		
	}

	public IEnumerator GoTitletSeq() {

		// Sound and screen fade out together. StartSeq is stopped only once Common.FadeSync
		// reports the fade complete.
		SoundManager.StopAll(0.5f);

		Common.SubFadeOut(0.25f);

		while (Common.FadeSync() == false) {
			yield return null;
		}
		
		StopCoroutine( "StartSeq" );

		yield return new WaitForSeconds(0.5f);

		SceneManager.LoadScene("Title");
		
		yield return null;
	}

	void Update() {
		if( Common.TrgSubmit && !m_isCancel ) {
			// Latched so that further presses start no second return sequence.
			m_isCancel = true;
			StartCoroutine("GoTitletSeq");
		}
	}
}
