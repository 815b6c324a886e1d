using UnityEngine;

public class wgObjEnemy : wgObjCharacter {
	public enum ScoreType { Non }
	public enum CommonEvent { Non }
	public static int	m_ItemCount;
	public ItemType	m_Item;
	public ScoreType	m_Score;
	public float	m_LimitL;
	public float	m_LimitR;
	public virtual void GoDead() {}
	public void Step0TblJumpEnemy(StepDelegate[] tbl) {}
	public void StepInit() {}
	public void StepStrike() {}
	public void StepDamage() {}
	public void StepDead() {}
	public void StepCommon() {}
	public void StepCommonXY() {}
	public void CommonMove() {}
	public void AttackSub() {}
	public bool EnShotChk() { return true; }
	public void SetCommonEvent(CommonEvent e, int v) {}
	public Vector3 GetNearPlPos() { return Vector3.zero; }
	public Vector3 GetRandPlPos() { return Vector3.zero; }
	public bool RankRand(params int[] tbl) { return false; }
}
