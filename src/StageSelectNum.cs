/*
 * Draws one digit of the stage-select counter. StartRoll makes Update cycle through values, and
 * StopRoll or SetNum fix it at m_StopNum. m_Mode chooses between two sprite sets, each with its
 * own base sprite and cycle length.
 */
using UnityEngine;

public class StageSelectNum : MonoBehaviour
{
	private int m_Step;
	private float m_Timer;
	private int m_StopNum;
	private int m_Num;
	public int m_Mode;
	private SFCGSpriteRenderer m_SpriteRenderer;

	// Use this for initialization
	void Start ()
	{
		m_SpriteRenderer = GetComponent<SFCGSpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(m_Step) {
		case 0:
			// 固定表示
			if(m_Mode == 0) {
				// 7セグ
				m_SpriteRenderer.m_SpriteNum = 37 + m_StopNum;
			}
			else {
				// 4桁表示
				m_SpriteRenderer.m_SpriteNum = 26 + m_StopNum;
			}
			break;

		case 1:
			// ルーレット中
			m_Timer += Time.deltaTime*60;
			// The timer counts 60-per-second frames and wraps at 256. On frames where the low two
			// bits are 0 the digit steps forward, and on the others one of four in-between sprites
			// is shown.
			if(m_Timer > 256) m_Timer -= 256;
			if((((int)m_Timer) & 3) == 0) {
				if(m_Mode == 0) {
					// 7セグ
					m_Num++;
					// The two sprite sets cycle through 11 and 9 values respectively.
					m_Num %= 11;
					m_SpriteRenderer.m_SpriteNum = 37 + m_Num;
				}
				else {
					// 4桁表示
					m_Num++;
					m_Num %= 9;
					m_SpriteRenderer.m_SpriteNum = 26 + m_Num;
				}
			}
			else {
				if(m_Mode == 0) {
					// 7セグ
					m_SpriteRenderer.m_SpriteNum = 46 + ((int)m_Timer & 3);
				}
				else {
					// 4桁表示
					m_SpriteRenderer.m_SpriteNum = 69 + ((int)m_Timer & 3);
				}
			}
			break;
		}
	}

	public void SetNum(int num)
	{
		// Unlike StartRoll, this fixes the digit at once.
		m_StopNum = num;
		m_Step = 0;
	}
	public void StartRoll(int num)
	{
		m_StopNum = num;
		m_Step = 1;
	}
	public void StopRoll(int num)
	{
		m_StopNum = num;
		m_Step = 0;
	}
}
