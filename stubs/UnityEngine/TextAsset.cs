// Stand-in for UnityEngine.TextAsset: the text of a Resources .txt file.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string mText;

		public TextAsset(string text)
		{
			mText = text;
		}

		public string text
		{
			get { return mText; }
		}
	}
}
