// Stand-in for UnityEngine.RuntimeInitializeOnLoadMethodAttribute: marks a static method the host calls at startup.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
	}
}
