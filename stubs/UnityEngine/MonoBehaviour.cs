// Stand-in for UnityEngine.MonoBehaviour: a script component with coroutines and delayed calls.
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

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				Engine.StopCoroutine(routine);
			}
		}

		public void StopAllCoroutines()
		{
			Engine.StopAllCoroutines(this);
		}

		// Calls the method of that name (any access level) after time seconds.
		public void Invoke(string methodName, float time)
		{
			Engine.AddTimer(this, this, methodName, time);
		}
	}
}
