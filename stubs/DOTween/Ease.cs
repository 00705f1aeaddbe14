// Stand-in for DOTween's Ease: how a tween moves between start and end.
namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InQuad,
	}
}
