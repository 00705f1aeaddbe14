// Stand-in for the Spine runtime's TrackEntry: one animation playing on a track.
namespace Spine
{
	public class TrackEntry
	{
		readonly string mAnimationName;

		internal TrackEntry(string animationName, bool loop)
		{
			mAnimationName = animationName;
			Loop = loop;
		}

		public string AnimationName
		{
			get { return mAnimationName; }
		}

		public bool Loop { get; set; }

		// Seconds played; setting 0 restarts it.
		public float Time { get; set; }
	}
}
