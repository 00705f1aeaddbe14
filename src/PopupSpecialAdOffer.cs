using System;
using TMPro;

/// <summary>
/// Offers an ad offer for a rewarded video: yes plays the video and, when watched, runs the offer for
/// its duration; no dismisses. Both answers are logged.
/// </summary>
public class PopupSpecialAdOffer : PopupBase
{
	public tk2dUIItem noButton;
	public tk2dUIItem yesButton;
	public TextMeshPro descLabel;
	public tk2dSprite iconSprite;

	private DefAdOffer mAdOfferDef;

	private void OnEnable()
	{
		noButton.OnClick += HandleNoClicked;
		yesButton.OnClick += HandleYesClicked;
	}

	private void OnDisable()
	{
		noButton.OnClick -= HandleNoClicked;
		yesButton.OnClick -= HandleYesClicked;
	}

	private void HandleNoClicked()
	{
		LogChoice(false);
		Singleton<PopupManager>.Instance.DismissPopup();
	}

	private void HandleYesClicked()
	{
		LogChoice(true);
		AdMediationManagerBase.manager.PlayIncentivizedVideo((bool giveReward) => {
			if (giveReward) {
				mAdOfferDef.adOfferData.endTime = DateTime.UtcNow.AddSeconds(mAdOfferDef.durationSeconds);
				Singleton<ClickGame>.Instance.player.RecalculateDps();
			}
			Singleton<PopupManager>.Instance.DismissPopup();
		});
	}

	private void LogChoice(bool playerAccepted)
	{
		if (Constants.LOG_ANALYTICS) {
			Singleton<AnalyticsManager>.Instance.LogSpecialAdOffer(mAdOfferDef, playerAccepted);
		}
	}

	//--EXTERNAL METHODS--
	public override void SetData(IGuiData thePopupData)
	{
		base.SetData(thePopupData);

		PopupDataSpecialAdOffer popupData = thePopupData as PopupDataSpecialAdOffer;
		mAdOfferDef = Singleton<DefDataManager>.Instance.GetAdOfferDefs()[popupData.defAdOfferId];
		descLabel.text = mAdOfferDef.description;
		iconSprite.SetSprite(mAdOfferDef.spriteName);
	}
}
