/*
 * Provides a list row for one cash-store item sold through the in-app purchase manager. Initialize
 * binds the row to an item definition and its purchase record. It shows the purchase button only
 * if the item has never been bought. The purchase callback closes the modal dialog, switches to
 * the sold-out checkmark on success, and refreshes the description and price text.
 */
using UnityEngine;
using TMPro;

public class CashStorePlayerStatModListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;

	public tk2dUIItem purchaseButtonUiItem;
	public GameObject soldOutCheckmark;

	public TextMeshPro costLabel;
	public TextMeshPro nameLabel;
	public TextMeshPro descLabel;

	private DefCashStoreItem mCashStoreItemDef;
	private DataCashStoreItem mCashStoreItemData;

	private void OnEnable()
	{
		purchaseButtonUiItem.OnClick += HandlePurchaseButtonClicked;
	}

	private void OnDisable()
	{
		purchaseButtonUiItem.OnClick -= HandlePurchaseButtonClicked;
	}
	
	public void Initialize( DefCashStoreItem cashStoreItemDef )
	{
		mCashStoreItemDef = cashStoreItemDef;
		// The data record supplies only numPurchased here. The definition supplies the icon, name,
		// description and price.
		mCashStoreItemData = cashStoreItemDef.cashStoreItemData;
		
		iconSprite.SetSprite( cashStoreItemDef.iconName );
		
		nameLabel.text = mCashStoreItemDef.name;
		
		// Any count above zero marks the item sold out, so the row offers each item for a single
		// purchase. A count of 0 shows the button.
		if( mCashStoreItemData.numPurchased > 0 )
		{
			purchaseButtonUiItem.gameObject.SetActive( false );
			soldOutCheckmark.SetActive( true );
		}
		else
		{
			purchaseButtonUiItem.gameObject.SetActive( true );
			soldOutCheckmark.SetActive( false );
		}
		
		RefreshUi();
	}
	
	private void HandlePurchaseButtonClicked()
	{
		// AttemptPurchase is handed PurchaseCompletedCB, which runs when the purchase reports
		// success or failure.
		Singleton<IapManager>.Instance.AttemptPurchase( mCashStoreItemDef, PurchaseCompletedCB );
	}
	
	private void PurchaseCompletedCB( string itemId, bool success )
	{
		Singleton<ModalDialogManager>.Instance.CloseDialog();
		
		if( success )
		{
			purchaseButtonUiItem.gameObject.SetActive( false );
			soldOutCheckmark.SetActive( true );
		}
		
		// RefreshUi only rewrites the text labels; the button and checkmark state has already been
		// set above.
		RefreshUi();
	}
	
	public override float GetWidth()
	{
		return( bgSprite.dimensions.x * transform.localScale.x );
	}
	
	public override float GetHeight()
	{
		return( bgSprite.dimensions.y * transform.localScale.y );
	}
	
	public override void RefreshUi()
	{
		// RefreshUi reads the stored definition, so calling it before Initialize would dereference
		// a null field.
		descLabel.text = mCashStoreItemDef.description;
		costLabel.text = mCashStoreItemDef.localizedPrice;
	}
}
