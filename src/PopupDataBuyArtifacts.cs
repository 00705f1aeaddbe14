/// <summary>
/// Data for PopupBuyArtifacts.
/// </summary>
public class PopupDataBuyArtifacts : PopupDataBase
{
	//--CONSTRUCTION--
	public PopupDataBuyArtifacts(UiTransitionType transitionType)
	{
		this.prefabName = "PopupBuyArtifacts";
		this.transitionType = transitionType;
	}
}
