using UnityEngine;

/// <summary>
/// A value that moves in a straight line to a goal over a given time. SoundManager calls Update
/// once a frame; value is the current level.
/// </summary>
[System.Serializable]
public class SoundFader
{
	public float m_Value;
	public float m_Goal;
	/// <summary>
	/// Units per second; 0 while the value rests at the goal.
	/// </summary>
	public float m_Speed;

	public float value { get { return m_Value; } }
	public bool isFading { get { return m_Value != m_Goal; } }

	/// <summary>
	/// Starts moving towards goal, reaching it after seconds; 0 (or less) jumps there at once.
	/// </summary>
	public virtual void Set(float goal, float seconds)
	{
		m_Goal = goal;
		if (seconds <= 0f) {
			m_Value = goal;
			m_Speed = 0f;
		} else {
			m_Speed = Mathf.Abs(goal - m_Value) / seconds;
		}
	}

	public void Update(float deltaTime)
	{
		float step = m_Speed * deltaTime;
		if (Mathf.Abs(m_Goal - m_Value) <= step) {
			m_Value = m_Goal;
			m_Speed = 0f;
		} else {
			m_Value += m_Goal > m_Value ? step : -step;
		}
	}
}
