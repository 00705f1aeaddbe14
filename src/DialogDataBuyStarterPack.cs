/// <summary>
/// Carries the store item offered by the starter pack dialog and the transition type used to show
/// it.
/// </summary>
public class DialogDataBuyStarterPack : DialogDataBase
{
	public DefCashStoreItem starterPackCashStoreItemDef;

	//--CONSTRUCTION--
	public DialogDataBuyStarterPack(DefCashStoreItem starterPackCashStoreItemDef, UiTransitionType transitionType) : base()
	{
		prefabName = "DialogBuyStarterPack";
		this.starterPackCashStoreItemDef = starterPackCashStoreItemDef;
		this.transitionType = transitionType;
	}
}
