using UnityEngine;

/// <summary>
/// Scene generator: runs animation 0 of its table, the stage script that spawns the objects. It
/// may start disabled and be switched on by another generator's script.
/// </summary>
public class wgObjGen : wgObjBase {
	public int	m_GenFlag;

	public override void _Init() {
		base._Init();
		AnmSet(0);
	}
}
