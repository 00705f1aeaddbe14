/*
 * Drives the hero list the way a player would: rows for heroes, their skills and the Big Bang
 * prestige entry, with purchases made through simulated button clicks. OpenList creates the list
 * under the game object and runs a few frames so its rows exist. Rows then returns them in
 * on-screen order by sorting on local y, highest first, so index 0 is the top row. Assertions pair
 * row labels with player data and with the tutorial callout read through CalloutText, to check
 * that the UI, the balance and the click damage change together.
 */
using System.Linq;
using Xunit;

public class HeroListTests : GameTest
{
	/// <summary>
	/// Set by OpenList; Rows reads it, so OpenList must run first.
	/// </summary>
	HerosScrollingList mList;

	void OpenList()
	{
		mList = Helpers.CreateInstance<HerosScrollingList>("HerosScrollingList", Game.transform);
		// 0.1 s is 6 ticks, giving the list time to build its rows.
		Frames(0.1f);
	}

	/// <summary>Rows of a kind in list order (top first).</summary>
	T[] Rows<T>() where T : BaseListItem
	{
		// Rows higher on screen have a larger local y, so descending order puts the top row first.
		return mList.GetComponentsInChildren<T>().OrderByDescending(r => r.transform.localPosition.y).ToArray();
	}

	static string CalloutText()
	{
		// The as-cast gives null when no callout is shown or the callout is of another kind, and
		// the method then returns null instead of text.
		CalloutOneButtonTutorial callout = Singleton<CalloutManager>.Instance.currentCallout as CalloutOneButtonTutorial;
		return callout == null ? null : callout.label.text;
	}

	[Fact]
	public void HeroRowLevelsItsHeroWithDiggingMoneyAndHiringShowsTheNext()
	{
		StartGame();
		OpenList();
		HeroListItem[] heroes = Rows<HeroListItem>();
		Assert.Equal(new[] { "Dig", "Rocky" }, heroes.Select(r => r.nameLabel.text));
		Assert.Equal(new[] { "Power Tap", "Dig Frenzy", "Hammer Time" }, Rows<HeroSkillListItem>().Select(r => r.nameLabel.text));
		Assert.Equal(new[] { "Level 1", "Tap damage: 5", "14" }, new[] { heroes[0].levelLabel.text, heroes[0].damageLabel.text, heroes[0].costLabel.text });
		// With no money yet, the 14-cost level is out of reach.
		Assert.True(heroes[0].levelUpUpDownDisabledButton.disabled);
		// The click on the disabled button changes nothing: the level stays 1 and no callout
		// appears.
		heroes[0].levelUpButtonUiItem.SimulateClick();
		Assert.Equal(1, Data.GetHeroData(0).level);
		Assert.Null(CalloutText());

		// The first area's layers pay 14 in all.
		for (int i = 0; i < 500 && Data.curMoney < 14; i++) {
			Game.dirtUiItem.SimulateClick();
		}
		Assert.False(heroes[0].levelUpUpDownDisabledButton.disabled);
		// Once the level becomes affordable, the level-up tutorial callout appears.
		Assert.Equal(L.Get("TutorialLEVEL_UP_HERO"), CalloutText());
		double money = Data.curMoney;
		double damage = Game.player.ClickDamage();
		heroes[0].levelUpButtonUiItem.SimulateClick();
		Assert.Equal(2, Data.GetHeroData(0).level);
		Assert.Equal(money - 14, Data.curMoney);
		// The damage doubles from level 1 to level 2, for example 5 to 10 taps as the labels show.
		Assert.Equal(2 * damage, Game.player.ClickDamage());
		Assert.Equal(new[] { "Level 2", "Tap damage: 10" }, new[] { heroes[0].levelLabel.text, heroes[0].damageLabel.text });

		// Levels 3..12 at once unlock hero 0's first skill.
		Game.SetBuyQuantity(10);
		Assert.Equal("705", heroes[0].costLabel.text);
		// Topping up to exactly 705 lets the zero balance after the purchase prove that the whole
		// cost was charged.
		Data.AddMoney(705 - Data.curMoney);
		heroes[0].levelUpButtonUiItem.SimulateClick();
		Assert.Equal(12, Data.GetHeroData(0).level);
		Assert.Equal(0, Data.curMoney);
		Assert.Equal("Learn", Rows<HeroSkillListItem>()[0].upgradeButtonLabel.text);

		Game.SetBuyQuantity(1);
		Data.AddMoney(500);
		// The 500 pays for hero 1's first level, and hiring that hero adds the next hero's row.
		heroes[1].levelUpButtonUiItem.SimulateClick();
		Assert.Equal(1, Data.GetHeroData(1).level);
		Assert.Equal(new[] { "Dig", "Rocky", "Ember" }, Rows<HeroListItem>().Select(r => r.nameLabel.text));
		// The new hero row sits lower on screen than the third skill row.
		Assert.True(Rows<HeroListItem>()[2].transform.localPosition.y < Rows<HeroSkillListItem>()[2].transform.localPosition.y);
	}

	[Fact]
	public void BoughtSkillRaisesTapDamageWhileInUseThenCoolsDownUntilBoostThree()
	{
		StartGame();
		// Level 10 is what unlocks the first skill.
		Data.GetHeroData(0).level = 10;
		// 249 pays the 100 needed to learn the skill, leaving 149, one short of the 150 for level
		// 2.
		Data.AddMoney(249);
		OpenList();
		HeroSkillListItem row = Rows<HeroSkillListItem>()[0];
		DefHeroSkill def = Singleton<DefDataManager>.Instance.GetHeroSkillDef(0);
		HeroSkillManager skills = Game.gameHud.heroSkillManager;
		double damage = Game.player.ClickDamage();

		// Not bought yet: nothing happens.
		skills.UseSkill(def);
		Assert.Equal(damage, Game.player.ClickDamage());
		Assert.Equal(0, skills.numSkillsInCooldown);

		row.upgradeButtonUiItem.SimulateClick();
		Assert.True(row.upgradeUpDownDisabledButton.disabled);
		// After the purchase, the skills panel row sits at the end of the list.
		Assert.Same(mList.GetComponentInChildren<HeroSkillPanelListItem>(), Rows<BaseListItem>().Last());
		Data.AddMoney(1);
		row.upgradeButtonUiItem.SimulateClick();
		Assert.Equal("Taps deal +20% damage", row.effectLabel.text);

		skills.UseSkill(def);
		// The last argument compares to 9 decimal places, allowing for rounding in the 1.2
		// multiply.
		Assert.Equal(damage * 1.2, Game.player.ClickDamage(), 9);
		Assert.Equal(1, skills.numSkillsInCooldown);
		// The store is opened now so that its boost rows exist later, when the cooldown has to be
		// cleared.
		PopupDiamondStore store = Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupDiamondStore>(new PopupDataDiamondStore(UiTransitionType.None));
		Frames(0.1f);
		DiamondBoostListItem[] boosts = store.scrollingList.GetComponentsInChildren<DiamondBoostListItem>();
		Assert.Equal(4, boosts.Length);

		// 29.8 s plus the 0.2 s below puts the end of the boost at 30 s, and a use during the
		// cooldown does nothing.
		Frames(29.8f);
		Assert.Equal(damage * 1.2, Game.player.ClickDamage(), 9);
		Frames(0.2f);
		Assert.Equal(damage, Game.player.ClickDamage());
		skills.UseSkill(def);
		Assert.Equal(damage, Game.player.ClickDamage());

		Data.AddDiamonds(20);
		// The fourth boost empties the cooldowns, so the skill can be used again at once.
		boosts[3].buyButtonUiItem.SimulateClick();
		Assert.Equal(0, skills.numSkillsInCooldown);
		skills.UseSkill(def);
		Assert.Equal(damage * 1.2, Game.player.ClickDamage(), 9);
	}

	[Fact]
	public void BigBangRowShowsAt25PendingFossilsStaysLastAndOpensThePrestige()
	{
		StartGame();
		Helpers.CreateInstance<BottomListsTabButtonHeros>("BottomListsTabButtonHeros", Game.transform);
		OpenList();
		// 24 pending fossils are one short of the 25 the Big Bang row needs.
		Data.AddPendingPrestigeFossils(24);
		Assert.Null(mList.GetComponentInChildren<HeroBigBangListItem>());

		Data.AddPendingPrestigeFossils(1);
		HeroBigBangListItem bigBang = mList.GetComponentInChildren<HeroBigBangListItem>();
		Assert.Equal(L.Get("TutorialHERO_LIST_BIG_BANG_BUTTON"), CalloutText());
		Data.AddMoney(500);
		// Hiring hero 1 adds a third hero row, yet the Big Bang row stays at the bottom.
		Rows<HeroListItem>()[1].levelUpButtonUiItem.SimulateClick();
		Assert.Equal(3, Rows<HeroListItem>().Length);
		Assert.Same(bigBang, Rows<BaseListItem>().Last());

		bigBang.bigBangButtonUiItem.SimulateClick();
		PopupPrestigeDetails popup = (PopupPrestigeDetails)Singleton<PopupManager>.Instance.topPopup;
		popup.yesButton.SimulateClick();
		Assert.Equal(1, Data.ReadStat(GameStatType.NUM_TIMES_PRESTIGED));
		// Prestige moves the 25 pending fossils into the player's fossils.
		Assert.Equal(25, Data.curFossils);
	}
}
