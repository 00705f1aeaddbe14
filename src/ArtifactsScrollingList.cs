/*
 * Builds a vertical list of a buy-artifacts entry followed by the unlocked artifacts, sorted by
 * unlockOrder. Each purchase appends a new entry and passes the bought definition to every
 * artifact entry. Fossil changes pass the current fossil count to every entry. After the build,
 * one hire-benefactors tutorial may be scheduled, anchored to the buy entry. The first tutorial is
 * shown if unviewed. Otherwise the second is shown if it is unviewed and the prestige stat is
 * above 0.9.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArtifactsScrollingList : BaseVerticalScrollingList
{
    public GameObject buyArtifactsTutorialListItemPrefab;

    /// <summary>
    /// Set by AddBuyArtifactsListItem before any tutorial is scheduled, so the delayed actions can
    /// read its position.
    /// </summary>
    private BuyArtifactsTutorialListItem mBuyArtifactsTutorialListItem;
    /// <summary>
    /// Artifact entries only, without the buy entry, so purchase and fossil updates reach just
    /// these.
    /// </summary>
    private List<ArtifactListItem> mArtifactListItems = new List<ArtifactListItem>();

	//=========================================================================================
	// MonoBehaviour functions.
	//=========================================================================================

	protected override void OnEnable()
	{
        base.OnEnable();
        PlayerDataManager.OnFossilsModified += HandleFossilsModified;
        // Each subscription here has a matching removal in OnDisable.
        PopupBuyArtifacts.OnArtifactPurchased += HandleArtifactPurchased;
        AdMediationManagerMobile.OnRewardedVideoWatched += HandleRewardedVideoWatched;
	}

	void OnDisable()
	{
        PlayerDataManager.OnFossilsModified -= HandleFossilsModified;
        PopupBuyArtifacts.OnArtifactPurchased -= HandleArtifactPurchased;
        AdMediationManagerMobile.OnRewardedVideoWatched -= HandleRewardedVideoWatched;
	}

	//=========================================================================================
	// Event handlers.
	//=========================================================================================

	void HandleRewardedVideoWatched()
	{
        RefreshUiAllItems();
	}

	void HandleArtifactPurchased(int artifactDefId)
	{
        // Create list item.
        DefArtifact artifactDef = DefDataManager.Instance.GetArtifactDef(artifactDefId);
		// The new entry goes at the end, after the entries sorted by unlockOrder during the build.
		AddListItem(artifactDef);

        // Kick off side effects of activating the artifact.
        for (int i = 0; i < mArtifactListItems.Count; i++)
        {
            // The bought definition reaches every entry, including the one just added.
            mArtifactListItems[i].ApplyArtifactEffectIfJustUnlocked(artifactDef);
        }
	}

    void HandleFossilsModified()
    {
        for (int i = 0; i < mArtifactListItems.Count; i++)
        {
            // Reads the current count from PlayerDataManager and ignores the event's arguments.
            mArtifactListItems[i].FossilsModified(PlayerDataManager.Instance.curFossils);
        }
    }

	//=========================================================================================
	// Member functions.
	//=========================================================================================

	protected override void AddInitialItems()
	{
		// Added before the artifacts, so the buy entry heads the list and exists before the
		// tutorial anchors on it.
		AddBuyArtifactsListItem();

        List<DataArtifact> dataArtifacts = new List<DataArtifact>();

        List<DefArtifact> curDefs = DefDataManager.Instance.GetArtifactDefs();
        foreach (DefArtifact def in curDefs)
        {
            // Only unlocked artifacts get entries at build time.
            if (def.artifactData.unlocked)
            {
                dataArtifacts.Add(def.artifactData);
            }
        }

        // Puts entries in ascending unlockOrder. For example, orders 3, 1, 2 become 1, 2, 3.
        // List.Sort is not stable, so entries with equal orders can come out in any order.
        dataArtifacts.Sort(SortByUnlockOrder);

        for (int i = 0; i < dataArtifacts.Count; i++)
        {
            AddListItem(dataArtifacts[i].artifactDef);
        }

        // Only one tutorial is scheduled per build, because the second is tried only once the
        // first has been viewed.
        if (!PlayerDataManager.Instance.TutorialHasBeenViewed(TutorialType.HIRE_BENEFACTORS_1))
        {
            this.CallActionDelayed(() =>
            {
                TutorialManager.Instance.ShowTutorialOnlyTryOnce(TutorialType.HIRE_BENEFACTORS_1,
                    mBuyArtifactsTutorialListItem.bgSprite.transform.GetPositionX() + 112f,    // Custom offset.
                    mBuyArtifactsTutorialListItem.bgSprite.transform.GetPositionY() + 15f); // Custom offset.
            });
        }
        else if(!PlayerDataManager.Instance.TutorialHasBeenViewed(TutorialType.HIRE_BENEFACTORS_2) 
            && PlayerDataManager.Instance.ReadStat(GameStatType.NUM_TIMES_PRESTIGED) > 0.9)
        {
            // Reached only when the prestige stat read exceeds 0.9. A count of 1 or more passes
            // and 0 does not.
            this.CallActionDelayed(() =>
            {
                TutorialManager.Instance.ShowTutorialOnlyTryOnce(TutorialType.HIRE_BENEFACTORS_2,
                    mBuyArtifactsTutorialListItem.bgSprite.transform.GetPositionX() + 112f,    // Custom offset.
                    mBuyArtifactsTutorialListItem.bgSprite.transform.GetPositionY() + 15f); // Custom offset.
            });
        }
	}

    /// <summary>
    /// Compares unlockOrder alone and returns -1, 1 or 0.
    /// </summary>
    private int SortByUnlockOrder(DataArtifact object1, DataArtifact object2)
    {
        if (object1.unlockOrder < object2.unlockOrder)
        {
            return -1;
        }
        else if (object1.unlockOrder > object2.unlockOrder)
        {
            return 1;
        }

        return 0;
    }

	private void AddListItem(DefArtifact artifactDef)
	{
        ArtifactListItem artifactListItem = Helpers.CreateInstance<ArtifactListItem>(listItemPrefab, transform);
        artifactListItem.Initialize(artifactDef);
		AddItem(artifactListItem);
        mArtifactListItems.Add(artifactListItem);
	}

    private void AddBuyArtifactsListItem()
    {
        // Kept in a field, unlike other tutorial entries, because both tutorials read its
        // position.
        mBuyArtifactsTutorialListItem = Helpers.CreateInstance<BuyArtifactsTutorialListItem>(buyArtifactsTutorialListItemPrefab, transform);
        mBuyArtifactsTutorialListItem.Initialize();
        AddItem(mBuyArtifactsTutorialListItem);
    }
}
