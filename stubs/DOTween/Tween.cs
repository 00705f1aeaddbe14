// Stand-in for DOTween's Tween: something that plays over the engine's frames (advanced by DOTween.ManualUpdate).
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal float delay;
		// Number of plays.
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.Linear;
		internal bool killed;
		internal bool completed;
		// The engine object the tween works on (its target, or the owner of its getter, setter or
		// callback); once that object is destroyed the tween is killed.
		Object mTarget;
		float mElapsed;

		internal Tween(object target)
		{
			mTarget = target as Object;
		}

		internal bool isOver
		{
			get { return killed || completed; }
		}

		// Moves the tween on by deltaTime. Gives the time left over once it completed, or -1 while it
		// still plays or when it was killed.
		internal float Advance(float deltaTime)
		{
			if (!ReferenceEquals(mTarget, null) && mTarget == null)
			{
				killed = true;
			}
			if (isOver)
			{
				return -1f;
			}
			mElapsed += deltaTime;
			if (mElapsed < delay)
			{
				return -1f;
			}
			float left = Play(mElapsed - delay);
			if (left >= 0f && !killed)
			{
				completed = true;
			}
			return left;
		}

		// Plays to the given time since the start (after the delay): gives the time past the end, or -1.
		internal abstract float Play(float time);
	}
}
