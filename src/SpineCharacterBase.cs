using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the Spine characters: plays animations registered by name (each with its loop flag and
/// the animation that follows it), and sorts by its Y position.
/// </summary>
public abstract class SpineCharacterBase : MonoBehaviour
{
	protected SkeletonAnimation mSkeletonAnimation;
	protected string mCurAnimName;

	Dictionary<string, bool> mAnimLoops = new Dictionary<string, bool>();
	Dictionary<string, string> mNextAnimNames = new Dictionary<string, string>();

	/// <summary>
	/// Render order of the character; a lower Y draws in front.
	/// </summary>
	public int sortingOrder { get; private set; }

	//--MONOBEHAVIOR BUILT-IN METHODS--
	protected virtual void Awake()
	{
		mSkeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	//--INTERNAL METHODS--
	/// <summary>
	/// Registers an animation; nextAnimName, when given, plays once this one ends.
	/// </summary>
	protected void AddAnimation(string animName, bool loop = false, string nextAnimName = null)
	{
		mAnimLoops[animName] = loop;
		mNextAnimNames[animName] = nextAnimName;
	}

	/// <summary>
	/// Plays a registered animation on track 0. When it is already the current one, it starts over
	/// only if restart is true.
	/// </summary>
	protected void PlayAnimation(string animName, bool restart)
	{
		if (!restart && animName == mCurAnimName)
		{
			return;
		}
		mCurAnimName = animName;
		mSkeletonAnimation.state.SetAnimation(0, animName, mAnimLoops[animName]);
	}

	protected void RestartAnimation()
	{
		PlayAnimation(mCurAnimName, true);
	}

	/// <summary>
	/// Subscribed to the skeleton state's Complete by the subclasses: plays the animation that
	/// follows the one that ended.
	/// </summary>
	protected virtual void AnimationCompleteCB(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		string nextAnimName = mNextAnimNames[mCurAnimName];
		if (nextAnimName != null)
		{
			PlayAnimation(nextAnimName, true);
		}
	}

	/// <summary>
	/// Same scale as DiggerExtraSprite: screen height minus Y.
	/// </summary>
	public void UpdateSortingOrder()
	{
		sortingOrder = (int)(Helpers.ScreenExtents.height - transform.GetPositionY());
	}
}
