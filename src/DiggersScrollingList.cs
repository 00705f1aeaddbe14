/*
 * Shows the digger list: a tutorial item, then unlocked diggers once the SHOW_DIGGER_LIST_ITEMS
 * flag is set, plus a single buy-all-upgrades item that is kept last. The flag is set here the
 * first time the player can afford digger 0's base cost while it is still at level 0. Buying a
 * digger's first level unlocks the next digger, inserts its item before the buy-all item and
 * raises OnDiggerUnlocked. Other events redraw all items, refresh upgrade icons or pass the money
 * total on. As in the other lists, mInitialized stops OnEnable from checking items before
 * AddInitialItems has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiggersScrollingList : BaseVerticalScrollingList {
    
    public delegate void DiggerUnlocked(DataDigger diggerData);
    /// <summary>
    /// Raised after the newly unlocked digger's item has been added, with that digger's data.
    /// </summary>
    public static event DiggerUnlocked OnDiggerUnlocked;
    
    public GameObject listTutorialListItemPrefab;
    
    public GameObject buyAllDiggerUpgradesListItemPrefab;
    /// <summary>
    /// Null until SHOW_PURCHASE_ALL_DIGGER_UPGRADES_LIST_ITEM is set; created once, then moved to
    /// the end whenever a digger item is added.
    /// </summary>
    BuyAllDiggerUpgradesListItem mBuyAllDiggerUpgradesListItem;
    
    bool mInitialized;
    List<DiggerListItem> mDiggerListItems = new List<DiggerListItem>();
    
    protected override void OnEnable() {
        base.OnEnable();
        
        PlayerDataManager.OnMoneyModified += HandleMoneyModified;
        DiggerListItem.OnDiggerFirstLevelPurchased += HandleDiggerFirstLevelPurchased;
        DiggerListItem.OnDiggerUpgradeUnlocked += HandleDiggerUpgradeUnlocked;
        Player.OnDiggerDamageMultiplierModified += HandleDiggerDamageMultiplierModified;
        PlayerDataManager.OnNumberFormatToggled += HandleNumberFormatToggled;
        PopupDiggerDetails.OnDiggerDetailsPopupClosed += HandleDiggerDetailsPopupClosed;
        BuyAllDiggerUpgradesListItem.OnDiggerUpgradesPurchased += HandleDiggerUpgradesPurchased;
        ClickGame.OnBuyQuantityModified += HandleBuyQuantityModified;
        
        if (mInitialized) {
            CheckAndAddDiggerListItems();
        }
    }
                
    void OnDisable() {
        PlayerDataManager.OnMoneyModified -= HandleMoneyModified;
        DiggerListItem.OnDiggerFirstLevelPurchased -= HandleDiggerFirstLevelPurchased;
        DiggerListItem.OnDiggerUpgradeUnlocked -= HandleDiggerUpgradeUnlocked;
        Player.OnDiggerDamageMultiplierModified -= HandleDiggerDamageMultiplierModified;
        PlayerDataManager.OnNumberFormatToggled -= HandleNumberFormatToggled;
        PopupDiggerDetails.OnDiggerDetailsPopupClosed -= HandleDiggerDetailsPopupClosed;
        BuyAllDiggerUpgradesListItem.OnDiggerUpgradesPurchased -= HandleDiggerUpgradesPurchased;
        ClickGame.OnBuyQuantityModified -= HandleBuyQuantityModified;
    }
    
    /// <summary>
    /// A money change can make digger 0 affordable and so set the show flag, which is why the check
    /// runs before money is forwarded.
    /// </summary>
    void HandleMoneyModified(double totalMoney, double deltaMoney) {
        CheckAndAddDiggerListItems();
        
        for (int i = 0; i < mDiggerListItems.Count; i++) {
            mDiggerListItems[i].MoneyModified(totalMoney);
        }
    }
    
    /// <summary>
    /// Assumes digger ids are consecutive, since the next digger is fetched as diggerDefId + 1.
    /// Nothing happens for the final digger or when the next digger is already unlocked, so
    /// repeated events add no duplicates.
    /// </summary>
    void HandleDiggerFirstLevelPurchased(int diggerDefId) {
        DataDigger diggerData = Singleton<PlayerDataManager>.Instance.GetDiggerData(diggerDefId);
        if (!diggerData.isFinalDigger && !diggerData.nextDiggerUnlocked) {
            DataDigger nextDiggerData = Singleton<PlayerDataManager>.Instance.GetDiggerData(diggerDefId + 1);
            
            if (mBuyAllDiggerUpgradesListItem != null) {
                // Taking the buy-all item out and adding it back after the new digger keeps it at
                // the end of the list.
                RemoveItemAtIndex(GetItemIndex(mBuyAllDiggerUpgradesListItem), false);
            }
            
            // Set here before the item is created, so the unlocked state is stored in the player
            // data and not only in the list.
            nextDiggerData.isUnlocked = true;
            AddListItem(nextDiggerData.diggerDef);
            
            if (mBuyAllDiggerUpgradesListItem != null) {
                AddItem(mBuyAllDiggerUpgradesListItem);
            }
            
            // The null check covers the case with no subscribers.
            if (OnDiggerUnlocked != null) {
                OnDiggerUnlocked(nextDiggerData);
            }
        }
    }
    
    void HandleDiggerUpgradeUnlocked() {
        CheckAndAddBuyAllUpgradesListItem();
        
        // Unlike the delayed tutorial in CheckAndAddDiggerListItems, this one is shown immediately
        // after ScrollImmediate(1), 15 units above the buy-all item's background.
        if (mBuyAllDiggerUpgradesListItem != null && !Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.BUY_ALL_DIGGER_UPGRADES)) {
            ScrollImmediate(1);
            Singleton<TutorialManager>.Instance.ShowTutorialOnlyTryOnce(TutorialType.BUY_ALL_DIGGER_UPGRADES, 
                mBuyAllDiggerUpgradesListItem.bgSprite.transform.GetPositionX(),
                mBuyAllDiggerUpgradesListItem.bgSprite.transform.GetPositionY() + 15
            );
        }
    }
    
    void HandleDiggerDamageMultiplierModified() {
        RefreshUiAllItems();
    }
    
    void HandleNumberFormatToggled(bool useScientificNotation) {
        RefreshUiAllItems();
    }
    
    /// <summary>
    /// Redraws every item, but refreshes upgrade icons only on the item whose diggerDefId matches
    /// the closed popup.
    /// </summary>
    void HandleDiggerDetailsPopupClosed(int diggerDefId) {
        RefreshUiAllItems();
        
        for (int i = 0; i < mDiggerListItems.Count; i++) {
            if (mDiggerListItems[i].diggerDefId == diggerDefId) {
                mDiggerListItems[i].RefreshUpgradeIconsUi();
            }
        }
    }
    
    /// <summary>
    /// With zero purchases nothing is refreshed; otherwise icons on every digger item are
    /// refreshed.
    /// </summary>
    void HandleDiggerUpgradesPurchased(int numPurchased) {
        if (numPurchased > 0) {
            RefreshUiAllItems();
            
            for (int i = 0; i < mDiggerListItems.Count; i++) {
                mDiggerListItems[i].RefreshUpgradeIconsUi();
            }
        }
    }
    
    /// <summary>
    /// A buy quantity change reuses MoneyModified with the current money total, so items refresh as
    /// they do on a money change.
    /// </summary>
    void HandleBuyQuantityModified(int buyQuantity) {
        double totalMoney = Singleton<PlayerDataManager>.Instance.curMoney;
        for (int i = 0; i < mDiggerListItems.Count; i++) {
            mDiggerListItems[i].MoneyModified(totalMoney);
        }
    }
    
    protected override void AddInitialItems() {
        AddTutorialListItem();
        
        // Digger List Items
        CheckAndAddDiggerListItems();
        
        mInitialized = true;
    }
    
    void CheckAndAddDiggerListItems() {
        // The flag is only ever set here, never cleared. Once digger 0 at level 0 becomes
        // affordable, the items stay shown even if money later drops.
        DataDigger diggerData0 = Singleton<PlayerDataManager>.Instance.GetDiggerData(0);
        if (diggerData0.level == 0 && Singleton<PlayerDataManager>.Instance.CanAffordPurchaseWithMoney(diggerData0.diggerDef.baseCost) &&
            !Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_DIGGER_LIST_ITEMS)) {
            Singleton<PlayerDataManager>.Instance.SetFlag(FlagType.SHOW_DIGGER_LIST_ITEMS);
        }
        
        // Built once while the list is empty, adding only unlocked diggers; the tutorial points
        // 112 right and 15 up from the first item's background.
        if (mDiggerListItems.Count == 0 && Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_DIGGER_LIST_ITEMS)) {
            foreach (DefDigger diggerDef in Singleton<DefDataManager>.Instance.GetDiggerDefs()) {
                if (diggerDef.diggerData.isUnlocked) {
                    AddListItem(diggerDef);
                }
            }
        
            if (!Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.LEVEL_UP_DIGGER)) {
                this.CallActionDelayed(() => {
                    Singleton<TutorialManager>.Instance.ShowTutorialOnlyTryOnce(TutorialType.LEVEL_UP_DIGGER, 
                        mDiggerListItems[0].bgSprite.transform.GetPositionX() + 112,
                        mDiggerListItems[0].bgSprite.transform.GetPositionY() + 15
                    );
                });
            }
        }
        
        // Runs on every call, even when digger items already exist.
        CheckAndAddBuyAllUpgradesListItem();
    }
    
    /// <summary>
    /// The null check keeps the list to a single buy-all item.
    /// </summary>
    void CheckAndAddBuyAllUpgradesListItem() {
        if (mBuyAllDiggerUpgradesListItem == null && Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_PURCHASE_ALL_DIGGER_UPGRADES_LIST_ITEM)) {
            AddBuyAllDiggerUpgradesListItem();
        }
    }
	
	void AddListItem(DefDigger diggerDef) {
		DiggerListItem listItem = listItemPrefab.CreateInstance<DiggerListItem>(transform);
        listItem.Initialize(diggerDef);
		AddItem(listItem);
        listItem.transform.SetLocalPositionZ(-2.5f);
		
		mDiggerListItems.Add(listItem);
	}
    
    void AddBuyAllDiggerUpgradesListItem() {
        BuyAllDiggerUpgradesListItem listItem = buyAllDiggerUpgradesListItemPrefab.CreateInstance<BuyAllDiggerUpgradesListItem>(transform);
        listItem.Initialize();
        AddItem(listItem);
        
        // Kept so that HandleDiggerFirstLevelPurchased can remove and re-add it around new digger
        // items.
        mBuyAllDiggerUpgradesListItem = listItem;
    }
    
    void AddTutorialListItem() {
        ListTutorialListItem listItem = listTutorialListItemPrefab.CreateInstance<ListTutorialListItem>(transform);
        listItem.Initialize("tutorial_icon_diggers", L.Get("DiggersTutorialTitle"), L.Get("DiggersTutorialDesc"));
        AddItem(listItem);
    }
}
