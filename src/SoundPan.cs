/*
 * Fader whose goal is clamped to -1..1 before the base fade.
 */
using UnityEngine;

public class SoundPan : SoundFader
{
	override public void Set(float goal, float seconds)
	{
		base.Set(Mathf.Clamp(goal, -1f, 1f), seconds);
	}
}
