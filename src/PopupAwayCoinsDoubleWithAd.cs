/*
 * Offers to double the pending away coins in exchange for watching a rewarded video. Either button
 * sets mDisableInput so only the first click acts, and records the offer time. Both paths end in
 * ProcessCoins, which plays the reward sound, drops the coins, clears the pending total, raises
 * OnAwayCoinsPopupClosed and dismisses the popup. The label follows PlayerDataManager's
 * pending-coins event while enabled, and SetData draws it once on open.
 */
using UnityEngine;

public class PopupAwayCoinsDoubleWithAd : PopupBase
{
	public delegate void AwayCoinsPopupClosed();
	public static event AwayCoinsPopupClosed OnAwayCoinsPopupClosed;
	
	public tk2dUIItem noButton;
	public tk2dUIItem yesButton;
	public TMPro.TextMeshPro numPendingCoinsLabel;
	
	/// <summary>
	/// Set by the first accepted click and never cleared in this class, so later clicks are
	/// ignored, including any made while the video plays.
	/// </summary>
	private bool mDisableInput;
	
	
	void OnEnable()
	{
		noButton.OnClick += HandleNoClicked;
		yesButton.OnClick += HandleYesClicked;
		
		PlayerDataManager.OnPendingAwayCoinsModified += HandlePendingAwayCoinsModified;
	}

	void OnDisable()
	{
		noButton.OnClick -= HandleNoClicked;
		yesButton.OnClick -= HandleYesClicked;
		
		PlayerDataManager.OnPendingAwayCoinsModified -= HandlePendingAwayCoinsModified;
	}

	private void HandleNoClicked()
	{
		if (mDisableInput)
		{
			return;
		}
		Session.Log("Clicked no for double away coin reward, giving {0} coins", Singleton<PlayerDataManager>.Instance.pendingAwayCoins);
		
		mDisableInput = true;
		// The offer time is recorded on a refusal as well, so declining counts the same as
		// accepting for whatever reads that time.
		Singleton<PlayerDataManager>.Instance.UpdateTimeDoubleAwayCoinsAdOffered();
		
		ProcessCoins(Singleton<PlayerDataManager>.Instance.pendingAwayCoins);
	}
	
	private void HandleYesClicked()
	{
		if (mDisableInput)
		{
			return;
		}
		Session.Log("Clicked yes for double away coin reward, showing ad then giving {0} coins", Singleton<PlayerDataManager>.Instance.pendingAwayCoins * 2);
		
		mDisableInput = true;
		Singleton<PlayerDataManager>.Instance.UpdateTimeDoubleAwayCoinsAdOffered();

		if (Constants.LOG_ANALYTICS)
		{
			Singleton<AnalyticsManager>.Instance.LogRewardedAdReason(RewardedAdReason.DoubleAwayCoins);
		}

		// Double only for a watched ad, else the plain coins; pending coins are read when the
		// callback runs, not at click time.
		AdMediationManagerBase.manager.PlayIncentivizedVideo((giveReward) => 
		{
			ProcessCoins(Singleton<PlayerDataManager>.Instance.pendingAwayCoins * (giveReward ? 2 : 1));
		});
	}
	
	/// <summary>
	/// Takes the amount from the caller, so resetting the pending total afterwards doesn't change
	/// what drops; for example, 1,500 pending with a watched ad drops 3,000.
	/// </summary>
	private void ProcessCoins(double coinsToAward)
	{
		SoundEffect.Play("coin_reward");
		Singleton<ClickGame>.Instance.CreateItemDrops(ItemDropType.COIN, coinsToAward, Constants.MAX_COIN_ITEM_DROPS_FOR_DIAMOND_BOOST_AND_AWAY_COINS);
		
		Singleton<PlayerDataManager>.Instance.ResetPendingAwayCoins();
		
		if (OnAwayCoinsPopupClosed != null)
		{
			OnAwayCoinsPopupClosed();
		}
		
		// Dismissal comes last, after the pending total is cleared and listeners have been told.
		Singleton<PopupManager>.Instance.DismissPopup();
	}
	
	private void HandlePendingAwayCoinsModified()
	{
		RefreshUi();
	}
	
	public override void SetData(IGuiData thePopupData)
	{
		base.SetData(thePopupData);
		
		RefreshUi();
	}
	
	private void RefreshUi()
	{
		numPendingCoinsLabel.text = Singleton<PlayerDataManager>.Instance.pendingAwayCoins.SpecialFormat();
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
