/*
 * Checks values that the definition classes derive from their data: achievement levels and
 * descriptions, the building level table, digger, hero and artifact formulas, and diamond boost
 * rewards. Defs creates the definition and player data singletons without starting the game, so
 * most tests read definitions directly. DiamondBoostRewards starts the game first, since its
 * rewards depend on stats.
 */
using System.Globalization;
using Xunit;

public class DefinitionTests : GameTest
{
	/// <summary>The definitions and a save, without the start (a test that starts the game does so first).</summary>
	static DefDataManager Defs {
		get {
			Singleton<DefDataManager>.EnsureExists(null);
			// Player data is created as well, because the artifact test writes levels through
			// Data.
			Singleton<PlayerDataManager>.EnsureExists(null);
			return Singleton<DefDataManager>.Instance;
		}
	}

	[Fact]
	public void AchievementParsesItsLevelsAndPutsTheValueInItsDescription()
	{
		DefAchievement taps = Defs.GetAchievementDef(0);
		DefAchievement obsidian = Defs.GetAchievementDef(2);

		Assert.Equal(4, taps.maxLevel);
		Assert.Equal(1000d, taps.GetRequiredValue(1));
		Assert.Equal(15d, taps.GetTotalRewardValueAtLevel(2));
		Assert.Equal("Tap Master", taps.name);
		// The level-2 requirement is written in the description in its short form.
		Assert.Equal("Tap 10K times", taps.GetDescription(2));
		Assert.Equal("Destroy an obsidian layer", obsidian.GetDescription(0));
		Assert.Equal("Destroy 10 obsidian layers", obsidian.GetDescription(1));
		Assert.Equal("achievement_icon_02", obsidian.iconName);
	}

	[Fact]
	public void BuildingLevelTableRunsTheEffectTotalFromAZeroLevel()
	{
		DefBuilding workshop = Defs.GetBuildingDef(0);

		Assert.Equal(4, workshop.maxLevel);
		// Level 0 sits at the start of the table with a total effect of 0.
		Assert.Equal(0d, workshop.GetBuildingLevelInfo(0).totalEffectIncludingThisLevel);
		BuildingLevelInfo level2 = workshop.GetBuildingLevelInfo(2);
		// Level 2 adds 15 to the 10 from level 1 for a total of 25, costs 40 diamonds, skips for
		// at most 20 and takes 2 hours.
		Assert.Equal(new object[] { 15d, 40, 20, 2f, 25d },
			new object[] { level2.effectThisLevelOnly, level2.costDiamonds, level2.maxSkipCostDiamonds, level2.hours, level2.totalEffectIncludingThisLevel });
		Assert.Equal(1800f, workshop.SecondsForLevel(1));
		Assert.Equal("All diggers deal +25% damage", workshop.GetDescription(2));
		Assert.Equal("+100% damage for all diggers", workshop.GetEffectDescriptionFromNormalPlayerStat(4));

		// A device with comma decimals and dot grouping reads the sheet's 0.5 hours the same.
		CultureInfo device = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			// The values are cached again under de-DE, and the culture is restored in finally so
			// later tests still see the device culture.
			workshop.CacheValues();
		} finally {
			CultureInfo.CurrentCulture = device;
		}
		Assert.Equal(1800f, workshop.SecondsForLevel(1));
	}

	[Fact]
	public void DiggerFormulas()
	{
		DefDigger digger = Defs.GetDiggerDef(0);

		Assert.Equal(31.525, digger.totalDpsAtLevel(3), 9);
		Assert.Equal(5d, digger.costForLevel(1));
		Assert.Equal(10d, digger.costForLevel(10));
		Assert.Equal(30d, Defs.GetDiggerUpgradeDef(0).cost);
		Assert.Equal("Shovel Squad", digger.name);
	}

	[Theory]
	[InlineData(7, 75)]
	[InlineData(9, 89)]
	public void HeroCostGrowsByAFixedRateToLevel7ThenByItsMultiplier(int level, double cost)
	{
		// Level 7 costs 75 and level 9 costs 89.
		Assert.Equal(cost, Defs.GetHeroDef(0).costForLevel(level));
	}

	[Fact]
	public void HeroClickDamageIsTheRoundedGeometricSum()
	{
		Assert.Equal(10d, Defs.GetHeroDef(0).totalClickDamageAtLevel(2));
		// The unrounded sum is 10.3, which rounds to the 10 above.
		Assert.Equal(10.3, Defs.GetHeroDef(0).totalClickDamageAtLevel(2, false), 9);
	}

	[Fact]
	public void ArtifactFormulasAndDescriptions()
	{
		DefArtifact gear = Defs.GetArtifactDef(0);
		// At level 2 the description shows +50%, while the purchase text shows the +25% of a
		// single level.
		Data.GetArtifactData(0).level = 2;

		Assert.Equal(2.25, gear.FossilCostForLevel(3));
		Assert.Equal("+50% damage for all diggers", gear.description);
		Assert.Equal("+25% damage for all diggers", gear.descriptionForPurchase);
		Assert.False(gear.hasMaxLevel);
		Assert.True(Defs.GetArtifactDef(2).hasMaxLevel);
	}

	[Fact]
	public void DiamondBoostRewards()
	{
		StartGame();
		Assert.Equal(10d, Defs.GetDiamondBoostDef(0).rewardAmount);
		Data.ModifyStat(GameStatType.MAX_PENDING_FOSSILS, 25);
		// Reward 0 changes with the MAX_PENDING_FOSSILS stat, reading 25 once the stat is modified
		// by 25.
		Assert.Equal(25d, Defs.GetDiamondBoostDef(0).rewardAmount);
		// 200 times the layer-0 money (difficulty 1: 1.12^0).
		Assert.Equal(200d, Defs.GetDiamondBoostDef(1).rewardAmount);
		Assert.Equal(0d, Defs.GetDiamondBoostDef(2).rewardAmount);
		Assert.Equal(0d, Defs.GetDiamondBoostDef(3).rewardAmount);
	}
}
