// Stand-in for UnityEngine.AudioSource: audio is not played, only recorded.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		// Clip names played, in order (tests read them).
		public static readonly List<string> played = new List<string>();

		public static void PlayClipAtPoint(string clipName, Vector3 position)
		{
			played.Add(clipName);
		}
	}
}
