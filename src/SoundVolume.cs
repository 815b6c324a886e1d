/*
 * Serializable fader whose goal is clamped to 0..1 before fading.
 */
using UnityEngine;

[System.Serializable]
public class SoundVolume : SoundFader
{
	override public void Set(float goal, float seconds)
	{
		base.Set(Mathf.Clamp(goal, 0f, 1f), seconds);
	}
}
