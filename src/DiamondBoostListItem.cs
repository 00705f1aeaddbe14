/*
 * Shows one diamond boost in a store list. Initialize sets the fixed icon and name, then RefreshUi
 * sets the description, the cost and the buy button state. A click checks the diamonds again,
 * spends them, and picks the effect by the boost's defId.
 */
using UnityEngine;

/// <summary>
/// Store row for a diamond boost: enabled when the diamonds cover its cost; buying spends them and
/// gives the boost at once.
/// </summary>
public class DiamondBoostListItem : BaseListItem
{
	private const float CRITICAL_HITS_DURATION_S = 30f;

	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descLabel;
	public TMPro.TextMeshPro costLabel;
	public tk2dUIItem buyButtonUiItem;
	public UpDownDisabledButton buyUpDownDisabledButton;

	private DefDiamondBoost mDiamondBoostDef;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means a disabled row gets no clicks and a
	/// re-enabled row is not subscribed twice.
	/// </summary>
	private void OnEnable()
	{
		buyButtonUiItem.OnClick += HandleBuyButtonClicked;
	}

	private void OnDisable()
	{
		buyButtonUiItem.OnClick -= HandleBuyButtonClicked;
	}

	public void Initialize(DefDiamondBoost diamondBoostDef)
	{
		mDiamondBoostDef = diamondBoostDef;

		iconSprite.SetSprite(diamondBoostDef.iconName);
		nameLabel.text = diamondBoostDef.name;

		RefreshUi();
	}

	public void DiamondsModified(int totalDiamonds)
	{
		// Disabled only when strictly short: with 50 diamonds and a cost of 50 the button stays
		// enabled.
		buyUpDownDisabledButton.disabled = totalDiamonds < mDiamondBoostDef.diamondCost;
	}

	private void HandleBuyButtonClicked()
	{
		// Checked again at click time, because the button state only changes when DiamondsModified
		// runs.
		if (!PlayerDataManager.Instance.CanAffordPurchaseWithDiamonds(mDiamondBoostDef.diamondCost))
		{
			return;
		}

		PlayerDataManager.Instance.SpendDiamonds(mDiamondBoostDef.diamondCost);

		// The case is chosen by defId, so the row order in the DefDiamondBoost sheet decides which
		// effect each boost gives.
		switch (mDiamondBoostDef.defId)
		{
		case 0: // instant fossils
			PlayerDataManager.Instance.AddFossils(mDiamondBoostDef.rewardAmount);
			break;
		case 1: // instant coins
			// The coin reward is split over at most
			// MAX_COIN_ITEM_DROPS_FOR_DIAMOND_BOOST_AND_AWAY_COINS drops.
			ClickGame.Instance.CreateItemDrops(ItemDropType.COIN, mDiamondBoostDef.rewardAmount, Constants.MAX_COIN_ITEM_DROPS_FOR_DIAMOND_BOOST_AND_AWAY_COINS);
			break;
		case 2: // critical hits for a while
			ClickGame.Instance.player.ActivateCriticalHits(CRITICAL_HITS_DURATION_S);
			break;
		case 3: // hero skills ready again
			ClickGame.Instance.gameHud.heroSkillManager.ResetCooldowns();
			break;
		}

		if (Constants.LOG_ANALYTICS) { Singleton<AnalyticsManager>.Instance.LogDiamondBoostPurchaseComplete(mDiamondBoostDef); }
	}

	public override float GetWidth()
	{
		// Sizes come from the background sprite scaled by the row's local scale.
		return bgSprite.dimensions.x * transform.localScale.x;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		descLabel.text = mDiamondBoostDef.description;
		costLabel.text = mDiamondBoostDef.diamondCost.ToString();

		DiamondsModified(PlayerDataManager.Instance.curDiamonds);
	}
}
