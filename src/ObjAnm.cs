/*
 * Runs a per-object animation script stored as a flat int array, m_Base.m_AnmData.m_IntBuf. AnmSet
 * looks up where a numbered script starts, resets the counters and calls AnmDrive(true). AnmDrive
 * calls AnmCommand in a loop until a command returns true, meaning "stop for this frame" or
 * "script ended", and then RefreshSprite copies the chosen sprite to the renderer. AnmCommand
 * reads the opcode at m_AnmPos, carries it out and moves m_AnmPos either past the command's words
 * or to a target index stored in the buffer. Init must run first, because every other method
 * dereferences m_Base.
 */
using UnityEngine;
using System;
using System.Text;
using System.Linq;
using Enum = System.Enum;

public class ObjAnm
{
	/// <summary>
	/// Object whose script is run and whose methods the commands call. Set only by Init.
	/// </summary>
	wgObjBase	m_Base;
	int m_AnmPos;
	int m_AnmWait;
	int m_AnmFor;
	int m_AnmWaitRand;
	int m_Sprite;
	public int	m_Signal;		//他のオブジェクトとアニメ同期をとる為の信号
	[System.NonSerialized]
	public wgObjBase	m_GenObject;
	/// <summary>
	/// -1 until the first AnmSet. AnmDrive does nothing while it is negative, and GetAnmNum returns
	/// it.
	/// </summary>
	int m_AnmNum=-1;
	bool m_AnmComboFlag;
	bool m_AnmEnd;
	
	//-------------------------------------------------------------------------
	//	初期化
	//-------------------------------------------------------------------------
	public ObjAnm(){
	}
	
	//-------------------------------------------------------------------------
	//コンポーネント取得
	//-------------------------------------------------------------------------
	public void Init( wgObjBase Base ){
		// Must be called before AnmSet, AnmDrive or RefreshSprite, because they read
		// m_Base.m_AnmData without checking m_Base.
		m_Base = Base;
	}

	/*
	 * 番号を指定してアニメーションを変更
	 * Num:アニメ番号 (0~255)
	 */
	public virtual void AnmSet(int Num) {
        if (m_Base.m_AnmData == null) {
            return;
        }
		// Script lookup takes two steps. The word at m_AnmTblNum is a byte offset to a table of
		// byte offsets. Example: if IntBuf[m_AnmTblNum] is 40, the table starts at index 10; for
		// Num 3, IntBuf[13] = 200 gives a start index of 50. With no data the method returns early
		// and leaves m_AnmNum unchanged.
		m_AnmNum = Num;
		int tblPos = m_Base.m_AnmData.m_IntBuf[m_Base.m_AnmTblNum] >> 2;
		m_AnmPos = m_Base.m_AnmData.m_IntBuf[tblPos+Num] >> 2;
        m_AnmWait = 0;
        m_AnmEnd = false;
        m_AnmFor = 0;
        m_AnmWaitRand = 0;
        // The skip pass runs the script's leading commands now, stopping at the first @wait or
        // @sprite without carrying it out. The first @sprite therefore takes effect on the next
        // normal AnmDrive.
        AnmDrive(true);
    }
	 
	/*
	 * 番号を指定してアニメーションを変更（既に再生中のアニメーションなら再生しない）
	 * Num:アニメ番号 (0~255)
	 */
	public virtual void AnmSetChk( int Num ){
		// Asking again for the number already set does not restart it. Call AnmSet directly to
		// replay from the start.
		if( m_AnmNum != Num ){
			AnmSet(Num);
		}
	}

	/*
	 * アニメーションの再生が終了しているかをチェック
	 */
	public bool AnmSync( ){
        // Animation number 0, or no animation set yet (-1), always counts as finished.
        if (m_AnmNum <= 0) {//再生中じゃなければ
            return true;//終了フラグを返す
        }
        if (m_Base.m_AnmData == null) {
            return true;
        }
        return(m_AnmEnd);
	}


	
	/// <summary>
	/// Reinterprets the 32 bits of an int as an IEEE single, because float arguments in the script
	/// are stored bit for bit in int words. For example, 0x3F800000 gives 1.0f. Both conversions
	/// use the platform byte order, so the bits come back unchanged.
	/// </summary>
	public float Int2Float( int Val ){
		return BitConverter.ToSingle( BitConverter.GetBytes(Val), 0 );
	}


	/// <summary>
	/// Each int gives 4 bytes in platform byte order, decoded as ASCII one after another. Trailing
	/// NUL padding is then removed, so a name of any length up to 4 characters per int comes out
	/// unpadded.
	/// </summary>
	public string Int2String( int[] IntArray ){
		string str = String.Empty;
		for( int i=0;i<IntArray.Length;++i ){
			byte[] i1 = BitConverter.GetBytes (IntArray[i]);
			str += Encoding.ASCII.GetString(i1);
		}
		str = str.TrimEnd('\0');
		return( str );
	}

	
	/*
	 * アニメーションに埋め込まれている文字列を取得
	 */
	string GetAnmString(int AnmPos )
	{
		// The word at AnmPos indexes a pair of consecutive entries holding a string's start and
		// end indices. For example, if IntBuf[i] = 300 and IntBuf[i+1] = 303, three ints (up to 12
		// characters) starting at index 300 are decoded.
		int i = m_Base.m_AnmData.m_IntBuf[AnmPos];
		int j = m_Base.m_AnmData.m_IntBuf[i+1] - m_Base.m_AnmData.m_IntBuf[i];
		return(Int2String(m_Base.m_AnmData.m_IntBuf.Skip(m_Base.m_AnmData.m_IntBuf[i]).Take(j).ToArray ()));
	}
	
	/* アニメーションを進める
	 * AnmCommandSkip :1度呼んだコマンドを一瞬で消化してくれる
	 * trueにすると表示はされないが、AnmDriveのループが回る度に0ミリ秒待つ処理や
	 * @waitで0待つ処理はスキップしてくれる
	 * 初期化時に、内部的にtrueで呼ばれるので通常使用でtrueにすることはない */
	public void AnmDrive(bool AnmCommandSkip) {
        if (m_Base.m_AnmData == null) {
			return;
		}
        // Table number 0 is treated as no animation table, so driving does nothing.
        if (m_Base.m_AnmTblNum == 0) {
			return;
		}
        if (m_AnmNum < 0) {
			return;
		}
		// Normal per-frame calls pass false; only AnmSet passes true.
		m_AnmComboFlag = AnmCommandSkip;
        // The loop has no iteration limit. Any cycle built from @jump or @for must pass through a
        // command that returns true, such as @wait, @end or a failed wait test, or this call never
        // returns.
        while (AnmCommand() == false) {
		}
        RefreshSprite();
    }
	
	/*
	 * スプライト更新処理
	 */
	public void RefreshSprite( ){
		// Only effect objects with a live sprite renderer are updated. Casting any other m_Base to
		// wgObjEffect gives null, which skips the update. The renderer test uses Unity's object
		// truth check.
		wgObjEffect wbef = m_Base as wgObjEffect;
		if( wbef != null && wbef.m_SpriteRenderer && m_Base.m_AnmData != null )
        {
			wbef.m_SpriteRenderer.m_SpriteNum = m_Sprite;
			wbef.m_SpriteRenderer.m_HRev = wbef.DFlagHRev;
		}
	}
	
	/// <summary>
	/// Guard used before type-specific commands. On null it logs the type of m_Base together with
	/// the calling file and line (from stack frame 1) and pauses the editor with Debug.Break. Most
	/// callers then skip the command's effect but still move m_AnmPos past it.
	/// </summary>
	bool ObjChk(System.Object Obj) {
		if (Obj != null) {
			return (true);
		}
		System.Diagnostics.StackFrame Sf = new System.Diagnostics.StackFrame(1, true);
		string Str = "AnmCommandエラー: \"" + m_Base.GetType().Name + "\" をキャストできません　";
		Str += Sf.GetFileName()+Sf.GetFileLineNumber().ToString();
        Debug.LogError( Str );
        Debug.Break( );
		return (false);
	}

	/*
	 * AnmDrive内部処理
	 */
	bool AnmCommand( ){
		// Returning true ends the current AnmDrive loop for this frame; false goes on to the next
		// command right away. Commands that return true without moving m_AnmPos are retried on the
		// next frame, which is how the wait-style tests below work.
		int iCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos ];
		switch( iCmd ){
		case 0://@end
			// m_AnmPos stays on @end, so later drives keep returning here.
			m_AnmEnd = true;
			return( true );
		case 1://@jump
			// Layout [1, target]; the target is an absolute int index.
			m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
			break;
		case 2://@for
			// Layout [2, count, target]. With count 3, the body before @for runs once, then the
			// jump is taken at counts 1 and 2, and at 3 the counter resets and execution moves on,
			// so the body runs 3 times in all.
			++m_AnmFor;
			if( m_AnmFor < m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ] ){
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
			}
			else{
				m_AnmFor = 0;
				m_AnmPos +=3;
			}
			break;
		case 3:{//@rnd
				// Words +1 and +2 are byte offsets bounding a table of byte-offset targets. For
				// example, 400 and 412 give 3 entries at indices 100 to 102; one is picked with
				// GetRandom(3) and divided by 4 to get the new position.
				int	iRndCnt = ( m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ] - m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ] )/4 ;
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ] / 4 + GameMain.GetRandom(iRndCnt) ] / 4;
			}
			break;
		case 14:{//@rndwait
				// Layout [14, max]. This command ignores m_AnmComboFlag, so it also runs during
				// AnmSet's skip pass.
				if( m_AnmWaitRand > 0 ){
					--m_AnmWaitRand;
				}else{
					// Max is clamped to at least 1 before it reaches GetRandom.
					m_AnmWaitRand = GameMain.GetRandom( Mathf.Max(1,m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ] ) );
				}
				// If a draw of 3 is made, this call and the next two yield, counting 3, 2 and 1.
				// The call that brings it to 0 moves past the command and keeps running in the
				// same frame.
				if( m_AnmWaitRand <= 0 ){
					m_AnmWaitRand = 0;
					m_AnmPos+=2;
					return false;
				}else{
					return( true );
				}
			}
		case 15:{//@wait
				// In a skip pass the wait is neither counted nor passed.
				if( m_AnmComboFlag ){
					return( true );
				}
				++m_AnmWait;
				int iWaitFrm = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ] ;
				// Layout [15, frames]. With frames 3, the counter reaches 1 and 2 while yielding,
				// and on the third call it resets and moves on, so the current sprite shows for 3
				// frames. Values of 0 or 1 pass on the first call.
				if( m_AnmWait < iWaitFrm ){
					return( true );
				}else{
					m_AnmWait = 0;
					m_AnmComboFlag = true;
				}
				m_AnmPos+=2;
				// After a finished wait, the frame ends unless the next word is @end (0). In that
				// case the loop runs on so that @end is reached and m_AnmEnd is set in the same
				// frame.
				if( m_Base.m_AnmData.m_IntBuf[ m_AnmPos ] != 0 ){
					return( true );
				}
				break;
			}
		case 16:{//@sprite
				// The skip pass stops before any sprite change, so AnmSet alone never changes
				// m_Sprite.
				if( m_AnmComboFlag ){
					return( true );
				}
				wgObjEffect wbef = m_Base as wgObjEffect;
				if( ObjChk(wbef) ){
					m_Sprite = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ] & 0xFFF;
				}
				m_AnmPos+=2;
				break;
			}
		case 17:{//@objcmd
				// Layout [17, sub, data]. Every sub is 3 words long except 7, which replaces the
				// script.
				int	objCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
				int	objData = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
				if( objCmd == 0 ){	//0～31
					m_Base.Step0Set(objData);
				}
				if( objCmd == 1 ){	//1つ増える
					m_Base.Step0Inc();
				}
				if( objCmd == 2 ){	//32～63
					m_Base.Step1Set(objData);
				}
				if( objCmd == 3 ){	//1つ増える
					m_Base.Step1Inc();
				}
				if( objCmd == 4 ){	//リリース命令
					m_Base.Release();
				}
				if( objCmd == 5 ){	//信号
					m_Signal = objData;
				}
				if( objCmd == 6 ){	//セットしてあるＩＤコードを除去する
					if( m_Base.m_ID != 0 ){
						wgObjSys.RemoveID( m_Base.m_ID, m_Base );
						m_Base.m_ID = 0;
					}
				}
				// Only on a generator: this switches to another table, restarts its animation 0
				// and sets the scene number back to 0. AnmSet has already moved m_AnmPos and
				// driven the new script, so it returns at once and does not add 3.
				if( objCmd == 7 ){	//ジェネレータを止めてアニメ番号変更
					wgObjGen	wgog = m_Base as wgObjGen;
					if( ObjChk(wgog) ){
						m_Base.m_AnmTblNum = objData;
						AnmSet( 0 );
						GameMain._GameMain.m_SceneNum = 0;//フェードインシーンをやり直す
						return( true );
					}
				}
            if (objCmd == 8) {
                // Assigning transform.parent keeps the world position, so the object stays where
                // it is on screen but its localPosition changes.
                m_Base.transform.parent = null;
            }
            if (objCmd == 9) {
                // Moves the object up one level in the hierarchy, then stores the new local
                // position in m_PosBackUp. The parent must already have a parent of its own.
                m_Base.transform.parent = m_Base.transform.parent.parent;
                m_Base.m_PosBackUp = m_Base.transform.localPosition;
            }
				m_AnmPos+=3;
				break;
			}
		case 32:{//サウンドコマンド
				int	sndCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
				int	sndData = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
				// Layout [32, sub, float bits]. For subs 0 and 1 the float is truncated to a sound
				// number; for sub 2 the float itself goes to StopByCategory for the BGM category.
				float sec = Int2Float(sndData);
				if( sndCmd == 0 ){
					SoundManager.StartSound((int)sec );
				}
				if( sndCmd == 1 ){
					// Sub 1 is silent while the title demo runs.
					if( GameMain.isTitleDemo == false ){
						SoundManager.StartSound((int)sec );
					}
				}
				if( sndCmd == 2 ){
					SoundManager.StopByCategory(SoundCategory.BGM,sec);
				}
				m_AnmPos+=3;
				break;
			}
		case 33:{//便利コマンド
				int	efCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
				// Layout [33, sub, power, ...]. The length depends on the sub: 4 words for the
				// flash, 12 for the spawned flash, 3 for the rest.
				int	efPow = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
				if( efCmd == 0 ){
					GameMain.SetQuake(efPow);
				}
				if( efCmd == 1 ){
					float val = Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ]);
					// An orange colour scaled by the float at +3; alpha is scaled as well.
					GameMain.SetScreenFlash(efPow,new Color(1.0f,0.5f,0f,1f)*val );
					m_AnmPos+=4;
				}else if( efCmd == 2 ){
					wgObjEffect wbef = m_Base as wgObjEffect ;
					if( ObjChk(wbef) ){
						// Offset words +6 to +8 are plain ints, mirrored on X when the effect is
						// flipped and then added to its world position. Words +2 to +5 and +9 to
						// +11 go to SetPara, and all of them except +2 are read as float bits.
						Vector3	offsetPos = new Vector3( m_Base.m_AnmData.m_IntBuf[ m_AnmPos+6 ] , m_Base.m_AnmData.m_IntBuf[ m_AnmPos+7 ] ,m_Base.m_AnmData.m_IntBuf[ m_AnmPos+8 ]);
						if( wbef.DFlagHRev ){
							offsetPos.x = -offsetPos.x;	//水平反転したらXも逆になる
						}
						offsetPos += wbef.transform.position;
						GameObject Obj = m_Base.ObjGen( "ObjEffFlash", offsetPos,0 ) ;
						wgObjEffFlash Effect = Obj.GetComponent < wgObjEffFlash > () ;
						Effect.SetPara( m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ] ,
										Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ]),
										Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4 ]),
										Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+5 ]),
										new Vector3(Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+9 ]),
													Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+10 ]),
													Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+11 ]))
										) ;
					}
					m_AnmPos+=12;
				}else{
					m_AnmPos+=3;
				}
				break;
			}
		case 34:
			// Layout [34, ?, old target, new target]: selects one of two script paths depending on
			// the global new-effect setting.
			if(GameMain.isNewEffect) {
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ] ;
			} else {
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ] ;
			}
			break;
		case 256:{//@objcmd2
			// Layout [256, sub, float bits], always 3 words. Every sub acts on the effect object
			// itself.
			wgObjEffect	wbef = m_Base as wgObjEffect; 
			if( ObjChk(wbef) ){
				int	objCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
				float	objData = Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ]);
				if( objCmd == 0 ){	//移動速度
					wbef.m_Spd.x = objData;
				}
				if( objCmd == 1 ){
					wbef.m_Spd.y = objData;
				}
				if( objCmd == 2 ){
					wbef.m_Spd.z = objData;
				}
				if( objCmd == 3 ){	//加速度
					wbef.m_Acc.x = objData;
				}
				if( objCmd == 4 ){
					wbef.m_Acc.y = objData;
				}
				if( objCmd == 5 ){
					wbef.m_Acc.z = objData;
				}
				if( objCmd == 6 ){	//位置セット（汎用ポイント用
					wbef.transform.SetPosX(objData);
				}
				if( objCmd == 7 ){
					wbef.transform.SetPosY(objData);
				}
				if( objCmd == 8 ){
					wbef.transform.SetPosZ(objData);
				}
				if( objCmd == 9 ){ //位置加算
					wbef.transform.AddPosX(objData);
				}
				if( objCmd == 10 ){
					wbef.transform.AddPosY(objData);
				}
				if( objCmd == 11 ){
					wbef.transform.AddPosZ(objData);
				}
				if( objCmd == 12 ){ //大きさセット
					wbef.transform.SetLocalSclX(objData);
				}
				if( objCmd == 13 ){
					wbef.transform.SetLocalSclY(objData);
				}
				if( objCmd == 14 ){
					wbef.transform.SetLocalSclZ(objData);
				}
				if( objCmd == 15 ){//回転セット
					wbef.transform.SetLocalEulerAglX(objData);
				}
				if( objCmd == 16 ){
					wbef.transform.SetLocalEulerAglY(objData);
				}
				if( objCmd == 17 ){
					wbef.transform.SetLocalEulerAglZ(objData);
				}
				if( objCmd == 18 ){//回転加算
					wbef.transform.AddLocalEulerAglX(objData);
				}
				if( objCmd == 19 ){
					wbef.transform.AddLocalEulerAglY(objData);
				}
				if (objCmd == 20) {
					wbef.transform.AddLocalEulerAglZ(objData);
				}
                if (objCmd == 21) {//視差反映
                    // Speed X is made proportional to distance from world X = 0. For example, data
                    // 0.5 at x = -40 gives 20. The value is always non-negative.
                    wbef.m_Spd.x = Mathf.Abs(objData * wbef.transform.position.x);
                }
                if ( objCmd == 99 ){//Attributeビットを入れ替え
					// Subs 99 and 104 both replace the renderer's whole attribute word with the
					// integer part of the float.
					wbef.m_SpriteRenderer.m_Atb = (int)objData;
				}
				if( objCmd == 100 ){//マテリアル変更
					wbef.ChangeMaterial((int)objData);
				}
				if( objCmd == 101 ){//スプライト変更
					wbef.ChangeSprite((int)objData);
				}
				if( objCmd == 102 ){//水平反転トグル
					// Goes through the DFlagHRev property, whereas sub 103 writes the field
					// m_DFlagHRev directly.
					wbef.DFlagHRev = !wbef.DFlagHRev ;
				}
				if( objCmd == 103 ){//水平反転リセット
					wbef.m_DFlagHRev = false ;
				}
				if( objCmd == 104 ){//blinkビットを入れ替え
					wbef.m_SpriteRenderer.m_Atb = (int)objData;
				}
				if( objCmd == 105 ){//ブリンク用ビットをPtbに入れて反映させる
					wbef.SetBrinkPtbBit((int)objData);
				}
			}
				m_AnmPos+=3;
				break;
			}
		case 512:{//@stagecmd
				int	stagCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
				// Layout [512, sub, next, data, ...]. Whatever the sub, execution continues at the
				// stored next index, so subs that read word +4 just need a larger next value.
				int	skipPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
				int stagData = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ];
				switch( stagCmd ){
				case 0:
					// Any nonzero data selects clear type 1; zero selects type 0.
					GameMain.SetClearType((GameMain.STAGE_CLEAR_TYPE)(stagData==0?0:1));
					break;
				case 1:
					GameMain.SetGameTimer( stagData );
					break;
				case 2:
					GameMain.EnableGameTimer( stagData != 0 );
					break;
				case 3:
					GameMain.EnablePadActive( stagData != 0 );
					break;
				case 4:
					GameMain.SetStageClear( stagData != 0 );
					break;
				case 6:
					if( GameMain._GameMain ){
						// The word is turned into its reciprocal. For example, 30 gives 1/30 ≈
						// 0.033 before being passed to SetFadeInOut along with the mode at +4. A
						// zero word gives float infinity instead of an exception.
						float speedSec = 1.0f / (float)m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ];
						int cmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4 ];
						GameMain.SetFadeInOut( cmd ,speedSec);
					}
					break;
				case 7:
					// Returning true without moving m_AnmPos repeats this test every frame until
					// the fade reports done. Without a GameMain instance it passes at once.
					if( GameMain._GameMain && !GameMain.ChkFadeSync( )){
						return( true );
					}
					break;
				case 10:
					if( GameMain._GameMain ){//クリア条件数を加算
						int v = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ];
						// The same amount goes to both counters. Sub 11 lowers only the clear
						// count, and sub 12 waits for it to reach 0, so for example adding 2 needs
						// two sub-11 events before a script waiting in sub 12 moves on.
						GameMain._GameMain.m_BossCount += v;
						GameMain._GameMain.m_ClearCount += v;
					}
					break;
				case 11:
					if( GameMain._GameMain ){
						GameMain._GameMain.m_ClearCount--;
					}
					break;
				case 12:	//同期待ち
					if( GameMain._GameMain && GameMain._GameMain.m_ClearCount != 0){
						return( true );
					}
					break;
				case 13:
					GameMain._GameMain.m_GutsFlag = true;
					break;
				case 14:	//プレイヤーが通常状態になるまでウェイト
					{
						// Waits until every player reports a normal state; a single player that is
						// not normal holds the script for this frame.
						int wUserCount = GameMain.GetPlayerNum();
						for( int i=0;i<wUserCount;++i){
							if( !GameMain.GetPlayer(i).SyncNormal() ){
								return( true );
							}
						}
					}
					break;
				case 15://現在のエリアにステージINDEXをセット
					GameMain._GameMain.m_StageIndex = stagData;
					break;
				case 16://現在のアリアIndexを設定
					GameMain._GameMain.m_AriaIndex = stagData;
					break;
				case 17://クリア通知
					GameMain.SetStageClear( GameMain._GameMain.m_StageIndex );
					break;
				case 18://ボス撃破
					// Passes the words at +3 and +4 to SetStageWork.
					GameMain.SetStageWork( m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ],m_Base.m_AnmData.m_IntBuf[ m_AnmPos + 4]);
					break;
				case 19:
					GameMain.AddBossScore( m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ],true );
					break;
				case 20:
					// Subs 20 and 21 register and unregister this object's wgObjBG component with
					// the stage damage map.
					wgObjBG	wbg = m_Base.GetComponent<wgObjBG>();
					StageRoot._StageRoot.AddDamageMap( wbg );
					break;
				case 21:
					wgObjBG	wbg2 = m_Base.GetComponent<wgObjBG>();
					StageRoot._StageRoot.RemoveDamageMap( wbg2 );
					break;
				}
				m_AnmPos = skipPos;
				break;
			}
		case 513:{//@scenecmd
				// Layout [513, next, name]. The scene is loaded by name and the script then
				// carries on at the next index.
				string	SceneName = GetAnmString( m_AnmPos+2 );
				UnityEngine.SceneManagement.SceneManager.LoadScene( SceneName );
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
				break;
			}
		case 514:{//@palcmd
				wgObjBG wob = m_Base as wgObjBG ;
				// Layout [514, sub, next, palette index, float, ...]. The local called skipPos is
				// the palette slot being written, not a jump target.
				if( ObjChk(wob) && wob.m_SFCBG != null ){
					int	palCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					int	skipPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ];
					float	val = Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4 ]);
					if( palCmd == 0 ){
						wob.m_SFCBG.SetPaletteHDR( skipPos , SFC.Pal2Color( m_Base.m_AnmData.m_IntBuf[ m_AnmPos+5] ) );
					}
					if( palCmd == 1 ){
						Color color = new Color( Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+6] ), 
							Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+7] ), 
							Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+8] ) , 1);
						wob.m_SFCBG.SetPaletteHDR( skipPos , color );
					}
					if( palCmd == 2 ){
						int	paletteNum = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+5];
						// Takes the colour from column paletteNum, row 0, of the lookup texture.
						Color col = wob.m_SFCBG.m_LUTTex.GetPixel( paletteNum ,0 );
						wob.m_SFCBG.SetPaletteHDR( skipPos , col );
					}
					if( palCmd == 3 ){
						// The colour count is the next index minus the word at +6, and the colours
						// start at +7. For example, next 120 and a word of 113 give 7 colours from
						// +7 to +13.
						int	passCnt = (m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ] - m_Base.m_AnmData.m_IntBuf[ m_AnmPos+6 ]) ;
						Color[] colorBits = new Color[ passCnt ];
						for( int j=0;j<passCnt;++j){
							colorBits[ j ] = SFC.Pal2Color( m_Base.m_AnmData.m_IntBuf[ m_AnmPos+7+j] );
						}
						wob.m_SFCBG.AddPalAnm( skipPos , m_Base.m_AnmData.m_IntBuf[ m_AnmPos+5 ], colorBits , val );
					}
					if( palCmd == 4 ){
						int	passCnt = (m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ] - m_Base.m_AnmData.m_IntBuf[ m_AnmPos+6 ]) ;
						int[]	colorBits = new int[ passCnt ];
						for( int j=0;j<passCnt;++j){
							colorBits[ j ] = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+7+j];
						}
						wob.m_SFCBG.AddPalAnmLUT( skipPos , m_Base.m_AnmData.m_IntBuf[ m_AnmPos+5 ], colorBits , val );
					}
				}
				// All palette subs, and the case where the object check fails, resume at the
				// stored next index.
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
				break;
			}
		case 768:{//@charaatribcmd
				wgObjCharacter	wbc = m_Base as wgObjCharacter;
				if( ObjChk(wbc) ){
					// Layout [768, sub, bit, ...]. Subs 2 and 3 are waits: they hold the script
					// until the bit is set (2) or cleared (3).
					int	subCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					int	subVal = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
					if( subCmd == 0 ){
						wbc.ResetAtb( (wgObjCharacter.AtbBit)subVal );
					}
					if( subCmd == 1 ){
						wbc.SetAtb( (wgObjCharacter.AtbBit)subVal );
					}
					if( subCmd == 2 ){
						if( !wbc.ChkAtb( (wgObjCharacter.AtbBit)subVal ) ){
							return( true );
						}
					}
					if( subCmd == 3 ){
						if( wbc.ChkAtb( (wgObjCharacter.AtbBit)subVal ) ){
							return( true );
						}
					}
					if( subCmd == 4 ){	//ビットによってスキップ
						// Sub 4 needs two target words: +3 if the bit is set, +4 if it is clear.
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+( wbc.ChkAtb( (wgObjCharacter.AtbBit)subVal )?3:4 ) ];
						break;
					}
				}
				m_AnmPos+=3;
				break;
			}
		case 770:{//キャラ用パラメータ変更
				wgObjCharacter	wbc = m_Base as wgObjCharacter;
				if( ObjChk(wbc) ){
					int	objCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					// Layout [770, sub, float bits]. Subs 2 and 3 set a target relative to the
					// start position; subs 6 to 8 set it absolutely.
					float	objData = Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ]);
					switch( objCmd ){
					case 0://HP
						wbc.m_HP = objData;
						break;
					case 1://死亡時間
						wbc.m_Dying = objData;
						break;
					case 2://位置
						wbc.m_TgtPos.x = wbc.m_StartPos.x + objData;
						break;
					case 3://位置
						wbc.m_TgtPos.y = wbc.m_StartPos.y + objData;
						break;
					case 4://地面からの高さ
						wbc.transform.SetPosY( StageRoot.Ground + objData );
						break;
					case 5://壁からの距離
						wbc.PosX2Border( objData );
						break;
					case 6://位置
						wbc.m_TgtPos.x = objData;
						break;
					case 7://位置
						wbc.m_TgtPos.y = objData;
						break;
					case 8://位置
						wbc.m_TgtPos.z = objData;
						break;
					case 9: //スタート位置
						wbc.m_StartPos.x = objData;
						break;
					case 10://スタート位置
						wbc.m_StartPos.y = objData;
						break;
					case 11://出張用引数0
						// Sub 11 adds to Yobi.w, while sub 12 overwrites it.
						wbc.m_Yobi.w += objData;
						break;
					case 12://出張用引数0
						wbc.m_Yobi.w = objData;
						break;
					}
				}
				m_AnmPos+=3;
				break;
			}
		case 772:{//@charabranchcmd
				wgObjEnemy	wboe = m_Base as wgObjEnemy;
				if( ObjChk(wboe) ){
					int	subCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					// Per-rank values are read at +4 plus this rank. The command is 12 words long,
					// and rank values must keep +4+rank inside it.
					int	gameMode = GameMain.GetGameRank( );// 0:low  4:normal 8:high 12:外道
					if( subCmd == 0 ){//ｈｐ追加
						wboe.m_HP += Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4+gameMode ]);
					}
					if( subCmd == 1 ){//移動速度
						wboe.m_Spd.x = Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4+gameMode ]);
					}
					if( subCmd == 2 ){
						int	rnd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4+gameMode ];
						// Layout word +2 is the target taken when the random roll is greater than
						// the per-rank threshold; otherwise the command is passed normally.
						if( GameMain.GetRandom( ) > rnd ){	//外れた時はスキップ
							m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
							break;
						}
					}
					if( subCmd == 3 ){
						// Jump table indexed by rank, starting at +3.
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3+gameMode ];
						break;
					}
				}
				m_AnmPos+=12;
				break;
			}
		case 773:{//@charamukicmd
				wgObjCharacter	wboe = m_Base as wgObjCharacter;
				if( ObjChk(wboe) ){
					int	subCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					if( subCmd == 1 ){
						wboe.Muki2Center( );
					}
					if( subCmd == 2 ){
						wboe.Muki2NearPlayer( );
					}
					if( subCmd == 3 ){
						wboe.Muki2Start( );
					}
				}
				m_AnmPos+=2;
				break;
			}
		case 774:{//人数分岐
				wgObjBase wboe = m_Base ;
				if( ObjChk(wboe) ){
					// Jump table by user count: one user reads +2, two users read +3, and so on.
					int UserCount = GameMain.GetUserCount() - 1;
					int skipVal = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2+UserCount ];
					m_AnmPos = skipVal;
				}else{
					break;
				}
				break;
			}
		case 784:{//@charainjuge
				wgObjCharacter	wbc = m_Base as wgObjCharacter;
				if( ObjChk(wbc) ){
					int subCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+ 1 ];
					// Layout [784, sub, value, target]. Most subs compute ret and jump to +3 when
					// it is true, or move past the 4 words when it is false. The map and screen
					// border subs branch straight to +2 or +3 instead.
					bool ret = false;
					if( subCmd == 0 ){//画面向きチェック
						ret = !wbc.ChkTgtMukiX();
					}
					if( subCmd == 1 ){//最寄りプレイヤーとのｘ距離
						wgObjPlayer plObj = wbc.GetNearPlayerX( );
						// With no player found the command yields without moving and is retried
						// next frame.
						if( plObj == null ){
							return( true );
						}
						int val = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
						ret = ( Mathf.Abs(wbc.transform.position.x - plObj.transform.position.x) > val );
					}
					if( subCmd == 2 ){//マップ境界判定
						// Subs 2 and 3, 4 and 5, and 18 and 19 are pairs that test with the box
						// width signed opposite ways, and the odd sub of each pair inverts the
						// test.
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+( wbc.ChkMapBorderMukiX(wbc.m_BBoxRect.width)?2:3 )];
						break;
					}
					if( subCmd == 3 ){//マップ境界判定
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+( !wbc.ChkMapBorderMukiX(-wbc.m_BBoxRect.width)?2:3 )];
						break;
					}
					if( subCmd == 4 ){//画面境界判定
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+( wbc.ChkScrBorderX(wbc.m_BBoxRect.width)?2:3 )];
						break;
					}
					if( subCmd == 5 ){//画面境界判定
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+( !wbc.ChkScrBorderX(-wbc.m_BBoxRect.width)?2:3 )];
						break;
					}
					if( subCmd == 6 ){//画面中央向きチェック
						int val = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
						ret = wbc.ChkCenterMukiX( val );
					}
					if( subCmd == 7 ){//ID判定
						int val = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
						ret = ( wbc.m_ID == val );
					}
					if( subCmd == 8 ){//特殊敵の弾発射判定
						// Subs 8 and 9 expect m_Base to be an enemy as well as a character.
						wgObjEnemy	wboe = m_Base as wgObjEnemy;
						ret = wboe.EnShotChk( );
					}
					if( subCmd == 9 ){//特殊敵の弾非発射判定
						wgObjEnemy	wboe = m_Base as wgObjEnemy;
						ret = !wboe.EnShotChk( );
					}
					if( subCmd == 14 ){//@Yobi.x 判定
						int val = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
						ret = ( val == wbc.m_Yobi.x );
					}
					if( subCmd == 15 ){//@Yobi.y 判定
						int val = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
						ret = ( val == wbc.m_Yobi.y );
					}
					if( subCmd == 16 ){//@Yobi.z 判定
						int val = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
						ret = ( val == wbc.m_Yobi.z );
					}
					if( subCmd == 17 ){//@Yobi.w 判定
						int val = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
						ret = ( val == wbc.m_Yobi.w );
					}
					if( subCmd == 18 ){//マップ境界判定
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+ (wbc.ChkMapBorderX((int)wbc.m_BBoxRect.width)?2:3) ];
						break;
					}
					if( subCmd == 19 ){//マップ境界判定
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+ (!wbc.ChkMapBorderX(-(int)wbc.m_BBoxRect.width)?2:3) ];
						break;
					}
					if( subCmd == 20 ){//キャラ用パラメータ判定(HP用)
                        int val = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 2];
						// True when HP has fallen to the value or below. For example, value 50
						// with HP 50 jumps, and with HP 51 it does not.
						ret = ( val >= wbc.m_HP );
					}
					if( subCmd == 21 ){//キャラ用パラメータ判定(yobi.w用)
						int val = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
						ret = ( val >= wbc.m_Yobi.w );
					}
					if( ret ){
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ];
						break;
					}
				}
				m_AnmPos+=3+1;
				break;
			}
			case 785: {//@charainjuge2
				wgObjBase wbc = m_Base;
				if (ObjChk(wbc))
				{
					int subCmd = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 1];
					bool ret = false;
					if (subCmd == 8)
					{//垂直判定
						// Sub 8 uses its own layout: it jumps to +3 when world Y is above the
						// value and to +4 otherwise.
						float val = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 2];
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[m_AnmPos + (wbc.transform.position.y > val ? 3 : 4)];
						break;
					}
					if (subCmd == 10)
					{//ステージ判定
						int val = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 2];
						// Subs 10 to 13 compare the value with the current stage index or area
						// index and jump to +3 on a match (10, 12) or on a mismatch (11, 13).
						ret = (val == GameMain._GameMain.m_StageIndex);
					}
					if (subCmd == 11)
					{//ステージ判定 逆転
						int val = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 2];
						ret = (val != GameMain._GameMain.m_StageIndex);
					}
					if (subCmd == 12)
					{//エリア判定
						int val = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 2];
						ret = (val == GameMain._GameMain.m_AriaIndex);
					}
					if (subCmd == 13)
					{//エリア判定 逆転
						int val = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 2];
						ret = (val != GameMain._GameMain.m_AriaIndex);
					}
					if (ret)
					{
						m_AnmPos = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 3];
						break;
					}
				}
				m_AnmPos += 3 + 1;
				break;
			}
		case 800:{//@rectsetcmd
				wgObjCharacter	wbc = m_Base as wgObjCharacter;
				if( ObjChk(wbc) ){
					// Layout [800, sub, x, y, w, h], 6 words, the same for every sub.
					int	subCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+ 1 ];
					int	x = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+ 2 ];
					int	y = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+ 3 ];
					int	w = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+ 4 ];
					int	h = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+ 5 ];
					if( subCmd == 0 ){//BBOX
						wbc.SetBBoxRect( x,y,w,h);
					}
					if( subCmd == 1 ){//DEF
						wbc.SetDefRect( x,y,w,h);
					}
					if( subCmd == 2 ){//ATK
						wbc.SetAtkRect( x,y,w,h);
					}
					if( subCmd == 3 ){//タマケシ用
						wgObjPlShot plShot = m_Base as wgObjPlShot;					
						if( ObjChk( plShot ) ){
							plShot.SetTamakeshiRect(x,y,w,h);
						}
					}
				}
				m_AnmPos+=6;
				break;
			}
		case 1104:{//@en assignEventSetの略　共通イベント実行
				wgObjEnemy wben = m_Base as wgObjEnemy;
				if (ObjChk(wben))
				{
					// Layout [1104, ?, event, argument]: word +2 is cast to the enemy's
					// CommonEvent type, and +3 is passed along with it.
					wben.SetCommonEvent((wgObjEnemy.CommonEvent)m_Base.m_AnmData.m_IntBuf[m_AnmPos + 2], m_Base.m_AnmData.m_IntBuf[m_AnmPos + 3] );
				}
				m_AnmPos+=4;
				break;
			}
		case 1024:{//@set 第０チャンネルにオブジェクト生成
				wgObjEnemy wben = m_Base as wgObjEnemy;
				if (ObjChk(wben))
				{
					int ch = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 2];
					// Script Y is negated here, so a positive script Y places the object lower in
					// world space. X is mirrored when the spawner is flipped. The Yobi vector at
					// +6 to +9 also has its Y negated.
					Vector3 offsetPos = new Vector3(m_Base.m_AnmData.m_IntBuf[m_AnmPos + 3], -m_Base.m_AnmData.m_IntBuf[m_AnmPos + 4], m_Base.m_AnmData.m_IntBuf[m_AnmPos + 5]);
					if (wben.DFlagHRev)
					{
						offsetPos.x = -offsetPos.x;	//水平反転したらXも逆になる
					}
					offsetPos += wben.transform.position ;

					Vector4 yobi = new Vector4(m_Base.m_AnmData.m_IntBuf[m_AnmPos + 6], -m_Base.m_AnmData.m_IntBuf[m_AnmPos + 7], m_Base.m_AnmData.m_IntBuf[m_AnmPos + 8], m_Base.m_AnmData.m_IntBuf[m_AnmPos + 9]);
					string objName = GetAnmString(m_AnmPos + 10);
					var go = m_Base.ObjGen(objName, offsetPos, ch);
                    m_GenObject = go.GetComponent<wgObjBase>();
					// The spawned object must be a wgObjCharacter. It receives the mode at +1 and
					// the Yobi vector, and it becomes m_GenObject.
					wgObjCharacter wocc = m_GenObject as wgObjCharacter;
					wocc.m_Mode = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 1];
					wocc.m_Yobi = yobi;
					// A nonzero word at +12 copies the flip and makes the spawner the parent, so
					// the child follows it. Execution then continues at the index in +11.
					if (m_Base.m_AnmData.m_IntBuf[m_AnmPos + 12] != 0)
					{
						wocc.DFlagHRev = wben.DFlagHRev;
						go.transform.parent = this.m_Base.transform;
					}
				}
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+11 ];
				break;
			}
		case 1025:{//@shot 敵弾生成
				wgObjEnemy wben = m_Base as wgObjEnemy;
				if (ObjChk(wben))
				{
					int ch = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 2];
					Vector3 offsetPos = new Vector3(m_Base.m_AnmData.m_IntBuf[m_AnmPos + 3], -m_Base.m_AnmData.m_IntBuf[m_AnmPos + 4], m_Base.m_AnmData.m_IntBuf[m_AnmPos + 5]);
					if (wben.DFlagHRev)
					{
						offsetPos.x = -offsetPos.x;	//水平反転したらXも逆になる
					}
					offsetPos += wben.transform.position ;
					int	selectX = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+6 ];
					int	selectY = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+7 ];
					int	pat = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+8 ];
					int spd = m_Base.m_AnmData.m_IntBuf[m_AnmPos + 9];
					string objName = GetAnmString(m_AnmPos + 10);

					var go = m_Base.ObjGen(objName, offsetPos, ch);
                    m_GenObject = go.GetComponent<wgObjBase>();
					// The spawned object must be a wgObjEnShotNormal, and the aim point shotOfs
					// depends on pat. 0: a random player plus GetRandomFPM(8) on X and Y, 40 up.
					// 1: nearest player plus selectX, 40 up. 3: selectX ahead of the spawn point
					// (mirrored) at ground + 24. 4: nearest player X plus GetRandomFPM(selectX) at
					// ground + 24. 5: absolute X selectX at ground + 24. Any other pattern leaves
					// the zero vector.
					var shot = m_GenObject as wgObjEnShotNormal;
					shot.DFlagHRev = wben.DFlagHRev;
					Vector3 shotOfs = Vector3.zero;
					switch( pat ){
					case 0:
						shotOfs = wben.GetRandPlPos( ) + new Vector3(GameMain.GetRandomFPM(8f), GameMain.GetRandomFPM(8f)+40f, -1f);
						break;
					case 1:
						shotOfs = wben.GetNearPlPos( ) + new Vector3(selectX, 40f , -1f);
						break;
					case 3:
						shotOfs = new Vector3( offsetPos.x + (wben.DFlagHRev ? -selectX : selectX), StageRoot.Ground+ 24 , offsetPos.z-1f);
						break;
					case 4:
						Vector3 wdtp = wben.GetNearPlPos( );
						shotOfs = new Vector3( wdtp.x + GameMain.GetRandomFPM(selectX), StageRoot.Ground+ 24 , offsetPos.z-1f);
						break;
					case 5:
						shotOfs = new Vector3( selectX, StageRoot.Ground+ 24, offsetPos.z-1f);
						break;
					}
					shot.SetParam( spd , shotOfs);
				}
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+11 ];
				break;
			}
		case 1026:{//@eff 敵エフェクト生成
				wgObjEffect wbef = m_Base as wgObjEffect ;
				if( ObjChk(wbef) ){
					int	ch = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					int	orderZ = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
					Vector3	offsetPos = new Vector3(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ], -m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4 ] ,m_Base.m_AnmData.m_IntBuf[ m_AnmPos+5 ]);
					if( wbef.DFlagHRev ){
						offsetPos.x = -offsetPos.x;	//水平反転したらXも逆になる
					}
					offsetPos += wbef.transform.position ;
					// Only channels 46 to 56 (0x2E to 0x38) are spawned; any other channel is
					// logged in hex and nothing is created. Either way, the script moves to the
					// index stored at +7.
					if( ch >= 46 && ch <= 56 ){
						GameObject obj = m_Base.ObjGen ( "ObjEffOld", offsetPos ,orderZ) ;
                        int	e2 = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+8 ];
						int	skipCnt = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+9 ];
						int	w = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+10 ];
						int	h = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+11 ];
						wgObjEffOld wgoe = obj.GetComponent<wgObjEffOld>();
						wgoe.DFlagHRev = wbef.DFlagHRev;
						wgoe.SetPram( wbef , ch , e2,skipCnt,w,h );
					}else{
						Debug.LogError("範囲外の旧エフェクト発生: $"+ch.ToString("X") );
					}
				}
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+7 ];
				break;
			}
		case 1027:{//@effnew
				wgObjEffect wbef = m_Base as wgObjEffect ;
				if( ObjChk(wbef) ){
					int	orderCh = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					int	orderZ = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
					// Words +3 to +11 are float bits: the offset, then the start and end points
					// passed to the new effect. Execution continues at the index in +13.
					Vector3	offsetPos = new Vector3(Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ]), Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4 ]) ,Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+5 ]));
					if( wbef.DFlagHRev ){
						offsetPos.x = -offsetPos.x;	//水平反転したらXも逆になる
					}
					offsetPos += wbef.transform.position ;
					{
						GameObject obj = m_Base.ObjGen ( "ObjEffNew", offsetPos ,orderZ) ;
						Vector3 startPos = new Vector3(Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+6 ]),Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+7 ]),Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+8 ]));
						Vector3 endPos = new Vector3(Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+9 ]),Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+10 ]),Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+11 ]));
						int cntSpd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+14 ];
						int endSpd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+15 ];
						int passCnt = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+16 ];
						int countFlag = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+17 ];

						wgObjEffNew wgoe = obj.GetComponent<wgObjEffNew>();
						wgoe.DFlagHRev = wbef.DFlagHRev;
						// Only the low 8 bits are the channel; bit 0x100 additionally parents the
						// effect to this object.
						wgoe.SetPram( wbef , orderCh&0xFF ,startPos,endPos,cntSpd,endSpd,passCnt ,countFlag);
						if (( orderCh &0x100 ) != 0)//外部エフェクトバランスから呼び出された場合は、呼出し元の親に表示させる
						{
							obj.transform.parent = wbef.transform;
						}
					}
				}
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+13 ];
				break;
			}
		case 1028:{//@effparticle
				wgObjEffect wbef = m_Base as wgObjEffect ;
				if( ObjChk(wbef) ){
					int	orderCh = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					int	orderZ = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
					Vector3	offsetPos = new Vector3(Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ]), Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4 ]) ,Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+5 ]));
					if( wbef.DFlagHRev ){
						offsetPos.x = -offsetPos.x;	//水平反転したらXも逆になる
					}
					offsetPos += wbef.transform.position ;
					string objName = GetAnmString( m_AnmPos+9 );
					GameObject obj = m_Base.ObjGen ( objName, offsetPos ,orderZ) ;
					Vector3 startPos = new Vector3(Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+6 ]),Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+7 ]),Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+8 ]));
					int cntSpdXY = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+11 ];
					int cntSpdZ = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+12 ];
					int passCnt = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+13 ];
					int countFlag = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+14 ];

					wgObjParticle wgoe = obj.GetComponent<wgObjParticle>();
					wgoe.SetPram( wbef ,orderCh,startPos,cntSpdXY,cntSpdZ,passCnt , countFlag);
					// A zero channel leaves the particle unparented in world space; any other
					// value attaches it to this object.
					if( orderCh != 0 ){//0の場合だけ放置する
						obj.transform.parent = wbef.transform ;
					}
				}
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+10 ];
				break;
			}
		case 1029:{//@efftilelight
				wgObjEffect wbef = m_Base as wgObjEffect ;
				// Spawns only while the stage index is 5. On any other stage the command is passed
				// over and execution jumps to the index in +2.
				if( ObjChk(wbef) && GameMain._GameMain.m_StageIndex == 5){
					int	orderFlag = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					Vector3	offsetPos = new Vector3(Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ]), Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4 ]) ,Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+5 ]));
					if( wbef.DFlagHRev ){
						offsetPos.x = -offsetPos.x;	//水平反転したらXも逆になる
					}
					offsetPos += wbef.transform.position ;
					GameObject obj = m_Base.ObjGen ("ObjEffTileLight", offsetPos ,0) ;
					wgObjEffTileLight Effect = obj.GetComponent < wgObjEffTileLight > () ;
					Effect.SetPram( 
									Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+6 ]),
									Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+7 ]),
									Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+8 ]),
									Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+9 ])
									) ;
					if( orderFlag != 0 ){//0の場合だけ放置する
						obj.transform.parent = wbef.transform ;
					}
				}
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
				break;
			}
		case 2048:{//@gensetcmd 様々なタイプのオブジェクトをセットするコマンド
				wgObjBase wob = m_Base;
				if( ObjChk(wob) ){
					int	objCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					int	orderZ = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ];
					int	idNum = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4 ];
					// Layout [2048, mode, next, orderZ, id, x, y, z, item, score, name, Yobi x to
					// w as float bits].
					Vector3	offsetPos = new Vector3(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+5 ], m_Base.m_AnmData.m_IntBuf[ m_AnmPos+6 ] ,m_Base.m_AnmData.m_IntBuf[ m_AnmPos+7 ]);
					if( objCmd == 1 ){//旧座標系の中心からの位置
						// Mode 1 converts from the coordinates set by @gensetup (2049): X is
						// measured from the centre and Y is flipped. For example, centre (128,
						// 112) with x 160, y 100 gives (32, 12).
						offsetPos.x = offsetPos.x - GameMain._GameMain.m_OldCenterX;
						offsetPos.y = -offsetPos.y + GameMain._GameMain.m_OldCenterY;
					}
					if( objCmd == 2 ){//自分の位置からの相対位置
						offsetPos += wob.transform.position ;
					}
					string objName = this.GetAnmString( m_AnmPos+10 );
					var go = m_Base.ObjGen ( objName, offsetPos, orderZ) ;
                    m_GenObject = go.GetComponent<wgObjBase>();
					// The spawned object must be a wgObjEnemy, since item, score and Yobi are set
					// on it.
					var genOb = m_GenObject as wgObjEnemy;
					genOb.m_Item = (ItemType)m_Base.m_AnmData.m_IntBuf[ m_AnmPos+8 ];
					genOb.m_Score = (wgObjEnemy.ScoreType)m_Base.m_AnmData.m_IntBuf[ m_AnmPos+9 ];
					genOb.m_Yobi.x = Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+11 ]);
					genOb.m_Yobi.y = Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+12 ]);
					genOb.m_Yobi.z = Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+13 ]);
					genOb.m_Yobi.w = Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+14 ]);
					// With a nonzero id, the object is parented under the object registered with
					// that id, and the computed position becomes its local position.
					if( idNum != 0 ){
						wgObjBase baseObj = wgObjSys.GetIDObj( idNum );
						go.transform.parent = baseObj.transform;
						go.transform.localPosition = offsetPos;
					}
				}
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
				break;
			}
		case 2049:{//@gensetup
				wgObjGen wgoeo = m_Base as wgObjGen ;
				if( ObjChk(wgoeo) ){
					// Stores the centre used later by @gensetcmd mode 1 and @genset sub 2. Only a
					// generator may set it.
					GameMain._GameMain.m_OldCenterX = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ] ;
					GameMain._GameMain.m_OldCenterY = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ] ;
				}
				m_AnmPos+=3;
				break;
			}
		case 2050:{//@gensetbeek ジェネレータに仕込んだ各フラグを取得して分岐
				wgObjGen wgoeo = m_Base as wgObjGen ;
				if( ObjChk(wgoeo) ){
					int	objCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					int	data = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
					if( objCmd == 0 ){//val反転
						// Sub 0 toggles the given bits of the generator flag.
						wgoeo.m_GenFlag ^= data;
					}else if( objCmd == 1 ){//val分岐
						// Sub 1 jumps to +3 when any of the given bits is set, and otherwise moves
						// past the 4 words. For example, flag 0b0101 with data 0b0100 jumps.
						m_AnmPos = ( (wgoeo.m_GenFlag & data) != 0 )? m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ]:(m_AnmPos+4);
						break;
					}
				}
				m_AnmPos+=3;
				break;
			}
		case 2051:{//@genset セットしたオブジェクトに値を送る
				wgObjBase wob = m_Base ;
				if( ObjChk(wob) ){
					int	genSetCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					int data = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
					// The same word is read both as an int (data) and as float bits (fdata). Only
					// subs 11 and 12 use the float.
					float fdata = Int2Float(m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ]);
					// The target is m_GenObject, which has to be a character. It must be set
					// beforehand by a spawn command or @geset.
					wgObjCharacter wocc = m_GenObject as wgObjCharacter ;
					if( ObjChk(wocc) ){
						if( genSetCmd == 0 ){
							wocc.m_TgtPos.x = data;
						}
						if( genSetCmd == 1 ){
							wocc.m_TgtPos.y = data;
						}
						if( genSetCmd == 2 ){
							wocc.m_TgtPos.x = data - GameMain._GameMain.m_OldCenterX;
						}
						if( genSetCmd == 3 ){
							wocc.m_TgtPos.x = data + wocc.m_StartPos.x;
						}
						if( genSetCmd == 4 ){
							wocc.m_TgtPos.y = data + wocc.m_StartPos.y;
						}
						if( genSetCmd == 5 ){//高さ指定
							wocc.SetGroundLine( data );
						}
						if( genSetCmd == 6 ){//ｘ決め打ち位置指定
							wocc.transform.SetPosX( data );
						}
						if( genSetCmd == 7 ){//ｙ決め打ち位置指定
							wocc.transform.SetPosY( data );
						}
						if( genSetCmd == 8 ){//StepCount
							wocc.Step0Set(data);
						}
	                    if (genSetCmd == 9){//1exStep
							wocc.Step1Set(data);
						}
						if( genSetCmd == 10 ){//1exのstep取得 一致していたらwait処理
							// Waits as long as the generated object's Step0 still equals the
							// value.
							if( wocc.Step0() == data ){
								return( true );
							}
						}
                        if (genSetCmd == 11)
                        {//相対移動速度設定
							wocc.m_Spd.x = fdata;
						}
						if( genSetCmd == 12 ){
                            wocc.m_Spd.y = fdata;
						}
						if( genSetCmd == 13 ){//AnmSet
                            wocc.AnmSet(data);
						}
						if( genSetCmd == 14 ){//AnmSetSync
							// Waits until the generated object's own animation reports finished
							// through AnmSync.
							if(!wocc.AnmSync()){
								return( true );
							}
						}
					}
				}
				m_AnmPos+=3;
				break;
			}
		case 2052:{//@genset
				wgObjBase wob = m_Base ;
				if( ObjChk(wob) ){
					int	genSetCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					int data = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
					// Same target as 2051, but it must be an enemy, and the values are stored as
					// ints.
					wgObjEnemy wooe = m_GenObject as wgObjEnemy ;
					if( ObjChk(wooe) ){
						if( genSetCmd == 0 ){
							wooe.m_LimitL = data;
						}
						if( genSetCmd == 1 ){
							wooe.m_LimitR = data;
						}
						if( genSetCmd == 2 ){
							wooe.m_Yobi.x = data;
						}
						if( genSetCmd == 3 ){
							wooe.m_Yobi.y = data;
						}
						if( genSetCmd == 4 ){
							wooe.m_Yobi.z = data;
						}
						if( genSetCmd == 5 ){
							wooe.m_Yobi.w = data;
						}
					}
				}
				m_AnmPos+=3;
				break;
			}
		case 2053:{//@geset ジェネレータ専用のオブジェクト取得
				wgObjBase wob = m_Base;
				if( ObjChk(wob) ){
					int	genSetCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
					// Replaces m_GenObject with the object registered under the id at +2, so later
					// 2051 and 2052 commands act on it.
					m_GenObject = wgObjSys.GetIDObj( genSetCmd );
				}
				m_AnmPos+=3;
				break;
			}
		case 2054:{//@gensetif
					int	genSetCmd = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ];
					int	idVal = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+3 ];
					int	guard = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+4 ];
					int	skipCnt = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
					// Layout [2054, sub, target, id, limit]. Sub 0 jumps when at least limit
					// objects carry the id; sub 1 jumps when at most limit do. Otherwise it moves
					// past the 5 words.
					if( genSetCmd == 0 && wgObjSys.GetIDCount(idVal) >= guard ){
						m_AnmPos = skipCnt;
					}else if( genSetCmd == 1 && wgObjSys.GetIDCount(idVal) <= guard ){
						m_AnmPos = skipCnt;
					}else{
						m_AnmPos += 5;
						break;
					}
				break;
			}
		case 2055:{//@begingencmd
				wgObjBase	wob = m_Base;
				if( ObjChk(wob) ){
					int	gsc = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+1 ] ;
					string Name = GetAnmString( m_AnmPos+3 );
					// Looks up a scene object by name and enables its generator. If no object is
					// found, it logs and pauses, and the script still moves on to the index in +2.
					var obj = GameObject.Find( Name );
					if( obj == null ){
						string str = "AnmCommandエラー:GameObject ("+ Name +")がみつかりませんでした";
						Debug.LogError( str );
						Debug.Break( );
					}else{
						var gen = obj.GetComponent<wgObjGen>();
						gen.enabled = true ;
					}
				}
				m_AnmPos = m_Base.m_AnmData.m_IntBuf[ m_AnmPos+2 ];
				break;
			}
		default:{
				// Unknown opcodes are logged in hex together with their position. Returning true
				// without moving means the same error repeats on every frame that drives this
				// object.
				string	str = "AnmCommandエラー:未定義のコマンドです (0x"+iCmd.ToString("X4")+")m_IntBuf["+m_AnmPos.ToString( )+"]";
				Debug.LogError( str );
				Debug.Break( );
				return( true );
			}
		}
		// Reached after every command that moved m_AnmPos and did not ask to stop, so the drive
		// loop runs the next command in the same frame.
		return( false );
	}
	/// <summary>
	/// -1 until the first AnmSet; after that, the last number passed to AnmSet with animation data
	/// present.
	/// </summary>
	public int GetAnmNum( ){
		return( m_AnmNum );
	}
}
