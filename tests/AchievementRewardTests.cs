/*
 * Checks that the first achievement def, driven by taps on the dirt item, reaches level 1 at 100
 * taps and level 2 at 1000, raising the hero damage stat to 5 and then 15 percent and paying no
 * diamonds.
 */
using UnityEngine;
using Xunit;

public class AchievementRewardTests : GameTest
{
	/// <summary>
	/// Each tap gets its own 1/60 s frame, then 1.1 s more passes before the caller asserts.
	/// </summary>
	static void Taps(int count)
	{
		for (int i = 0; i < count; i++) {
			Game.dirtUiItem.SimulateClick();
			Engine.Tick(1f / 60f);
		}
		Frames(1.1f);
	}

	[Fact]
	public void TapMasterLevelsRaiseHeroDamageAndPayNoDiamonds()
	{
		StartGame();
		DefAchievement tapMaster = Singleton<DefDataManager>.Instance.GetAchievementDefs()[0];
		int diamonds = Data.curDiamonds;

		// One tap short of the goal: no level, no bonus.
		Taps(99);
		Assert.Equal(0, tapMaster.achievementData.level);
		Assert.Equal(0, Game.player.ReadStat(PlayerStatType.HeroDamagePercent));
		double damage = Game.player.ClickDamage();

		Taps(1);
		Assert.Equal(1, tapMaster.achievementData.level);
		Assert.Equal(5, Game.player.ReadStat(PlayerStatType.HeroDamagePercent));
		Assert.Equal(damage * 1.05, Game.player.ClickDamage(), 6);
		Assert.Equal(diamonds, Data.curDiamonds);

		Taps(900);
		Assert.Equal(2, tapMaster.achievementData.level);
		Assert.Equal(15, Game.player.ReadStat(PlayerStatType.HeroDamagePercent));
		Assert.Equal(diamonds, Data.curDiamonds);
	}
}
