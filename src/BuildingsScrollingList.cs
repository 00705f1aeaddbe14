/*
 * Shows a scrolling list of buildings that starts with a tutorial item and adds one item per
 * building definition once the player flag SHOW_BUILDING_LIST_ITEMS is set. Event handlers keep
 * the items current. A diamond change may create the items and then passes the new total to each
 * one, while level-ups and application resumes redraw every item. Update ticks once per second to
 * refresh build-time text. OnEnable re-checks for items only after AddInitialItems has set
 * mInitialized.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingsScrollingList : BaseVerticalScrollingList {
    
    public GameObject listTutorialListItemPrefab;
    
    /// <summary>
    /// Stays false until AddInitialItems finishes, so OnEnable does not try to add building items
    /// before the initial items exist.
    /// </summary>
    bool mInitialized = false;
    /// <summary>
    /// Seconds accumulated since the last build-time refresh; keeps the fractional remainder
    /// between ticks.
    /// </summary>
    float mCurTimeS;
    List<BuildingListItem> mBuildingListItems = new List<BuildingListItem>();
    
    /// <summary>
    /// Handlers are removed again in OnDisable, so items react to game events only while this list
    /// is enabled.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
        
        PlayerDataManager.OnDiamondsModified += HandleDiamondsModified;
        BuildingManager.OnBuildingLeveledUp += HandleBuildingLeveledUp;
        BuildingManager.OnApplicationResumed += HandleApplicationResumed;
        
        if (mInitialized) {
            CheckAndAddBuildingListItems();
        }
    }
                
    void OnDisable() {
        PlayerDataManager.OnDiamondsModified -= HandleDiamondsModified;
        BuildingManager.OnBuildingLeveledUp -= HandleBuildingLeveledUp;
        BuildingManager.OnApplicationResumed -= HandleApplicationResumed;
    }
    
    /// <summary>
    /// The item check runs first so that items created by this same diamond change also receive the
    /// new total.
    /// </summary>
    void HandleDiamondsModified(int totalDiamonds, int deltaDiamonds) {
        CheckAndAddBuildingListItems();
        
        for (int i = 0; i < mBuildingListItems.Count; i++) {
            mBuildingListItems[i].DiamondsModified(totalDiamonds);
        }
    }
    
    void HandleBuildingLeveledUp(int buildingDefId) {
        RefreshUiAllItems();
    }
    
    /// <summary>
    /// Build-time text is refreshed at once instead of waiting up to a second for the next Update
    /// tick.
    /// </summary>
    void HandleApplicationResumed() {
        for (int i = 0; i < mBuildingListItems.Count; i++) {
            mBuildingListItems[i].RefreshBuildTimeUi();
        }
        
        RefreshUiAllItems();
    }
    
    protected override void AddInitialItems() {
        AddTutorialListItem();
        
        // Building List Items
        CheckAndAddBuildingListItems();
        
        mInitialized = true;
    }
    
    void CheckAndAddBuildingListItems() {
        // The Count == 0 test means items are built only once, in the order GetBuildingDefs
        // returns; later calls add nothing.
        if (mBuildingListItems.Count == 0 && Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_BUILDING_LIST_ITEMS)) {
            foreach (DefBuilding buildingDef in Singleton<DefDataManager>.Instance.GetBuildingDefs()) {
                AddListItem(buildingDef);
            }
        }
        
        // Runs on every call while items exist and the BUILDINGS tutorial is unviewed; the
        // position is read inside the delayed action, 35 units above the first item's background.
        if (mBuildingListItems.Count > 0 && !Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.BUILDINGS)) {
            ScrollImmediate(0);
            this.CallActionDelayed(() => {
                Singleton<TutorialManager>.Instance.ShowTutorialOnlyTryOnce(TutorialType.BUILDINGS, 
                    mBuildingListItems[0].bgSprite.transform.GetPositionX(),
                    mBuildingListItems[0].bgSprite.transform.GetPositionY() + 35
                );
            });
        }
    }
	
	void AddListItem(DefBuilding buildingDef) {
		BuildingListItem listItem = listItemPrefab.CreateInstance<BuildingListItem>(transform);
        listItem.Initialize(buildingDef);
		AddItem(listItem);
		
		mBuildingListItems.Add(listItem);
	}
    
    void AddTutorialListItem() {
        ListTutorialListItem listItem = listTutorialListItemPrefab.CreateInstance<ListTutorialListItem>(transform);
        listItem.Initialize("tutorial_icon_buildings", L.Get("BuildingsTutorialTitle"), L.Get("BuildingsTutorialDesc"));
        AddItem(listItem);
    }
    
    /// <summary>
    /// Subtracting 1 rather than resetting keeps the average at one refresh per second: frames of
    /// 0.6 s and 0.5 s sum to 1.1, a refresh fires and 0.1 carries over.
    /// </summary>
    void Update() {
        mCurTimeS += Time.deltaTime;
        if (mCurTimeS >= 1) {
            mCurTimeS--;
         
            for (int i = 0; i < mBuildingListItems.Count; i++) {
                mBuildingListItems[i].RefreshBuildTimeUi();
            }
        }
    }
}
