// Stand-in for UnityEngine.Coroutine: a running routine and what it waits for.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal bool waitEndOfFrame;
		internal int waitFrame;
		internal double waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}
}
