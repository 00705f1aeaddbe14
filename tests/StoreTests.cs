/*
 * Exercises the diamond store popup. The tests check which sections and items it lists for a
 * save's flags and cooldowns, and how diamond boosts spend diamonds and give rewards. They also
 * check how paid and unpaid store answers treat purchases and analytics, and how the free-diamond
 * links pay out when the app resumes. OpenStore puts a new save into the state where the starter
 * pack is listed and returns the popup once it has built. Items and Headers read the list's
 * children in hierarchy order, so index 0 is the first listed item of that type.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class StoreTests : GameTest
{
	static PopupDiamondStore OpenStore()
	{
		// The starter pack offer of the new save has run out, so the store lists the pack.
		Data.gameSave.timeStarterPackOfferStarted = DateTime.UtcNow.AddDays(-1);
		// Closes the dialog a fresh game opens, so the store popup goes onto an otherwise empty
		// screen; the 0.1 s of frames below lets the scrolling list fill.
		Singleton<ModalDialogManager>.Instance.CloseDialog();
		PopupDiamondStore store = Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupDiamondStore>(new PopupDataDiamondStore(UiTransitionType.None));
		Frames(0.1f);
		return store;
	}

	static T[] Items<T>(PopupDiamondStore store) where T : BaseListItem
	{
		return store.scrollingList.GetComponentsInChildren<T>();
	}

	static string[] Headers(PopupDiamondStore store)
	{
		return Items<ListHeaderListItem>(store).Select(h => h.nameLabel.text).ToArray();
	}

	[Fact]
	public void StoreListsEachSectionOnItsRuleFollowsDiamondsAndCloses()
	{
		StartGame();
		PopupDiamondStore store = OpenStore();

		Assert.Equal(new[] { "Special Offers", "Free Diamonds", "Diamond Boosts", "Permanent Upgrades", "Diamond Packs" }, Headers(store));
		Assert.Equal("$2.99", Items<BuyStarterPackListItem>(store)[0].currencyLabel.text);
		Assert.Single(Items<TwitterListItem>(store));
		Assert.Single(Items<FacebookListItem>(store));
		Assert.Single(Items<MoreGamesListItem>(store));
		// Three boosts here against four at the end: the fourth, which clears skill cooldowns in
		// the boost theory, appears once a hero skill is cooling down.
		Assert.Equal(3, Items<DiamondBoostListItem>(store).Length);
		Assert.Equal("$4.99", Items<CashStorePlayerStatModListItem>(store)[0].costLabel.text);
		Assert.Equal("$1.99", Items<DiamondPackListItem>(store)[0].costLabel.text);
		Data.AddDiamonds(25);
		Assert.Equal("25", store.diamondsLabel.text);
		store.closeButton.SimulateClick();
		Assert.Equal(0, Singleton<PopupManager>.Instance.numPopupsOnStack);

		// Free diamonds all taken, a hero skill cooling down.
		Data.SetFlag(FlagType.FOLLOWED_ON_TWITTER);
		Data.SetFlag(FlagType.LIKED_ON_FACEBOOK);
		Data.SetFlag(FlagType.MORE_GAMES_CLICKED);
		Game.gameHud.heroSkillManager.StartCooldown(0, 60);
		store = OpenStore();
		Assert.Equal(new[] { "Special Offers", "Diamond Boosts", "Permanent Upgrades", "Diamond Packs" }, Headers(store));
		Assert.Equal(4, Items<DiamondBoostListItem>(store).Length);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	public void BoostBoughtSpendsItsDiamondsAndGivesItsReward(int boostId)
	{
		StartGame();
		Game.gameHud.heroSkillManager.StartCooldown(0, 60);
		DiamondBoostListItem item = Items<DiamondBoostListItem>(OpenStore())[boostId];
		DefDiamondBoost def = Singleton<DefDataManager>.Instance.GetDiamondBoostDef(boostId);
		// A new save holds no diamonds, so the buy button starts disabled, and adding exactly
		// diamondCost brings the balance back to 0 after buying.
		Assert.True(item.buyUpDownDisabledButton.disabled);

		Data.AddDiamonds(def.diamondCost);
		Assert.False(item.buyUpDownDisabledButton.disabled);
		// Both expected totals are taken before the click; only the one matching the boost id is
		// checked below.
		double fossils = Data.curFossils + def.rewardAmount;
		double money = Data.curMoney + def.rewardAmount;
		item.buyButtonUiItem.SimulateClick();

		Assert.Equal(0, Data.curDiamonds);
		Assert.True(item.buyUpDownDisabledButton.disabled);
		switch (boostId) {
		case 0: Assert.Equal(fossils, Data.curFossils); break;
		case 1: Assert.Equal(money, Data.curMoney); break;
		case 2: Assert.True(Game.player.criticalHitsActive); break;
		case 3: Assert.Equal(0, Game.gameHud.heroSkillManager.numSkillsInCooldown); break;
		}
		// Exactly one boost purchase event is logged, tagged "DB" plus the id, e.g. "DB2" for
		// boost 2.
		Assert.Equal("DB" + boostId, Analytics.events.Single(e => e.name == "DiamondBoostPurchase").values["DiamondBoostDefId"]);
	}

	[Fact]
	public void PaidStoreGivesEachItemOnceAndLogsIt()
	{
		StartGame();
		PopupDiamondStore store = OpenStore();
		CashStorePlayerStatModListItem statMod = Items<CashStorePlayerStatModListItem>(store)[0];
		// The try/finally turns the paying mode off again even when an assertion inside throws.
		AppStore.SetPaysForTest(true);
		try {
			Items<DiamondPackListItem>(store)[0].purchaseButtonUiItem.SimulateClick();
			Assert.Equal(100, Data.curDiamonds);
			AnalyticsEvent transaction = Analytics.events.Single(e => e.name == "Transaction");
			Assert.Equal("com.example.digging.diamonds_small", transaction.values["productId"]);
			Assert.Equal(1.99m, transaction.values["amount"]);

			statMod.purchaseButtonUiItem.SimulateClick();
			Assert.True(statMod.soldOutCheckmark.activeSelf);
			Assert.False(statMod.purchaseButtonUiItem.gameObject.activeSelf);

			Items<BuyStarterPackListItem>(store)[0].buyButtonUiItem.SimulateClick();
		} finally {
			AppStore.SetPaysForTest(false);
		}

		Assert.True(Data.starterPackPurchased);
		// 600 is the 100 from the small pack plus 500 from the starter pack; 200 is the stat mod's
		// bonus.
		Assert.Equal(600, Data.curDiamonds);
		Assert.Equal(200, Game.player.ReadStat(PlayerStatType.AllDiggersDpsPercent));
		// numPurchased follows the order of GetCashStoreItemDefs: the three purchases mark three
		// of the six defs once each, and each purchase logs one InAppPurchaseAll event.
		Assert.Equal(new[] { 1, 1, 0, 0, 1, 0 }, Singleton<DefDataManager>.Instance.GetCashStoreItemDefs().Select(d => d.cashStoreItemData.numPurchased));
		Assert.Equal(3, Analytics.events.Count(e => e.name == "InAppPurchaseAll"));
		Assert.Null(Singleton<ModalDialogManager>.Instance.currentDialog);
		Assert.Equal(0, Singleton<PopupManager>.Instance.numPopupsOnStack);
	}

	[Fact]
	public void UnpaidAnswerGivesNothingAndClosesTheWaitingDialog()
	{
		StartGame();
		PopupDiamondStore store = OpenStore();
		CashStorePlayerStatModListItem statMod = Items<CashStorePlayerStatModListItem>(store)[0];
		ModalDialogManager dialogs = Singleton<ModalDialogManager>.Instance;
		// A starter pack dialog is opened first so the test can see what remains on top after each
		// purchase's waiting dialog closes.
		DialogBuyStarterPack dialog = dialogs.ShowDialog<DialogBuyStarterPack>("DialogBuyStarterPack",
			new DialogDataBuyStarterPack(Singleton<IapManager>.Instance.starterPackCashStoreItemDef, UiTransitionType.None));

		// Each purchase's waiting dialog is shown and closed, leaving the dialog beneath it.
		Items<DiamondPackListItem>(store)[0].purchaseButtonUiItem.SimulateClick();
		statMod.purchaseButtonUiItem.SimulateClick();
		Assert.Same(dialog, dialogs.currentDialog);
		// The stat mod stays purchasable because the unpaid answer does not sell it out.
		Assert.True(statMod.purchaseButtonUiItem.gameObject.activeSelf);
		// The third unpaid route, buying through the starter pack dialog itself, closes that
		// dialog.
		dialog.purchaseButton.SimulateClick();
		Assert.Null(dialogs.currentDialog);
		Items<BuyStarterPackListItem>(store)[0].buyButtonUiItem.SimulateClick();

		Assert.Equal(0, Data.curDiamonds);
		Assert.False(Data.starterPackPurchased);
		Assert.All(Singleton<DefDataManager>.Instance.GetCashStoreItemDefs(), d => Assert.Equal(0, d.cashStoreItemData.numPurchased));
		Assert.DoesNotContain(Analytics.events, e => e.name == "Transaction");
	}

	[Theory]
	[InlineData(typeof(TwitterListItem), FlagType.FOLLOWED_ON_TWITTER, Constants.URL_TWITTER)]
	[InlineData(typeof(FacebookListItem), FlagType.LIKED_ON_FACEBOOK, Constants.URL_FACEBOOK)]
	[InlineData(typeof(MoreGamesListItem), FlagType.MORE_GAMES_CLICKED, Constants.URL_MORE_GAMES)]
	public void FreeDiamondsButtonOpensItsUrlAndTheNextResumePaysClosesTheStoreThenOffersAwayCoins(Type itemType, FlagType flag, string url)
	{
		StartGame();
		// Money and a levelled first digger give the save an income, so the resume an hour later
		// has away coins to offer.
		Data.AddMoney(5);
		Data.LevelUpDigger(Singleton<DefDataManager>.Instance.GetDiggerDef(0), 1);
		BaseListItem item = Items<BaseListItem>(OpenStore()).Single(i => i.GetType() == itemType);
		item.GetComponentInChildren<tk2dUIItem>().SimulateClick();
		Assert.Equal(url, Application.openedUrls.Single());
		Assert.Equal(0, Data.curDiamonds);

		// Pausing and unpausing acts as the app going to the background and returning; moving
		// lastSaveTime an hour back makes that resume count as time away.
		Engine.Pause(true);
		Data.gameSave.lastSaveTime = DateTime.UtcNow.AddHours(-1);
		Engine.Pause(false);
		Frames(0.1f);

		// The resume pays 10 diamonds for the link, sets its flag, closes the store and leaves the
		// away-coins popup as the only popup.
		Assert.Equal(10, Data.curDiamonds);
		Assert.True(Data.FlagIsSet(flag));
		PopupManager popups = Singleton<PopupManager>.Instance;
		Assert.IsType<PopupAwayCoins>(popups.topPopup);
		Assert.Equal(1, popups.numPopupsOnStack);
		Assert.True(Data.pendingAwayCoins > 0);

		// A second resume pays nothing more.
		Engine.Pause(true);
		Engine.Pause(false);
		Frames(0.1f);
		Assert.Equal(10, Data.curDiamonds);
	}
}
