using System;
using UnityEngine;

/// <summary>
/// A character: attributes, HP, hit rects, damage and stun state, and the facing and border
/// helpers. Facing ("muki") follows DFlagHRev: flipped faces -x.
/// </summary>
public class wgObjCharacter : wgObjEffect {
	/// <summary>
	/// A set bit makes the character ignore that kind of attack or contact (Shot, Bomb, NormalBomb,
	/// OptionBomb, Player, Lasso), or marks it (Clear, Boss, Strike, Map), or is a signal the
	/// scripts raise (Anm2, Anm3). Init is the plain hit that nothing ignores.
	/// </summary>
	[Flags]
	public enum AtbBit {
		Init = 0,
		Clear = 1,
		Boss = 2,
		Shot = 4,
		Bomb = 8,
		NormalBomb = 16,
		OptionBomb = 32,
		Player = 64,
		Lasso = 128,
		Strike = 256,
		Map = 512,
		Anm2 = 1024,
		Anm3 = 2048,
	}
	public AtbBit	m_AtbBit;
	public float	m_HP;
	public float	m_Dying;						// 死亡時間
	[NonSerialized]
	public Vector3	m_TgtPos;
	[NonSerialized]
	public Vector3	m_StartPos;
	[NonSerialized]
	public Vector4	m_Yobi;							// 出張用引数
	[NonSerialized]
	public int	m_Mode;
	public Rect	m_BBoxRect;							// x,y は中心のずれ、w,h は大きさ
	public Rect[]	m_DefRectArray = new Rect[0];	// やられ判定
	public Rect	m_AtkRect;							// 攻撃判定 (大きさ 0 なら無し)
	[NonSerialized]
	public bool	m_MFlagHRev;						// 移動方向
	[NonSerialized]
	public int	m_DmgFlash;
	[NonSerialized]
	public Vector3	m_DmgPosWld;
	[NonSerialized]
	public int	m_DyingFlash;
	[NonSerialized]
	public int	m_Shibire;							// しびれ (スタン) 残り
	[NonSerialized]
	public int	m_ShibireFlash;
	[NonSerialized]
	public int	m_HitStop;
	public const int DShibire = 160;
	public const int DDmgFlash = 4;

	public bool ChkAtb(AtbBit b) {
		return (m_AtbBit & b) != 0;
	}
	public void SetAtb(AtbBit b) {
		m_AtbBit |= b;
	}
	public void ResetAtb(AtbBit b) {
		m_AtbBit &= ~b;
	}

	/// <summary>
	/// A hit by Player (null for the game's own sweeps) of kind Bit. A kind the character ignores
	/// does nothing; the lasso stuns for DShibire steps; anything else takes Damage off the HP and
	/// flashes.
	/// </summary>
	public virtual void SetDamage(wgObjPlayer Player, float Damage, AtbBit Bit, int Combo = 1) {
		if (ChkAtb(Bit)) {
			return;
		}
		if (Bit == AtbBit.Lasso) {
			m_Shibire = DShibire;
			return;
		}
		m_HP -= Damage;
		m_DmgFlash = DDmgFlash;
		m_DmgPosWld = transform.position;
	}

	// Records where it was made; an _Init of its own may change that after base._Init().
	public override void _Init() {
		base._Init();
		m_StartPos = transform.position;
	}

	public override void _PostStep() {
		base._PostStep();
		// Damage, stun and dying flashes show through the renderer's damage colour.
		if (m_SpriteRenderer) {
			m_SpriteRenderer.m_Dmg = (m_DmgFlash > 0 || m_ShibireFlash != 0 || m_DyingFlash != 0) ? 1 : 0;
		}
		if (m_DmgFlash > 0) {
			m_DmgFlash--;
		}
	}

	public void SetBBoxRect(int x, int y, int w, int h) {
		m_BBoxRect = new Rect(x, y, w, h);
	}
	public void SetDefRect(int x, int y, int w, int h) {
		m_DefRectArray = new Rect[] { new Rect(x, y, w, h) };
	}
	public void SetAtkRect(int x, int y, int w, int h) {
		m_AtkRect = new Rect(x, y, w, h);
	}

	/// <summary>
	/// The rect in world units: its x offset is mirrored when flipped, and x,y become the corner.
	/// </summary>
	public Rect GetWorldRect(Rect r) {
		float cx = transform.position.x + r.x * Muki();
		float cy = transform.position.y + r.y;
		return new Rect(cx - r.width * 0.5f, cy - r.height * 0.5f, r.width, r.height);
	}
	public static bool ChkRectHit(Rect a, Rect b) {
		return a.x <= b.x + b.width && b.x <= a.x + a.width && a.y <= b.y + b.height && b.y <= a.y + a.height;
	}

	float Muki() {
		return m_DFlagHRev ? -1f : 1f;
	}

	/// <summary>
	/// Height above the ground line.
	/// </summary>
	public void SetGroundLine(int h) {
		transform.SetPosY(StageRoot.Ground + h);
	}
	/// <summary>
	/// Puts x D inside the map edge on the side it is on.
	/// </summary>
	public void PosX2Border(float d) {
		float side = (transform.position.x < 0) ? -1f : 1f;
		transform.SetPosX(side * (StageRoot.MapW * 0.5f - d));
	}
	public void Muki2Center() {
		DFlagHRev = transform.position.x > 0;
	}
	public void Muki2NearPlayer() {
		wgObjPlayer pl = GetNearPlayerX();
		if (pl) {
			DFlagHRev = pl.transform.position.x < transform.position.x;
		}
	}
	public void Muki2Start() {
		DFlagHRev = m_StartPos.x < transform.position.x;
	}
	/// <summary>
	/// True when it faces its target x.
	/// </summary>
	public bool ChkTgtMukiX() {
		return (m_TgtPos.x - transform.position.x) * Muki() >= 0;
	}
	/// <summary>
	/// True when it is past V from the map centre in the direction it faces.
	/// </summary>
	public bool ChkCenterMukiX(float v) {
		return transform.position.x * Muki() > v;
	}
	/// <summary>
	/// True when it is more than W outside either screen edge (a negative W is inside).
	/// </summary>
	public bool ChkScrBorderX(float w) {
		return Mathf.Abs(transform.position.x - ScrPos().x) > GameMain.ScrW * 0.5f + w;
	}
	public bool ChkScrBorderMukiX(float w) {
		return (transform.position.x - ScrPos().x) * Muki() > GameMain.ScrW * 0.5f + w;
	}
	public bool ChkMapBorderX(int w) {
		return Mathf.Abs(transform.position.x) > StageRoot.MapW * 0.5f + w;
	}
	/// <summary>
	/// The map is one screen high, so this is the screen's top or bottom edge.
	/// </summary>
	public bool ChkMapBorderY(int h) {
		return Mathf.Abs(transform.position.y - ScrPos().y) > GameMain.ScrH * 0.5f + h;
	}
	public bool ChkMapBorderMukiX(float w) {
		return transform.position.x * Muki() > StageRoot.MapW * 0.5f + w;
	}
	public wgObjPlayer GetNearPlayerX() {
		return GameMain.GetNearPlayerX(transform.position);
	}
	/// <summary>
	/// Moves SPD along its facing.
	/// </summary>
	public void XCalcMuki(float spd) {
		transform.AddPosX(spd * Muki());
	}
}
