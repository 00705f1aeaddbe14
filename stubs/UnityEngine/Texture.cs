// Stand-in for UnityEngine.Texture: an image of a size.
namespace UnityEngine
{
	public class Texture : Object
	{
		protected int mWidth;
		protected int mHeight;

		public int width
		{
			get { return mWidth; }
		}

		public int height
		{
			get { return mHeight; }
		}
	}
}
