// Stand-in for UnityEngine.SceneManagement.SceneManager: a scene is a root object carrying the component of the scene's name.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static Scene sActiveScene = new Scene(string.Empty);

		public static Scene GetActiveScene()
		{
			return sActiveScene;
		}

		// Destroys every root object not kept by DontDestroyOnLoad, then makes the scene's root object
		// (its serialized references filled as for a prefab).
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject go in Engine.sObjects.ToArray())
			{
				if (go.transform.parent is null && !go.mEngineKeep)
				{
					Engine.DestroyNow(go);
				}
			}
			sActiveScene = new Scene(sceneName);
			GameObject root = new GameObject(sceneName);
			System.Type type = Resources.FindComponentType(sceneName);
			if (type != null && !type.IsAbstract)
			{
				root.EngineAddFilled(type, 0);
			}
		}

		internal static void EngineReset()
		{
			sActiveScene = new Scene(string.Empty);
		}
	}
}
