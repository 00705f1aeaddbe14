/*
 * Provides a list row that sells the starter pack through the in-app purchase manager. Initialize
 * takes the pack definition from that manager. Based on the player's saved flag, it shows either
 * the buy button with the localized price or a sold-out checkmark. A click starts the purchase,
 * and the callback updates the row and closes the popup.
 */
using UnityEngine;
using TMPro;

public class BuyStarterPackListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dUIItem buyButtonUiItem;
	public GameObject soldOutCheckmark;
	public TextMeshPro nameLabel;
	public TextMeshPro buyButtonLabel;
	public TextMeshPro currencyLabel;

	private DefCashStoreItem mStarterPackCashStoreItemDef;

	private void OnEnable()
	{
		buyButtonUiItem.OnClick += HandleBuyButtonClicked;
	}
	
	private void OnDisable()
	{
		buyButtonUiItem.OnClick -= HandleBuyButtonClicked;
	}

	public void Initialize()
	{
		// Must be set before any click, because the handler passes this definition to
		// AttemptPurchase.
		mStarterPackCashStoreItemDef = Singleton<IapManager>.Instance.starterPackCashStoreItemDef;

		if( Singleton<PlayerDataManager>.Instance.starterPackPurchased )
		{
			buyButtonUiItem.gameObject.SetActive( false );
			soldOutCheckmark.SetActive( true );
		}
		else
		{
			buyButtonUiItem.gameObject.SetActive( true );
			soldOutCheckmark.SetActive( false );
			
			buyButtonLabel.text = L.Get( "ButtonBuy" );
			// Labels are filled only in this branch, since the button that shows them is hidden
			// once the pack is bought.
			currencyLabel.text = mStarterPackCashStoreItemDef.localizedPrice;
		}

		nameLabel.text = mStarterPackCashStoreItemDef.name;
		
		RefreshUi();
	}
	
	private void HandleBuyButtonClicked()
	{
		Singleton<IapManager>.Instance.AttemptPurchase( mStarterPackCashStoreItemDef, PurchaseCompletedCB );
	}
	
	private void PurchaseCompletedCB( string itemId, bool success )
	{
		// Runs first and runs whether or not the purchase succeeded.
		Singleton<ModalDialogManager>.Instance.CloseDialog();

		if( success )
		{
			buyButtonUiItem.gameObject.SetActive( false );
			soldOutCheckmark.SetActive( true );
		}
		
		// The popup is dismissed even after a failed purchase, so the row is not left on screen in
		// either case.
		Singleton<PopupManager>.Instance.DismissPopup();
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
	}
}
