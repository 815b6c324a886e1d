/*
 * A selectable menu row that shows a localized caption and, depending on mode, an editable value:
 * on/off, a number range, a keyword or string from a table, a gamepad button or a keyboard key.
 * Callers change the value through Operation with left/right triggers, read it back with GetValue,
 * and drive the highlight through SetActive and SetSubmit and the slide/fade through StartFade and
 * FadeSync. Update advances the fade and sizes the sub images. RefresFade writes the results into
 * a per-panel material copy, and RefreshSub redraws the texts every LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

//################################
//Menuのパネル A
//################################
public class MenuPanelA : MonoBehaviour {
	public bool m_GrayOut;				//選択肢が選べない状態

	public enum Mode{
		Normal,							//通常。アクションはAudioとDialog以外何もしない
		OnOff,							//オン/オフ　左右で切り替え
		Volume,							//ボリューム　左右で切り替え 数値
		VolumeKeyword,					//数値の代わりにキーワードを表示
		VolumeString,					//数値の代わりに文字列を表示
		Pad,							//パッド押下で切り替え
		Keyboard,						//キーボード
	}
	public Mode			m_Mode;				//モード
	public int			m_Index;			//インデックス
	public int			m_Value;			//数値
	public int			m_MinValue;			//最低値
	public int			m_MaxValue;			//最高値
	public KeyCode		m_KeyCode;			//キーコード

	public string m_Keyword;				//常時表示するキーワード

	public string m_CaptionKeyword;			//説明書きの右に表示するキーワード
	public string[] m_VolumeStr;				//文字列指定時の値テーブル

	private Vector3 m_StartPos;				//アニメーションの原点
	private float m_Fade;					//透過度
	private float m_FadeSpd;				//アニメーションスピード(0で静止)
	private float m_FadeDelay;				//開始までのフレーム

	private Image 		m_Image;			//全体イメージ
	private Text 		m_Text;
	private GameObject	m_Sub;				//サブウィンドウ
	private Text 		m_SubText;
	private Image[]		m_SubImages;
	private Image		m_PadImage;

	public Material	m_Material;			//マテリアル
	private Material m_MaterialInstance;	//複製するマテリアル

	private float m_Timer;
	private bool isActive;
	private bool isSubmit;

	/// <summary>
	/// Clones m_Material so this panel's fade and color writes stay on its own copy; OnDestroy
	/// destroys the clone.
	/// </summary>
	void Awake () {
		m_StartPos = transform.localPosition;
		m_Image = GetComponentsInChildren<Image>()[0];
		m_Text = GetComponentsInChildren<Text>()[0];
		m_MaterialInstance = new Material( m_Material );
		m_Image.material = m_MaterialInstance;
		m_Text.material = m_MaterialInstance;
		if( m_Mode != Mode.Normal ){
			if( m_Mode == Mode.Pad ){
				// Pad mode needs a child named "PadImage" under the first Image, and the other
				// non-Normal modes need a child named "Sub"; if the child is missing, the lookup
				// throws here.
				m_PadImage = m_Image.transform.FindChild("PadImage").gameObject.GetComponentsInChildren<Image>()[0];
				m_PadImage.material = m_MaterialInstance;
			}else{
				m_Sub = m_Image.transform.FindChild("Sub").gameObject;
				m_SubText = m_Sub.GetComponentsInChildren<Text>()[0];
				m_SubImages = m_Sub.GetComponentsInChildren<Image>();
				m_SubText.material = m_MaterialInstance;
				for( int i=0; i<m_SubImages.Length; i++ ) m_SubImages[i].material = m_MaterialInstance;
			}
		}
	}
	void OnDestroy()
	{
		if( m_MaterialInstance ) DestroyImmediate( m_MaterialInstance );
	}


	void Start () {
		SetGrayOut( m_GrayOut );
		RefreshSub();
	}
	public void SetGrayOut( bool sw ){ 
		m_GrayOut = sw; 
		if( m_GrayOut ) m_Text.material.color = new Color( 0.5f, 0.5f, 0.5f, 1f );
		else m_Text.material.color = m_Material.color;
	}

	void RefreshSub()
	{
		string sKeyword = null;
		if( !string.IsNullOrEmpty( m_Keyword ) ) sKeyword = Common.LocalizeStr( m_Keyword );

		if( m_Text == null ) m_Text.text = sKeyword;

		if( !string.IsNullOrEmpty( sKeyword ) ) m_Text.text = sKeyword;

		if( m_Mode == Mode.Normal ) return;

		if( m_Mode != Mode.Pad  ){
			m_Sub.SetActive( m_Mode != Mode.Normal );
			if( m_Mode == Mode.OnOff ){
				if( m_Value == 0 ){
					m_SubText.text = Common.LocalizeStr("MainMenuOFF");
				}else{
					m_SubText.text = Common.LocalizeStr("MainMenuON");
				}
			}else{
				if( m_Mode == Mode.Volume ) m_SubText.text = m_Value.ToString();
				// m_Value indexes m_VolumeStr directly, so m_MinValue..m_MaxValue must stay inside
				// the array bounds.
				if( m_Mode == Mode.VolumeKeyword ) m_SubText.text = Common.LocalizeStr( m_VolumeStr[m_Value] );
				if( m_Mode == Mode.VolumeString ) m_SubText.text = m_VolumeStr[m_Value];
				if( m_Mode == Mode.Keyboard ) m_SubText.text = "[  " + KeyAssign.KeyCode2Caption( m_KeyCode ) + "  ]";
			}
		}
		//パッドの場合は常時変更なのでケアしてない
		if( m_Mode == Mode.Pad ) m_PadImage.sprite = Common.GetButtonSprite( m_Value + 1 );
	}
	public void Operation( bool TrgLeft, bool TrgRight, Common.InputManager Input )
	{
		if( m_GrayOut ) return;
		if( m_Mode == Mode.Normal ) return;
		if( m_Mode == Mode.OnOff ){
			// Each press moves at most one step and plays the cursor sound only when the value
			// actually changes, so a press at a limit is silent.
			if( TrgLeft ){
				if( m_Value != 0 ){
					SoundManager.StartSound( SoundManager.ESE.Cursor );
					m_Value = 0;
				}
			}
			if( TrgRight ){
				if( m_Value != 1 ){
					SoundManager.StartSound( SoundManager.ESE.Cursor );
					m_Value = 1;
				}
			}
		}
		if( m_Mode == Mode.Volume || m_Mode == Mode.VolumeKeyword || m_Mode == Mode.VolumeString ){
			if( TrgLeft ){
				if( m_Value > m_MinValue ){
					SoundManager.StartSound( SoundManager.ESE.Cursor );
					m_Value--;
				}
			}
			if( TrgRight ){
				if( m_Value < m_MaxValue ){
					SoundManager.StartSound( SoundManager.ESE.Cursor );
					m_Value++;
				}
			}
		}
		if( m_Mode == Mode.Pad ){
			// If several buttons go down in one frame, the last matching line wins; RL and R2
			// together give 7.
			if( UnityEngine.Input.GetButtonDown( "P1 RL" ) ) m_Value = 0;
			if( UnityEngine.Input.GetButtonDown( "P1 RU" ) ) m_Value = 1;
			if( UnityEngine.Input.GetButtonDown( "P1 RR" ) ) m_Value = 2;
			if( UnityEngine.Input.GetButtonDown( "P1 RD" ) ) m_Value = 3;
			if( UnityEngine.Input.GetButtonDown( "P1 L1" ) ) m_Value = 4;
			if( UnityEngine.Input.GetButtonDown( "P1 R1" ) ) m_Value = 5;
			if( UnityEngine.Input.GetButtonDown( "P1 L2" ) ) m_Value = 6;
			if( UnityEngine.Input.GetButtonDown( "P1 R2" ) ) m_Value = 7;
		}
		if( m_Mode == Mode.Keyboard ){
			KeyCode key = KeyAssign.GetKeyCode();
			if( key != KeyCode.None ) m_KeyCode = key;
		}
		RefreshSub();
	}

	void LateUpdate () {
		RefreshSub();
	}

	void Update()
	{
		// Delay, speed and m_Timer are counted in 60 Hz frame units scaled from deltaTime. A
		// positive speed raises m_Fade to 1 and a negative one lowers it to 0; reaching the end
		// sets the speed to 0, which FadeSync reports.
		if( m_FadeDelay > 0 ){
			m_FadeDelay -= Time.deltaTime * 60;
		}else if( m_FadeSpd > 0 ){
			m_Fade += m_FadeSpd * Time.deltaTime * 60;
			if( m_Fade >= 1 ){ m_Fade = 1; m_FadeSpd = 0; }
		}else{
			m_Fade += m_FadeSpd * Time.deltaTime * 60;
			if( m_Fade <= 0 ){ m_Fade = 0; m_FadeSpd = 0; }
		}
		RefresFade();
		if( m_SubImages != null ){
			bool onble = true;
			bool offble = true;
			if( m_Mode == Mode.OnOff ){
				onble = m_Value != 0;
				offble = m_Value == 0;
			}else{
				onble = ( m_Value > m_MinValue );
				offble = ( m_Value < m_MaxValue );
			}
			// Arrow width pulses between 35 and 45 over 32 frames, with height 1.5 times the
			// width; at frame 8 of the cycle the size is 45 by 67.5. Index 0 grows only when a
			// left press would change the value, and index 1 only when a right press would.
			float sc = 40 + Mathf.Sin( Mathf.PI * 2 * ( (int)m_Timer % 32 ) / 32 ) * 5;
			if( m_SubImages.Length > 1 ){
				if( isActive && onble ){
					m_SubImages[0].rectTransform.sizeDelta = new Vector2( sc, sc * 1.5f );
				}else{
					m_SubImages[0].rectTransform.sizeDelta = new Vector2( 20, 30 );
				}
				if( isActive && offble ){
					m_SubImages[1].rectTransform.sizeDelta = new Vector2( sc, sc * 1.5f );
				}else{
					m_SubImages[1].rectTransform.sizeDelta = new Vector2( 20, 30 );
				}
			}
		}
		m_Timer += Time.deltaTime * 60;
	}

	void RefresFade()
	{
		if( m_FadeSpd > 0 ){
			// While fading in, the panel slides in from the right by 64*(1-f)^2, which is 64 at
			// f=0 and 16 at f=0.5.
			transform.SetLocalPosX( m_StartPos.x + 64 * ( 1 - m_Fade ) * ( 1 - m_Fade ) );
		}else{
			transform.SetLocalPosX( m_StartPos.x );
		}
		if( m_MaterialInstance ){
			m_MaterialInstance.SetFloat( "_FadeVal", 1 - m_Fade );
			m_MaterialInstance.SetFloat( "_FadeRev", m_FadeSpd > 0 ? 0 : 1 );
			// (int)m_Timer & 4 gives 4 frames at double brightness and then 4 frames of the normal
			// look, a blink every 8 frames. Active rows pulse between 0.85 and 1.15 over 64
			// frames.
			if( isSubmit && ( ((int)m_Timer ) & 4 ) == 0 ){
				float pow = 2;
				m_MaterialInstance.SetColor( "_MainColor", new Color( pow, pow, pow, 1.0f ) );
			}else if( isActive ){
				float pow = Mathf.Sin( Mathf.PI * 2 * ((int)m_Timer % 64) / 64 ) * 0.15f + 1;
				m_MaterialInstance.SetColor( "_MainColor", new Color( pow, pow, pow, 1.0f ) );
			}else{
				m_MaterialInstance.SetColor( "_MainColor", new Color( 0.6f, 0.6f, 0.6f, 1.0f ) );
			}
		}
	}
	/// <summary>
	/// Frame is the fade length in frames: 10 gives speed 0.1, so the fade completes after 10
	/// frames, and a negative value fades out. Starting a fade-in clears the submit blink.
	/// </summary>
	public void StartFade( int Frame, int DelayFrame = 0 )
	{
		if( Frame > 0 ) SetSubmit( false );
		m_FadeDelay = DelayFrame;
		m_FadeSpd = 1f/Frame;
		RefresFade();
	}
	public bool FadeSync(){ return m_FadeSpd == 0; }
	public void SetActive( bool sw ){ isActive = sw; }
	public void SetSubmit( bool sw ){ isSubmit = sw; }
	
	public float GetCursorPosX()
	{
		// Returns an x that lies 92 units left of the image's left edge, scaled by both image and
		// panel scale; with width 400 and scale 1 it is x - 292.
		return transform.localPosition.x - ( m_Image.rectTransform.sizeDelta.x * 0.5f + 92 ) * m_Image.rectTransform.localScale.x * transform.localScale.x;
	}
	public void SetValue( int Val ){ 
		m_Value = Val; 
		RefreshSub();
	}
	public void SetKeyCode( KeyCode KeyCode ) { 
		m_KeyCode = KeyCode; 
		RefreshSub();
	}
	public int GetValue(){ return m_Value; }
	public KeyCode GetKeyCode(){ return m_KeyCode; }
}
