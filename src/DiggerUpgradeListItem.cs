/*
 * Shows one digger upgrade as a row with its icon, name and description, plus either a buy button
 * with its cost or a sold-out checkmark. Initialize caches the definition and its save data before
 * RefreshUi, which reads that data to choose between the two. MoneyModified keeps the button's
 * disabled look in step with the player's money. A click checks the upgrade's state again before
 * buying.
 */
using UnityEngine;

/// <summary>
/// Row for one digger upgrade in the details popup; it can be bought once unlocked.
/// </summary>
public class DiggerUpgradeListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descLabel;
	public TMPro.TextMeshPro costLabel;
	public tk2dUIItem purchaseButtonUiItem;
	public UpDownDisabledButton purchaseUpDownDisabledButton;
	public GameObject soldOutCheckmark;

	private DefDiggerUpgrade mDiggerUpgradeDef;
	private DataDiggerUpgrade mDiggerUpgradeData;

	private void OnEnable()
	{
		purchaseButtonUiItem.OnClick += HandlePurchaseButtonClicked;
	}

	private void OnDisable()
	{
		purchaseButtonUiItem.OnClick -= HandlePurchaseButtonClicked;
	}

	public void Initialize(DefDiggerUpgrade diggerUpgradeDef)
	{
		mDiggerUpgradeDef = diggerUpgradeDef;
		mDiggerUpgradeData = diggerUpgradeDef.diggerUpgradeData;

		iconSprite.SetSprite(diggerUpgradeDef.iconName);
		nameLabel.text = diggerUpgradeDef.name;
		descLabel.text = diggerUpgradeDef.description;

		RefreshUi();
	}

	/// <summary>
	/// Disabled while locked or when money is below the cost.
	/// </summary>
	public void MoneyModified(double totalMoney)
	{
		// With the upgrade unlocked and a cost of 500, money of 499 disables the button and 500
		// enables it. A locked upgrade stays disabled however much money there is.
		purchaseUpDownDisabledButton.disabled = !mDiggerUpgradeData.isUnlocked || totalMoney < mDiggerUpgradeDef.cost;
	}

	private void HandlePurchaseButtonClicked()
	{
		// Repeats the disabled-state checks and adds isPurchased, so a click never buys an upgrade
		// that is locked, already owned or too costly.
		if (!mDiggerUpgradeData.isUnlocked || mDiggerUpgradeData.isPurchased || !PlayerDataManager.Instance.CanAffordPurchaseWithMoney(mDiggerUpgradeDef.cost))
		{
			return;
		}

		PlayerDataManager.Instance.PurchaseDiggerUpgrade(mDiggerUpgradeDef, true);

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
		// Once the upgrade is bought, the button is hidden, so its cost and the player's money no
		// longer matter to this row.
		if (mDiggerUpgradeData.isPurchased)
		{
			purchaseButtonUiItem.gameObject.SetActive(false);
			soldOutCheckmark.SetActive(true);
		}
		else
		{
			purchaseButtonUiItem.gameObject.SetActive(true);
			soldOutCheckmark.SetActive(false);
			costLabel.text = mDiggerUpgradeDef.cost.SpecialFormat();
			MoneyModified(PlayerDataManager.Instance.curMoney);
		}
	}
}
