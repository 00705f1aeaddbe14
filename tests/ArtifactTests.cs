/*
 * Drives the artifact screens through their prefabs and simulated clicks. A test first builds a
 * save with PrestigedSave or StartGame, then spawns the artifacts list with OpenList and reads its
 * rows top to bottom with Rows. It reaches the buy popup through the tutorial row's buy button.
 * Offer reads the store offer straight from the artifact definitions, so each test checks what the
 * popup did against definition state. Confirmation dialogs are answered through the modal dialog
 * manager's current dialog before fossils, diamonds and stats are checked.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ArtifactTests : GameTest
{
	static ModalDialogManager Dialogs { get { return Singleton<ModalDialogManager>.Instance; } }

	/// <summary>A save after one prestige holding the given fossils and diamonds; the given artifacts owned in that order.</summary>
	static void PrestigedSave(double fossils, int diamonds, params int[] owned)
	{
		StartGame();
		Data.AddPendingPrestigeFossils(fossils);
		Game.Prestige();
		Frames(1.1f);	// the prestige achievement levels within a second
		// Diamonds are written to the save directly, with no store involved.
		Data.gameSave.diamonds = diamonds;
		for (int i = 0; i < owned.Length; i++) {
			DataArtifact data = Data.GetArtifactData(owned[i]);
			data.unlocked = true;
			// Owned artifacts start at level 1 without any fossils being spent.
			data.level = 1;
			// unlockOrder counts from 1 in the order the ids are passed, so PrestigedSave(2, 0, 4,
			// 1) lists artifact 4 first and artifact 1 second.
			data.unlockOrder = i + 1;
		}
	}

	static ArtifactsScrollingList OpenList()
	{
		ArtifactsScrollingList list = Helpers.CreateInstance<ArtifactsScrollingList>("ArtifactsScrollingList", Game.transform);
		// The list builds its rows during this frame time; reading them sooner would find none.
		Frames(0.1f);
		return list;
	}

	static BaseListItem[] Rows(ArtifactsScrollingList list)
	{
		// Rows are sorted by descending local y, so index 0 is the topmost row whatever the
		// hierarchy order of the children.
		return list.GetComponentsInChildren<BaseListItem>().OrderBy(r => -r.transform.localPosition.y).ToArray();
	}

	static PopupBuyArtifacts OpenPopup(ArtifactsScrollingList list)
	{
		// Single throws unless there is exactly one tutorial row, so opening the popup also checks
		// that row.
		Rows(list).OfType<BuyArtifactsTutorialListItem>().Single().buyArtifactsButton.SimulateClick();
		// The cast fails if anything other than the artifact popup ends up on top.
		return (PopupBuyArtifacts)Singleton<PopupManager>.Instance.topPopup;
	}

	static int[] Offer()
	{
		// An artifact counts as offered when its store order is not -1. Sorting by id lets two
		// offers be compared with Assert.Equal regardless of display order.
		return Singleton<DefDataManager>.Instance.GetArtifactDefs().Where(d => d.artifactData.artifactStoreOrder != -1).Select(d => d.defId).OrderBy(i => i).ToArray();
	}

	[Fact]
	public void BuyCardWaitsForTheFirstPrestigeAndOpensThePopupWithTheHireBenefactorsTutorials()
	{
		StartGame();
		ArtifactsScrollingList list = OpenList();
		// Before any prestige, the buy button in the tutorial row is disabled and the first
		// tutorial callout shows.
		Assert.True(Rows(list).OfType<BuyArtifactsTutorialListItem>().Single().buyArtifactsUpDownDisabledButton.disabled);
		CalloutOneButtonTutorial callout = (CalloutOneButtonTutorial)Singleton<CalloutManager>.Instance.currentCallout;
		Assert.Equal(L.Get("TutorialHIRE_BENEFACTORS_1"), callout.label.text);
		callout.buttonUiItem.SimulateClick();
		// The list is destroyed so the next OpenList builds fresh rows that reflect the prestige.
		UnityEngine.Object.Destroy(list.gameObject);

		Data.AddPendingPrestigeFossils(10);
		Game.Prestige();
		list = OpenList();
		Assert.False(Rows(list).OfType<BuyArtifactsTutorialListItem>().Single().buyArtifactsUpDownDisabledButton.disabled);
		Assert.Equal(L.Get("TutorialHIRE_BENEFACTORS_2"), ((CalloutOneButtonTutorial)Singleton<CalloutManager>.Instance.currentCallout).label.text);
		Assert.IsType<PopupBuyArtifacts>(OpenPopup(list));
	}

	[Fact]
	public void ListShowsOwnedArtifactsInUnlockOrderAndLevelsThemUpWithFossils()
	{
		// Two fossils, no diamonds, and artifacts 4 and 1 owned in that order.
		PrestigedSave(2, 0, 4, 1);
		BaseListItem[] rows = Rows(OpenList());

		// The tutorial row stays above the owned artifacts.
		Assert.IsType<BuyArtifactsTutorialListItem>(rows[0]);
		ArtifactListItem row = (ArtifactListItem)rows[1];
		Assert.Equal(new[] { "Sifting Pan", "Fossil Hammer" }, rows.Skip(1).Cast<ArtifactListItem>().Select(r => r.nameLabel.text));
		Assert.Equal("Level 1", row.levelLabel.text);
		Assert.Equal("+10% fossils from obsidian layers", row.descLabel.text);

		row.levelUpButtonUiItem.SimulateClick();	// level 2 costs 2 x 1.6 fossils, more than held
		Assert.Equal(1, Data.GetArtifactData(4).level);
		Assert.True(row.levelUpUpDownDisabledButton.disabled);
		Data.AddFossils(2);
		// With 2 + 2 = 4 fossils held, the 3.2 needed for level 2 is now affordable.
		Assert.False(row.levelUpUpDownDisabledButton.disabled);
		row.levelUpButtonUiItem.SimulateClick();
		Assert.Equal("Level 2", row.levelLabel.text);
		// 4 - 3.2 leaves 0.8 fossils, compared to six decimals.
		Assert.Equal(4 - 3.2, Data.curFossils, 6);
		// Two levels at the 10% shown in the description give 20.
		Assert.Equal(20, Game.player.ReadStat(PlayerStatType.ObsidianFossilsPercent));
	}

	[Fact]
	public void BuyingTheSelectedArtifactSpendsFossilsAddsItToTheListAndAsksForAReview()
	{
		PrestigedSave(100, 0);
		ArtifactsScrollingList list = OpenList();
		PopupBuyArtifacts popup = OpenPopup(list);
		int[] offer = Offer();
		Assert.Equal(3, offer.Length);
		popup.closeButton.SimulateClick();
		// Closing and reopening must keep the same offer, so opening the popup never rerolls it.
		popup = OpenPopup(list);
		Assert.Equal(offer, Offer());

		popup.buyArtifactItemsList[1].uiItem.SimulateClick();
		// The chosen definition is the one whose store order matches the clicked index 1.
		DefArtifact chosen = Singleton<DefDataManager>.Instance.GetArtifactDefs().Single(d => d.artifactData.artifactStoreOrder == 1);
		Assert.Equal(chosen.name, popup.buyArtifactSelectedItem.nameLabel.text);
		// The prestige achievement may already raise the same stat.
		double statBefore = Game.player.ReadStat((PlayerStatType)chosen.playerStatTypeDefId);
		// With nothing owned the price is 3 fossils, which is over 1% of the 100 held, so a
		// confirmation dialog follows.
		popup.buyButton.SimulateClick();
		((DialogYesNoCurrency)Dialogs.currentDialog).yesButton.SimulateClick();
		Frames(0.1f);

		// 100 - 3 = 97.
		Assert.Equal(97, Data.curFossils);
		Assert.Equal(1, chosen.artifactData.level);
		Assert.Equal(1, chosen.artifactData.unlockOrder);
		// A purchase clears the whole offer.
		Assert.Empty(Offer());
		Assert.Equal(chosen.name, ((ArtifactListItem)Rows(list)[1]).nameLabel.text);
		Assert.Equal(statBefore + chosen.amountPerLevel, Game.player.ReadStat((PlayerStatType)chosen.playerStatTypeDefId));
		Assert.Null(Singleton<PopupManager>.Instance.topPopup);
		((DialogYesNo)Dialogs.currentDialog).yesButton.SimulateClick();
		Assert.Equal(new[] { Constants.URL_RATE_GAME }, Application.openedUrls);
	}

	[Theory]
	[InlineData(0, 300, 3, false)]	// exactly 1% of the fossils: no confirmation
	[InlineData(4, 100, 30, true)]	// 31 snapped to 30
	public void PriceRisesWithArtifactsOwnedAndAskedOverOnePercentOfTheFossils(int owned, double fossils, double cost, bool confirms)
	{
		// The owned artifacts are ids 0 to owned - 1.
		PrestigedSave(fossils, 0, Enumerable.Range(0, owned).ToArray());
		PopupBuyArtifacts popup = OpenPopup(OpenList());
		Assert.Equal(cost.ToString(), popup.fossilCostLabel.text);

		popup.buyButton.SimulateClick();
		// A confirmation appears only above 1% of held fossils: 3 of 300 is exactly 1% and goes
		// straight through, while 30 of 100 asks first.
		Assert.Equal(confirms, Dialogs.currentDialog is DialogYesNoCurrency);
		if (confirms) {
			((DialogYesNoCurrency)Dialogs.currentDialog).yesButton.SimulateClick();
		}
		Assert.Equal(fossils - cost, Data.curFossils);
		// Exactly one artifact is added to those unlocked.
		Assert.Equal(owned + 1, Singleton<DefDataManager>.Instance.GetArtifactDefs().Count(d => d.artifactData.unlocked));
	}

	[Theory]
	[InlineData(0)]	// six locked: the reroll shows the other three
	[InlineData(2)]	// four locked: the one not shown comes first, two shown ones fill the row
	public void DiamondRerollSpendsFiveAndPrefersArtifactsNotJustRerolledAway(int owned)
	{
		// Seven diamonds against a reroll price of five leaves 2.
		PrestigedSave(100, 7, Enumerable.Range(0, owned).ToArray());
		PopupBuyArtifacts popup = OpenPopup(OpenList());
		int[] before = Offer();

		popup.rerollDiamondsButton.SimulateClick();
		((DialogYesNoCurrency)Dialogs.currentDialog).yesButton.SimulateClick();

		// The ids owned to 5 are the six artifacts less those owned. Subtracting the old offer
		// leaves those not shown: three when none are owned, one when two are owned.
		int[] notShown = Enumerable.Range(owned, 6 - owned).Except(before).ToArray();
		Assert.Equal(2, Data.curDiamonds);
		Assert.Equal(3, Offer().Length);
		// Each artifact not shown before must appear in the new offer.
		Assert.Empty(notShown.Except(Offer()));
	}

	[Fact]
	public void RerollWithTooFewDiamondsOffersTheDiamondStore()
	{
		// Four diamonds is one short of the reroll.
		PrestigedSave(100, 4);
		PopupBuyArtifacts popup = OpenPopup(OpenList());
		int[] before = Offer();

		popup.rerollDiamondsButton.SimulateClick();
		((DialogYesNo)Dialogs.currentDialog).yesButton.SimulateClick();

		// With too few diamonds, yes opens the diamond store and leaves the offer and diamonds
		// untouched.
		Assert.Equal(before, Offer());
		Assert.Equal(4, Data.curDiamonds);
		Assert.IsType<PopupDiamondStore>(Singleton<PopupManager>.Instance.topPopup);
	}

	[Fact]
	public void AdRerollWorksOnceThenCountsDownUntilTheOfferReturns()
	{
		PrestigedSave(100, 0);
		Dialogs.CloseDialog();	// the starter pack offer of a new save
		PopupBuyArtifacts popup = OpenPopup(OpenList());
		int[] before = Offer();
		Assert.False(popup.rerollFreeWithAdsButtonUpDownDisabledButton.disabled);

		// An ad closed before it ends rerolls nothing and keeps the offer.
		popup.rerollFreeWithAdButton.SimulateClick();
		// No rewarded video is ready when yes is pressed.
		AdNetwork.SetRewardedVideoReadyForTest(false);
		((DialogArtifactsRerollWithAd)Dialogs.currentDialog).yesButton.SimulateClick();
		Frames(0.5f);
		Assert.Equal(before, Offer());
		Assert.False(popup.rerollFreeWithAdsButtonUpDownDisabledButton.disabled);
		AdNetwork.SetRewardedVideoReadyForTest(true);

		popup.rerollFreeWithAdButton.SimulateClick();
		((DialogArtifactsRerollWithAd)Dialogs.currentDialog).yesButton.SimulateClick();
		// The frames give the watched ad time to finish and its dialog time to close, which the
		// next asserts depend on.
		Frames(2.1f);

		Assert.Empty(Offer().Intersect(before));
		Assert.Null(Dialogs.currentDialog);
		Assert.True(popup.rerollFreeWithAdsButtonUpDownDisabledButton.disabled);
		// After a reroll the button is disabled and its label shows the remaining wait as minutes
		// and seconds after a line break.
		Assert.Equal("Free in\n9:57", popup.rerollFreeWithAdButtonLabel.text);

		// Backdating the watch time by the full minimum gap ends the wait; the pause and resume
		// then run before the check instead of frames.
		Data.gameSave.timeArtifactRerollAdWatched = DateTime.UtcNow.AddSeconds(-Constants.MIN_SECONDS_BETWEEN_ARTIFACT_REROLL_AD_OFFERS);
		Engine.Pause(true);
		Engine.Pause(false);
		Assert.False(popup.rerollFreeWithAdsButtonUpDownDisabledButton.disabled);
		Assert.Equal(L.Get("ButtonRerollWatchAd"), popup.rerollFreeWithAdButtonLabel.text);
	}
}
