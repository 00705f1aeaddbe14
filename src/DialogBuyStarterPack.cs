/*
 * Offers a starter pack store item, showing its name and localized price from the data given to
 * SetData. No closes the dialog. Purchase closes it, then asks the IAP manager to buy the item,
 * with PurchaseCompletedCB as the completion callback. OnDestroy clears the item reference held in
 * the data.
 */
using TMPro;

public class DialogBuyStarterPack : DialogBase
{
	public TextMeshPro headingLabel;

	public tk2dUIItem noButton;
	public tk2dUIItem purchaseButton;

	public TextMeshPro currencyLabel;

	private DefCashStoreItem mStarterPackCashStoreItemDef;

	//--CONSTRUCTION--
	public DialogBuyStarterPack()
	{
	}

	private void OnEnable()
	{
		noButton.OnClick += HandleNoClicked;
		purchaseButton.OnClick += HandlePurchaseClicked;
	}

	private void OnDisable()
	{
		noButton.OnClick -= HandleNoClicked;
		purchaseButton.OnClick -= HandlePurchaseClicked;
	}


	private void HandleNoClicked()
	{
		Session.Log("Clicked no for buy starter pack dialog");

		Singleton<ModalDialogManager>.Instance.CloseDialog();
	}

	private void HandlePurchaseClicked()
	{
		Session.Log("Clicked purchase for buy starter pack dialog");

		Singleton<ModalDialogManager>.Instance.CloseDialog();
		Singleton<IapManager>.Instance.AttemptPurchase(mStarterPackCashStoreItemDef, PurchaseCompletedCB);
	}

	//--EVENT HANDLERS--
	private void PurchaseCompletedCB(string itemId, bool success)
	{
		// Runs for success and failure alike and ignores both arguments, calling CloseDialog again
		// after the call made on the purchase click.
		Singleton<ModalDialogManager>.Instance.CloseDialog();
	}

	//--EXTERNAL METHODS--
	public override void SetData (IGuiData dialogData)
	{
		base.SetData(dialogData);
		
		DialogDataBuyStarterPack dataBuyStarterPack = dialogData as DialogDataBuyStarterPack;
		mStarterPackCashStoreItemDef = dataBuyStarterPack.starterPackCashStoreItemDef;

		headingLabel.text = mStarterPackCashStoreItemDef.name;
		currencyLabel.text = mStarterPackCashStoreItemDef.localizedPrice;
	}

	//--INTERNAL METHODS--
	protected override void OnDestroy()
	{
		base.OnDestroy();
		DialogDataBuyStarterPack dataBuyStarterPack = dialogData as DialogDataBuyStarterPack;
		dataBuyStarterPack.starterPackCashStoreItemDef = null;
	}
}
