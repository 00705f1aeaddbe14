/*
 * Tests the hero side outside the list: one skill row driven on its own, the heroes tab's notice
 * marker, the prestige details popup and its three buttons, and the hero's animations and skin.
 * Rows and popups are built directly with CreateInstance and ShowPopupOnStack, and RefreshUi is
 * called by hand, so each test decides when the UI rereads player data. Prestige is checked from
 * end to end: pending fossils move into fossils, the run's progress resets, and the reloaded scene
 * must tick once before the dirt takes taps again.
 */
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class HeroTests : GameTest
{
	static PopupPrestigeDetails ShowPrestigeDetails()
	{
		// The popup is opened with a bare PopupDataBase, and its labels are filled from player
		// data.
		return Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupPrestigeDetails>(new PopupDataBase());
	}

	[Fact]
	public void HeroSkillIsLockedThenBoughtThenUpgradedUntilSoldOut()
	{
		StartGame();
		DefHeroSkill def = Singleton<DefDataManager>.Instance.GetHeroSkillDef(0);
		// With a null parent the row stands alone, outside any list.
		HeroSkillListItem item = Helpers.CreateInstance<HeroSkillListItem>("HeroSkillListItem", null);
		item.Initialize(def);

		Assert.Equal("Unlocks at level 10", item.upgradeButtonLabel.text);
		Assert.True(item.darkOverlaySprite.gameObject.activeSelf);
		Assert.True(item.upgradeUpDownDisabledButton.disabled);

		// The handler has no check of its own: the disabled button's collider keeps the press out,
		// while locked and while unaffordable.
		item.upgradeButtonUiItem.SimulateClick();
		Data.GetHeroData(0).level = 10;
		// The level was set directly, so the row has to be told to reread it.
		item.RefreshUi();
		item.upgradeButtonUiItem.SimulateClick();
		Assert.Equal(0, Data.curMoney);
		Assert.False(def.heroSkillData.isPurchased);

		Data.AddMoney(20000);
		item.RefreshUi();
		Assert.Equal("Learn", item.upgradeButtonLabel.text);
		Assert.Equal("100", item.costLabel.text);
		Assert.False(item.darkOverlaySprite.gameObject.activeSelf);
		Assert.False(item.upgradeUpDownDisabledButton.disabled);

		item.upgradeButtonUiItem.SimulateClick();
		Assert.Equal(19900, Data.curMoney);
		Assert.True(def.heroSkillData.isPurchased);
		Assert.Equal(1, def.heroSkillData.level);
		Assert.True(Data.FlagIsSet(FlagType.SHOW_HERO_SKILLS_PANEL_IN_LIST));
		Assert.Equal("Level 1", item.levelLabel.text);
		// The second level costs round(100 x 1.5) = 150.
		Assert.Equal("150", item.costLabel.text);

		// Levels 2..10 cost round(100 x 1.5^(level-1)): 11233 in all.
		for (int i = 0; i < 9; i++) {
			item.upgradeButtonUiItem.SimulateClick();
		}
		Assert.Equal(19900 - 11233, Data.curMoney);
		Assert.True(def.heroSkillData.soldOut);
		Assert.True(item.soldOutCheckmark.activeSelf);
		Assert.False(item.upgradeButtonUiItem.gameObject.activeSelf);
		Assert.True(item.upgradeUpDownDisabledButton.disabled);
	}

	[Fact]
	public void HerosTabShowsMarkerForPrestigeAndAffordableHeroUntilOpened()
	{
		StartGame();
		BottomListsTabButtonHeros tab = Helpers.CreateInstance<BottomListsTabButtonHeros>("BottomListsTabButtonHeros", null);
		// One tick lets the tab take its first look at player data.
		Engine.Tick(1f / 60f);
		Assert.False(tab.notifierGameObject.activeSelf);

		// 24.9 stays below the threshold of 25, so neither the marker nor the flag appears.
		Data.AddPendingPrestigeFossils(24.9);
		Assert.False(tab.notifierGameObject.activeSelf);
		Assert.False(Data.FlagIsSet(FlagType.SHOW_HERO_BIG_BANG_LIST_ITEM));

		// Reaching exactly 25 shows the marker, sets the Big Bang flag and logs PrestigeUnlocked.
		Data.AddPendingPrestigeFossils(0.1);
		Assert.True(tab.notifierGameObject.activeSelf);
		Assert.Equal("!", tab.notifierValueLabel.text);
		Assert.True(Data.FlagIsSet(FlagType.SHOW_HERO_BIG_BANG_LIST_ITEM));
		Assert.Equal("PrestigeUnlocked", Analytics.events[Analytics.events.Count - 1].name);

		// Opening the tab clears the marker.
		tab.toggleButton.uiItem.SimulateClick();
		Assert.False(tab.notifierGameObject.activeSelf);

		// Hero 0's next level costs 14: affordable while the tab is closed shows the marker again.
		tab.toggleButton.uiItem.SimulateClick();
		// 13 is one short of the 14 for hero 0's next level.
		Data.AddMoney(13);
		Assert.False(tab.notifierGameObject.activeSelf);
		Data.AddMoney(1);
		Assert.True(tab.notifierGameObject.activeSelf);
	}

	[Fact]
	public void PrestigeDetailsShowsFossilsAndMultipliersAndNoOrCloseDismiss()
	{
		StartGame();
		Data.AddFossils(20);
		Data.AddPendingPrestigeFossils(25);
		PopupPrestigeDetails popup = ShowPrestigeDetails();

		Assert.Equal("Fossils: 20 (+25)", popup.playerFossilsLabel.text);
		Assert.Equal("Big Bangs: 0", popup.numTimesPrestigedLabel.text);
		Assert.Equal("20", popup.fossilCountLabel.text);
		Assert.Equal("25", popup.pendingFossilCountLabel.text);
		Assert.Equal("45", popup.totalFossilsAfterPrestigeLabel.text);
		// Each fossil adds 10%, so the 25 pending ones give +250%.
		Assert.Equal("+10% damage per fossil", popup.damageBonusPerFossilLabel.text);
		Assert.Equal("+250% damage from fossils", popup.bonusDamageIncreaseLabel.text);
		// Before prestige the total is 1 + 20 x 0.1 = 3.00, and after it 1 + 45 x 0.1 = 5.50.
		Assert.Equal("Total damage: x3.00", popup.totalDamageIncreaseBeforePrestigeLabel.text);
		Assert.Equal("Total damage: x5.50", popup.totalDamageIncreaseAfterPrestigeLabel.text);

		popup.noButton.SimulateClick();
		// A destroyed Unity object compares equal to null, so this shows that the popup was
		// dismissed.
		Assert.True(popup == null);
		popup = ShowPrestigeDetails();
		popup.closeButton.SimulateClick();
		Assert.True(popup == null);
		// Neither No nor Close moved any fossils or counted a prestige.
		Assert.Equal(20, Data.curFossils);
		Assert.Equal(0, Data.ReadStat(GameStatType.NUM_TIMES_PRESTIGED));
	}

	[Fact]
	public void PrestigeYesMovesPendingFossilsAndStartsTheDigOver()
	{
		StartGame();
		Data.AddFossils(20);
		Data.AddPendingPrestigeFossils(25);
		Data.AddMoney(5000);
		Data.LevelUpDigger(Singleton<DefDataManager>.Instance.GetDiggerDef(0), 5);
		Data.GetHeroData(0).level = 12;
		Data.GetHeroSkillData(0).isPurchased = true;
		// A tap and 2 s of digging move the game past layer 0, so the reset has progress to undo.
		Game.dirtUiItem.SimulateClick();
		Frames(2);
		Assert.True(Game.curLayerId > 0);

		PopupPrestigeDetails popup = ShowPrestigeDetails();
		popup.yesButton.SimulateClick();

		Assert.True(popup == null);
		// The 20 fossils plus the 25 pending ones make 45.
		Assert.Equal(45, Data.curFossils);
		Assert.Equal(0, Data.curPendingPrestigeFossils);
		Assert.Equal(1, Data.ReadStat(GameStatType.NUM_TIMES_PRESTIGED));
		Assert.Equal(0, Data.ReadStat(GameStatType.CUR_GAME_TAPS));
		Assert.Equal(0, Data.curMoney);
		Assert.Equal(0, Data.GetDiggerData(0).level);
		Assert.Equal(1, Data.GetHeroData(0).level);
		Assert.False(Data.GetHeroSkillData(0).isPurchased);
		Assert.Equal(0, Game.curLayerId);
		// With the digger levels reset, the idle damage is zero.
		Assert.Equal(0, Game.player.dps);
		Assert.Equal("PrestigeStats", Analytics.events[Analytics.events.Count - 1].name);

		Engine.Tick(1f / 60f);	// the reloaded scene's ClickGame starts its layer
		double hp = Game.curLayerHp;
		Game.dirtUiItem.SimulateClick();
		// A lower hp shows that the new ClickGame takes taps.
		Assert.True(Game.curLayerHp < hp);
	}

	[Fact]
	public void HeroIdlesDigsRestartsSleepsAndWearsGoldOnceStarterPackIsBought()
	{
		StartGame();
		SkeletonAnimation skeleton = Game.GetComponentInChildren<Hero>().GetComponent<SkeletonAnimation>();
		// The hero starts idle with no skin.
		Assert.Equal("idle", skeleton.AnimationName);
		Assert.Null(skeleton.skeleton.SkinName);

		Game.dirtUiItem.SimulateClick();
		Assert.Equal("dig", skeleton.AnimationName);
		Frames(0.5f);
		Game.dirtUiItem.SimulateClick();
		// A second tap during the dig restarts the track at time 0.
		Assert.Equal(0, skeleton.state.GetCurrent(0).Time);
		// 1.1 s after the restart, the dig has ended and the hero is back to idle.
		Frames(1.1f);
		Assert.Equal("idle", skeleton.AnimationName);

		Data.SetStarterPackPurchased();
		// Buying the starter pack puts the gold skin on the hero already on screen.
		Assert.Equal("Gold", skeleton.skeleton.SkinName);
		Game.GetComponentInChildren<Hero>().PlaySleepAnimation();
		Frames(1.5f);
		Assert.Equal("sleep", skeleton.AnimationName);

		// Bought before the hero exists: the next start wears gold at once.
		Application.Quit();
		Engine.Reset();
		StartGame();
		skeleton = Game.GetComponentInChildren<Hero>().GetComponent<SkeletonAnimation>();
		Assert.Equal("Gold", skeleton.skeleton.SkinName);
		Assert.Equal("idle", skeleton.AnimationName);
	}
}
