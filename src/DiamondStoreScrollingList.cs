/*
 * Builds the diamond store list in fixed sections, in order: special offers, free diamond actions,
 * diamond boosts, cash stat mods and diamond packs. Each item is created from a prefab under this
 * transform and handed to the base list with AddItem. Which sections and items appear depends on
 * player flags, starter pack state and planet completion, all read once at build time; items are
 * not added or removed afterwards. Only boost items are updated by the event handlers, which
 * forward diamond totals and planet-completion refreshes to them. Scrolling is turned off when the
 * whole content fits.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiamondStoreScrollingList : BaseVerticalScrollingList {
    
    public GameObject cashStorePlayerStatModListItemPrefab;
    public GameObject listHeaderListItemPrefab;
    public GameObject diamondBoostListItemPrefab;
    public GameObject buyStarterPackListItemPrefab;
    public GameObject twitterListItemPrefab;
    public GameObject facebookListItemPrefab;
    public GameObject moreGamesListItemPrefab;
    
    List<DiamondPackListItem> mDiamondPackListItems = new List<DiamondPackListItem>();
    /// <summary>
    /// Boost items are the only list the event handlers walk; the pack and stat-mod lists are only
    /// filled here.
    /// </summary>
    List<DiamondBoostListItem> mDiamondBoostListItems = new List<DiamondBoostListItem>();
    List<CashStorePlayerStatModListItem> mCashStorePlayerStatModListItems = new List<CashStorePlayerStatModListItem>();
    
    protected override void OnEnable() {
        base.OnEnable();
        
        PlayerDataManager.OnStarterPackPurchased += HandleStarterPackPurchased;
        PlayerDataManager.OnDiamondsModified += HandleDiamondsModified;
        ClickGame.OnPlanetCompleted += HandlePlanetCompleted;
    }
    
    void OnDisable() {
        PlayerDataManager.OnStarterPackPurchased -= HandleStarterPackPurchased;
        PlayerDataManager.OnDiamondsModified -= HandleDiamondsModified;
        ClickGame.OnPlanetCompleted -= HandlePlanetCompleted;
    }
    
    /// <summary>
    /// Responds to a starter pack purchase only by calling DismissPopup on PopupManager; no list
    /// item changes.
    /// </summary>
    void HandleStarterPackPurchased() {
        Singleton<PopupManager>.Instance.DismissPopup();
    }
    
    void HandleDiamondsModified(int totalDiamonds, int deltaDiamonds) {
        for (int i = 0; i < mDiamondBoostListItems.Count; i++) {
            mDiamondBoostListItems[i].DiamondsModified(totalDiamonds);
        }
    }
    
    /// <summary>
    /// Existing boost items are refreshed, but none are added or removed, so the completed-planet
    /// filter in AddInitialItems is not re-applied here.
    /// </summary>
    void HandlePlanetCompleted(DefPlanet planetDef) {
        for (int i = 0; i < mDiamondBoostListItems.Count; i++) {
            mDiamondBoostListItems[i].RefreshUi();
        }
    }
    
    protected override void AddInitialItems() {
        // Special Offers
        if (Singleton<PlayerDataManager>.Instance.starterPackLimitedTimeRemainingS <= 0 || Singleton<PlayerDataManager>.Instance.starterPackPurchased) {
            AddHeaderListItem(L.Get("SpecialOffersStoreHeaderName"));
            
            AddBuyStarterPackListItem();
        }
        
        // Free Diamonds
        if (!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.FOLLOWED_ON_TWITTER) || 
            !Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.LIKED_ON_FACEBOOK)) {
            // The header depends only on Twitter and Facebook. If both flags are set but
            // MORE_GAMES_CLICKED is not, the more-games item still appears without this header,
            // directly after the previous section.
            AddHeaderListItem(L.Get("FreeDiamondsStoreHeaderName"));
        }
        
        if (!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.FOLLOWED_ON_TWITTER)) {
            AddTwitterListItem();
        }
        
        if (!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.LIKED_ON_FACEBOOK)) {
            AddFacebookListItem();
        }
        
        if (!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.MORE_GAMES_CLICKED)) {
            AddMoreGamesListItem();
        }
        
        // Diamond Boosts
        AddHeaderListItem(L.Get("DiamondBoostsStoreHeaderName"));
        
        // Read once, so boost filtering uses the planet state at build time.
        bool isPlanetComplete = Singleton<PlayerDataManager>.Instance.activePlanetData.currentlyComplete;
        foreach (DefDiamondBoost diamondBoostDef in Singleton<DefDataManager>.Instance.GetDiamondBoostDefs()) {
            // For example, on a completed planet a boost with canBeUsedOnCompletedPlanets false is
            // skipped, while on an incomplete planet any boost with showInList is added.
            if (diamondBoostDef.showInList && (diamondBoostDef.canBeUsedOnCompletedPlanets || !isPlanetComplete)) {
                AddDiamondBoostListItem(diamondBoostDef);
            }
        }
        
        // Cash Player Stat Mods
        AddHeaderListItem(L.Get("CashStorePlayerStatModsStoreHeaderName"));
        // The cash store defs are walked once per section, so a def flagged both isPlayerStatMod
        // and isDiamondPack would appear in both sections.
        foreach (DefCashStoreItem cashStoreItemDef in Singleton<DefDataManager>.Instance.GetCashStoreItemDefs()) {
            if (cashStoreItemDef.isPlayerStatMod) {
                AddCashStorePlayerStatModListItem(cashStoreItemDef);
            }
        }
        
        // Diamond Packs
        AddHeaderListItem(L.Get("CashStoreDiamondPacksStoreHeaderName"));
        foreach (DefCashStoreItem cashStoreItemDef in Singleton<DefDataManager>.Instance.GetCashStoreItemDefs()) {
            if (cashStoreItemDef.isDiamondPack) {
                AddDiamondPackListItem(cashStoreItemDef);
            }
        }
        
        // Compared after every item has been added; equal lengths leave scrolling enabled.
        if (contentLength < visibleAreaLength) {
            DisableScrolling();
        }
    }
    
    void AddCashStorePlayerStatModListItem(DefCashStoreItem cashStoreItemDef) {
        CashStorePlayerStatModListItem listItem = cashStorePlayerStatModListItemPrefab.CreateInstance<CashStorePlayerStatModListItem>(transform);
        listItem.Initialize(cashStoreItemDef);
        // Only stat-mod and diamond-pack items are set to uniform scale 1; the other item kinds
        // keep their prefab scale.
        listItem.transform.SetScaleUniform(1);
        AddItem(listItem);
        
        mCashStorePlayerStatModListItems.Add(listItem);
    }
    
    void AddDiamondPackListItem(DefCashStoreItem cashStoreItemDef) {
        // Uses the inherited listItemPrefab rather than a dedicated prefab field.
        DiamondPackListItem listItem = listItemPrefab.CreateInstance<DiamondPackListItem>(transform);
        listItem.Initialize(cashStoreItemDef);
        listItem.transform.SetScaleUniform(1);
        AddItem(listItem);
        
        mDiamondPackListItems.Add(listItem);
    }
    
    void AddBuyStarterPackListItem() {
        BuyStarterPackListItem listItem = buyStarterPackListItemPrefab.CreateInstance<BuyStarterPackListItem>(transform);
        listItem.Initialize();
        AddItem(listItem);
    }
    
    void AddHeaderListItem(string name) {
        ListHeaderListItem listItem = listHeaderListItemPrefab.CreateInstance<ListHeaderListItem>(transform);
        listItem.Initialize(name);
        AddItem(listItem);
    }
    
    void AddDiamondBoostListItem(DefDiamondBoost diamondBoostDef) {
        DiamondBoostListItem listItem = diamondBoostListItemPrefab.CreateInstance<DiamondBoostListItem>(transform);
        listItem.Initialize(diamondBoostDef);
        AddItem(listItem);
        
        mDiamondBoostListItems.Add(listItem);
    }
    
    void AddTwitterListItem() {
        TwitterListItem listItem = twitterListItemPrefab.CreateInstance<TwitterListItem>(transform);
        listItem.Initialize();
        AddItem(listItem);
    }
    
    void AddFacebookListItem() {
        FacebookListItem listItem = facebookListItemPrefab.CreateInstance<FacebookListItem>(transform);
        listItem.Initialize();
        AddItem(listItem);
    }
    
    void AddMoreGamesListItem() {
        MoreGamesListItem listItem = moreGamesListItemPrefab.CreateInstance<MoreGamesListItem>(transform);
        listItem.Initialize();
        AddItem(listItem);
    }
}
