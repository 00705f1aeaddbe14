// Stand-in for DOTween's TweenSettingsExtensions: building sequences and setting tween options.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		//--SEQUENCES--
		public static Sequence Append(this Sequence s, Tween t)
		{
			s.AddStep(t);
			return s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.AddStep(new Tweener(interval, null, null, null));
			return s;
		}

		// The callback runs once, when the sequence reaches it.
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s.AddStep(new Tweener(0f, null, p => callback(), callback.Target));
			return s;
		}

		//--OPTIONS--
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		// Stops the tween where it is.
		public static void Kill(this Tween t)
		{
			t.killed = true;
			DOTween.Remove(t);
		}
	}
}
