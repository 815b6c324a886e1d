using UnityEngine;

//################################
// SFCのスプライト表示
//################################
/// <summary>
/// Shows cell m_SpriteNum of m_SpriteArray on m_Renderer's material, with palette row m_Atb
/// (_Atb), flash amount m_Dmg (_Dmg) and horizontal flip m_HRev. Each value goes to the material
/// only when it changes, so values that callers write straight to the material stay.
/// </summary>
public class SFCGSpriteRenderer : MonoBehaviour {
	public SFCGSpriteArray	m_SpriteArray;		//スプライトシート
	public int			m_SpriteNum;			//セル番号
	public int			m_Atb;					//パレット
	public float		m_Dmg;					//フラッシュ
	public bool			m_HRev;					//水平反転
	public Renderer		m_Renderer;

	private SFCGSpriteArray	m_SpriteArrayOld;
	private int			m_SpriteNumOld = -1;
	private bool		m_HRevOld;
	private int			m_AtbOld;
	private float		m_DmgOld;

	void Awake()
	{
		if( m_Renderer == null ) m_Renderer = GetComponent<Renderer>();
		if( m_Renderer == null ) return;
		m_Renderer.material.SetFloat( "_Atb", m_Atb );
		m_Renderer.material.SetFloat( "_Dmg", m_Dmg );
		m_AtbOld = m_Atb;
		m_DmgOld = m_Dmg;
		RefreshSprite();
	}
	// The component's enabled flag shows and hides the sprite. It is passed on only when it
	// changes, because some callers switch m_Renderer.enabled themselves.
	void OnEnable()
	{
		if( m_Renderer ) m_Renderer.enabled = true;
	}
	void OnDisable()
	{
		if( m_Renderer ) m_Renderer.enabled = false;
	}

	void LateUpdate()
	{
		if( m_Renderer == null ) return;
		if( m_Atb != m_AtbOld ){
			m_Renderer.material.SetFloat( "_Atb", m_Atb );
			m_AtbOld = m_Atb;
		}
		if( m_Dmg != m_DmgOld ){
			m_Renderer.material.SetFloat( "_Dmg", m_Dmg );
			m_DmgOld = m_Dmg;
		}
		if( m_SpriteArray != m_SpriteArrayOld || m_SpriteNum != m_SpriteNumOld || m_HRev != m_HRevOld ) RefreshSprite();
	}

	// The cell's rect in its texture becomes the material's texture scale and offset; a flip
	// mirrors the scale.
	void RefreshSprite()
	{
		m_SpriteArrayOld = m_SpriteArray;
		m_SpriteNumOld = m_SpriteNum;
		m_HRevOld = m_HRev;
		if( m_SpriteArray == null || m_SpriteArray.m_Sprite == null ) return;
		if( m_SpriteNum < 0 || m_SpriteNum >= m_SpriteArray.m_Sprite.Length ) return;
		Sprite spr = m_SpriteArray.m_Sprite[m_SpriteNum];
		if( spr == null || spr.texture == null ) return;
		Material mat = m_Renderer.material;
		Rect rc = spr.rect;
		float w = spr.texture.width;
		float h = spr.texture.height;
		mat.mainTexture = spr.texture;
		if( m_HRev ){
			mat.SetTextureScale( "_MainTex", new Vector2( -rc.width / w, rc.height / h ) );
			mat.SetTextureOffset( "_MainTex", new Vector2( ( rc.x + rc.width ) / w, rc.y / h ) );
		}else{
			mat.SetTextureScale( "_MainTex", new Vector2( rc.width / w, rc.height / h ) );
			mat.SetTextureOffset( "_MainTex", new Vector2( rc.x / w, rc.y / h ) );
		}
	}
}
