// Stand-in for DOTween's ShortcutExtensions: tweens that move a Transform.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		/// <summary>
		/// No snapping argument here, unlike DOTween's DOMoveX and DOLocalMoveY, which take one.
		/// </summary>
		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			float start = 0f;
			return DOTween.Add(new Tweener(duration, () => start = target.position.x, p => {
				Vector3 position = target.position;
				position.x = start + (endValue - start) * p;
				target.position = position;
			}, target));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			float start = 0f;
			return DOTween.Add(new Tweener(duration, () => start = target.localPosition.y, p => {
				Vector3 position = target.localPosition;
				position.y = start + (endValue - start) * p;
				target.localPosition = position;
			}, target));
		}
	}
}
