/*
 * Slides a stage panel between the screen origin and the position it has at Start. StageSelect
 * calls StartOpen or StartClose on all panels and polls SyncOpen or SyncClose until every one
 * reaches Wait. m_DelayFrame staggers the panels: open waits m_DelayFrame frames and close waits
 * 16 minus that, so they shut in the reverse order.
 */
using UnityEngine;

public class StageSelectPanel : MonoBehaviour
{
	private Step m_Step = Step.Init;
	public int m_DelayFrame = 0;
	protected float m_AnmFrame;
	private Vector3 m_OpenPos;

	// Use this for initialization
	void Start ()
	{
		m_OpenPos = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(m_Step) {
		case Step.Init:
			// Until opened, the panel is held at the origin.
			transform.SetPosX(0);
			transform.SetPosY(0);
			transform.SetPosZ(m_OpenPos.z);
			break;

		case Step.InitOpen:
			m_AnmFrame = 0;
			transform.SetPosX(0);
			transform.SetPosY(0);
			transform.SetPosZ(m_OpenPos.z);
			m_Step++;
			break;

		case Step.MoveOpen:
			m_AnmFrame += Time.deltaTime*60;
			float _t = m_AnmFrame - m_DelayFrame;
			if(_t > 20) {
				m_Step = Step.Wait;
				_t = 20;
			}
			_t = Mathf.Max(_t, 0);
			_t = Mathf.Min(_t, 20);
			// Eases over 20 frames with the curve t^1.5, so at t = 10 the panel is about 35% of
			// the way out. Positions are rounded to whole units.
			Vector3 Pos = Vector3.Lerp(Vector3.zero, m_OpenPos, Mathf.Pow(_t/20,1.5f));
			transform.SetPosX(Mathf.Round(Pos.x));
			transform.SetPosY(Mathf.Round(Pos.y));
			transform.SetPosZ(m_OpenPos.z);
			break;



		case Step.InitClose:
			m_AnmFrame = 0;
			m_Step++;
			break;

		case Step.MoveClose:
			m_AnmFrame += Time.deltaTime*60;
			float _t2 = m_AnmFrame - (16-m_DelayFrame);
			if(_t2 > 20) {
				m_Step = Step.Wait;
				_t2 = 20;
			}
			_t2 = Mathf.Max(_t2, 0);
			_t2 = Mathf.Min(_t2, 20);
			// The close runs the same curve backwards, from fully open to the origin.
			Vector3 Pos2 = Vector3.Lerp(Vector3.zero, m_OpenPos, Mathf.Pow((20-_t2)/20,1.5f));
			transform.SetPosX(Mathf.Round(Pos2.x));
			transform.SetPosY(Mathf.Round(Pos2.y));
			transform.SetPosZ(m_OpenPos.z);
			break;
		}
	}

	public virtual void StartOpen()
	{
		m_Step = Step.InitOpen;
	}
	public virtual bool SyncOpen()
	{
		return (m_Step != Step.Wait);
	}

	public virtual void StartClose()
	{
		m_Step = Step.InitClose;
	}
	public virtual bool SyncClose()
	{
		return (m_Step != Step.Wait);
	}

	private enum Step {
		Init = 0,
		InitOpen,
		MoveOpen,
		InitClose,
		MoveClose,
		Wait,
	}
}
