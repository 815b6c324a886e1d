/*
 * Animates one of the cylinder display sprites through a small step machine driven by StageSelect.
 * StartOpen or StartClose sets a step, Update advances it frame by frame, and SyncOpen or
 * SyncClose report true until the Wait step is reached. Open and close flip through sprite frames
 * 55 to 58, and the roll steps move the sprite along two edges of the PosTbl octagon starting from
 * point m_Index*2.
 */
using UnityEngine;

public class StageSelectDisplay : MonoBehaviour
{
	private Step m_Step = Step.StartInit;
	protected float m_AnmFrame = 0;
	public int m_Index;
	private SFCGSpriteRenderer m_SpriteRenderer;
	/// <summary>
	/// Eight points around an 88 by 80 rectangle, in the same layout that StageSelect.RefreshRoll
	/// uses.
	/// </summary>
	Vector2[] PosTbl = new Vector2[] {
		new Vector2(-88,0),
		new Vector2(-88,80),
		new Vector2(0,80),
		new Vector2(88,80),
		new Vector2(88,0),
		new Vector2(88,-80),
		new Vector2(0,-80),
		new Vector2(-88,-80),
	};
	private Vector3 m_PosS;
	private Vector3 m_PosE;

	// Use this for initialization
	void Start ()
	{
		m_SpriteRenderer = GetComponent<SFCGSpriteRenderer>();
		m_SpriteRenderer.m_SpriteNum = 55;
		transform.SetPosZ(50);
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(m_Step) {
		case Step.StartInit:
			break;

		case Step.InitOpen:
			// The frame starts just below 0 so the first sprite holds briefly. At 60 fps, going
			// from -0.5 past 4 in steps of 0.15 takes about 30 frames.
			m_AnmFrame = -0.5f * (Time.deltaTime*60);
			m_Step++;
			break;

		case Step.MoveOpen:
			m_AnmFrame += 0.15f * (Time.deltaTime*60);
			if(m_AnmFrame > 4) {
				m_Step = Step.Wait;
			}
			else {
				m_SpriteRenderer.m_SpriteNum = 55 + (int)Mathf.Max(m_AnmFrame, 0);
			}
			break;


		case Step.InitClose:
			m_AnmFrame = -0;
			m_Step++;
			break;

		case Step.MoveClose:
			m_AnmFrame += 0.15f * (Time.deltaTime*60);
			if(m_AnmFrame > 4) {
				m_Step = Step.Wait;
			}
			else {
				// The close plays the open frames in reverse, from 58 down to 55.
				m_SpriteRenderer.m_SpriteNum = 58 - (int)Mathf.Max(m_AnmFrame, 0);
			}
			break;


		case Step.StartRoll:
			m_AnmFrame = 0;
			m_PosS = PosTbl[m_Index * 2];
			m_PosS.z = transform.localPosition.z;
			// & 7 wraps the octagon index, so display 3's second segment ends at point 0.
			m_PosE = PosTbl[((m_Index * 2) + 1) & 7];
			m_PosE.z = transform.localPosition.z;
			m_Step++;
			break;

		case Step.MoveRoll1:
			m_AnmFrame += 0.1f;
			transform.localPosition = Vector3.Lerp(m_PosS, m_PosE, m_AnmFrame);
			if(m_AnmFrame > 1.0f) {
				m_AnmFrame = 0;
				m_PosS = PosTbl[(m_Index * 2) + 1];
				m_PosS.z = transform.localPosition.z;
				m_PosE = PosTbl[((m_Index * 2) + 2) & 7];
				m_PosE.z = transform.localPosition.z;
				m_Step++;
			}
			break;

		case Step.MoveRoll2:
			m_AnmFrame += 0.1f;
			transform.localPosition = Vector3.Lerp(m_PosS, m_PosE, m_AnmFrame);
			if(m_AnmFrame > 1.0f) {
				m_Step = Step.Wait;
			}
			break;
		}
	}

	public void StartOpen()
	{
		// Opened displays are drawn in front at z -5, and closed ones go back to z 50.
		transform.SetPosZ(-5);
		m_Step = Step.InitOpen;
	}
	public bool SyncOpen()
	{
		return (m_Step != Step.Wait);
	}

	public void StartClose()
	{
		transform.SetPosZ(50);
		m_Step = Step.InitClose;
	}
	public bool SyncClose()
	{
		return (m_Step != Step.Wait);
	}

	private enum Step {
		StartInit = 0,
		InitOpen,
		MoveOpen,
		InitClose,
		MoveClose,
		StartRoll,
		MoveRoll1,
		MoveRoll2,
		Wait,
	}
}
