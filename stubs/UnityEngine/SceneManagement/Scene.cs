// Stand-in for UnityEngine.SceneManagement.Scene: a loaded scene's name.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string mName;

		public Scene(string name)
		{
			mName = name;
		}

		public string name
		{
			get { return mName; }
		}
	}
}
