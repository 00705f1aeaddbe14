// Stand-in for DOTween's DOTween class: makes tweens and plays every live one each engine frame.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> sTweens = new List<Tween>();

		// Nothing to set up: tweens play as soon as they are made.
		public static void Init()
		{
		}

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		// Fades the colour from its value when the tween starts to endValue.
		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			Color start = endValue;
			return Add(new Tweener(duration, () => start = getter(), p => setter(new Color(
				start.r + (endValue.r - start.r) * p,
				start.g + (endValue.g - start.g) * p,
				start.b + (endValue.b - start.b) * p,
				start.a + (endValue.a - start.a) * p)), setter.Target));
		}

		// Called by the engine each frame; removes the tweens that completed or were killed.
		internal static void ManualUpdate(float deltaTime)
		{
			foreach (Tween t in sTweens.ToArray())
			{
				if (sTweens.Contains(t))
				{
					t.Advance(deltaTime);
				}
			}
			sTweens.RemoveAll(t => t.isOver);
		}

		internal static T Add<T>(T t) where T : Tween
		{
			sTweens.Add(t);
			return t;
		}

		internal static void Remove(Tween t)
		{
			sTweens.Remove(t);
		}
	}
}
