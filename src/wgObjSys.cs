using System;
using UnityEngine;

public static class wgObjSys {
	public enum PROCESS_MOVE { BackPly, Object = 8, EnShot }
	public enum PROCESS_STAGE { Guage }
	[Flags]
	public enum PAUSE_MASK { Main = 1, Gatling = 2 }
	public delegate bool CrawDelegate(wgObjBase wgObj, object Data);
	public delegate void ProcessDelegate();
	public static void CrawObject(PROCESS_MOVE p, CrawDelegate f, object Data) {}
	public static void CrawObject(int p, CrawDelegate f, object Data) {}
	public static void AddProcess(PROCESS_STAGE p, ProcessDelegate f) {}
	public static void Pause(PAUSE_MASK m, bool b) {}
	public static wgObjBase GetIDObj(int id) { return null; }
	public static int GetIDCount(int id) { return 0; }
	public static void RemoveID(int id, wgObjBase obj) {}
}
