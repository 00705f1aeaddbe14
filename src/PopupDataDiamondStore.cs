/// <summary>
/// Data for PopupDiamondStore.
/// </summary>
public class PopupDataDiamondStore : PopupDataBase
{
	//--CONSTRUCTION--
	public PopupDataDiamondStore(UiTransitionType transitionType)
	{
		this.prefabName = "PopupDiamondStore";
		this.transitionType = transitionType;
	}
}
