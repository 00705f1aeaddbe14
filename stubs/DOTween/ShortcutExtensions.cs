// Stand-in for DOTween's ShortcutExtensions: tweens that move a Transform.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			float start = 0f;
			return DOTween.Add(new Tweener(duration, () => start = target.position.x, p => {
				Vector3 position = target.position;
				position.x = Value(start, endValue, p, snapping);
				target.position = position;
			}, target));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			float start = 0f;
			return DOTween.Add(new Tweener(duration, () => start = target.localPosition.y, p => {
				Vector3 position = target.localPosition;
				position.y = Value(start, endValue, p, snapping);
				target.localPosition = position;
			}, target));
		}

		// snapping rounds to whole units.
		static float Value(float start, float end, float position, bool snapping)
		{
			float value = start + (end - start) * position;
			return snapping ? (float)System.Math.Round(value) : value;
		}
	}
}
