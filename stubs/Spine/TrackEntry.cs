// Stand-in for the Spine runtime's TrackEntry: one animation playing on a track.
namespace Spine
{
	public class TrackEntry
	{
		readonly string mAnimationName;
		readonly bool mLoop;

		internal TrackEntry(string animationName, bool loop)
		{
			mAnimationName = animationName;
			mLoop = loop;
		}

		public string AnimationName
		{
			get { return mAnimationName; }
		}

		public bool Loop
		{
			get { return mLoop; }
		}

		// Seconds played.
		public float Time { get; set; }
	}
}
