using UnityEngine;

public class wgObjGen : wgObjBase {
	public int	m_GenFlag;
}
