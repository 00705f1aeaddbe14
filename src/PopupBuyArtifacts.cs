/*
 * Sells one locked artifact at a time for fossils and lets the player reroll the offered row,
 * either for diamonds or through a rewarded ad on a cooldown. SetData counts owned artifacts,
 * prices the next one and builds the row. Each offered artifact keeps its slot in
 * artifactStoreOrder, so reopening shows the same row until a purchase or reroll sets the slots
 * back to -1. Currency, damage-multiplier and selection events all lead to RefreshUi, which hides
 * the store once everything is owned. Update counts the ad cooldown down while rerolls are
 * allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupBuyArtifacts : PopupBase 
{
	private const double FOSSIL_COST_INCREASE_EXPONENT_BASE = 1.80;
	private const double FOSSIL_COST_MULTIPLIER = 3.0;
	/// <summary>
	/// Spent only after the player confirms. The button stays enabled whatever the balance; its click
	/// handler checks it.
	/// </summary>
	private const int REROLL_DIAMONDS_COST = 5;
	
	public delegate void ArtifactPurchased(int artifactDefId);
	public static event ArtifactPurchased OnArtifactPurchased;
	public tk2dUIItem rerollDiamondsButton;
	public UpDownDisabledButton rerollDiamondsButtonUpDownDisabledButton;
	public TMPro.TextMeshPro rerollDiamondsCostLabel;
	public tk2dUIItem rerollFreeWithAdButton;
	public UpDownDisabledButton rerollFreeWithAdsButtonUpDownDisabledButton;
	public TMPro.TextMeshPro rerollFreeWithAdButtonLabel;
	public tk2dUIItem buyButton;
	public UpDownDisabledButton buyButtonUpDownDisabledButton;
	public TMPro.TextMeshPro fossilCostLabel;
	public tk2dUIItem closeButton;
	public TMPro.TextMeshPro descriptionLabel;
	public TMPro.TextMeshPro artifactsOwnedLabel;
	public TMPro.TextMeshPro playerFossilsLabel;
	public TMPro.TextMeshPro playerDiamondsLabel;	
	public TMPro.TextMeshPro selectArtifactsPanelHeadingLabel;	
	public List<BuyArtifactItem> buyArtifactItemsList;
	public BuyArtifactSelectedItem buyArtifactSelectedItem;
	public tk2dSlicedSprite selectedArtifactDetailsBgSprite;
	
	private int mNumArtifacts;
	private int mNumArtifactsOwned;
	/// <summary>
	/// Fossil price of the next artifact; it is recomputed by UpdateNumArtifactsOwned whenever the
	/// owned count is refreshed.
	/// </summary>
	private double mArtifactPurchaseCost;
	private DefArtifact mSelectedArtifactDef;
	/// <summary>
	/// Current offer row in slot order. It is created on the first selection and cleared and
	/// refilled after that.
	/// </summary>
	private List<DefArtifact> mArtifactDefsForSale;
	/// <summary>
	/// Frame time gathered until a full second has passed.
	/// </summary>
	private float mCurTimeS;
	/// <summary>
	/// Seconds left before the ad reroll unlocks; zero or below means it is available.
	/// </summary>
	private float mTimeUntilShowRerollArtifactAdOfferS;
	/// <summary>
	/// Locked artifacts dropped by the last reroll; selection puts them behind the others so a
	/// reroll tends to show new artifacts.
	/// </summary>
	private List<DataArtifact> mArtifactDataPreviouslyOffered = new List<DataArtifact>();
	
	void OnEnable()
	{
		closeButton.OnClick += HandleCloseClicked;
		rerollDiamondsButton.OnClick += HandleRerollDiamondsClicked;
		rerollFreeWithAdButton.OnClick += HandleRerollFreeWithAdClicked;
		buyButton.OnClick += HandleBuyClicked;
		PlayerDataManager.OnFossilsModified += HandleFossilsModified;
		PlayerDataManager.OnDiamondsModified += HandleDiamondsModified;
		Player.OnHeroDamageMultiplierModified += HandleHeroDamageMultiplierModified;
		BuyArtifactItem.OnArtifactSelected += HandleArtifactSelected;
	}

	void OnDisable()
	{
		closeButton.OnClick -= HandleCloseClicked;
		rerollDiamondsButton.OnClick -= HandleRerollDiamondsClicked;
		rerollFreeWithAdButton.OnClick -= HandleRerollFreeWithAdClicked;
		buyButton.OnClick -= HandleBuyClicked;
		PlayerDataManager.OnFossilsModified -= HandleFossilsModified;
		PlayerDataManager.OnDiamondsModified -= HandleDiamondsModified;
		Player.OnHeroDamageMultiplierModified -= HandleHeroDamageMultiplierModified;
		BuyArtifactItem.OnArtifactSelected -= HandleArtifactSelected;
	}

	private void HandleCloseClicked()
	{
		Singleton<PopupManager>.Instance.DismissPopup();
		
		// The review prompt is also checked on a plain close, so a player who bought earlier
		// without seeing it gets it here.
		CheckAndShowReviewPrompt();
	}
	
	/// <summary>
	/// Shows at most once: the flag is set as soon as the dialog opens, whatever the answer. It
	/// also needs at least one owned artifact as of the last UpdateNumArtifactsOwned.
	/// </summary>
	private void CheckAndShowReviewPrompt()
	{
		//show review prompt on first artifact purchase
		if (!Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.ASK_FOR_REVIEW_SHOWN) && mNumArtifactsOwned > 0)
		{
			DialogDataYesNo dialogData = new DialogDataYesNo(L.Get("DialogLeaveReviewTitle"), L.Get("DialogLeaveReview"), null, LeaveReviewYesCB,
				L.Get("ButtonNo"), L.Get("ButtonYes"), UiTransitionType.Grow);
			Singleton<ModalDialogManager>.Instance.ShowDialog<DialogYesNo>("Leave review dialog", dialogData);

			Singleton<PlayerDataManager>.Instance.SetFlag(FlagType.ASK_FOR_REVIEW_SHOWN);
		}
	}

	private void LeaveReviewYesCB()
	{
		Singleton<ModalDialogManager>.Instance.CloseDialog();
		
		Constants.OpenUrlRateGame();
	}

	/// <summary>
	/// Closes both the dialog and this popup before pushing the diamond store, so the store takes
	/// this popup's place on the stack.
	/// </summary>
	private void ShowDiamondStorePopupCB()
	{
		Singleton<ModalDialogManager>.Instance.CloseDialog();
		
		Singleton<PopupManager>.Instance.DismissPopup();
		
		PopupDataDiamondStore popupData = new PopupDataDiamondStore(UiTransitionType.None);	
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupDiamondStore>(popupData);
	}

	private void HandleRerollDiamondsClicked()
	{
		// Below the cost, the player is offered the diamond store instead; otherwise a
		// confirmation dialog shows the diamond price.
		if (Singleton<PlayerDataManager>.Instance.curDiamonds < REROLL_DIAMONDS_COST)
		{
			DialogDataYesNo dialogData = new DialogDataYesNo(L.Get("DialogNotEnoughDiamondsTitle"), L.Get("DialogNotEnoughDiamonds"), null, ShowDiamondStorePopupCB,
				L.Get("ButtonNo"), L.Get("ButtonYes"), UiTransitionType.Grow);
			Singleton<ModalDialogManager>.Instance.ShowDialog<DialogYesNo>("Not enough diamonds", dialogData);
			
			SoundEffect.Play("purchase_not_enough_money");
		}
		else
		{
			SoundEffect.Play("button_click");
	
			DialogDataYesNoCurrency dialogData = new DialogDataYesNoCurrency(ItemDropType.DIAMOND, REROLL_DIAMONDS_COST, L.Get("ArtifactRerollConfirmation"),
					RerollArtifactsNoClickedCB, RerollArtifactsYesClickedCB, L.Get("ButtonNo"), L.Get("ButtonYes"), UiTransitionType.Grow);
			Singleton<ModalDialogManager>.Instance.ShowDialog<DialogYesNoCurrency>("Confirming artifact reroll", dialogData);
		}
	}
	
	private void RerollArtifactsNoClickedCB()
	{
	}
	
	/// <summary>
	/// Reroll draws the new row; RefreshUi then updates balances and buttons after the diamonds are
	/// spent.
	/// </summary>
	private void RerollArtifactsYesClickedCB()
	{
		Reroll();
	
		Singleton<PlayerDataManager>.Instance.SpendDiamonds(REROLL_DIAMONDS_COST);
		
		RefreshUi();
	}
	
	private void HandleRerollFreeWithAdClicked()
	{
		// Ad availability is checked at click time; WatchedAdCB is given to the confirm dialog as
		// its callback.
		if (AdMediationManagerBase.manager.isAdAvailable)
		{
			DialogDataArtifactsRerollWithAd dialogData = new DialogDataArtifactsRerollWithAd(WatchedAdCB, UiTransitionType.Grow);
			Singleton<ModalDialogManager>.Instance.ShowDialog<DialogArtifactsRerollWithAd>("Confirm artifact reroll for watching ad", dialogData);
		}
		else
		{
			DialogDataMessageOneButton dialogData = new DialogDataMessageOneButton(L.Get("NoAdAvailableDesc"), UiTransitionType.Grow);
			Singleton<ModalDialogManager>.Instance.ShowDialog<DialogMessageOneButton>("Artifact ad re-roll no ad available", dialogData);
		}
	}
	
	private void WatchedAdCB(bool adWatched)
	{
		// Only a finished ad rerolls and restarts the ad timer.
		if (adWatched)
		{
			Reroll();
			ResetAdTimeOffer();
		}
		// Refreshes in both cases so the balances and the ad button stay current.
		RefreshUi();
	}
	
	/// <summary>
	/// Puts the current row's still-locked artifacts in the previously-offered list and frees every
	/// slot, so the next selection ignores the old row. For example, with row A, B and C and ten
	/// artifacts locked, the new row comes from the other seven first. The first entry becomes
	/// selected. The row never has more entries than buyArtifactItemsList, because the row size is
	/// capped by the slot count.
	/// </summary>
	private void Reroll()
	{
		mArtifactDataPreviouslyOffered.Clear();
		foreach (DefArtifact def in mArtifactDefsForSale)
		{
			if (def.artifactData.artifactStoreOrder != -1 && !def.artifactData.unlocked)
			{
				mArtifactDataPreviouslyOffered.Add(def.artifactData);
			}
					
			def.artifactData.artifactStoreOrder = -1;
		}
		
		SelectArtifactsToOfferForSale();
		
		mSelectedArtifactDef = mArtifactDefsForSale[0];
		buyArtifactSelectedItem.SetArtifactDef(mSelectedArtifactDef);
		
		for (int i = 0; i < mArtifactDefsForSale.Count; i++)
		{
			buyArtifactItemsList[i].SetArtifactDef(mArtifactDefsForSale[i]);
			buyArtifactItemsList[i].UpdateSelected(mSelectedArtifactDef);
		}
	}

	private void HandleBuyClicked()
	{	
		// Asks for confirmation only when the price is more than 1% of the fossil balance. For
		// example, a cost of 30 with 2,000 fossils gives 0.015 and the dialog opens, while 5,000
		// fossils gives 0.006 and the purchase goes through at once. With zero fossils the double
		// division gives infinity, which also opens the dialog.
		if (mArtifactPurchaseCost / Singleton<PlayerDataManager>.Instance.curFossils > 0.01)
		{
			SoundEffect.Play("button_click");
			DialogDataYesNoCurrency dialogData = new DialogDataYesNoCurrency(ItemDropType.ACTIVE_FOSSIL, mArtifactPurchaseCost, L.Get("ArtifactLevelUpConfirmation"), 
				BuyArtifactNoClickedCB, BuyArtifactYesClickedCB, L.Get("ButtonNo"), L.Get("ButtonYes"), UiTransitionType.Grow);
			Singleton<ModalDialogManager>.Instance.ShowDialog<DialogYesNoCurrency>("Confirming artifact purchase", dialogData);
		}
		else
		{
			SoundEffect.Play("purchase");
			BuyArtifactYesClickedCB();
		}
	}

	private void BuyArtifactNoClickedCB()
	{
	}
	
	/// <summary>
	/// The order matters. SpendFossils uses the price computed for the old owned count, and only
	/// afterwards does UpdateNumArtifactsOwned raise the price for the next purchase; swapping them
	/// would charge the next price. The review prompt is deferred with CallActionDelayed so it runs
	/// after this dismissal.
	/// </summary>
	private void BuyArtifactYesClickedCB()
	{
		PurchaseSelectedArtifact();
		
		Singleton<PlayerDataManager>.Instance.ModifyStat(GameStatType.ARTIFACTS_PURCHASED, 1);
		Singleton<PlayerDataManager>.Instance.SpendFossils(mArtifactPurchaseCost);
		
		UpdateNumArtifactsOwned();
		
		Singleton<ClickGame>.Instance.CallActionDelayed(() =>
		{
			//show review prompt on first artifact purchase
			CheckAndShowReviewPrompt();
		});

		Singleton<PopupManager>.Instance.DismissPopup();
	}
	
	/// <summary>
	/// unlockOrder is 1-based in purchase order; with two artifacts owned, this purchase gets 3.
	/// Clearing every offered slot makes the next opening draw a fresh row.
	/// </summary>
	private void PurchaseSelectedArtifact()
	{
		DefArtifact def = mSelectedArtifactDef;
		DataArtifact dataArtifact = def.artifactData;
		
		dataArtifact.unlocked = true;
		dataArtifact.level = 1;
		dataArtifact.unlockOrder = mNumArtifactsOwned + 1;
		dataArtifact.artifactStoreOrder = -1;
		
		foreach (DefArtifact tempDef in mArtifactDefsForSale)
		{
			tempDef.artifactData.artifactStoreOrder = -1;
		}
		
		if (OnArtifactPurchased != null)
		{
			OnArtifactPurchased(def.defId);
		}
	}
	
	private void HandleFossilsModified()
	{
		RefreshUi();
	}

	private void HandleDiamondsModified(int totalDiamonds, int deltaDiamonds)
	{
		RefreshUi();
	}
	
	private void HandleHeroDamageMultiplierModified()
	{
		RefreshUi();
	}
	
	/// <summary>
	/// Picking the already-selected artifact does nothing; otherwise only the details panel and the
	/// row's highlight change.
	/// </summary>
	private void HandleArtifactSelected(DefArtifact artifactDef)
	{
		if (mSelectedArtifactDef != artifactDef)
		{
			mSelectedArtifactDef = artifactDef;
			buyArtifactSelectedItem.SetArtifactDef(mSelectedArtifactDef);
			for (int i = 0; i < mArtifactDefsForSale.Count; i++)
			{
				buyArtifactItemsList[i].UpdateSelected(artifactDef);
			}
		}
	}
	
	public override void SetData(IGuiData thePopupData)
	{
		base.SetData(thePopupData);
		
		UpdateNumArtifactsOwned();
		
		// When everything is owned, no row is built and RefreshUi hides the row.
		if (mNumArtifactsOwned < mNumArtifacts)
		{
			SelectArtifactsToOfferForSale();
			
			mSelectedArtifactDef = mArtifactDefsForSale[0];
			buyArtifactSelectedItem.SetArtifactDef(mSelectedArtifactDef);
			
			for (int i = 0; i < buyArtifactItemsList.Count; i++)
			{
				if (i < mArtifactDefsForSale.Count)
				{
					buyArtifactItemsList[i].SetArtifactDef(mArtifactDefsForSale[i]);
					buyArtifactItemsList[i].UpdateSelected(mSelectedArtifactDef);
				}
				else
				{
					// Slots beyond the row are hidden; for example, with 2 artifacts locked and 3
					// slots, the third slot is hidden.
					buyArtifactItemsList[i].gameObject.SetActive(false);
				}
			}
		}
		
		if (allowReroll)
		{
			// The wider details layout is used only when rerolling is allowed.
			selectedArtifactDetailsBgSprite.dimensions = new Vector2(255f, selectedArtifactDetailsBgSprite.dimensions.y);
			buyArtifactSelectedItem.descLabel.GetComponent<TMPro.TextContainer>().width = 246f;
		}

		UpdateRerollArtifactsAdOfferTime();
		RefreshUi();
	}
	
	/// <summary>
	/// Cost is round(1.8^owned × 3), snapped to the nearest multiple of 5 once above 5. For 0, 1,
	/// 2, 3 and 4 owned this gives 3, 5, 10, 15 and 30; for 3 owned, 17.496 rounds to 17, and 17 /
	/// 5 = 3.4 rounds to 3, giving 15.
	/// </summary>
	private double GetArtifactPurchaseCost(int numArtifactsOwned)
	{
		double cost = System.Math.Round(System.Math.Pow(FOSSIL_COST_INCREASE_EXPONENT_BASE, numArtifactsOwned) * FOSSIL_COST_MULTIPLIER);
		double finalCost = cost;
		if (finalCost > 5)
		{
			finalCost = 5 * (int)System.Math.Round(cost / 5);
		}
		
		return finalCost;
	}
	
	/// <summary>
	/// Counts unlocked artifacts among all definitions, writes the "[value] of [total]" label (for
	/// example 4 and 20), and reprices the next purchase.
	/// </summary>
	private void UpdateNumArtifactsOwned()
	{
		mNumArtifacts = Singleton<DefDataManager>.Instance.GetArtifactDefs().Count;
		mNumArtifactsOwned = 0;

		foreach (DefArtifact def in Singleton<DefDataManager>.Instance.GetArtifactDefs())
		{
			if (def.artifactData.unlocked)
			{
				mNumArtifactsOwned++;
			}
		}
		
		artifactsOwnedLabel.text = L.Get("ArtifactsOwned").Replace("[value]", mNumArtifactsOwned.ToString()).Replace("[total]", mNumArtifacts.ToString());

		mArtifactPurchaseCost = GetArtifactPurchaseCost(mNumArtifactsOwned);
	}
	
	/// <summary>
	/// Keeps every artifact that already holds a slot, then fills the row up to min(slot count,
	/// locked count) from locked, unslotted artifacts. Those not in the previously-offered list are
	/// shuffled and used first, and shuffled previous ones top up the rest. For example, with 3
	/// slots, 5 locked and 3 of them previously offered, the row gets the 2 fresh ones plus 1
	/// previous. New picks take slot numbers after the kept ones.
	/// </summary>
	private void SelectArtifactsToOfferForSale()
	{
		List<DataArtifact> artifactDataToOffer = new List<DataArtifact>();
		
		int numArtifactsToSelect = mNumArtifacts - mNumArtifactsOwned;
		int numArtifactsPerRow = buyArtifactItemsList.Count;
		if (numArtifactsToSelect < numArtifactsPerRow)
		{
			numArtifactsPerRow = numArtifactsToSelect;
		}

		int curNumArtifactsSelected = 0;
		foreach (DefArtifact def in Singleton<DefDataManager>.Instance.GetArtifactDefs())
		{
			if (def.artifactData.artifactStoreOrder != -1)
			{
				curNumArtifactsSelected++;
				artifactDataToOffer.Add(def.artifactData);
			}
		}
		
		if (curNumArtifactsSelected < numArtifactsPerRow)
		{
			List<DefArtifact> anyNotSelectedDefs = new List<DefArtifact>();
			List<DefArtifact> preferablyNotSelectedDefs = new List<DefArtifact>();
			foreach (DefArtifact def in Singleton<DefDataManager>.Instance.GetArtifactDefs())
			{
				if (!def.artifactData.unlocked && def.artifactData.artifactStoreOrder == -1)
				{
					if (mArtifactDataPreviouslyOffered.Contains(def.artifactData))
					{
						anyNotSelectedDefs.Add(def);
					}
					else
					{
						preferablyNotSelectedDefs.Add(def);
					}
				}
			}

			Helpers.ShuffleFisherYates(preferablyNotSelectedDefs);
			
			if (preferablyNotSelectedDefs.Count < numArtifactsPerRow)
			{
				Helpers.ShuffleFisherYates(anyNotSelectedDefs);
				int numNeeded = numArtifactsPerRow - preferablyNotSelectedDefs.Count;
				for (int i = 0; i < numNeeded; i++)
				{
					if (i < anyNotSelectedDefs.Count)
					{
						preferablyNotSelectedDefs.Add(anyNotSelectedDefs[i]);	
					}
					else
					{
						break;
					}
				}
			}
			
			int nextPickIndex = 0;
			for (int i = curNumArtifactsSelected; i < numArtifactsPerRow; i++)
			{
				DefArtifact def = preferablyNotSelectedDefs[nextPickIndex];
				def.artifactData.artifactStoreOrder = i;
				artifactDataToOffer.Add(def.artifactData);
				nextPickIndex++;
			}
		}

		if (mArtifactDefsForSale == null)
		{
			mArtifactDefsForSale = new List<DefArtifact>();
		}
		else
		{
			mArtifactDefsForSale.Clear();
		}
		// Sorting by slot keeps the display order equal to the slot order saved on the data, so a
		// reopened row looks the same.
		artifactDataToOffer.Sort(SortByStoreOrder);

		for (int i = 0; i < artifactDataToOffer.Count; i++)
		{
			mArtifactDefsForSale.Add(artifactDataToOffer[i].artifactDef);
		}
	}
	
	/// <summary>
	/// Ascending comparison on artifactStoreOrder, used by List.Sort.
	/// </summary>
	private int SortByStoreOrder(DataArtifact object1, DataArtifact object2)
    {
		if (object1.artifactStoreOrder < object2.artifactStoreOrder)
		{
        	return -1;	
		}
		else if (object1.artifactStoreOrder > object2.artifactStoreOrder)
		{
			return 1;
		}
		else
		{
			return 0;
		}
    }
	
	private void RefreshUi()
	{
		// "0.##" keeps up to two decimals, so 12.5 shows as "12.5" and 40 as "40".
		descriptionLabel.text = L.Get("BuyArtifactsDetailsDesc").Replace("[value]", Singleton<ClickGame>.Instance.player.totalFossilDamageBonusPercent.ToString("0.##"));
		
		playerFossilsLabel.text = Singleton<PlayerDataManager>.Instance.curFossils.SpecialFormat();
		playerDiamondsLabel.text = Singleton<PlayerDataManager>.Instance.curDiamonds.ToString();
		
		if (mNumArtifactsOwned >= mNumArtifacts)
		{
			selectArtifactsPanelHeadingLabel.text = L.Get("SelectArtifactDetailsHeadingAllOwned");
			for (int i = 0; i < buyArtifactItemsList.Count; i++)
			{
				buyArtifactItemsList[i].gameObject.SetActive(false);
			}
			
			buyArtifactSelectedItem.gameObject.SetActive(false);
			buyButton.gameObject.SetActive(false);
			rerollDiamondsButton.gameObject.SetActive(false);
			rerollFreeWithAdButton.gameObject.SetActive(false);
		}
		else
		{
			selectArtifactsPanelHeadingLabel.text = L.Get("SelectArtifactDetailsHeading");
			// The buy button is disabled whenever the balance is below the current price.
			buyButtonUpDownDisabledButton.disabled = Singleton<PlayerDataManager>.Instance.curFossils < mArtifactPurchaseCost;
			fossilCostLabel.text = mArtifactPurchaseCost.SpecialFormat();
			
			if (allowReroll)
			{			
				rerollDiamondsCostLabel.text = REROLL_DIAMONDS_COST.ToString();
				// The diamond reroll button is left enabled here even when the balance is short;
				// HandleRerollDiamondsClicked handles that case.
				rerollDiamondsButtonUpDownDisabledButton.disabled = false;
			}
			else
			{
				rerollDiamondsButton.gameObject.SetActive(false);
				rerollFreeWithAdButton.gameObject.SetActive(false);
			}
		}
	}
	
	
	/* Ad offer artifact reroll */
	
	private bool allowReroll
	{
		get
		{
			// True only when more artifacts are locked than there are slots, so a reroll can show
			// something different. With 20 artifacts and 3 slots, this holds while at most 16 are
			// owned.
			return mNumArtifactsOwned < mNumArtifacts - buyArtifactItemsList.Count;
		}
	}

	/// <summary>
	/// On resume, recomputes the cooldown from the stored watch time so it catches up with time
	/// spent in the background.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			UpdateRerollArtifactsAdOfferTime();
		}
	}
	
	private void Update()
	{
		// Without rerolls the ad buttons are hidden, so the countdown is skipped.
		if (!allowReroll)
		{
			return;
		}
		
		mCurTimeS += Time.deltaTime;
		if (mCurTimeS >= 1.0f)
		{
			if (mTimeUntilShowRerollArtifactAdOfferS > 0)
			{
				// Subtracts the whole accumulated time, which can be slightly over a second.
				// Crossing zero also enables the button, and once the count is at zero or below
				// nothing changes until ResetAdTimeOffer runs.
				mTimeUntilShowRerollArtifactAdOfferS -= mCurTimeS;
				if (mTimeUntilShowRerollArtifactAdOfferS <= 0)
				{
					UpdateAdOfferButtonUi();
				}
				else
				{
					UpdateAdOfferButtonLabel();
				}
			}

			mCurTimeS = 0;
		}
	}
	
	private void UpdateAdOfferButtonLabel()
	{
		if (showRerollArtifactsAdOffer)
		{
			rerollFreeWithAdButtonLabel.text = L.Get("ButtonRerollWatchAd");
		}
		else
		{
			// The remaining time is truncated to whole seconds for display.
			rerollFreeWithAdButtonLabel.text = L.Get("ButtonWatchAdTimeRemainingTwoLines").Replace("[time]", Helpers.FormatTimeHoursMinutesAndSeconds((int)mTimeUntilShowRerollArtifactAdOfferS, false));
		}
	}

	private void UpdateRerollArtifactsAdOfferTime()
	{
		System.TimeSpan spanSinceLastAd = System.DateTime.UtcNow.Subtract(Singleton<PlayerDataManager>.Instance.timeArtifactRerollAdWatched);

		float secondsSinceLastAd = (float) spanSinceLastAd.TotalSeconds;

		// Remaining = minimum gap − seconds since the last watched ad. It is negative when the ad
		// was long ago, which makes the offer available at once.
		mTimeUntilShowRerollArtifactAdOfferS = Constants.MIN_SECONDS_BETWEEN_ARTIFACT_REROLL_AD_OFFERS - secondsSinceLastAd;

		UpdateAdOfferButtonUi();
	}

	/// <summary>
	/// Starts a full cooldown and stores the current time as the watch time, so a later
	/// UpdateRerollArtifactsAdOfferTime, such as on resume, computes the same remaining time.
	/// </summary>
	public void ResetAdTimeOffer()
	{
		mTimeUntilShowRerollArtifactAdOfferS = Constants.MIN_SECONDS_BETWEEN_ARTIFACT_REROLL_AD_OFFERS;
		Singleton<PlayerDataManager>.Instance.UpdateTimeArtifactRerollAdWatched();
		
		UpdateAdOfferButtonUi();
	}
	
	private void UpdateAdOfferButtonUi()
	{
		UpdateAdOfferButtonLabel();
		
		rerollFreeWithAdsButtonUpDownDisabledButton.disabled = !showRerollArtifactsAdOffer;
	}
	
	private bool showRerollArtifactsAdOffer
	{
		get
		{
			return mTimeUntilShowRerollArtifactAdOfferS <= 0;
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
