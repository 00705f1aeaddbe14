// Stand-in for UnityEngine.MonoBehaviour: a script component with coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Start has run.
		internal bool mEngineStarted;

		// Runs the routine at once up to its first yield; the engine resumes it each frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}
	}
}
