// Stand-in for spine-unity's SkeletonAnimation: a Spine character whose animation state advances each frame.
using System;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	[NonSerialized]
	public Spine.AnimationState state = new Spine.AnimationState();
	[NonSerialized]
	public Spine.Skeleton skeleton = new Spine.Skeleton();

	// The animation on track 0.
	public string AnimationName
	{
		get
		{
			Spine.TrackEntry entry = state.GetCurrent(0);
			return entry == null ? null : entry.AnimationName;
		}
	}

	void Update()
	{
		state.Update(Time.deltaTime);
	}
}
