/*
 * Provides a list row whose single button buys every upgrade that is unlocked but not yet
 * purchased and that the player can afford. Initialize copies the upgrade definitions and their
 * data records into two parallel lists. The click handler walks those lists by index. When at
 * least one purchase goes through, it recalculates the player's DPS once and raises a static event
 * carrying the count.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class BuyAllDiggerUpgradesListItem : BaseListItem
{
	public delegate void DiggerUpgradesPurchased( int numPurchased );
	/// <summary>
	/// Static, so listeners subscribe on the class rather than on a row; it is raised only with a
	/// count of one or more.
	/// </summary>
	public static event DiggerUpgradesPurchased OnDiggerUpgradesPurchased;

	public tk2dUIItem uiItem;

	public tk2dSlicedSprite bgSprite;

	public tk2dUIItem upgradeButtonUiItem;
	public UpDownDisabledButton upgradeUpDownDisabledButton;

	/// <summary>
	/// Index i in this list and in the data list always refer to the same upgrade, because
	/// Initialize adds to both in the same step.
	/// </summary>
	private List<DefDiggerUpgrade> mDiggerUpgradeDefs;
	private List<DataDiggerUpgrade> mDiggerUpgradeData;

	private void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps a disabled row from reacting to
		// clicks and stops re-enabling from adding the handler twice.
		upgradeButtonUiItem.OnClick += HandlePurchaseAllAvailableUpgradesButtonClicked;
	}

	private void OnDisable()
	{
		upgradeButtonUiItem.OnClick -= HandlePurchaseAllAvailableUpgradesButtonClicked;
	}
	
	public void Initialize()
	{
		// Both lists are replaced rather than appended to, so calling Initialize again rebuilds
		// them. It must run before any click, since the handler reads their Count.
		mDiggerUpgradeDefs = new List<DefDiggerUpgrade>();
		mDiggerUpgradeData = new List<DataDiggerUpgrade>();
		
		foreach( DefDiggerUpgrade diggerUpgradeDef in Singleton<DefDataManager>.Instance.GetDiggerUpgradeDefs() )
		{
			mDiggerUpgradeDefs.Add( diggerUpgradeDef );
			mDiggerUpgradeData.Add( diggerUpgradeDef.diggerUpgradeData );
		}

		RefreshUi();
	}
	
	private void HandlePurchaseAllAvailableUpgradesButtonClicked()
	{
		int numUpgradesPurchaseable = 0;
		int numUpgradesPurchaseSuccessful = 0;

		for( int i = 0; i < mDiggerUpgradeData.Count; i++ )
		{
			DataDiggerUpgrade diggerUpgradeData = mDiggerUpgradeData[i];
			DefDiggerUpgrade diggerUpgradeDef = mDiggerUpgradeDefs[i];
			
			// If un-purchased:
			if( diggerUpgradeData.isUnlocked && !diggerUpgradeData.isPurchased )
			{
				numUpgradesPurchaseable++;
				// Affordability is checked one upgrade at a time, in list order, just before that
				// upgrade's purchase call.
				if( Singleton<PlayerDataManager>.Instance.CanAffordPurchaseWithMoney( diggerUpgradeDef.cost ) )
				{
					numUpgradesPurchaseSuccessful++;
					Singleton<PlayerDataManager>.Instance.PurchaseDiggerUpgrade( diggerUpgradeDef, false );
				}
			}
		}
		
		// Update player status
		if( numUpgradesPurchaseSuccessful > 0 )
		{
			Singleton<ClickGame>.Instance.player.RecalculateDps();
			
			// Notify about upgrades purchased
			if( OnDiggerUpgradesPurchased != null )
			{
				OnDiggerUpgradesPurchased( numUpgradesPurchaseSuccessful );
			}
		}
	}
	
	public override float GetWidth()
	{
		// For example, a sprite 400 units wide on a row with local x scale 0.5 reports a width of
		// 200.
		return( bgSprite.dimensions.x * transform.localScale.x );
	}
	
	public override float GetHeight()
	{
		return( bgSprite.dimensions.y * transform.localScale.y );
	}
	
	public override void RefreshUi()
	{
	}
}
