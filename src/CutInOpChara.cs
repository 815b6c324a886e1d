using UnityEngine;

/// <summary>
/// A character of the demo cut-in. The upper slot enters from the left facing right, the lower
/// slot from the right facing left; CutInDemo moves x itself, so only height and facing are set.
/// </summary>
public class CutInOpChara : MonoBehaviour {
	public float m_PosY = 54;

	public void InitU()
	{
		transform.SetPosY( m_PosY );
		SetFacing( false );
	}

	public void InitD()
	{
		transform.SetPosY( -m_PosY );
		SetFacing( true );
	}

	void SetFacing( bool isLeft )
	{
		float sx = Mathf.Abs( transform.localScale.x );
		transform.SetLocalSclX( isLeft ? -sx : sx );
	}
}
