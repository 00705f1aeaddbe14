// Stand-in for the Spine runtime's AnimationState: plays one animation a track; every animation lasts 1 s.
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		public delegate void CompleteEventHandler(AnimationState state, int trackIndex, int loopCount);

		// Length of every animation in the stand-in.
		public const float ANIMATION_DURATION = 1f;
		readonly List<TrackEntry> mTracks = new List<TrackEntry>();

		// Raised when a play ends: once for a single play, at the end of each loop for a looping one.
		public event CompleteEventHandler Complete;

		// Starts the animation from its beginning on the track, replacing what played there.
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			while (mTracks.Count <= trackIndex)
			{
				mTracks.Add(null);
			}
			TrackEntry entry = new TrackEntry(animationName, loop);
			mTracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < mTracks.Count ? mTracks[trackIndex] : null;
		}

		public void Update(float delta)
		{
			for (int i = 0; i < mTracks.Count; i++)
			{
				TrackEntry entry = mTracks[i];
				if (entry == null)
				{
					continue;
				}
				float lastTime = entry.Time;
				entry.Time += delta;
				int count = (int)(entry.Time / ANIMATION_DURATION);
				bool completed = entry.Loop ? count > (int)(lastTime / ANIMATION_DURATION) : lastTime < ANIMATION_DURATION && entry.Time >= ANIMATION_DURATION;
				if (completed && Complete != null)
				{
					Complete(this, i, count);
				}
			}
		}
	}
}
