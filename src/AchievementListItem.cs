/*
 * Shows one achievement row. Initialize stores the definition and its saved data and sets the icon
 * and name once. RefreshUi then rebuilds the level, goal, progress and reward text from the live
 * stat, so it has to run after Initialize.
 */
using UnityEngine;

/// <summary>
/// Row for one achievement: what the next level asks, the progress towards it, the bonus it gives
/// and the level.
/// </summary>
public class AchievementListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descLabel;
	public TMPro.TextMeshPro progressLabel;
	public TMPro.TextMeshPro levelLabel;
	public TMPro.TextMeshPro rewardLabel;

	private DefAchievement mAchievementDef;
	private DataAchievement mAchievementData;

	public void Initialize(DefAchievement achievementDef)
	{
		mAchievementDef = achievementDef;
		mAchievementData = achievementDef.achievementData;

		iconSprite.SetSprite(achievementDef.iconName);
		nameLabel.text = achievementDef.name;

		RefreshUi();
	}

	public override float GetWidth()
	{
		return bgSprite.dimensions.x * transform.localScale.x;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		int level = mAchievementData.level;
		// The definition keeps its stat as a number, which is cast to GameStatType for the lookup.
		double curValue = PlayerDataManager.Instance.ReadStat((GameStatType)mAchievementDef.gameStatTypeDefId);

		levelLabel.text = L.Get("AchievementLevel").Replace("[num]", level.ToString()).Replace("[max]", mAchievementDef.maxLevel.ToString());

		// Every level done: the last level's text with its goal met.
		bool allLevelsDone = level >= mAchievementDef.maxLevel;
		// The level count also serves as the index of the next goal. For example, with maxLevel 3
		// and level 3 there is no next goal, so the last one, index 2, is shown.
		int shownLevel = allLevelsDone ? mAchievementDef.maxLevel - 1 : level;
		double requiredValue = mAchievementDef.GetRequiredValue(shownLevel);
		// Progress is capped at the goal, so a stat of 150 against a goal of 100 shows 100 over
		// 100.
		double progressValue = allLevelsDone ? requiredValue : System.Math.Min(curValue, requiredValue);
		descLabel.text = mAchievementDef.GetDescription(shownLevel);
		progressLabel.text = progressValue.SpecialFormat() + " / " + requiredValue.SpecialFormat();
		// The reward text is chosen by the player stat's id, and its value is shown with at most
		// two decimals.
		rewardLabel.text = L.Get("PlayerStatDesc_{0}", mAchievementDef.playerStatTypeDefId).Replace("[value]", mAchievementDef.GetRewardValue(shownLevel).ToString("0.##"));
	}
}
