/// <summary>
/// Carries a yes/no dialog that also shows a currency amount. itemDropType picks the sprite,
/// through the item drop defs, and also how currencyAmount is formatted. Text, button labels and
/// callbacks work as in the plain yes/no data; either callback may be null, and DialogYesNoCurrency
/// clears both when it is destroyed.
/// </summary>
public class DialogDataYesNoCurrency : DialogDataBase
{
	public ItemDropType itemDropType;
	public double currencyAmount;

	public string text;
	public System.Action buttonNoClicked;
	public System.Action buttonYesClicked;
	public string buttonNoText;
	public string buttonYesText;
	
	//--CONSTRUCTION--
	public DialogDataYesNoCurrency(ItemDropType itemDropType,
								   double currencyAmount,
	                       		   string text,
	                       		   System.Action buttonNoClicked,
	                       		   System.Action buttonYesClicked,
	                       		   string buttonNoText,
	                       		   string buttonYesText,
	                       		   UiTransitionType transitionType
	                       		  ) : base()
	{
		prefabName = "DialogYesNoCurrency";
		this.itemDropType = itemDropType;
		this.currencyAmount = currencyAmount;
		this.text = text;
		this.buttonNoClicked = buttonNoClicked;
		this.buttonYesClicked = buttonYesClicked;
		this.buttonNoText = buttonNoText;
		this.buttonYesText = buttonYesText;
		this.transitionType = transitionType;
	}
}
