using System;
using System.Collections;
using UnityEngine;

public static class MonoExtensions
{
	/// <summary>
	/// Runs action on a coroutine of mono: next frame for delay 0, else after delaySeconds.
	/// </summary>
	public static void CallActionDelayed(this MonoBehaviour mono, Action action, float delaySeconds = 0f)
	{
		mono.StartCoroutine(CallActionDelayedCo(action, delaySeconds));
	}

	private static IEnumerator CallActionDelayedCo(Action action, float delaySeconds)
	{
		if (delaySeconds <= 0f) {
			yield return null;
		} else {
			yield return new WaitForSeconds(delaySeconds);
		}
		action();
	}
}
