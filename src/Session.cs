using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Session log; a file opts in to its lines with #define ENABLE_SESSION_LOG.
/// </summary>
public class Session : MonoBehaviour
{
	[Conditional("ENABLE_SESSION_LOG")]
	public static void Log(string format, params object[] args)
	{
		UnityEngine.Debug.Log("[Session] " + Debug.Format(format, args));
	}
}
