/*
 * Builds a vertical list of one ad-reward tutorial entry followed by one entry per ad-reward
 * definition, shown once a player flag allows. AddInitialItems adds the tutorial entry, runs the
 * flag-gated add and marks the list as initialized. Later enables and watched rewarded videos run
 * the same add again. When the ad-rewards tutorial is still unviewed, it is scheduled at an offset
 * from the first reward entry. Diamond changes are passed to each reward entry with the new total.
 * Video-watched and reward-unlocked events refresh all items.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdRewardsScrollingList : BaseVerticalScrollingList
{
	public GameObject listTutorialListItemPrefab;

	/// <summary>
	/// Becomes true only after AddInitialItems, so OnEnable does not add items before the first
	/// build.
	/// </summary>
	private bool mInitialized;
	/// <summary>
	/// Reward entries only, without the tutorial entry, used for the empty check, the tutorial
	/// anchor and forwarding diamond totals.
	/// </summary>
	private List<AdRewardListItem> mAdRewardListItems = new List<AdRewardListItem>();

	//=========================================================================================
	// MonoBehaviour functions.
	//=========================================================================================

	protected override void OnEnable()
	{
        base.OnEnable();
        AdMediationManagerMobile.OnRewardedVideoWatched += HandleRewardedVideoWatched;
        PlayerDataManager.OnDiamondsModified += HandleDiamondsModified;
		// All three subscriptions are paired with removals in OnDisable.
		AdRewardListItem.OnAdRewardUnlocked += HandleAdRewardUnlocked;

        if (mInitialized)
        {
            // Adds reward entries whose flag was set while the list was disabled.
            CheckAndAddAdRewardListItems();
        }
	}

	void OnDisable()
	{
        AdMediationManagerMobile.OnRewardedVideoWatched -= HandleRewardedVideoWatched;
        PlayerDataManager.OnDiamondsModified -= HandleDiamondsModified;
		AdRewardListItem.OnAdRewardUnlocked -= HandleAdRewardUnlocked;
	}

	//=========================================================================================
	// Event handlers.
	//=========================================================================================

	void HandleRewardedVideoWatched()
	{
        // Runs the flag-gated add before refreshing, so entries added here are refreshed too.
        CheckAndAddAdRewardListItems();
        RefreshUiAllItems();
	}

	void HandleDiamondsModified(int totalDiamonds, int deltaDiamonds)
	{
		for (int i = 0; i < mAdRewardListItems.Count; i++)
		{
			// Passes only the new total; the change amount is not used.
			mAdRewardListItems[i].DiamondsModified(totalDiamonds);
		}
	}

	void HandleAdRewardUnlocked()
	{
		RefreshUiAllItems();
	}

	//=========================================================================================
	// Member functions.
	//=========================================================================================

	protected override void AddInitialItems()
	{
		// Added first, so the tutorial entry sits above the reward entries.
		AddTutorialListItem();

        CheckAndAddAdRewardListItems();

		mInitialized = true;
	}

    private void CheckAndAddAdRewardListItems()
    {
        // Entries are added only while none exist, so repeat calls add nothing once the list is
        // filled.
        if (mAdRewardListItems.Count == 0 && PlayerDataManager.Instance.FlagIsSet(FlagType.SHOW_AD_REWARD_LIST_ITEMS))
        {
            List<DefAdReward> curDefs = DefDataManager.Instance.GetAdRewardDefs();
            foreach (DefAdReward def in curDefs)
            {
                AddListItem(def);
            }
        }

        // Needs at least one reward entry, because the tutorial position is taken from the first
        // one.
        if (mAdRewardListItems.Count > 0 && !PlayerDataManager.Instance.TutorialHasBeenViewed(TutorialType.AD_REWARDS))
        {
            ScrollImmediate(0.0f);

            // Evaluated when the delayed action runs, so the entry's position comes after the
            // scroll to 0.
            this.CallActionDelayed(() =>
            {
                TutorialManager.Instance.ShowTutorialOnlyTryOnce(TutorialType.AD_REWARDS,
                    mAdRewardListItems[0].bgSprite.transform.GetPositionX() - 90f,
                    mAdRewardListItems[0].bgSprite.transform.GetPositionY() + 20f);    // Custom offset.
            });
        }
    }

	private void AddListItem(DefAdReward adRewardDef)
	{
        AdRewardListItem adRewardListItem = Helpers.CreateInstance<AdRewardListItem>(listItemPrefab, transform);
        adRewardListItem.Initialize(adRewardDef);
		AddItem(adRewardListItem);
        // Added to both the base list and the local list used for the anchor and diamond updates.
        mAdRewardListItems.Add(adRewardListItem);
	}

    private void AddTutorialListItem()
    {
        ListTutorialListItem listTutorialListItem = Helpers.CreateInstance<ListTutorialListItem>(listTutorialListItemPrefab, transform);
        // Uses fixed icon and text keys instead of a prefab of its own, unlike the achievements
        // list.
        listTutorialListItem.Initialize("tutorial_icon_ad_reward", L.Get("AdRewardTutorialTitle"), L.Get("AdRewardTutorialDesc"));
        AddItem(listTutorialListItem);
    }
}
