// Stand-in for DOTween's TweenCallback: a callback a sequence calls.
namespace DG.Tweening
{
	public delegate void TweenCallback();
}
