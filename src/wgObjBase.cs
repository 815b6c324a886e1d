using UnityEngine;

/// <summary>
/// Base of every stepped object. wgObjSys steps it 60 times a second: _Init once at its first
/// step (after the creator has set it up), then _PriStep, _Step, the animation script, _PostStep.
/// </summary>
public class wgObjBase : MonoBehaviour {
	public delegate void StepDelegate();

	public AnmIntArray	m_AnmData;
	public int	m_AnmTblNum;
	public int	m_ID;						// 0 以外なら wgObjSys の ID 表に載る
	[System.NonSerialized]
	public Vector3	m_PosBackUp;			// 自分の localPosition。_PriStep で戻し _PostStep で取る
	public bool	m_ApplyPosBackUp = true;
	[System.NonSerialized]
	public int	m_Step0;
	[System.NonSerialized]
	public int	m_Step1;
	[System.NonSerialized]
	public int	m_Index;					// 生成順の通し番号
	[System.NonSerialized]
	public bool	isInit;

	protected ObjAnm	m_Anm;
	bool	m_Release;
	int	m_RegistStep;

	/// <summary>
	/// 8.8 fixed point to float: 256 is 1.0, so Fix2Float(1024) is 4.
	/// </summary>
	public static float Fix2Float(int v) {
		return v / 256f;
	}

	void Awake() {
		m_Anm = new ObjAnm();
		m_Anm.Init(this);
		m_RegistStep = wgObjSys.Regist(this);
	}

	public virtual void _Init() {
	}
	public virtual void _PriStep() {
		// Restores the saved position, so a write to m_PosBackUp by another object moves this one.
		if (m_ApplyPosBackUp) {
			transform.localPosition = m_PosBackUp;
		}
	}
	public virtual void _Step() {
	}
	public virtual void _PostStep() {
		if (m_ApplyPosBackUp) {
			m_PosBackUp = transform.localPosition;
		}
	}
	public virtual void Update() {
	}

	public bool isRelease {
		get { return m_Release; }
	}

	/// <summary>
	/// One step, run by wgObjSys. Stops as soon as the object is released.
	/// </summary>
	public void SysStep(int StepCount) {
		if (m_Release || StepCount == m_RegistStep) {
			return;
		}
		if (!isInit) {
			_Init();
			isInit = true;
			m_PosBackUp = transform.localPosition;
			if (m_Release) return;
		}
		_PriStep();
		if (m_Release) return;
		_Step();
		if (m_Release) return;
		m_Anm.AnmDrive(false);
		if (m_Release) return;
		_PostStep();
	}

	public int Step0() {
		return m_Step0;
	}
	public int Step1() {
		return m_Step1;
	}
	public void Step0Set(int n) {
		m_Step0 = n;
		m_Step1 = 0;
	}
	public void Step0Inc() {
		m_Step0++;
		m_Step1 = 0;
	}
	public void Step1Set(int n) {
		m_Step1 = n;
	}
	public void Step1Inc() {
		m_Step1++;
	}

	/// <summary>
	/// Ends the object. Safe mid-step and when called twice; it is not stepped again.
	/// </summary>
	public void Release() {
		if (m_Release) {
			return;
		}
		m_Release = true;
		if (m_ID != 0) {
			wgObjSys.RemoveID(m_ID, this);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Makes the named prefab at the world position. Pri is the display priority channel the
	/// scripts pass; the objects set their own Z, so it is not used here.
	/// </summary>
	public GameObject ObjGen(string PrefabName, Vector3 Pos, int Pri) {
		GameObject prefab = GameMain.GetPrefab(PrefabName);
		if (prefab == null) {
			Debug.LogError("ObjGen: prefab \"" + PrefabName + "\" がありません");
			return null;
		}
		return (GameObject)Instantiate(prefab, Pos, Quaternion.identity);
	}

	public void AnmSet(int n) {
		m_Anm.AnmSet(n);
	}
	public void AnmSetChk(int n) {
		m_Anm.AnmSetChk(n);
	}
	/// <summary>
	/// Plays the animation whose number is the current step.
	/// </summary>
	public void AnmSetChk() {
		m_Anm.AnmSetChk(m_Step0);
	}
	public bool AnmSync() {
		return m_Anm.AnmSync();
	}
}
