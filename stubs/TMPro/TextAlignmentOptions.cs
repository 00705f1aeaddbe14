// Stand-in for TextMeshPro's TextAlignmentOptions: how a label lines up its text.
namespace TMPro
{
	public enum TextAlignmentOptions
	{
		Left,
		Right,
	}
}
