/*
 * Lists the upgrades of a single digger definition. SetDiggerDef must be called before
 * AddInitialItems, because AddInitialItems reads mDiggerDef.diggerUpgradeDefs to create one item
 * per upgrade in that order. Money changes are forwarded to every item, and scrolling is disabled
 * when all items fit.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiggerUpgradesScrollingList : BaseVerticalScrollingList {
    
    DefDigger mDiggerDef;
    List<DiggerUpgradeListItem> mDiggerUpgradeListItems = new List<DiggerUpgradeListItem>();
    
    protected override void OnEnable() {
        base.OnEnable();
        
        PlayerDataManager.OnMoneyModified += HandleMoneyModified;
    }
    
    void OnDisable() {
        PlayerDataManager.OnMoneyModified -= HandleMoneyModified;
    }
    
    /// <summary>
    /// Passes only the new total on to each item; the delta is not used.
    /// </summary>
    void HandleMoneyModified(double totalMoney, double deltaMoney) {
        for (int i = 0; i < mDiggerUpgradeListItems.Count; i++) {
            mDiggerUpgradeListItems[i].MoneyModified(totalMoney);
        }
    }
    
    public void SetDiggerDef(DefDigger diggerDef) {
        mDiggerDef = diggerDef;
    }
    
    protected override void AddInitialItems() {
        foreach (DefDiggerUpgrade diggerUpgradeDef in mDiggerDef.diggerUpgradeDefs) {
            AddListItem(diggerUpgradeDef);
        }
        
        if (contentLength < visibleAreaLength) {
            DisableScrolling();
        }
    }
    
    void AddListItem(DefDiggerUpgrade diggerUpgradeDef) {
        DiggerUpgradeListItem listItem = listItemPrefab.CreateInstance<DiggerUpgradeListItem>(transform);
        listItem.Initialize(diggerUpgradeDef);
        listItem.transform.SetScaleUniform(1);
        AddItem(listItem);
        
        mDiggerUpgradeListItems.Add(listItem);
    }
}
