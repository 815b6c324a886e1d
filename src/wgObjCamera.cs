using UnityEngine;

/// <summary>
/// The sub camera that films the stage. It follows GameMain's scroll (which moves toward minus
/// the players' centre, so the camera sits at minus the scroll) and shakes up and down with the
/// quake.
/// </summary>
public class wgObjCamera : wgObjBase {
	float m_QuakeY;

	public void SetQuakePosY( float Y )
	{
		m_QuakeY = Y;
		Apply();
	}

	public override void _Step()
	{
		Apply();
	}

	void Apply()
	{
		transform.position = new Vector3( -GameMain._GameMain.m_ScrollPos.x, m_QuakeY, transform.position.z );
	}
}
