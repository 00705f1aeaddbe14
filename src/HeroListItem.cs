using UnityEngine;

/// <summary>
/// Row for one hero: its name, level, tap damage and the cost of the next buy-quantity levels, and
/// a level-up button; a hero at level 0 is hired by its first level.
/// </summary>
public class HeroListItem : BaseListItem
{
	public delegate void HeroLevelsPurchased(int heroDefId);

	public static event HeroLevelsPurchased OnHeroLevelsPurchased;

	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro levelLabel;
	public TMPro.TextMeshPro damageLabel;
	public TMPro.TextMeshPro costLabel;
	public tk2dUIItem levelUpButtonUiItem;
	public UpDownDisabledButton levelUpUpDownDisabledButton;

	private DefHero mHeroDef;
	private DataHero mHeroData;

	private void OnEnable()
	{
		levelUpButtonUiItem.OnClick += HandleLevelUpButtonClicked;
	}

	private void OnDisable()
	{
		levelUpButtonUiItem.OnClick -= HandleLevelUpButtonClicked;
	}

	public void Initialize(DefHero heroDef)
	{
		mHeroDef = heroDef;
		mHeroData = heroDef.heroData;

		iconSprite.SetSprite(heroDef.iconName);
		nameLabel.text = heroDef.name;

		RefreshUi();
	}

	/// <summary>
	/// The cost shown and checked is for the current buy quantity of levels.
	/// </summary>
	public void MoneyModified(double totalMoney)
	{
		double cost = mHeroData.CostForLevels(ClickGame.Instance.buyQuantity);
		costLabel.text = cost.SpecialFormat();
		levelUpUpDownDisabledButton.disabled = totalMoney < cost;
	}

	/// <summary>
	/// The level changes before the money is spent, so listeners to the money change see the new level.
	/// </summary>
	private void HandleLevelUpButtonClicked()
	{
		int numLevels = ClickGame.Instance.buyQuantity;
		double cost = mHeroData.CostForLevels(numLevels);
		if (!PlayerDataManager.Instance.CanAffordPurchaseWithMoney(cost))
		{
			return;
		}

		mHeroData.level += numLevels;
		PlayerDataManager.Instance.SpendMoney(cost);

		RefreshUi();

		if (OnHeroLevelsPurchased != null)
		{
			OnHeroLevelsPurchased(mHeroDef.defId);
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
		levelLabel.text = L.Get("HeroLevel").Replace("[num]", mHeroData.level.ToString());
		damageLabel.text = L.Get("HeroDamage").Replace("[num]", System.Math.Round(mHeroDef.totalClickDamageAtLevel(mHeroData.level) * ClickGame.Instance.player.totalHeroDamageMultiplier).SpecialFormat());

		MoneyModified(PlayerDataManager.Instance.curMoney);
	}
}
