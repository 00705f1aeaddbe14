/// <summary>
/// Asks whether to re-roll artifacts by watching a rewarded ad. No closes the dialog. Yes logs the
/// reason and plays the video; when it finishes, the reward result goes to the callback from
/// SetData and the dialog closes. mDisableInput lets only the first click on either button act.
/// OnDestroy drops the callback from both this dialog and its data.
/// </summary>
public class DialogArtifactsRerollWithAd : DialogBase
{
	public tk2dUIItem noButton;
	public tk2dUIItem yesButton;

	private System.Action<bool> mOnAdWatched;

	private bool mDisableInput = false;

	//--CONSTRUCTION--
	public DialogArtifactsRerollWithAd()
	{
	}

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
		if(mDisableInput)
		{
			return;
		}

		Session.Log("Clicked no for artifacts re-roll by watching ad");

		mDisableInput = true;
		Singleton<ModalDialogManager>.Instance.CloseDialog();
	}

	private void HandleYesClicked()
	{
		if(mDisableInput)
		{
			return;
		}

		Session.Log("Clicked yes for artifacts re-roll by watching ad");

		mDisableInput = true;

		if(Constants.LOG_ANALYTICS)
		{
			Singleton<AnalyticsManager>.Instance.LogRewardedAdReason(RewardedAdReason.ArtifactsReroll);
		}

		// The dialog stays open while the video plays and closes in this callback, after
		// onAdWatched has been given giveReward.
		AdMediationManagerBase.manager.PlayIncentivizedVideo( (bool giveReward) => {
			if(mOnAdWatched != null)
			{
				mOnAdWatched.Invoke(giveReward);
			}
			
			Singleton<ModalDialogManager>.Instance.CloseDialog();
		} );
	}

	//--EXTERNAL METHODS--
	public override void SetData (IGuiData dialogData)
	{
		base.SetData(dialogData);

		DialogDataArtifactsRerollWithAd dataArtifactsRerollWithAd = dialogData as DialogDataArtifactsRerollWithAd;
		mOnAdWatched = dataArtifactsRerollWithAd.onAdWatched;
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

		mOnAdWatched = null;
		DialogDataArtifactsRerollWithAd dataArtifactsRerollWithAd = dialogData as DialogDataArtifactsRerollWithAd;
		dataArtifactsRerollWithAd.onAdWatched = null;
	}
}
