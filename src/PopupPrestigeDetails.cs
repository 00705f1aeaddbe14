/*
 * Shows the player's fossils, pending prestige fossils and the damage multiplier before and after
 * prestiging, and lets the player prestige. RefreshUi rebuilds every label from PlayerDataManager
 * and the player's fossil damage bonus. It runs in SetData and again whenever the fossil count or
 * hero damage multiplier changes while the popup is enabled. Yes dismisses the popup, logs
 * analytics if enabled and calls ClickGame.Prestige; no and close only dismiss.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Popup showing prestige details and letting the player prestige.
/// </summary>
public class PopupPrestigeDetails : PopupBase
{
	public tk2dUIItem noButton;
	public tk2dUIItem yesButton;
	public tk2dUIItem closeButton;
	
	public TextMeshPro playerFossilsLabel;
	public TextMeshPro numTimesPrestigedLabel;
	public TextMeshPro fossilCountLabel;
	public TextMeshPro pendingFossilCountLabel;
	public TextMeshPro totalFossilsAfterPrestigeLabel;
	public TextMeshPro damageBonusPerFossilLabel;
	public TextMeshPro bonusDamageIncreaseLabel;
	public TextMeshPro totalDamageIncreaseBeforePrestigeLabel;
	public TextMeshPro totalDamageIncreaseAfterPrestigeLabel;
	
	// ========================================================================== //
	
	// UI Callbacks
	
	private void OnEnable()
	{
		closeButton.OnClick += this.HandleCloseClicked;
		this.noButton.OnClick += this.HandleNoClicked;
		this.yesButton.OnClick += this.HandleYesClicked;
		
		// Add observers
		PlayerDataManager.OnFossilsModified += this.HandleFossilsModified;
		Player.OnHeroDamageMultiplierModified += this.HandleHeroDamageMultiplierModified;
	}
	
	private void OnDisable()
	{
		closeButton.OnClick -= this.HandleCloseClicked;
		
		this.noButton.OnClick -= this.HandleNoClicked;
		this.yesButton.OnClick -= this.HandleYesClicked;
		
		// Remove observers
		PlayerDataManager.OnFossilsModified -= this.HandleFossilsModified;
		Player.OnHeroDamageMultiplierModified -= this.HandleHeroDamageMultiplierModified;
	}

	private void HandleCloseClicked()
	{
		// Close the popup
		Singleton<PopupManager>.Instance.DismissPopup();
	}
	
	private void HandleNoClicked()
	{
		// Pop the current popup
		Singleton<PopupManager>.Instance.DismissPopup();
	}	
	
	/// <summary>
	/// The popup is dismissed before Prestige is called, so the prestige runs after the dismissal
	/// has been requested.
	/// </summary>
	private void HandleYesClicked()
	{
		// Pop the current popup
		Singleton<PopupManager>.Instance.DismissPopup();

		// DO THE PRESTIGE!!!
		if (Constants.LOG_ANALYTICS) { Singleton<AnalyticsManager>.Instance.LogPlayerPrestiged(); }
		Singleton<ClickGame>.Instance.Prestige();
	}
	
	private void HandleFossilsModified()
	{
		this.RefreshUi();
	}
	
	private void HandleHeroDamageMultiplierModified()
	{
		this.RefreshUi();
	}

	#region Public
	
	public override void SetData(IGuiData thePopupData)
	{
		base.SetData(thePopupData);
		
		// Text
		this.RefreshUi();
	}
	
	private void RefreshUi()
	{
		Player player = Singleton<ClickGame>.Instance.player;
		PlayerDataManager manager = Singleton<PlayerDataManager>.Instance;

		// [current] gets the banked fossils and [prestige] the pending prestige fossils.
		this.playerFossilsLabel.text = L.Get("HudFossils")
			.Replace("[current]", Singleton<PlayerDataManager>.Instance.curFossils.SpecialFormat())
				.Replace("[prestige]", Singleton<PlayerDataManager>.Instance.curPendingPrestigeFossils.SpecialFormat());
		
		this.numTimesPrestigedLabel.text = L.Get("PrestigeDetailsNumTimesPrestiged")
			.Replace("[num]", GameStatTypeWrapper.FormatValueForDisplay(GameStatType.NUM_TIMES_PRESTIGED, manager.ReadStat(GameStatType.NUM_TIMES_PRESTIGED)));
		
		// totalFossilDamageBonusPercent is a percent per fossil. bonusDamage stays in percent,
		// while the two totals become a multiplier starting at 1. With 10% per fossil, 50 fossils
		// and 20 pending, bonus is 200, before is 1 + 50 × 0.1 = 6 and after is 1 + 70 × 0.1 = 8.
		double bonusDamage = manager.curPendingPrestigeFossils * player.totalFossilDamageBonusPercent;
		double totalDamageBeforePrestige = 1 + (manager.curFossils * (player.totalFossilDamageBonusPercent/100.0));
		double totalDamageAfterPrestige = 1 + ((manager.curPendingPrestigeFossils + manager.curFossils) * (player.totalFossilDamageBonusPercent/100.0));
		
		fossilCountLabel.text = manager.curFossils.SpecialFormat();
		pendingFossilCountLabel.text = manager.curPendingPrestigeFossils.SpecialFormat();
		totalFossilsAfterPrestigeLabel.text = (manager.curFossils + manager.curPendingPrestigeFossils).SpecialFormat();
		// The 0.## format drops trailing zeros, so 10 shows as 10 and 2.5 as 2.5.
		damageBonusPerFossilLabel.text = L.Get("PrestigeDetailsDamageBonusPerFossilValue").Replace("[value]", player.totalFossilDamageBonusPercent.ToString("0.##"));
		bonusDamageIncreaseLabel.text = L.Get("PrestigeDetailsDamageBonusValue").Replace("[value]", bonusDamage.ToString("0.##"));
		
		// Below 1000 the multiplier shows two decimals, as in 6.00. From 1000 up it shows whole
		// numbers with the culture's group separator, so 12345.6 becomes 12,346.
		if (totalDamageBeforePrestige < 1000)
		{
			totalDamageIncreaseBeforePrestigeLabel.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", totalDamageBeforePrestige.ToString("0.00"));
		}
		
		else {
			totalDamageIncreaseBeforePrestigeLabel.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", totalDamageBeforePrestige.ToString("0,0"));
		}
		
		// The after-prestige multiplier uses the same 1000 cutoff and the same two formats.
		if (totalDamageAfterPrestige < 1000)
		{
			totalDamageIncreaseAfterPrestigeLabel.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", totalDamageAfterPrestige.ToString("0.00"));
		}
		else {
			totalDamageIncreaseAfterPrestigeLabel.text = L.Get("PrestigeDetailsTotalDamageMultiplier").Replace("[value]", totalDamageAfterPrestige.ToString("0,0"));
		}
	}
	
	protected override void OnDestroy() 
	{
		base.OnDestroy();
	}
	
	#endregion

}
