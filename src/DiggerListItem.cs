using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row for one digger: its name, level, damage and the cost of the next buy-quantity levels, a
/// level-up button and a button opening the digger's details.
/// </summary>
public class DiggerListItem : BaseListItem
{
	public delegate void DiggerFirstLevelPurchased(int diggerDefId);
	public delegate void DiggerUpgradeUnlocked();

	public static event DiggerFirstLevelPurchased OnDiggerFirstLevelPurchased;
	public static event DiggerUpgradeUnlocked OnDiggerUpgradeUnlocked;

	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro levelLabel;
	public TMPro.TextMeshPro dpsLabel;
	public TMPro.TextMeshPro costLabel;
	public tk2dUIItem levelUpButtonUiItem;
	public UpDownDisabledButton levelUpUpDownDisabledButton;
	public tk2dUIItem detailsButtonUiItem;
	/// <summary>
	/// One icon a digger upgrade, in upgrade order; an icon shows once its upgrade is bought.
	/// </summary>
	public List<tk2dSprite> upgradeIconSprites;

	private DefDigger mDiggerDef;
	private DataDigger mDiggerData;

	public int diggerDefId { get { return mDiggerDef.defId; } }

	private void OnEnable()
	{
		levelUpButtonUiItem.OnClick += HandleLevelUpButtonClicked;
		detailsButtonUiItem.OnClick += HandleDetailsButtonClicked;
	}

	private void OnDisable()
	{
		levelUpButtonUiItem.OnClick -= HandleLevelUpButtonClicked;
		detailsButtonUiItem.OnClick -= HandleDetailsButtonClicked;
	}

	public void Initialize(DefDigger diggerDef)
	{
		mDiggerDef = diggerDef;
		mDiggerData = diggerDef.diggerData;

		iconSprite.SetSprite(diggerDef.iconName);
		nameLabel.text = diggerDef.name;

		RefreshUi();
		RefreshUpgradeIconsUi();
	}

	/// <summary>
	/// The cost shown and checked is for the current buy quantity of levels.
	/// </summary>
	public void MoneyModified(double totalMoney)
	{
		double cost = PlayerDataManager.Instance.CostForDiggerLevels(mDiggerDef, ClickGame.Instance.buyQuantity);
		costLabel.text = cost.SpecialFormat();
		levelUpUpDownDisabledButton.disabled = totalMoney < cost;
	}

	private void HandleLevelUpButtonClicked()
	{
		int numLevels = ClickGame.Instance.buyQuantity;
		if (!PlayerDataManager.Instance.CanAffordPurchaseWithMoney(PlayerDataManager.Instance.CostForDiggerLevels(mDiggerDef, numLevels)))
		{
			return;
		}

		bool firstLevel = mDiggerData.level == 0;
		int numUnlockedUpgrades = mDiggerDef.numUnlockedDiggerUpgrades;

		// Spends the money, unlocks the upgrades the new level reaches (setting the buy-all flag)
		// and recalculates DPS.
		PlayerDataManager.Instance.LevelUpDigger(mDiggerDef, numLevels);

		RefreshUi();

		if (firstLevel && OnDiggerFirstLevelPurchased != null)
		{
			OnDiggerFirstLevelPurchased(mDiggerDef.defId);
		}

		if (mDiggerDef.numUnlockedDiggerUpgrades > numUnlockedUpgrades && OnDiggerUpgradeUnlocked != null)
		{
			OnDiggerUpgradeUnlocked();
		}
	}

	private void HandleDetailsButtonClicked()
	{
		PopupDataDiggerDetails popupData = new PopupDataDiggerDetails(mDiggerDef, UiTransitionType.None);
		PopupManager.Instance.ShowPopupOnStack<PopupDiggerDetails>(popupData);
	}

	public void RefreshUpgradeIconsUi()
	{
		List<DefDiggerUpgrade> diggerUpgradeDefs = mDiggerDef.diggerUpgradeDefs;
		for (int i = 0; i < upgradeIconSprites.Count; i++)
		{
			bool purchased = i < diggerUpgradeDefs.Count && diggerUpgradeDefs[i].diggerUpgradeData.isPurchased;
			if (purchased)
			{
				upgradeIconSprites[i].SetSprite(diggerUpgradeDefs[i].iconName);
			}
			upgradeIconSprites[i].gameObject.SetActive(purchased);
		}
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
		Player player = ClickGame.Instance.player;

		levelLabel.text = L.Get("DiggerLevel").Replace("[num]", mDiggerData.level.ToString());
		dpsLabel.text = L.Get("DiggerDamage").Replace("[num]", System.Math.Round(mDiggerData.currentDpsNoMultipliers * player.DpsMultiplierForDigger(mDiggerDef.defId) * player.totalDiggerDamageMultiplier).SpecialFormat());

		MoneyModified(PlayerDataManager.Instance.curMoney);
	}
}
