// Stand-in for DOTween's LoopType: how a looping tween repeats.
namespace DG.Tweening
{
	public enum LoopType
	{
		// Each play starts again from the start.
		Restart,
		// Every other play goes back from the end to the start.
		Yoyo,
	}
}
