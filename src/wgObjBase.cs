using UnityEngine;

public class wgObjBase : MonoBehaviour {
	public delegate void StepDelegate();
	public AnmIntArray	m_AnmData;
	public int	m_AnmTblNum;
	public int	m_ID;
	public Vector3	m_PosBackUp;
	public bool	m_ApplyPosBackUp = true;
	public int	m_Step0;
	public int	m_Step1;
	public int	m_Index;
	public bool	isInit;
	protected ObjAnm	m_Anm = new ObjAnm();
	public static float Fix2Float(int v) { return v / 256f; }
	public virtual void _Init() {}
	public virtual void _PriStep() {}
	public virtual void _Step() {}
	public virtual void _PostStep() {}
	public virtual void Update() {}
	public int Step0() { return m_Step0; }
	public int Step1() { return m_Step1; }
	public void Step0Set(int n) {}
	public void Step0Inc() {}
	public void Step1Set(int n) {}
	public void Step1Inc() {}
	public void Release() {}
	public GameObject ObjGen(string PrefabName, Vector3 Pos, int Pri) { return null; }
	public void AnmSet(int n) {}
	public void AnmSetChk(int n) {}
	public void AnmSetChk() {}
	public bool AnmSync() { return true; }
}
