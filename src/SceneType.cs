/// <summary>
/// Scenes by name; SceneStartup loads the default, the first.
/// </summary>
public enum SceneType
{
	SceneClickGame
}
