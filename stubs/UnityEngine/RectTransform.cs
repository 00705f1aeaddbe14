// Stand-in for UnityEngine.RectTransform: a Transform with a rectangle.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Rect rect { get; set; }
	}
}
