/// <summary>
/// Base of popup data: names the popup prefab to instantiate and its transition.
/// </summary>
public class PopupDataBase : IGuiData
{
	public string prefabName { get; protected set; }
	public UiTransitionType transitionType { get; protected set; }
}
