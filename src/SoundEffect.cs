/*
 * Plays the named sound once at the world origin, fire-and-forget.
 */
using UnityEngine;

public static class SoundEffect
{
	public static void Play(string soundName)
	{
		AudioSource.PlayClipAtPoint(soundName, Vector3.zero);
	}
}
