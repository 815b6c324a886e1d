/*
 * Animates a palette by redrawing pixels of a render texture that starts as a copy of a source
 * texture. At the end of the frame after enabling, the source is copied into the target. Whenever
 * the target reports it is not created, the copy is made again. Each _Step advances a frame
 * counter and, by mode, redraws chosen pixels of row 0 (or row 1) from source pixels picked by
 * counter bits, or from blends of two source pixels. CopyTex and PSetTex both bind the target, set
 * a pixel matrix, draw with the material built in OnEnable, then unbind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//壁
[ExecuteInEditMode]
public class wgObjPaletteAnm : wgObjBase
{
    /// <summary>
    /// Holds the unanimated palette. CopyTexBlend reads it per pixel with GetPixel, so it must be
    /// CPU-readable.
    /// </summary>
    public Texture2D m_SorceTex;
    /// <summary>
    /// Must already have the same width and height as m_SorceTex, or InitRenderTexture reports an
    /// error.
    /// </summary>
    public RenderTexture m_TargetTex;

    /// <summary>
    /// Modes without a case in _Step, such as St1_ and St2_, only advance the timer.
    /// </summary>
    public enum MODE
    {
        Nop = 0,
        CommonBar = 1,
        CommonItem = 2,
        CommonDrone=3,

        St1_ = 100,
        St2_ = 200,
        St4_2 = 420,
        St8_3 = 830,
        St8_3Flash = 831,


        St5 = 500,
        St4_Boss = 430,
        St3_Boss = 330,
        St3_BossFlash=331,
        St2_Boss = 230,
        St7_1 = 710,
        St6_Boss=630,
        St7_3BossOff=730,
        St7_3BossOn=731,
    }
    public MODE m_Mode;
    /// <summary>
    /// Incremented once per _Step. Its low bits set each animation's phase, so every cycle length
    /// is a power of two in steps.
    /// </summary>
    int m_Timer;
    /// <summary>
    /// Blend weight for St4_Boss: 1 selects the second source row in CopyTexBlend and 0 the first.
    /// </summary>
    float m_Fade;
	
	[HideInInspector]
	public Texture2D	m_WhiteTex;
	
    public Shader	m_SFCPalDrawTextureShader;
    public Material	m_SFCDrawTextureMaterial;
    void Reset()
    {
    }
	/// <summary>
	/// Any previous material is destroyed before a new one is built, so repeated enables do not
	/// pile up materials.
	/// </summary>
	public void OnEnable()
	{
        StartCoroutine("InitRenderTextureSeq");

        if (m_SFCDrawTextureMaterial) {DestroyImmediate(m_SFCDrawTextureMaterial);}
        m_SFCDrawTextureMaterial = new Material(m_SFCPalDrawTextureShader);
    }
	void OnDestroy()
	{
		if (m_SFCDrawTextureMaterial) {DestroyImmediate(m_SFCDrawTextureMaterial);}
	}
    IEnumerator InitRenderTextureSeq()
    {
        yield return new WaitForEndOfFrame();

        InitRenderTexture();
    }
    /// <summary>
    /// A size mismatch pauses the editor via Debug.Break but does not stop the copy below.
    /// </summary>
    void InitRenderTexture()
    {
        if (m_TargetTex.width != m_SorceTex.width || m_TargetTex.height != m_SorceTex.height) {
            string str = "m_SorceTex:"+m_SorceTex.name+ " m_TargetTex:" + m_TargetTex.name;
            Debug.LogError("レンダーテクスチャのサイズは事前に合わせる必要があります"+str);
            Debug.Break();
        }

        //Create the render texture
        if (!m_TargetTex.IsCreated())
        {m_TargetTex.Create();}

        // Checked again because Create may not succeed.
        if (m_TargetTex.IsCreated())
        {
            RenderTexture.active = m_TargetTex;

            //Copy whatever is currently in the old texture to the new one
            Graphics.Blit(m_SorceTex, m_TargetTex);
        }
    }
    public override void _Init()
    {
        base._Init();
        m_ApplyPosBackUp = false;
    }
    /// <summary>
    /// Draws one pixel. The Y of the destination rect is flipped, so TexY 0 lands at y = height-1
    /// under this pixel matrix. Col is set both on the material and as the draw colour.
    /// </summary>
    public void PSetTex(int TexX, int TexY, Color Col)
    {
        Color Col2 = Col*0.5f;
        Col2.a = Col.a;
        RenderTexture.active = m_TargetTex;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, m_TargetTex.width, m_TargetTex.height, 0);

        m_SFCDrawTextureMaterial.SetColor("_Color", Col);
        Graphics.DrawTexture(new Rect(TexX, m_TargetTex.height-TexY-1, 1, 1), m_WhiteTex, new Rect(0, 0, 1, 1), 0, 0, 0, 0,Col, m_SFCDrawTextureMaterial);

        GL.PopMatrix();
        RenderTexture.active = null;
    }
    /// <summary>
    /// Issues one PSetTex draw per pixel. Example: Alp 0.25 gives each pixel 75% of row A and 25%
    /// of row B.
    /// </summary>
    public void CopyTexBlend(int TexX, int TexY, int STexXA, int STexYA, int STexXB, int STexYB, int Width,float Alp)
    {
        for (int ii = 0; ii < Width; ii++)
        {
            Color c1 = m_SorceTex.GetPixel(STexXA+ii, STexYA);
            Color c2 = m_SorceTex.GetPixel(STexXB+ii, STexYB);
            Color c3 = Color.Lerp(c1,c2,Alp);
            PSetTex(TexX+ii,TexY, c3);
        }
    }
    
    /// <summary>
    /// Copies a run of Width pixels from one source row. Pixel coordinates become normalized UVs:
    /// with a 256-wide source, STexX 240 and Width 16 give STX 0.9375 and SWIDTH 0.0625. The Y flip
    /// matches PSetTex.
    /// </summary>
    public void CopyTex(int TexX, int TexY, int STexX, int STexY,int Width)
    {
        RenderTexture.active = m_TargetTex;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, m_TargetTex.width, m_TargetTex.height, 0);
        float STX = (float)STexX/(float)m_SorceTex.width;
        float STY = (float)STexY/(float)m_SorceTex.height;
        float SWIDTH = (float)Width/(float)m_SorceTex.width;
        float SHEIGHT = (float)1.0f/(float)m_SorceTex.height;
        m_SFCDrawTextureMaterial.SetColor("_Color", new Color(1,1,1,1));
        Graphics.DrawTexture(new Rect(TexX, m_TargetTex.height-TexY-1, Width, 1), m_SorceTex, 
            new Rect(STX, STY, SWIDTH, SHEIGHT), 0, 0, 0, 0,m_SFCDrawTextureMaterial);
        GL.PopMatrix();
        RenderTexture.active = null;
        
    }
    /// <summary>
    /// Runs in the editor as well, because of ExecuteInEditMode, so the palette is restored there
    /// too.
    /// </summary>
    void Update()
    {
        //どうも一度参照したら解除されてしまうようなので毎回
			if(!m_TargetTex.IsCreated())
			{Graphics.Blit(m_SorceTex, m_TargetTex);}
	}
    public override void _Step()
    {
        //どうも一度参照したら解除されてしまうようなので毎回
			if(!m_TargetTex.IsCreated())
			{Graphics.Blit(m_SorceTex, m_TargetTex);}
		
        m_Timer++;
        switch(m_Mode)
        {
            // Holding the timer at 0 makes the next mode start at phase 1.
            case MODE.Nop:
                m_Timer=0;
            break;
            case MODE.CommonBar:
                // Bit 3 flips every 8 steps, so pixel 15 alternates bright and dark green on a
                // 16-step cycle.
                PSetTex(15,0 , (m_Timer&8)!=0 ? new Color(0, 1, 0.5f, 1) : new Color(0, 0.5f, 0, 1));
            break;
            case MODE.CommonItem:

                // ii counts 0..15, one value per 2 steps, and values 11..15 are sent back to 0.
                // Example: timer 24 gives 12, then 0, so source window 224 is held for five
                // values.
                int ii = (m_Timer>>1)&15;
                if (ii > 10) {ii = 0;}
                CopyTex(246,0,  224+ii, 0 , 6);
            break;
            // Over each 8 steps, timer%8 of 0 or 1 copies source 112, 4 or 5 copies 128, and 2, 3,
            // 6 or 7 copies 144.
            case MODE.CommonDrone:
                if ( (m_Timer&2)==0 )
                {
                    CopyTex(112,0,  ((m_Timer&4)==0) ? 112:128, 0 , 10);
                }
                else
                {
                    CopyTex(112,0, 144, 0 , 10);
                }
            break;
            case MODE.St4_2:
                // Reads row 1 and moves the 8-pixel window 16 pixels every 8 steps, a 128-step
                // cycle.
                CopyTex(96,0,  ((m_Timer>>3)&0xf)*16, 1 , 8);
            break;
			case MODE.St8_3:
			case MODE.St8_3Flash:
                // Walks source pixels 240..255, one every 4 steps. The Flash variant then
                // overwrites the pixel with source 15 on steps where bit 1 is clear.
                CopyTex(111,0,  ((m_Timer>>2)&0xf)+240, 0 , 1);
                if (m_Mode == MODE.St8_3Flash) {
                if ((m_Timer&2)==0 ) {CopyTex(111,0,  15, 0 , 1);}
                }
            break;
            case MODE.St5:
                // The rounded sine is -1, 0 or 1, so the offset is 0..2. Example: timer 16 gives
                // sin(2π·16/63) ≈ 1.0, offset 2, so sources 229, 231 and 233 are used.
                int st5Anm = Mathf.RoundToInt(Mathf.Sin((2.0f * Mathf.PI) * (m_Timer&0x3f) / 0x3f)) +1;
				CopyTex(76,0,  st5Anm+227, 0 , 1);
				CopyTex(77,0,  st5Anm+229, 0 , 1);
				CopyTex(78,0,  st5Anm+231, 0 , 1);
				
				CopyTex(108,0,  st5Anm+243, 0 , 1);
				CopyTex(109,0,  st5Anm+245, 0 , 1);
				CopyTex(110,0,  st5Anm+247, 0 , 1);
			break;
            case MODE.St4_Boss:
                // Phase comes from m_Step1. Case 0 stays until m_Step1 is advanced elsewhere.
                switch(m_Step1)
                {
                    case 0:
                        CopyTex(48,0,240, 0, 16);
                        CopyTex(64,0,240, 0, 16);
                        CopyTex(80,0,240, 0, 16);
                        m_Fade = 1.0f;
                    break;
                    case 1:
                        m_Fade-=1.0f/60;
                        // After about 60 steps the fade passes below 0. It is reset to 1 for case
                        // 2 and the step returns without drawing.
                        if (m_Fade < 0.0f) {m_Fade = 1.0f; Step1Inc(); return; }
                        CopyTex(48,0,240, 0, 16);
                        CopyTex(80,0,240, 0, 16);
                        // As m_Fade falls from 1 to 0, pixels 64..79 move from source 176..191
                        // toward 224..239.
                        CopyTexBlend(64,0, 224,0,  176, 0,16, m_Fade);
                    break;
                    case 2:
                        m_Fade-=0.5f/60;
                        if (m_Fade < 0.0f) {m_Fade = 0.0f;}
                        // At half the rate, about 120 steps, pixels 48..95 move from source
                        // 208..255 back to their own source colours. The fade then stays clamped
                        // at 0.
                        CopyTexBlend(48,0, 48,0,  208, 0,48, m_Fade);
                    break;
                }
            break;
            case MODE.St3_Boss:
            case MODE.St3_BossFlash:
                // stTime spans 0..1 over 64 steps, and sinAlp swings 0..1 once per cycle.
                float stTime = ((m_Timer&63)/63.0f);
                float sinAlp = (Mathf.Sin((2.0f * Mathf.PI) * stTime)*0.5f+0.5f);
                CopyTexBlend(56,0,56,0, 104,0,7, sinAlp);
                // The masked bits 1 and 2 give source offsets 88, 90, 92 and 94, changing every 2
                // steps.
                CopyTex(92,0, 88+(m_Timer&6), 0 , 2);
                if (m_Mode == MODE.St3_Boss) {
                CopyTexBlend(63,0,63,0, 250,0,1, sinAlp);
                }
                if (m_Mode == MODE.St3_BossFlash) {
                float sinAlp2 = (Mathf.Sin(((2.0f * Mathf.PI)*8) * stTime)*0.5f+0.5f);
                // Eight times the base frequency, so pixel 63 flickers between sources 236 and
                // 239.
                CopyTexBlend(63,0,   236,0,  239, 0,1, sinAlp2);
                }
                
            break;
            case MODE.St2_Boss:
                // Red pixel cycles 236..239 every step; orange pixel cycles 240..255 every 2
                // steps.
                CopyTex(62,0,  236+(m_Timer&3), 0 , 1);//赤
                CopyTex(63,0,  240+((m_Timer>>1)&15), 0 , 1);//オレンジ
            break;
            case MODE.St7_1:
                // Each of the three pixels, 32 apart, steps through 8 sources every 8 steps, a
                // 64-step cycle.
                CopyTex(14,0,  216+((m_Timer>>3)&7), 0 , 1);
                CopyTex(46,0,  232+((m_Timer>>3)&7), 0 , 1);
                CopyTex(78,0,  248+((m_Timer>>3)&7), 0 , 1);
            break;
            case MODE.St6_Boss:
                // Toggles every 2 steps. Pixels 87 and 103 take source 7 while 135 and 141 show
                // their own colours, and the next 2 steps reverse this.
                CopyTex(87, 0 ,  ((m_Timer>>1)&1)==0 ? 87:7, 0, 2);
                CopyTex(103,0 ,  ((m_Timer>>1)&1)==0 ? 103:7, 0, 2);
                CopyTex(135,0 ,  ((m_Timer>>1)&1)==0 ? 23:135, 0, 2);
                CopyTex(141,0 ,  ((m_Timer>>1)&1)==0 ? 29:141, 0, 2);
            break;
            case MODE.St7_3BossOff:
                // Restores pixel 30 from the source, undoing the On animation.
                CopyTex(30,0 ,  30 , 0, 1);
                break;
            case MODE.St7_3BossOn:
                CopyTex(30,0 ,  204+((m_Timer>>2)&3) , 0, 1);
                break;
        }



    }
}
