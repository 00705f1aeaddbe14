/*
 * Checks the offers made for time away and for a new save: away coins on resume and on restart,
 * the starter pack dialog and its store row, and the timed special ad offers. Restart quits,
 * resets the engine and starts again, so the relaunch sees what was saved before the quit. PlayFor
 * advances the engine in one-second ticks. HireDigger buys the first digger so the save earns away
 * coins and deals damage.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class AwayOfferTests : GameTest
{
	static PopupManager Popups { get { return Singleton<PopupManager>.Instance; } }
	static ModalDialogManager Dialogs { get { return Singleton<ModalDialogManager>.Instance; } }

	static void Restart()
	{
		Application.Quit();
		Engine.Reset();
		StartGame();
	}

	static void PlayFor(float seconds)
	{
		// One tick runs for each whole number below seconds, so 2.5 gives three one-second ticks.
		for (int i = 0; i < seconds; i++) {
			Engine.Tick(1f);
		}
	}

	static void HireDigger()
	{
		// Five money pays exactly for digger 0's first level.
		Data.AddMoney(5);
		Data.LevelUpDigger(Singleton<DefDataManager>.Instance.GetDiggerDef(0), 1);
		Frames(0.1f);
	}

	[Fact]
	public void AwayCoinsShowOnceOnResumeAndOnTheNextStartAndClaimPaysThem()
	{
		StartGame();
		HireDigger();
		// The expected pay for one hour away is the saved per-second rate times 3600, rounded.
		double coins = Math.Round(3600 * Data.gameSave.awayCoinsPerSecond);
		Assert.True(coins > 0);
		Engine.Pause(true);
		// The save time is moved back while paused, so the resume that follows sees an hour away.
		Data.gameSave.lastSaveTime = DateTime.UtcNow.AddHours(-1);
		Engine.Pause(false);
		// A second pause and resume must not push another popup, as the count of 1 checks.
		Engine.Pause(true);
		Engine.Pause(false);
		Frames(0.1f);
		PopupAwayCoins popup = Assert.IsType<PopupAwayCoins>(Popups.topPopup);
		Assert.Equal(1, Popups.numPopupsOnStack);
		Assert.Equal(coins.SpecialFormat(), popup.numPendingCoinsLabel.text);

		// Quit unclaimed: the next start shows them again.
		Restart();
		popup = Assert.IsType<PopupAwayCoins>(Popups.topPopup);
		Assert.Equal(coins.SpecialFormat(), popup.numPendingCoinsLabel.text);
		// Claiming does not pay at once; it moves on to the offer to double the coins.
		popup.claimButton.SimulateClick();
		PopupAwayCoinsDoubleWithAd offer = Assert.IsType<PopupAwayCoinsDoubleWithAd>(Popups.topPopup);

		// Another hour away while the offer shows adds to it, not a second popup.
		Data.gameSave.lastSaveTime = DateTime.UtcNow.AddHours(-1);
		Engine.Pause(false);
		Assert.Equal(1, Popups.numPopupsOnStack);
		double money = Data.curMoney;
		offer.noButton.SimulateClick();
		// Declining pays both hours, 2 × coins, and empties the pending coins.
		Assert.Equal(money + 2 * coins, Data.curMoney);
		Assert.Equal(0, Data.pendingAwayCoins);
		Assert.Equal(0, Popups.numPopupsOnStack);
		Engine.Pause(true);
		// With nothing pending, a further resume shows no popup.
		Engine.Pause(false);
		Assert.Equal(0, Popups.numPopupsOnStack);
	}

	[Fact]
	public void NewSaveOffersTheStarterPackOnceAndTheStoreListsItWhenTheOfferRunsOut()
	{
		StartGame();
		DialogBuyStarterPack dialog = Assert.IsType<DialogBuyStarterPack>(Dialogs.currentDialog);
		Assert.Equal(new[] { "Starter Pack", "$2.99" }, new[] { dialog.headingLabel.text, dialog.currencyLabel.text });
		// The limited-time countdown is running, somewhere between 1 s and 24 h.
		Assert.InRange(Data.starterPackLimitedTimeRemainingS, 1, 24 * 3600);
		dialog.purchaseButton.SimulateClick();
		Assert.Null(Dialogs.currentDialog);
		// Pressing purchase closes the dialog, but nothing is marked bought and no diamonds are
		// added.
		Assert.False(Data.starterPackPurchased);
		Assert.Equal(0, Data.curDiamonds);

		Restart();
		Assert.Null(Dialogs.currentDialog);
		// While the countdown runs, the store lists no starter pack row.
		Assert.Empty(StoreRows());
		// Backdating the start by 24 h runs the countdown down to zero, after which the store
		// shows one starter pack row.
		Data.gameSave.timeStarterPackOfferStarted = DateTime.UtcNow.AddHours(-24);
		Assert.Equal(0, Data.starterPackLimitedTimeRemainingS);
		Assert.Single(StoreRows());
	}

	static BuyStarterPackListItem[] StoreRows()
	{
		// Whatever popup is on top is dismissed before the store is pushed and given time to build
		// its rows.
		Popups.DismissPopup();
		PopupDiamondStore store = Popups.ShowPopupOnStack<PopupDiamondStore>(new PopupDataDiamondStore(UiTransitionType.None));
		Frames(0.1f);
		return store.scrollingList.GetComponentsInChildren<BuyStarterPackListItem>();
	}

	[Fact]
	public void SpecialAdOfferComesAfterTheSpacingWhenAnAdIsReadyAndYesDoublesItsStatForItsDuration()
	{
		StartGame();
		HireDigger();
		double dps = Game.player.dps;
		// The digger damage without the offer: the layers achievement's bonus comes while playing.
		Func<double> unboosted = () => dps * (1 + Game.player.ReadStat(PlayerStatType.AllDiggersDpsPercent) / 100);
		AdNetwork.SetRewardedVideoReadyForTest(false);
		// A full spacing with no ad ready brings no offer.
		PlayFor(Constants.SECONDS_BETWEEN_SPECIAL_AD_OFFERS);
		Assert.Equal(0, Popups.numPopupsOnStack);

		AdNetwork.SetRewardedVideoReadyForTest(true);
		PlayFor(Constants.SECONDS_BETWEEN_SPECIAL_AD_OFFERS);
		PopupSpecialAdOffer popup = Assert.IsType<PopupSpecialAdOffer>(Popups.topPopup);
		Assert.Equal("2x digger damage for 300 seconds", popup.descLabel.text);
		Assert.Equal("ad_offer_icon_00", popup.iconSprite.spriteName);
		popup.yesButton.SimulateClick();
		Assert.Equal(0, Popups.numPopupsOnStack);
		// Yes doubles digger damage over its unboosted value.
		Assert.Equal(2 * unboosted(), Game.player.dps, 6);
		Assert.Equal(1, Data.ReadStat(GameStatType.ADS_WATCHED));
		// Offer 0 ends about 300 s from now.
		Assert.InRange((Data.GetAdOfferData(0).endTime - DateTime.UtcNow).TotalSeconds, 299, 300);

		// None while one runs; once it ends the damage is back and the next offer comes.
		PlayFor(Constants.SECONDS_BETWEEN_SPECIAL_AD_OFFERS);
		Assert.Equal(0, Popups.numPopupsOnStack);
		// Setting the end time to now ends the boost.
		Data.GetAdOfferData(0).endTime = DateTime.UtcNow;
		PlayFor(Constants.SECONDS_BETWEEN_SPECIAL_AD_OFFERS);
		Assert.Equal(unboosted(), Game.player.dps, 6);
		popup = Assert.IsType<PopupSpecialAdOffer>(Popups.topPopup);
		Assert.Equal("2x money for 300 seconds", popup.descLabel.text);
		popup.noButton.SimulateClick();
		Assert.Equal(0, Popups.numPopupsOnStack);
		// Declining the money offer leaves the multiplier at 1.
		Assert.Equal(1, Game.player.layerMoneyMultiplier);

		// Each offer logs its def id and the player's choice joined by an underscore: 0 accepted,
		// then 1 declined.
		Assert.Equal(new[] { "0_True", "1_False" }, Analytics.events.Where(e => e.name == "SpecialAdOffer").Select(e => e.values["PlayerChoice"]));
	}
}
