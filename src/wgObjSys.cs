using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry and driver of the stepped objects. Each object is put in a process list by its class
/// when it wakes; a hidden runner made with the first object of a scene runs 60 steps a second:
/// every live, enabled, unpaused object in process order, then the one-shot stage processes.
/// </summary>
public static class wgObjSys {
	public enum PROCESS_MOVE {
		System,			// GameMain, ポーズ
		Gen,			// ジェネレータ
		BG,
		BackPly,		// プレイヤー
		PlShot,			// プレイヤーの弾
		Object = 8,		// 敵、アイテム
		EnShot,			// 敵弾
		Effect,			// エフェクト、カーソル、カメラ、その他
		Max,
	}
	public enum PROCESS_STAGE {
		Guage,
		Max,
	}
	[Flags]
	public enum PAUSE_MASK {
		Main = 1,
		Gatling = 2,
	}
	public delegate bool CrawDelegate(wgObjBase wgObj, object Data);
	public delegate void ProcessDelegate();

	class PauseReq {
		public wgObjBase	m_Sender;
		public bool	m_Self;
	}

	class Runner : MonoBehaviour {
		void Update() {
			wgObjSys.Drive();
		}
	}

	static List<wgObjBase>[]	m_ObjList = NewLists<wgObjBase>((int)PROCESS_MOVE.Max);
	static List<ProcessDelegate>[]	m_StageList = NewLists<ProcessDelegate>((int)PROCESS_STAGE.Max);
	static List<PauseReq>	m_PauseReq = new List<PauseReq>();
	static List<PauseReq>	m_PauseNow = new List<PauseReq>();
	static Runner	m_Runner;
	static wgObjBase	m_CurObj;
	static bool	m_Stepping;
	static int	m_StepCount;
	static int	m_IndexCount;
	static float	m_StepTime;

	static List<T>[] NewLists<T>(int n) {
		List<T>[] list = new List<T>[n];
		for (int i = 0; i < list.Length; i++) list[i] = new List<T>();
		return list;
	}

	static PROCESS_MOVE GetProcess(wgObjBase obj) {
		if (obj is GameMain || obj is wgObjPause) return PROCESS_MOVE.System;
		if (obj is wgObjGen) return PROCESS_MOVE.Gen;
		if (obj is wgObjBG) return PROCESS_MOVE.BG;
		if (obj is wgObjPlayer) return PROCESS_MOVE.BackPly;
		if (obj is wgObjPlShot) return PROCESS_MOVE.PlShot;
		if (obj is wgObjEnShot) return PROCESS_MOVE.EnShot;
		if (obj is wgObjEnemy) return PROCESS_MOVE.Object;
		return PROCESS_MOVE.Effect;
	}

	/// <summary>
	/// Called from wgObjBase.Awake, so an object is in its list as soon as Instantiate returns.
	/// Returns the step it was made in (-1 outside a step); it waits for the next one.
	/// </summary>
	public static int Regist(wgObjBase obj) {
		if (m_Runner == null) {
			// A new scene: the queues of the last one are dropped with its runner.
			m_Runner = new GameObject("wgObjSys").AddComponent<Runner>();
			foreach (List<ProcessDelegate> list in m_StageList) list.Clear();
			m_PauseReq.Clear();
			m_PauseNow.Clear();
			m_StepTime = 0;
		}
		obj.m_Index = m_IndexCount++;
		m_ObjList[(int)GetProcess(obj)].Add(obj);
		return m_Stepping ? m_StepCount : -1;
	}

	static bool isLive(wgObjBase obj) {
		return obj != null && !obj.isRelease;
	}

	/// <summary>
	/// Runs the steps that fall due this frame (one per 1/60 s).
	/// </summary>
	public static void Drive() {
		m_StepTime += Time.deltaTime * 60f;
		while (m_StepTime > 0.5f) {
			m_StepTime -= 1f;
			Step();
		}
	}

	static void Step() {
		m_StepCount++;
		// Pause requests sent during the last step hold for this one only.
		List<PauseReq> work = m_PauseNow;
		m_PauseNow = m_PauseReq;
		m_PauseReq = work;
		m_PauseReq.Clear();

		m_Stepping = true;
		try {
			foreach (List<wgObjBase> list in m_ObjList) {
				// Objects made during this step are added at the end and skip it by their own check.
				for (int i = 0; i < list.Count; i++) {
					wgObjBase obj = list[i];
					if (!isLive(obj) || !obj.isActiveAndEnabled || isPaused(obj)) {
						continue;
					}
					m_CurObj = obj;
					// As the engine does for each Update, a fault is logged and the others still run.
					try {
						obj.SysStep(m_StepCount);
					}
					catch (Exception e) {
						Debug.LogError(e.ToString());
					}
				}
			}
			m_CurObj = null;
			foreach (List<ProcessDelegate> list in m_StageList) {
				ProcessDelegate[] run = list.ToArray();
				list.Clear();
				foreach (ProcessDelegate f in run) {
					f();
				}
			}
		}
		finally {
			m_Stepping = false;
			m_CurObj = null;
			foreach (List<wgObjBase> list in m_ObjList) {
				list.RemoveAll(o => !isLive(o));
			}
		}
	}

	static bool isPaused(wgObjBase obj) {
		foreach (PauseReq req in m_PauseNow) {
			if (req.m_Sender != obj || req.m_Self) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Calls f for each live object of the process, in step order, until it returns true. Objects
	/// killed by f are skipped from then on.
	/// </summary>
	public static void CrawObject(PROCESS_MOVE p, CrawDelegate f, object Data) {
		CrawObject((int)p, f, Data);
	}
	public static void CrawObject(int p, CrawDelegate f, object Data) {
		wgObjBase[] list = m_ObjList[p].ToArray();
		foreach (wgObjBase obj in list) {
			if (!isLive(obj)) {
				continue;
			}
			if (f(obj, Data)) {
				return;
			}
		}
	}

	/// <summary>
	/// Queues f once for the stage phase of the current step (after every object has moved).
	/// </summary>
	public static void AddProcess(PROCESS_STAGE p, ProcessDelegate f) {
		m_StageList[(int)p].Add(f);
	}

	/// <summary>
	/// Requests a pause of the next step for every object but the sender (and the sender too when
	/// Self is set). It lapses unless it is sent again every step; the mask names the requester.
	/// </summary>
	public static void Pause(PAUSE_MASK m, bool Self) {
		PauseReq req = new PauseReq();
		req.m_Sender = m_CurObj;
		req.m_Self = Self;
		m_PauseReq.Add(req);
	}

	public static wgObjBase GetIDObj(int id) {
		foreach (List<wgObjBase> list in m_ObjList) {
			foreach (wgObjBase obj in list) {
				if (isLive(obj) && obj.m_ID == id) {
					return obj;
				}
			}
		}
		return null;
	}
	public static int GetIDCount(int id) {
		int count = 0;
		foreach (List<wgObjBase> list in m_ObjList) {
			foreach (wgObjBase obj in list) {
				if (isLive(obj) && obj.m_ID == id) {
					count++;
				}
			}
		}
		return count;
	}
	/// <summary>
	/// Takes the object out of the ID table: the ID lives on the object.
	/// </summary>
	public static void RemoveID(int id, wgObjBase obj) {
		if (obj.m_ID == id) {
			obj.m_ID = 0;
		}
	}
}
