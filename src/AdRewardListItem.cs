/*
 * Row for one ad reward, bound to its definition and saved data. RefreshUi derives the icon,
 * progress and visible buttons from availableToClaim, claimed and the ads still needed. The click
 * handlers check that state again before acting. Claim marks the reward and unlocks the next one
 * in GetAdRewardDefs order. DiamondsModified greys out the skip button when the diamonds fall
 * short of its cost.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row for one ad reward: locked, being earned with ads (or paid for in diamonds), ready to claim,
/// or claimed. Claiming unlocks the next reward.
/// </summary>
public class AdRewardListItem : BaseListItem
{
	public delegate void AdRewardUnlocked();
	public static event AdRewardUnlocked OnAdRewardUnlocked;

	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro descLabel;
	public TMPro.TextMeshPro progressLabel;
	public tk2dUIItem claimButtonUiItem;
	public tk2dUIItem skipButtonUiItem;
	public UpDownDisabledButton skipUpDownDisabledButton;
	public TMPro.TextMeshPro skipCostLabel;
	public GameObject claimedCheckmark;

	private DefAdReward mAdRewardDef;
	private DataAdReward mAdRewardData;

	private void OnEnable()
	{
		// Handlers attach in OnEnable and detach in OnDisable, so a disabled row takes no clicks
		// and is never subscribed twice.
		claimButtonUiItem.OnClick += HandleClaimButtonClicked;
		skipButtonUiItem.OnClick += HandleSkipButtonClicked;
	}

	private void OnDisable()
	{
		claimButtonUiItem.OnClick -= HandleClaimButtonClicked;
		skipButtonUiItem.OnClick -= HandleSkipButtonClicked;
	}

	public void Initialize(DefAdReward adRewardDef)
	{
		mAdRewardDef = adRewardDef;
		mAdRewardData = adRewardDef.adRewardData;

		descLabel.text = adRewardDef.description;

		RefreshUi();
	}

	public void DiamondsModified(int totalDiamonds)
	{
		skipUpDownDisabledButton.disabled = totalDiamonds < skipCostDiamonds;
	}

	private void HandleClaimButtonClicked()
	{
		// This repeats the condition under which RefreshUi shows the claim button.
		if (!mAdRewardData.availableToClaim || mAdRewardData.claimed || numAdsRemaining > 0)
		{
			return;
		}

		Claim();
	}

	private void HandleSkipButtonClicked()
	{
		int cost = skipCostDiamonds;
		// The cost is read once and reused for the affordability check and the spend, so both use
		// the same price.
		if (!mAdRewardData.availableToClaim || mAdRewardData.claimed || !PlayerDataManager.Instance.CanAffordPurchaseWithDiamonds(cost))
		{
			return;
		}

		PlayerDataManager.Instance.SpendDiamonds(cost);
		if (Constants.LOG_ANALYTICS) { Singleton<AnalyticsManager>.Instance.LogAdRewardPaidToSkip(mAdRewardDef, cost); }

		Claim();
	}

	/// <summary>
	/// The claimed reward counts in the player's stats from now on; the next reward is unlocked.
	/// </summary>
	private void Claim()
	{
		mAdRewardData.claimed = true;
		ClickGame.Instance.player.RecalculateDps();
		RefreshUi();

		List<DefAdReward> adRewardDefs = DefDataManager.Instance.GetAdRewardDefs();
		// Example: claiming the reward at index 2 of five unlocks index 3. Claiming the last one
		// gives a nextIndex equal to Count, so nothing is unlocked or announced.
		int nextIndex = adRewardDefs.IndexOf(mAdRewardDef) + 1;
		if (nextIndex < adRewardDefs.Count)
		{
			// Only the next reward's data changes here; its row is not refreshed by this call.
			adRewardDefs[nextIndex].adRewardData.availableToClaim = true;

			if (OnAdRewardUnlocked != null)
			{
				OnAdRewardUnlocked();
			}
		}
	}

	private int numAdsRemaining
	{
		get
		{
			// Extra ads never make this negative: 5 required with 7 watched gives 0.
			return System.Math.Max(0, mAdRewardDef.numAdsRequired - mAdRewardData.numAdsWatched);
		}
	}

	private int skipCostDiamonds
	{
		get
		{
			// Example: 3 ads left at 10 diamonds per ad costs 30; the cost is 0 once all ads are
			// watched.
			return mAdRewardDef.diamondCostPerAd * numAdsRemaining;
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
		bool unlocked = mAdRewardData.availableToClaim;
		bool claimed = mAdRewardData.claimed;
		bool earned = numAdsRemaining == 0;

		iconSprite.SetSprite(unlocked ? mAdRewardDef.iconNameAvailableToClaim : mAdRewardDef.iconNameLocked);
		// The watched count is capped, so 7 of 5 shows as 5 / 5.
		progressLabel.text = System.Math.Min(mAdRewardData.numAdsWatched, mAdRewardDef.numAdsRequired).ToString() + " / " + mAdRewardDef.numAdsRequired.ToString();

		claimedCheckmark.SetActive(claimed);
		// While unlocked and unclaimed, exactly one button shows: claim once the ads are earned,
		// skip before that. Neither shows when the reward is locked or claimed.
		claimButtonUiItem.gameObject.SetActive(unlocked && !claimed && earned);
		skipButtonUiItem.gameObject.SetActive(unlocked && !claimed && !earned);

		skipCostLabel.text = skipCostDiamonds.ToString();
		// The skip cost may have changed, so the disabled state is checked again against the
		// current diamonds.
		DiamondsModified(PlayerDataManager.Instance.curDiamonds);
	}
}
