/// <summary>
/// Base of modal dialog data: names the dialog prefab to instantiate and its transition.
/// </summary>
public class DialogDataBase : IGuiData
{
	public string prefabName { get; protected set; }
	public UiTransitionType transitionType { get; protected set; }
}
