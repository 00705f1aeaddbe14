/*
 * Shows a message, two labelled buttons and a currency icon with an amount, all from
 * DialogDataYesNoCurrency. No plays a click sound and yes plays a purchase sound; each then runs
 * its callback if there is one and closes the dialog. SetData looks up the icon in the item drop
 * def for the given type and formats the amount by type. OnDestroy clears the callbacks here and
 * in the data.
 */
using TMPro;

public class DialogYesNoCurrency : DialogBase
{
	public TextMeshPro messageLabel;
	public tk2dUIItem noButton;
	public tk2dUIItem yesButton;

	public TextMeshPro noButtonLabel;
	public TextMeshPro yesButtonLabel;

	public tk2dSprite currencySprite;
	public TextMeshPro currencyAmountLabel;
	
	private System.Action mOnButtonNoClicked;
	private System.Action mOnButtonYesClicked;
	
	//--CONSTRUCTION--
	public DialogYesNoCurrency()
	{
	}
	
	private void OnEnable()
	{
		noButton.OnClick += HandleNoClicked;
		yesButton.OnClick += HandleYesClicked;
	}
	
	private void OnDisable()
	{
		noButton.OnClick -= HandleNoClicked;
		yesButton.OnClick -= HandleYesClicked;
	}
	
	
	private void HandleNoClicked()
	{
		Session.Log("Clicked no for yes/no currency dialog");

		// The sound plays before the callback runs and before the dialog closes.
		SoundEffect.Play("button_click");

		if(mOnButtonNoClicked != null)
		{
			mOnButtonNoClicked();
		}
		
		Singleton<ModalDialogManager>.Instance.CloseDialog();
	}
	
	private void HandleYesClicked()
	{
		Session.Log("Clicked yes for yes/no currency dialog");

		SoundEffect.Play("purchase");

		if(mOnButtonYesClicked != null)
		{
			mOnButtonYesClicked();
		}
		
		Singleton<ModalDialogManager>.Instance.CloseDialog();
	}
	
	//--EXTERNAL METHODS--
	public override void SetData (IGuiData dialogData)
	{
		base.SetData(dialogData);
		
		DialogDataYesNoCurrency dialogDataYesNoCurrency = dialogData as DialogDataYesNoCurrency;
		messageLabel.text = dialogDataYesNoCurrency.text;
		
		mOnButtonNoClicked = dialogDataYesNoCurrency.buttonNoClicked;
		mOnButtonYesClicked = dialogDataYesNoCurrency.buttonYesClicked;
		
		noButtonLabel.text = dialogDataYesNoCurrency.buttonNoText;
		yesButtonLabel.text = dialogDataYesNoCurrency.buttonYesText;

		// The enum's integer value is used as the item drop def id.
		DefItemDrop itemDropDef = Singleton<DefDataManager>.Instance.GetItemDropDef((int)dialogDataYesNoCurrency.itemDropType);
		currencySprite.SetSprite(itemDropDef.spriteNameUiSpriteCollection);

		switch(dialogDataYesNoCurrency.itemDropType)
		{
		// Coins and active fossils go through SpecialFormat, while diamonds print as a plain
		// number.
		case ItemDropType.COIN:
			currencyAmountLabel.text = dialogDataYesNoCurrency.currencyAmount.SpecialFormat();
			break;
		case ItemDropType.DIAMOND:
			currencyAmountLabel.text = dialogDataYesNoCurrency.currencyAmount.ToString();
			break;
		case ItemDropType.ACTIVE_FOSSIL:
			currencyAmountLabel.text = dialogDataYesNoCurrency.currencyAmount.SpecialFormat();
			break;
		default:
			// Any other type logs an error and leaves the amount label with whatever text it
			// already had.
			Debug.LogError("DialogYesNoCurrency.SetData unhandled ItemDropType {0} specified", dialogDataYesNoCurrency.itemDropType);
			break;
		}
	}
	
	//--INTERNAL METHODS--
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		mOnButtonNoClicked = null;
		mOnButtonYesClicked = null;
		DialogDataYesNoCurrency dataYesNoCurrency = dialogData as DialogDataYesNoCurrency;
		dataYesNoCurrency.buttonNoClicked = null;
		dataYesNoCurrency.buttonYesClicked = null;
	}
}
