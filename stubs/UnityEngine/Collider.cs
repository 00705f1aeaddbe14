// Stand-in for UnityEngine.Collider: an input/physics shape that can be switched off.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
}
