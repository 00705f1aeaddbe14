/*
 * Exercises buildings and achievements through their list prefabs. The tests build a level and
 * wait it out, skip a build with diamonds, cut build time with an ad, and level an achievement by
 * digging layers. OpenBuildingList starts the game and spawns the buildings list, which stays
 * empty until the first diamonds arrive. Building reads a definition by index, and its
 * buildingData holds the live level and build state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class BuildingAchievementTests : GameTest
{
	static DefBuilding Building(int defId) { return Singleton<DefDataManager>.Instance.GetBuildingDefs()[defId]; }

	/// <summary>The buildings list from its prefab, opened by the first diamonds.</summary>
	static BuildingListItem[] OpenBuildingList(int diamonds)
	{
		StartGame();
		BuildingsScrollingList list = Helpers.CreateInstance<BuildingsScrollingList>("BuildingsScrollingList");
		Frames(0.1f);
		Assert.Empty(list.GetComponentsInChildren<BuildingListItem>());
		Data.AddDiamonds(diamonds);
		// The rows are read straight after the diamonds arrive, with no frame wait.
		return list.GetComponentsInChildren<BuildingListItem>();
	}

	[Fact]
	public void BuildingBuiltFromTheListFinishesAfterItsHoursAndAnAdCutsTheNext()
	{
		BuildingListItem[] items = OpenBuildingList(100);
		Assert.Equal(3, items.Length);
		BuildingListItem workshop = items[0];
		Assert.Equal("Level 0", workshop.levelLabel.text);
		Assert.Equal("20", workshop.costLabel.text);

		workshop.buildButtonUiItem.SimulateClick();
		// Level 1 takes half an hour, 1800 s.
		Assert.Equal("30:00", workshop.timeLeftLabel.text);
		Frames(2);
		// 100 diamonds less the 20 build cost.
		Assert.Equal(80, Data.curDiamonds);
		Assert.True(Building(0).buildingData.isBuilding);
		Assert.StartsWith("29:5", workshop.timeLeftLabel.text);

		for (int i = 0; i < 29; i++) {
			// After 29 one-minute ticks the build is one minute short, so the level stays 0 until
			// the 30th tick.
			Engine.Tick(60f);
		}
		Assert.Equal(0, Building(0).buildingData.level);
		Engine.Tick(60f);
		Singleton<PopupManager>.Instance.DismissPopup();	// the special ad offer made in the half hour
		Assert.Equal(1, Building(0).buildingData.level);
		Assert.Equal("Level 1", workshop.levelLabel.text);
		Assert.Equal("All diggers deal +10% damage", workshop.effectLabel.text);
		Assert.Equal(10, Game.player.ReadStat(PlayerStatType.AllDiggersDpsPercent));
		// A +10% stat gives a damage multiplier of 1.1.
		Assert.Equal(1.1, Game.player.totalDiggerDamageMultiplier, 6);

		// Level 2 takes 2 hours; the ad takes 4 off, so it finishes at once.
		workshop.buildButtonUiItem.SimulateClick();
		workshop.adButtonUiItem.SimulateClick();
		PopupDecreaseBuildingBuildTimeWithAd popup = (PopupDecreaseBuildingBuildTimeWithAd)Singleton<PopupManager>.Instance.topPopup;
		popup.yesButton.SimulateClick();
		Frames(0.1f);
		Assert.Equal(2, Building(0).buildingData.level);
		Assert.Equal(0, Singleton<PopupManager>.Instance.numPopupsOnStack);
		// Level 2 adds 15 to the 10 of level 1, giving 25.
		Assert.Equal(25, Game.player.ReadStat(PlayerStatType.AllDiggersDpsPercent));
	}

	[Fact]
	public void SkippingForDiamondsFinishesTheBuildAtOnce()
	{
		BuildingListItem grounds = OpenBuildingList(60)[1];
		grounds.buildButtonUiItem.SimulateClick();
		Frames(1);
		// After one second of building, skipping costs 10 diamonds.
		Assert.Equal("10", grounds.skipCostLabel.text);

		grounds.skipButtonUiItem.SimulateClick();

		// 60 less the 20 build cost and the 10 skip leaves 30.
		Assert.Equal(30, Data.curDiamonds);
		Assert.Equal(1, Building(1).buildingData.level);
		Assert.False(Building(1).buildingData.isBuilding);
		Assert.Equal(10, Game.player.ReadStat(PlayerStatType.HeroDamagePercent));
		AnalyticsEvent skipped = Analytics.events.Last(e => e.name == "BuildingSkipped");
		Assert.Equal(10, skipped.values["DiamondsPaid"]);
		Assert.Equal(1, skipped.values["LevelSkipped"]);
	}

	[Fact]
	public void DiggingLayersLevelsAnAchievementAndTheListShowsIt()
	{
		StartGame();
		AchievementsScrollingList list = Helpers.CreateInstance<AchievementsScrollingList>("AchievementsScrollingList");
		Frames(0.1f);
		Assert.Empty(list.GetComponentsInChildren<AchievementListItem>());

		// Taps on the dirt, each followed by a 1/60 s tick, until ten layers are gone.
		while (Data.ReadStat(GameStatType.TOTAL_GROUND_LAYERS_DESTROYED) < 10) {
			Game.dirtUiItem.SimulateClick();
			Engine.Tick(1f / 60f);
		}
		// The extra second lets the achievement level and its row appear.
		Frames(1.1f);

		DefAchievement deepDigger = Singleton<DefDataManager>.Instance.GetAchievementDefs()[1];
		Assert.Equal(1, deepDigger.achievementData.level);
		Assert.True(Data.FlagIsSet(FlagType.SHOW_ACHIEVEMENT_LIST_ITEMS));
		Assert.Contains(Analytics.events, e => e.name == "AchievementComplete" && (string)e.values["AchievementDefId"] == "A1");
		// Row 1 is achievement def 1.
		AchievementListItem row = list.GetComponentsInChildren<AchievementListItem>()[1];
		Assert.Equal("Deep Digger", row.nameLabel.text);
		Assert.Equal("Destroy 100 layers", row.descLabel.text);
		// Progress counts toward level 2's target of 100.
		Assert.Equal("10 / 100", row.progressLabel.text);
		Assert.Equal("Level 1 / 4", row.levelLabel.text);
		Assert.Equal("+10% damage for all diggers", row.rewardLabel.text);
	}
}
