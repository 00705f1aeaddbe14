/// <summary>
/// Data for PopupDiggerDetails: the digger whose details are shown.
/// </summary>
public class PopupDataDiggerDetails : PopupDataBase
{
	public DefDigger diggerDef;

	//--CONSTRUCTION--
	public PopupDataDiggerDetails(DefDigger diggerDef, UiTransitionType transitionType)
	{
		this.prefabName = "PopupDiggerDetails";
		this.diggerDef = diggerDef;
		this.transitionType = transitionType;
	}
}
