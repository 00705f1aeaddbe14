using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the hired heroes and the next one to hire, each followed by its skills; the skills panel
/// and the big bang rows, once their flags are set, are kept last.
/// </summary>
public class HerosScrollingList : BaseVerticalScrollingList {

	public GameObject heroSkillListItemPrefab;
	public GameObject heroSkillPanelListItemPrefab;
	public GameObject heroBigBangListItemPrefab;

	bool mInitialized;
	List<HeroListItem> mHeroListItems = new List<HeroListItem>();
	List<HeroSkillListItem> mHeroSkillListItems = new List<HeroSkillListItem>();
	HeroSkillPanelListItem mHeroSkillPanelListItem;
	HeroBigBangListItem mHeroBigBangListItem;
	// The panel and big bang rows, in the order they were added.
	List<BaseListItem> mLastListItems = new List<BaseListItem>();

	protected override void OnEnable() {
		base.OnEnable();

		PlayerDataManager.OnMoneyModified += HandleMoneyModified;
		PlayerDataManager.OnFossilsModified += HandleFossilsModified;
		HeroListItem.OnHeroLevelsPurchased += HandleHeroLevelsPurchased;
		HeroSkillListItem.OnHeroSkillUnlockPurchased += HandleHeroSkillUnlockPurchased;
		Player.OnHeroDamageMultiplierModified += HandleHeroDamageMultiplierModified;
		PlayerDataManager.OnNumberFormatToggled += HandleNumberFormatToggled;
		ClickGame.OnBuyQuantityModified += HandleBuyQuantityModified;

		if (mInitialized) {
			CheckAndAddLastListItems();
		}
	}

	void OnDisable() {
		PlayerDataManager.OnMoneyModified -= HandleMoneyModified;
		PlayerDataManager.OnFossilsModified -= HandleFossilsModified;
		HeroListItem.OnHeroLevelsPurchased -= HandleHeroLevelsPurchased;
		HeroSkillListItem.OnHeroSkillUnlockPurchased -= HandleHeroSkillUnlockPurchased;
		Player.OnHeroDamageMultiplierModified -= HandleHeroDamageMultiplierModified;
		PlayerDataManager.OnNumberFormatToggled -= HandleNumberFormatToggled;
		ClickGame.OnBuyQuantityModified -= HandleBuyQuantityModified;
	}

	void HandleMoneyModified(double totalMoney, double deltaMoney) {
		for (int i = 0; i < mHeroListItems.Count; i++) {
			mHeroListItems[i].MoneyModified(totalMoney);
		}
		for (int i = 0; i < mHeroSkillListItems.Count; i++) {
			mHeroSkillListItems[i].MoneyModified(totalMoney);
		}

		if (mInitialized) {
			CheckAndShowLevelUpHeroTutorial();
		}
	}

	/// <summary>
	/// The heroes tab button sets the big bang flag in its own handler of this event, which runs
	/// first: the tab is enabled before the list it shows.
	/// </summary>
	void HandleFossilsModified() {
		CheckAndAddLastListItems();
	}

	/// <summary>
	/// New levels may unlock the hero's skills. Hiring the last hero shown (its first level) shows
	/// the next one.
	/// </summary>
	void HandleHeroLevelsPurchased(int heroDefId) {
		for (int i = 0; i < mHeroSkillListItems.Count; i++) {
			mHeroSkillListItems[i].RefreshUi();
		}

		List<DefHero> heroDefs = Singleton<DefDataManager>.Instance.GetHeroDefs();
		if (heroDefId == mHeroListItems.Count - 1 && heroDefId + 1 < heroDefs.Count) {
			AddHeroListItems(heroDefs[heroDefId + 1]);
		}
	}

	void HandleHeroSkillUnlockPurchased(int heroSkillDefId) {
		CheckAndAddLastListItems();
	}

	void HandleHeroDamageMultiplierModified() {
		RefreshUiAllItems();
	}

	void HandleNumberFormatToggled(bool useScientificNotation) {
		RefreshUiAllItems();
	}

	/// <summary>
	/// Costs depend on buy quantity, so affordability is checked again with the current money.
	/// </summary>
	void HandleBuyQuantityModified(int buyQuantity) {
		double totalMoney = Singleton<PlayerDataManager>.Instance.curMoney;
		for (int i = 0; i < mHeroListItems.Count; i++) {
			mHeroListItems[i].MoneyModified(totalMoney);
		}
	}

	protected override void AddInitialItems() {
		// The heroes up to the first one not yet hired.
		foreach (DefHero heroDef in Singleton<DefDataManager>.Instance.GetHeroDefs()) {
			AddHeroListItems(heroDef);
			if (heroDef.heroData.level == 0) {
				break;
			}
		}

		CheckAndAddLastListItems();
		CheckAndShowLevelUpHeroTutorial();

		mInitialized = true;
	}

	/// <summary>
	/// The hint shows on hero 0's row once its next level is affordable. The offsets move it toward
	/// the row's level-up area.
	/// </summary>
	void CheckAndShowLevelUpHeroTutorial() {
		if (!Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(TutorialType.LEVEL_UP_HERO) &&
			Singleton<PlayerDataManager>.Instance.CanAffordPurchaseWithMoney(Singleton<PlayerDataManager>.Instance.GetHeroData(0).upgradeCost)) {
			Singleton<TutorialManager>.Instance.ShowTutorialOnlyTryOnce(TutorialType.LEVEL_UP_HERO,
				mHeroListItems[0].bgSprite.transform.GetPositionX() + 112,
				mHeroListItems[0].bgSprite.transform.GetPositionY() + 15
			);
		}
	}

	void CheckAndAddLastListItems() {
		if (mHeroSkillPanelListItem == null && Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_HERO_SKILLS_PANEL_IN_LIST)) {
			mHeroSkillPanelListItem = heroSkillPanelListItemPrefab.CreateInstance<HeroSkillPanelListItem>(transform);
			mHeroSkillPanelListItem.Initialize();
			AddItem(mHeroSkillPanelListItem);
			mLastListItems.Add(mHeroSkillPanelListItem);
		}

		if (mHeroBigBangListItem == null && Singleton<PlayerDataManager>.Instance.FlagIsSet(FlagType.SHOW_HERO_BIG_BANG_LIST_ITEM)) {
			mHeroBigBangListItem = heroBigBangListItemPrefab.CreateInstance<HeroBigBangListItem>(transform);
			AddItem(mHeroBigBangListItem);
			mLastListItems.Add(mHeroBigBangListItem);

			// Scrolls fully (1) so the big bang row, added last, is on screen before the hint is
			// placed at its position.
			ScrollImmediate(1);
			Singleton<TutorialManager>.Instance.ShowTutorialOnlyTryOnce(TutorialType.HERO_LIST_BIG_BANG_BUTTON,
				mHeroBigBangListItem.bgSprite.transform.GetPositionX(),
				mHeroBigBangListItem.bgSprite.transform.GetPositionY() + 15
			);
		}
	}

	/// <summary>
	/// The hero's row and its skill rows go before the panel and big bang rows, which are taken out
	/// and added back to stay last.
	/// </summary>
	void AddHeroListItems(DefHero heroDef) {
		foreach (BaseListItem lastListItem in mLastListItems) {
			RemoveItemAtIndex(GetItemIndex(lastListItem), false);
		}

		HeroListItem listItem = listItemPrefab.CreateInstance<HeroListItem>(transform);
		listItem.Initialize(heroDef);
		AddItem(listItem);
		mHeroListItems.Add(listItem);

		foreach (DefHeroSkill heroSkillDef in Singleton<DefDataManager>.Instance.GetHeroSkillDefs()) {
			if (heroSkillDef.heroDefId == heroDef.defId) {
				HeroSkillListItem heroSkillListItem = heroSkillListItemPrefab.CreateInstance<HeroSkillListItem>(transform);
				heroSkillListItem.Initialize(heroSkillDef);
				AddItem(heroSkillListItem);
				mHeroSkillListItems.Add(heroSkillListItem);
			}
		}

		foreach (BaseListItem lastListItem in mLastListItems) {
			AddItem(lastListItem);
		}
	}
}
