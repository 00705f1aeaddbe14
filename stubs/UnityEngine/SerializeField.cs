// Stand-in for UnityEngine.SerializeField: marks a non-public field as saved with the object (and filled on Instantiate).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
