// Stand-in for TextMeshPro's TextContainer: the box a label's text is laid out in.
using UnityEngine;

namespace TMPro
{
	public class TextContainer : MonoBehaviour
	{
		public float width { get; set; }
	}
}
