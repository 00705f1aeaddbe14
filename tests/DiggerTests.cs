/*
 * Drives the diggers list through its prefab. The tests cover rows appearing as diggers become
 * affordable, buying levels by the buy quantity, the details popup and its upgrades, the buy-all
 * upgrades row and the tab notice. The spawned list is kept in mList, so OpenList must run before
 * Rows or PressBuyAll. StartWithUnlockedUpgrades builds a mid-game save directly through the data
 * layer and then opens the list.
 */
using System.Linq;
using Xunit;

public class DiggerTests : GameTest
{
	DiggersScrollingList mList;

	void OpenList()
	{
		mList = Helpers.CreateInstance<DiggersScrollingList>("DiggersScrollingList", Game.transform);
		Frames(0.1f);
	}

	/// <summary>Digger rows in list order (top first).</summary>
	DiggerListItem[] Rows()
	{
		return mList.GetComponentsInChildren<DiggerListItem>().OrderByDescending(r => r.transform.localPosition.y).ToArray();
	}

	static string CalloutText()
	{
		CalloutOneButtonTutorial callout = Singleton<CalloutManager>.Instance.currentCallout as CalloutOneButtonTutorial;
		// Returns null when there is no callout or the callout is of another kind.
		return callout == null ? null : callout.label.text;
	}

	/// <summary>Digger 0 at 25 (upgrades 0 and 1 unlocked) and digger 1 at 10 (upgrade 2 unlocked).</summary>
	void StartWithUnlockedUpgrades(double money)
	{
		StartGame();
		Data.GetDiggerData(0).level = 25;
		Data.GetDiggerData(1).isUnlocked = true;
		Data.GetDiggerData(1).level = 10;
		for (int i = 0; i < 3; i++) {
			Data.GetDiggerUpgradeData(i).isUnlocked = true;
		}
		// Both flags are set so the digger rows and the buy-all row show without playing up to
		// them.
		Data.SetFlag(FlagType.SHOW_DIGGER_LIST_ITEMS);
		Data.SetFlag(FlagType.SHOW_PURCHASE_ALL_DIGGER_UPGRADES_LIST_ITEM);
		Data.AddMoney(money);
		OpenList();
	}

	static int PressBuyAll(DiggersScrollingList list)
	{
		int reported = -1;
		// The static event is subscribed only around the click, so the handler never outlives this
		// call. The result stays -1 if no purchase is reported.
		BuyAllDiggerUpgradesListItem.DiggerUpgradesPurchased handler = n => reported = n;
		BuyAllDiggerUpgradesListItem.OnDiggerUpgradesPurchased += handler;
		list.GetComponentInChildren<BuyAllDiggerUpgradesListItem>().upgradeButtonUiItem.SimulateClick();
		BuyAllDiggerUpgradesListItem.OnDiggerUpgradesPurchased -= handler;
		return reported;
	}

	[Fact]
	public void ListShowsDiggersOnceDiggerZeroIsAffordableAndAddsTheNextBeforeBuyAll()
	{
		StartGame();
		OpenList();
		// Before any digger is affordable, only the tutorial row shows.
		Assert.NotNull(mList.GetComponentInChildren<ListTutorialListItem>());
		Assert.Empty(Rows());

		// Five money makes digger 0's first level affordable.
		Data.AddMoney(5);
		Frames(0.1f);
		Assert.Equal(new[] { "Shovel Squad" }, Rows().Select(r => r.nameLabel.text));
		Assert.Equal(L.Get("TutorialLEVEL_UP_DIGGER"), CalloutText());

		Rows()[0].levelUpButtonUiItem.SimulateClick();
		// Buying digger 0 adds the next digger's row.
		Assert.Equal(new[] { "Shovel Squad", "Pick Crew" }, Rows().Select(r => r.nameLabel.text));

		Data.AddMoney(1000);
		Game.SetBuyQuantity(10);
		// Buying ten levels shows the buy-all row and its tutorial callout.
		Rows()[0].levelUpButtonUiItem.SimulateClick();
		BuyAllDiggerUpgradesListItem buyAll = mList.GetComponentInChildren<BuyAllDiggerUpgradesListItem>();
		Assert.NotNull(buyAll);
		Assert.Equal(L.Get("TutorialBUY_ALL_DIGGER_UPGRADES"), CalloutText());
		((CalloutOneButtonTutorial)Singleton<CalloutManager>.Instance.currentCallout).buttonUiItem.SimulateClick();

		Rows()[1].levelUpButtonUiItem.SimulateClick();
		Assert.Equal(new[] { "Shovel Squad", "Pick Crew", "Drill Cart" }, Rows().Select(r => r.nameLabel.text));
		// The buy-all row sits below the third digger row, at a lower y.
		Assert.True(buyAll.transform.localPosition.y < Rows()[2].transform.localPosition.y);
		Assert.Null(CalloutText());
	}

	[Fact]
	public void DiggerRowBuysTheBuyQuantityOfLevelsAndUnlocksAnUpgrade()
	{
		StartGame();
		Data.AddMoney(50);
		OpenList();
		DiggerListItem row = Rows()[0];
		Assert.Equal(new[] { "Level 0", "Damage: 0", "5" }, new[] { row.levelLabel.text, row.dpsLabel.text, row.costLabel.text });
		Assert.False(row.levelUpUpDownDisabledButton.disabled);

		Game.SetBuyQuantity(10);
		// Ten levels cost 72, more than the 50 held, so the button is disabled and the click buys
		// nothing.
		Assert.Equal("72", row.costLabel.text);
		Assert.True(row.levelUpUpDownDisabledButton.disabled);
		row.levelUpButtonUiItem.SimulateClick();
		Assert.Equal(0, Data.GetDiggerData(0).level);

		Data.AddMoney(50);
		Assert.False(row.levelUpUpDownDisabledButton.disabled);
		row.levelUpButtonUiItem.SimulateClick();

		Assert.Equal(10, Data.GetDiggerData(0).level);
		// 100 - 72 = 28.
		Assert.Equal(28, Data.curMoney);
		// Damage of 125.78 is shown rounded to 126.
		Assert.Equal(new[] { "Level 10", "Damage: 126" }, new[] { row.levelLabel.text, row.dpsLabel.text });
		Assert.Equal(125.78, Game.player.dps, 2);
		// Level 10 unlocks upgrade 0 but not upgrade 1.
		Assert.True(Data.GetDiggerUpgradeData(0).isUnlocked);
		Assert.False(Data.GetDiggerUpgradeData(1).isUnlocked);
		Assert.True(Data.FlagIsSet(FlagType.SHOW_PURCHASE_ALL_DIGGER_UPGRADES_LIST_ITEM));
		Assert.NotNull(mList.GetComponentInChildren<BuyAllDiggerUpgradesListItem>());
	}

	[Fact]
	public void DetailsPopupListsTheUpgradesAndBuyingOneRaisesTheDamageShown()
	{
		StartGame();
		Data.GetDiggerData(0).level = 10;
		Data.GetDiggerUpgradeData(0).isUnlocked = true;
		Data.SetFlag(FlagType.SHOW_DIGGER_LIST_ITEMS);
		Data.AddMoney(100);
		// The level was set directly, so damage is recalculated before the list reads it.
		Game.player.RecalculateDps();
		OpenList();
		DiggerListItem row = Rows()[0];

		row.detailsButtonUiItem.SimulateClick();
		Frames(0.1f);
		PopupDiggerDetails popup = (PopupDiggerDetails)Singleton<PopupManager>.Instance.topPopup;
		Assert.Equal(new[] { "Shovel Squad", "Level 10", "Damage: 126", "100" },
			new[] { popup.diggerNameLabel.text, popup.diggerLevelLabel.text, popup.diggerDpsLabel.text, popup.moneyLabel.text });
		Assert.NotNull(popup.GetComponentInChildren<DiggerForDetailsPopup>());
		DiggerUpgradeListItem[] upgrades = popup.scrollingList.GetComponentsInChildren<DiggerUpgradeListItem>();
		Assert.Equal(new[] { "Sharper Blades", "Reinforced Handles" }, upgrades.Select(u => u.nameLabel.text));
		Assert.False(upgrades[0].purchaseUpDownDisabledButton.disabled);
		Assert.True(upgrades[1].purchaseUpDownDisabledButton.disabled);

		upgrades[0].purchaseButtonUiItem.SimulateClick();
		Assert.True(upgrades[0].soldOutCheckmark.activeSelf);
		// Upgrade 0 doubles the damage from 126 to 252 and costs 30, leaving 70 of 100.
		Assert.Equal("Damage: 252", popup.diggerDpsLabel.text);
		Assert.Equal("70", popup.moneyLabel.text);

		popup.closeButton.SimulateClick();
		Assert.Equal(0, Singleton<PopupManager>.Instance.numPopupsOnStack);
		Assert.Equal("Damage: 252", row.dpsLabel.text);
		// Of the row's three upgrade icons, only the purchased one shows.
		Assert.Equal(new[] { true, false, false }, row.upgradeIconSprites.Select(s => s.gameObject.activeSelf));

		row.detailsButtonUiItem.SimulateClick();
		Assert.NotNull(Singleton<PopupManager>.Instance.topPopup.GetComponentInChildren<DiggerForDetailsPopup>());
	}

	[Fact]
	public void BuyAllBuysWhatMoneyAllowsAndLeavesTheRest()
	{
		StartWithUnlockedUpgrades(200);
		double dpsBefore = Game.player.dps;

		// 200 covers upgrades 0 and 1 for 190, leaving 10; upgrade 2 stays unbought.
		Assert.Equal(2, PressBuyAll(mList));

		Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => Data.GetDiggerUpgradeData(i).isPurchased));
		Assert.Equal(10, Data.curMoney);
		Assert.True(Game.player.dps > dpsBefore);
		Assert.True(Rows()[0].upgradeIconSprites[1].gameObject.activeSelf);
	}

	[Fact]
	public void BuyAllStillBuysACheaperLaterUpgradeAfterOneItCannotAfford()
	{
		StartWithUnlockedUpgrades(400);
		Data.GetDiggerUpgradeData(0).isPurchased = true;
		// Upgrade 1 made dearer (3200) than the later upgrade 2 (390).
		typeof(DefDiggerUpgrade).GetProperty("diggerLevelUpCostMultiplier").SetValue(Data.GetDiggerUpgradeData(1).diggerUpgradeDef, 100.0);

		// Upgrade 1 is skipped and 400 - 390 leaves 10.
		Assert.Equal(1, PressBuyAll(mList));

		Assert.False(Data.GetDiggerUpgradeData(1).isPurchased);
		Assert.True(Data.GetDiggerUpgradeData(2).isPurchased);
		Assert.Equal(10, Data.curMoney);
	}

	[Fact]
	public void TabButtonShowsNoticeWhenTheNextDiggerBecomesAffordable()
	{
		StartGame();
		OpenList();
		BottomListsTabButtonDiggers tab = Helpers.CreateInstance<BottomListsTabButtonDiggers>("BottomListsTabButtonDiggers", Game.transform);
		Frames(0.1f);
		Assert.False(tab.notifierGameObject.activeSelf);

		Data.AddMoney(5);
		Assert.True(tab.notifierGameObject.activeSelf);
		// The notice shows "!" as soon as the first digger is affordable.
		Assert.Equal("!", tab.notifierValueLabel.text);

		Rows()[0].levelUpButtonUiItem.SimulateClick();
		Assert.False(tab.notifierGameObject.activeSelf);
		Data.AddMoney(59);
		Assert.False(tab.notifierGameObject.activeSelf);
		// 59 is not enough to light the notice again; the 60th money makes the next purchase
		// affordable.
		Data.AddMoney(1);
		Assert.True(tab.notifierGameObject.activeSelf);
	}
}
