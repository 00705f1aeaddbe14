// Stand-in for DOTween's Tweener: moves one value from where it is when it starts to an end value.
using System;

namespace DG.Tweening
{
	public class Tweener : Tween
	{
		readonly float mDuration;
		readonly Action mCaptureStart;
		readonly Action<float> mApply;
		bool mStarted;

		// captureStart reads the start value; apply sets the value at a position from 0 (start) to 1 (end).
		internal Tweener(float duration, Action captureStart, Action<float> apply, object target) : base(target)
		{
			mDuration = duration;
			mCaptureStart = captureStart;
			mApply = apply;
		}

		internal override float Play(float time)
		{
			if (!mStarted)
			{
				mStarted = true;
				if (mCaptureStart != null)
				{
					mCaptureStart();
				}
			}
			if (mDuration <= 0f)
			{
				Apply(EndPosition());
				return time;
			}
			float total = mDuration * loops;
			if (time >= total)
			{
				Apply(EndPosition());
				return time - total;
			}
			int loop = (int)(time / mDuration);
			float position = time / mDuration - loop;
			Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - position : position);
			return -1f;
		}

		// A yoyo with an even number of plays ends back at the start.
		float EndPosition()
		{
			return loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f;
		}

		void Apply(float position)
		{
			if (mApply != null)
			{
				mApply(ease == Ease.InQuad ? position * position : position);
			}
		}
	}
}
