// Stand-in for UnityEngine.BoxCollider: a box-shaped collider (only its Collider switch is used).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
	}
}
