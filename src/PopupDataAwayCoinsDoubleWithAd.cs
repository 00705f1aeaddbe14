/// <summary>
/// Data for PopupAwayCoinsDoubleWithAd.
/// </summary>
public class PopupDataAwayCoinsDoubleWithAd : PopupDataBase
{
	//--CONSTRUCTION--
	public PopupDataAwayCoinsDoubleWithAd(UiTransitionType transitionType)
	{
		this.prefabName = "PopupAwayCoinsDoubleWithAd";
		this.transitionType = transitionType;
	}
}
