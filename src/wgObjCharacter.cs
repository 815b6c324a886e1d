using System;
using UnityEngine;

public class wgObjCharacter : wgObjEffect {
	[Flags]
	public enum AtbBit { Init=0, Clear=1, Boss=2, Shot=4, Bomb=8, NormalBomb=16, OptionBomb=32, Player=64, Lasso=128, Strike=256, Map=512, Anm2=1024, Anm3=2048 }
	public float	m_HP;
	public float	m_Dying;
	public Vector3	m_TgtPos;
	public Vector3	m_StartPos;
	public Vector4	m_Yobi;
	public int	m_Mode;
	public Rect	m_BBoxRect;
	public Rect[]	m_DefRectArray;
	public bool	m_MFlagHRev;
	public int	m_DmgFlash;
	public Vector3	m_DmgPosWld;
	public int	m_DyingFlash;
	public int	m_Shibire;
	public int	m_ShibireFlash;
	public int	m_HitStop;
	public const int DShibire = 160;
	public bool ChkAtb(AtbBit b) { return false; }
	public void SetAtb(AtbBit b) {}
	public void ResetAtb(AtbBit b) {}
	public virtual void SetDamage(wgObjPlayer Player, float Damage, AtbBit Bit, int Combo = 1) {}
	public void SetBBoxRect(int x, int y, int w, int h) {}
	public void SetDefRect(int x, int y, int w, int h) {}
	public void SetAtkRect(int x, int y, int w, int h) {}
	public void SetGroundLine(int h) {}
	public void PosX2Border(float d) {}
	public void Muki2Center() {}
	public void Muki2NearPlayer() {}
	public void Muki2Start() {}
	public bool ChkTgtMukiX() { return false; }
	public bool ChkCenterMukiX(float v) { return false; }
	public bool ChkScrBorderX(float w) { return false; }
	public bool ChkScrBorderMukiX(float w) { return false; }
	public bool ChkMapBorderX(int w) { return false; }
	public bool ChkMapBorderY(int h) { return false; }
	public bool ChkMapBorderMukiX(float w) { return false; }
	public wgObjPlayer GetNearPlayerX() { return null; }
	public void XCalcMuki(float spd) {}
}
