// Stand-in for DOTween's Sequence: plays its steps (tweens, intervals, callbacks) one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		readonly List<Tween> mSteps = new List<Tween>();
		int mCurStep;
		float mPlayedTime;

		internal Sequence() : base(null)
		{
		}

		// The step is now played by the sequence only.
		internal void AddStep(Tween step)
		{
			DOTween.Remove(step);
			mSteps.Add(step);
		}

		internal override float Play(float time)
		{
			float left = time - mPlayedTime;
			mPlayedTime = time;
			while (mCurStep < mSteps.Count)
			{
				Tween step = mSteps[mCurStep];
				left = step.Advance(left);
				// A step whose object was destroyed stops the whole sequence.
				if (step.killed)
				{
					killed = true;
					return -1f;
				}
				if (left < 0f)
				{
					return -1f;
				}
				mCurStep++;
			}
			return left;
		}
	}
}
