/*
 * Shows one hero skill in a list and lets the player unlock or upgrade it with money. Initialize
 * takes the definition and its data, then sets the overlay, level label and sold-out visibility
 * from the data. The first click on an unbought skill buys it and raises the unlock event. Later
 * clicks raise the level and raise the upgrade event. Both kinds of click spend the cost read
 * before the change. RefreshUi rewrites the labels for the locked, bought and unbought states. It
 * ends with MoneyModified, which disables the button when it can't be used or afforded.
 */
using UnityEngine;

public class HeroSkillListItem : BaseListItem
{
	/// <summary>
	/// Raised once, when the skill is first bought, carrying the definition's defId.
	/// </summary>
	public delegate void HeroSkillUnlockPurchased(int heroSkillDefId);
	/// <summary>
	/// Raised on each later level-up click, carrying the definition's defId.
	/// </summary>
	public delegate void HeroSkillUpgraded(int heroSkillDefId);

	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public GameObject soldOutCheckmark;
	public tk2dBaseSprite darkOverlaySprite;
	public tk2dUIItem upgradeButtonUiItem;
	public TMPro.TextMeshPro upgradeButtonLabel;
	public TMPro.TextMeshPro costLabel;
	public UpDownDisabledButton upgradeUpDownDisabledButton;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro effectLabel;
	public TMPro.TextMeshPro levelLabel;

	private DefHeroSkill mHeroSkillDef;
	private DataHeroSkill mHeroSkillData;
	/// <summary>
	/// Records that the overlay was shown at Initialize, so RefreshUi hides it once the skill
	/// unlocks.
	/// </summary>
	private bool mShowingDarkOverlaySprite;

	public static event HeroSkillUpgraded OnHeroSkillUpgraded;
	public static event HeroSkillUnlockPurchased OnHeroSkillUnlockPurchased;

	void OnEnable()
	{
		upgradeButtonUiItem.OnClick += HandleUpgradeButtonClicked;
	}

	void OnDisable()
	{
		upgradeButtonUiItem.OnClick -= HandleUpgradeButtonClicked;
	}

	/// <summary>
	/// Must run before any refresh or click, since those read the definition and data stored here.
	/// </summary>
	public void Initialize(DefHeroSkill heroSkillDef)
	{
		mHeroSkillDef = heroSkillDef;
		mHeroSkillData = heroSkillDef.heroSkillData;

		iconSprite.SetSprite(heroSkillDef.iconName);

		// A locked skill shows the overlay and hides its level label.
		if (!mHeroSkillData.isUnlocked)
		{
			// If locked, hide the level label.
			darkOverlaySprite.gameObject.SetActive(true);
			mShowingDarkOverlaySprite = true;
			levelLabel.gameObject.SetActive(false);
		}
		else
		{
			darkOverlaySprite.gameObject.SetActive(false);

			// Only show the level label once purchased.
			if (mHeroSkillData.isPurchased)
			{
				levelLabel.gameObject.SetActive(true);
			}
			else
			{
				levelLabel.gameObject.SetActive(false);
			}
		}

		nameLabel.text = mHeroSkillDef.name;

		// A sold-out skill shows the checkmark in place of the upgrade button.
		if (mHeroSkillData.soldOut)
		{
			soldOutCheckmark.SetActive(true);
			upgradeButtonUiItem.gameObject.SetActive(false);
		}
		else
		{
			soldOutCheckmark.SetActive(false);
			upgradeButtonUiItem.gameObject.SetActive(true);
		}

		RefreshUi();
		MoneyModified(PlayerDataManager.Instance.curMoney);
	}

	void HandleUpgradeButtonClicked()
	{
		// Read before the level or purchase state changes, so the charge is the price shown when
		// clicked.
		double curCost = mHeroSkillData.upgradeCost;
		bool isUnlockPurchase = false;

		if (mHeroSkillData.isPurchased)
		{
			mHeroSkillData.level++;
		}
		else
		{
			// This click is the purchase itself, so the level stays unchanged.
			mHeroSkillData.isPurchased = true;
			isUnlockPurchase = true;

			// The first purchase of any skill turns on the flag that shows the hero skills panel
			// in the list.
			if (!PlayerDataManager.Instance.FlagIsSet(FlagType.SHOW_HERO_SKILLS_PANEL_IN_LIST))
			{
				PlayerDataManager.Instance.SetFlag(FlagType.SHOW_HERO_SKILLS_PANEL_IN_LIST);
			}
		}

		PlayerDataManager.Instance.SpendMoney(curCost);

		// The sold-out state is checked after the change, so the button hides on the click that
		// sells the skill out.
		if (mHeroSkillData.soldOut)
		{
			soldOutCheckmark.SetActive(true);
			upgradeButtonUiItem.gameObject.SetActive(false);
		}

		RefreshUi();

		// The purchase click raises the unlock event, later clicks the upgrade event.
		if (isUnlockPurchase)
		{
			// Checked before raising, since raising an event with no subscribers would throw.
			if (OnHeroSkillUnlockPurchased != null)
				OnHeroSkillUnlockPurchased(mHeroSkillDef.defId);
		}
		else
		{
			if (OnHeroSkillUpgraded != null)
				OnHeroSkillUpgraded(mHeroSkillDef.defId);
		}
	}

	public void MoneyModified(double totalMoney)
	{
		// Unlocked and below maxLevel, the button is enabled only if money covers the cost. For
		// example, money 100 against a cost of 150 disables it. At maxLevel the button stays
		// disabled.
		if (!mHeroSkillData.isUnlocked)
		{
			upgradeUpDownDisabledButton.disabled = true;
		}
		else
		{
			if (mHeroSkillData.level < mHeroSkillDef.maxLevel)
			{
				upgradeUpDownDisabledButton.disabled = totalMoney < mHeroSkillData.upgradeCost;
			}
			else
			{
				upgradeUpDownDisabledButton.disabled = true;
			}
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
		// Effect.
		effectLabel.text = mHeroSkillDef.description;

		// Level.
		levelLabel.text = L.Get("HeroLevel").Replace("[num]", mHeroSkillData.level.ToString());

		// Upgrade button.
		if (mHeroSkillData.soldOut)
		{
		}
		else
		{
			if (mHeroSkillData.isUnlocked)
			{
				if (mHeroSkillData.isPurchased)
				{
					upgradeButtonLabel.text = L.Get("HeroSkillUpgradeButton_" + mHeroSkillDef.defId).Replace("[value]", mHeroSkillDef.effectIncreasePerLevel.ToString());
					costLabel.text = mHeroSkillData.upgradeCost.SpecialFormat();

					// After the first purchase the level is still startLevel, and this is where
					// the level label is shown.
					if (mHeroSkillData.level == mHeroSkillDef.startLevel)
					{
						levelLabel.gameObject.SetActive(true);
					}
				}
				else
				{
					upgradeButtonLabel.text = L.Get("HeroSkillUpgradeButtonNotPurchased");
					costLabel.text = mHeroSkillData.upgradeCost.SpecialFormat();
				}
			}
			else
			{
				// A locked skill names the hero level that unlocks it and shows a cost of 0.
				upgradeButtonLabel.text = L.Get("HeroSkillUpgradeButtonLocked").Replace("[level]", mHeroSkillDef.heroLevelUnlockedAt.ToString());
				costLabel.text = "0";
			}
		}


		// Hide the dark overlay once the skill has become unlocked.
		if (mShowingDarkOverlaySprite && mHeroSkillData.isUnlocked)
		{
			// The overlay hides only once, on the first refresh after the skill unlocks.
			darkOverlaySprite.gameObject.SetActive(false);
			mShowingDarkOverlaySprite = false;
		}

		// Called last, so every refresh also updates whether the button is enabled for the current
		// money.
		MoneyModified(PlayerDataManager.Instance.curMoney);
	}
}
