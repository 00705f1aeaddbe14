// Stand-in for SRDebugger's service object: the component that runs the debugger's coroutines.
using UnityEngine;

namespace SRDebugger.Services
{
	public class SRDebuggerHost : MonoBehaviour
	{
	}
}
