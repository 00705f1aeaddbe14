/// <summary>
/// Scenes by name; the first is the default scene SceneStartup loads.
/// </summary>
public enum SceneType
{
	SceneClickGame,
	SceneStartup
}
