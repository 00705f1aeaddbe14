using UnityEngine;
using TMPro;

/// <summary>
/// Store row for a diamond pack bought with real money through the IAP manager.
/// </summary>
public class DiamondPackListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;

	public tk2dUIItem purchaseButtonUiItem;

	public TextMeshPro costLabel;
	public TextMeshPro nameLabel;
	public TextMeshPro descLabel;

	private DefCashStoreItem mCashStoreItemDef;

	private void OnEnable()
	{
		purchaseButtonUiItem.OnClick += HandlePurchaseButtonClicked;
	}

	private void OnDisable()
	{
		purchaseButtonUiItem.OnClick -= HandlePurchaseButtonClicked;
	}

	public void Initialize(DefCashStoreItem cashStoreItemDef)
	{
		mCashStoreItemDef = cashStoreItemDef;

		iconSprite.SetSprite(cashStoreItemDef.iconName);
		nameLabel.text = mCashStoreItemDef.name;

		RefreshUi();
	}

	private void HandlePurchaseButtonClicked()
	{
		Singleton<IapManager>.Instance.AttemptPurchase(mCashStoreItemDef, PurchaseCompletedCB);
	}

	/// <summary>
	/// Closes the waiting dialog whatever the result; the diamonds were given by the IAP manager.
	/// </summary>
	private void PurchaseCompletedCB(string itemId, bool success)
	{
		Singleton<ModalDialogManager>.Instance.CloseDialog();

		RefreshUi();
	}

	public override float GetWidth()
	{
		return bgSprite.dimensions.x * transform.localScale.x;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		descLabel.text = mCashStoreItemDef.description;
		costLabel.text = mCashStoreItemDef.localizedPrice;
	}
}
