/*
 * Asks the player whether to cut a building's build time by watching a rewarded ad. SetData takes
 * the result callback from the popup data. A yes click logs the choice, plays an incentivized
 * video and passes the ad's reward flag to that callback before dismissing. A no click only
 * dismisses.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Pop up for deciding whether to decrease a building's build time by watching an ad.
/// </summary>
public class PopupDecreaseBuildingBuildTimeWithAd : PopupBase
{
	public tk2dUIItem noButton;
	public tk2dUIItem yesButton;
	
	public TextMeshPro descLabel;
	
	// State
	private Action<bool> mOnAdWatched;
	/// <summary>
	/// Set by the first yes or no click and never cleared here, so repeat taps while the ad plays
	/// or the popup closes do nothing.
	/// </summary>
	private bool	  	 mDisableInput;
	
	// ========================================================================== //
	
	// UI Callbacks
	
	private void OnEnable()
	{
		this.noButton.OnClick += this.HandleNoClicked;
		this.yesButton.OnClick += this.HandleYesClicked;
	}
	
	private void OnDisable()
	{
		this.noButton.OnClick -= this.HandleNoClicked;
		this.yesButton.OnClick -= this.HandleYesClicked;
	}
	
	private void HandleNoClicked()
	{
		if (this.mDisableInput)
		{
			return;
		}
		
		Session.Log("Clicked no for decrease build time by watching ad");
		this.mDisableInput = true;
		
		// Pop the current popup
		Singleton<PopupManager>.Instance.DismissPopup();
	}	
	
	private void HandleYesClicked()
	{
		if (this.mDisableInput)
		{
			return;
		}
		
		Session.Log("Clicked yes for decrease build time by watching ad");
		this.mDisableInput = true;

		if (Constants.LOG_ANALYTICS) { Singleton<AnalyticsManager>.Instance.LogRewardedAdReason(RewardedAdReason.ReduceResearchWaitTime); }
		// The popup stays open until the ad reports back. The callback gets giveReward as it is,
		// so it also runs with false, and the popup is dismissed in either case.
		AdMediationManagerBase.manager.PlayIncentivizedVideo((bool giveReward) => {
			// Give the reward
			if (this.mOnAdWatched != null)
			{
				this.mOnAdWatched(giveReward);
			}

			// Pop the current popup
			Singleton<PopupManager>.Instance.DismissPopup();
			
		});
	}
	
	#region Public
	
	public override void SetData(IGuiData thePopupData)
	{
		base.SetData(thePopupData);
		
		// Get the data
		PopupDataDecreaseBuildingBuildTimeWithAd popupData = thePopupData as PopupDataDecreaseBuildingBuildTimeWithAd;
		
		this.mOnAdWatched = popupData.onAdWatched;
		
		// The [hours] placeholder is filled with the fixed value 4.
		this.descLabel.text = L.Get("DecreaseBuildTimeWithAdDesc")
			.Replace("[hours]", 4.ToString());
	}

	protected override void OnDestroy() 
	{
		base.OnDestroy();
		
		// Clear callback
		this.mOnAdWatched = null;
		
		// Also clear from popup data
		PopupDataDecreaseBuildingBuildTimeWithAd popupData = this.popupData as PopupDataDecreaseBuildingBuildTimeWithAd;
		// The data object holds the same delegate, so it is cleared there too to drop that
		// reference.
		popupData.onAdWatched = null;
	}
	
	#endregion
}
