// Stand-in for the Spine runtime's Skeleton: keeps the skin the character wears.
namespace Spine
{
	public class Skeleton
	{
		string mSkinName;

		public string SkinName
		{
			get { return mSkinName; }
		}

		public void SetSkin(string skinName)
		{
			mSkinName = skinName;
		}
	}
}
