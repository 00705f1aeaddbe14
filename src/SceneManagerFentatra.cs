using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by name.
/// </summary>
public class SceneManagerFentatra : MonoBehaviour
{
	/// <summary>
	/// showLoadingScreen asks for a loading screen between the scenes; the scene loads at once
	/// either way.
	/// </summary>
	public void ChangeScene(string sceneName, bool showLoadingScreen)
	{
		Session.Log("Change scene: {0}", sceneName);
		SceneManager.LoadScene(sceneName);
	}
}
