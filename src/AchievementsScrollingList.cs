/*
 * Builds a vertical list of one tutorial entry followed by one entry per achievement definition,
 * and keeps those entries current. AddInitialItems adds the tutorial entry and then calls
 * CheckAndAddAchievementListItems, which adds the achievement entries only once a player flag is
 * set. It also schedules the achievements tutorial, anchored to the first entry. Each later enable
 * repeats that check, so entries can still appear if the flag was set while the list was hidden.
 * Level-up and resume events, plus an Update timer that fires about once a second, refresh every
 * item.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsScrollingList : BaseVerticalScrollingList
{
	/// <summary>
	/// Update refreshes all items once this many seconds have built up.
	/// </summary>
	private const float ACHIEVEMENTS_UI_REFRESH_FREQUENCY_SECONDS = 1f;

	public GameObject achievementsTutorialListItemPrefab;

	/// <summary>
	/// Set at the end of AddInitialItems, so OnEnable re-checks for items only after the first
	/// build.
	/// </summary>
	private bool mInitialized;
	/// <summary>
	/// Seconds built up since the last timed refresh, carrying any remainder past a refresh.
	/// </summary>
	private float mCurTimeS = 0f;
	/// <summary>
	/// Holds only the achievement entries, not the tutorial entry, so Count and index 0 refer to
	/// achievements alone.
	/// </summary>
	private List<AchievementListItem> mAchievementListItems = new List<AchievementListItem>();

	//=========================================================================================
	// MonoBehaviour functions.
	//=========================================================================================

	protected override void OnEnable()
	{
        base.OnEnable();
        // Each subscription here is undone in OnDisable, so a disabled list receives no events.
        AchievementManager.OnAchievementLeveledUp += HandleAchievementLeveledUp;
        BuildingManager.OnApplicationResumed += HandleApplicationResumed;

        if (mInitialized)
        {
            // Picks up achievement entries whose flag was set while this list was disabled.
            CheckAndAddAchievementListItems();
        }
	}

	void OnDisable()
	{
        AchievementManager.OnAchievementLeveledUp -= HandleAchievementLeveledUp;
        BuildingManager.OnApplicationResumed -= HandleApplicationResumed;
	}

	//=========================================================================================
	// Event handlers.
	//=========================================================================================

	void HandleAchievementLeveledUp()
	{
        // Items are added before the refresh, so a newly added entry is refreshed in the same
        // pass.
        CheckAndAddAchievementListItems();
		RefreshUiAllItems();
	}

	void HandleApplicationResumed()
	{
		RefreshUiAllItems();
	}

	//=========================================================================================
	// Member functions.
	//=========================================================================================

	protected override void AddInitialItems()
	{
		// Added first, so the tutorial entry comes before every achievement entry in the list.
		AddTutorialListItem();

        CheckAndAddAchievementListItems();

		mInitialized = true;
	}

    private void CheckAndAddAchievementListItems()
    {
        // The empty-list check makes the add all-or-nothing, so repeated calls never duplicate the
        // entries once they exist.
        if (mAchievementListItems.Count == 0 && PlayerDataManager.Instance.FlagIsSet(FlagType.SHOW_ACHIEVEMENT_LIST_ITEMS))
        {
            List<DefAchievement> curDefs = DefDataManager.Instance.GetAchievementDefs();
            foreach (DefAchievement def in curDefs)
            {
                AddListItem(def);
            }
        }

        // Runs on every call while the tutorial is unviewed, and needs at least one entry to
        // anchor on.
        if (mAchievementListItems.Count > 0 && !PlayerDataManager.Instance.TutorialHasBeenViewed(TutorialType.ACHIEVEMENTS))
        {
            ScrollImmediate(0.0f);

            // The anchor position is read when the delayed action runs, not when it is scheduled,
            // so it reflects the scroll just made.
            this.CallActionDelayed(() =>
            {
                TutorialManager.Instance.ShowTutorialOnlyTryOnce(TutorialType.ACHIEVEMENTS,
                    mAchievementListItems[0].bgSprite.transform.GetPositionX(),
                    mAchievementListItems[0].bgSprite.transform.GetPositionY() + 35f );    // Custom offset.
            });
        }
    }

	private void AddListItem(DefAchievement achievementDef)
	{
        AchievementListItem achievementListItem = Helpers.CreateInstance<AchievementListItem>(listItemPrefab, transform);
        achievementListItem.Initialize(achievementDef);
		AddItem(achievementListItem);
        // Tracked apart from the base list so the tutorial anchor and the empty check see only
        // achievement entries.
        mAchievementListItems.Add(achievementListItem);
	}

    private void AddTutorialListItem()
    {
        AchievementsTutorialListItem achievementsTutorialListItem = Helpers.CreateInstance<AchievementsTutorialListItem>(achievementsTutorialListItemPrefab, transform);
        achievementsTutorialListItem.Initialize();
        AddItem(achievementsTutorialListItem);
    }

	void Update()
	{
		mCurTimeS += Time.deltaTime;

		if (mCurTimeS >= ACHIEVEMENTS_UI_REFRESH_FREQUENCY_SECONDS)
		{
			// Subtracting keeps the overshoot. For example, 1.02 built-up seconds refresh once and
			// leave 0.02 toward the next refresh.
			mCurTimeS -= ACHIEVEMENTS_UI_REFRESH_FREQUENCY_SECONDS;
			RefreshUiAllItems();
		}
	}
}
