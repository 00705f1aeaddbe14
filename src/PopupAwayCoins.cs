/*
 * Shows the pending away-coin total and pays it out when the claim button is clicked. While
 * enabled, it listens to that button and to PlayerDataManager's pending-coins event. It redraws
 * the label on each change and again in SetData. Claiming dismisses this popup first. It then
 * either hands off to the double-with-ad popup, when the player data asks for that offer and an ad
 * is ready, or drops the coins itself, clears the pending total and raises OnAwayCoinsPopupClosed.
 */
using UnityEngine;

public class PopupAwayCoins : PopupBase
{
	public delegate void AwayCoinsPopupClosed();
	public static event AwayCoinsPopupClosed OnAwayCoinsPopupClosed;
	public tk2dUIItem claimButton;
	public TMPro.TextMeshPro numPendingCoinsLabel;
	
	
	void OnEnable()
	{
		claimButton.OnClick += HandleYesClicked;
		
		PlayerDataManager.OnPendingAwayCoinsModified += HandlePendingAwayCoinsModified;
	}

	void OnDisable()
	{
		claimButton.OnClick -= HandleYesClicked;
		
		PlayerDataManager.OnPendingAwayCoinsModified -= HandlePendingAwayCoinsModified;
	}

	private void HandleYesClicked()
	{
		Singleton<PopupManager>.Instance.DismissPopup();
		
		// In this branch nothing is awarded or reset and OnAwayCoinsPopupClosed is not raised; the
		// follow-up popup settles the coins.
		if (Singleton<PlayerDataManager>.Instance.shouldOfferDoubleAwayCoinsAd && AdMediationManagerBase.manager.isAdAvailable)
		{
			PopupDataAwayCoinsDoubleWithAd popupData = new PopupDataAwayCoinsDoubleWithAd(UiTransitionType.SlideRightToLeft);
			Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupAwayCoinsDoubleWithAd>(popupData, true);
		}
		else
		{
			SoundEffect.Play("coin_reward");
			Singleton<ClickGame>.Instance.CreateItemDrops(ItemDropType.COIN, Singleton<PlayerDataManager>.Instance.pendingAwayCoins, Constants.MAX_COIN_ITEM_DROPS_FOR_DIAMOND_BOOST_AND_AWAY_COINS);
			
			// The amount was already passed to CreateItemDrops, so clearing it now doesn't change
			// what drops; doing this first would drop the cleared total instead.
			Singleton<PlayerDataManager>.Instance.ResetPendingAwayCoins();
			
			if (OnAwayCoinsPopupClosed != null)
			{
				OnAwayCoinsPopupClosed();
			}
		}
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
