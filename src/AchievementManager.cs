using UnityEngine;

/// <summary>
/// Each second, levels up every achievement whose stat reached its next required value; the levels
/// reached raise the achievement's player stat (Player.ReadStat). Added to ClickGame's object.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	public delegate void AchievementLeveledUp();
	public static event AchievementLeveledUp OnAchievementLeveledUp;

	const float CHECK_INTERVAL_S = 1f;

	private float mTimer;

	void Update()
	{
		mTimer += Time.deltaTime;
		if (mTimer < CHECK_INTERVAL_S) {
			return;
		}
		mTimer = 0;
		CheckAchievements();
	}

	private void CheckAchievements()
	{
		PlayerDataManager playerData = Singleton<PlayerDataManager>.Instance;
		foreach (DefAchievement achievementDef in Singleton<DefDataManager>.Instance.GetAchievementDefs()) {
			DataAchievement achievementData = achievementDef.achievementData;
			double statValue = playerData.ReadStat((GameStatType)achievementDef.gameStatTypeDefId);
			while (achievementData.level < achievementDef.maxLevel && statValue >= achievementDef.GetRequiredValue(achievementData.level)) {
				achievementData.level++;
				Singleton<ClickGame>.Instance.player.RecalculateDps();
				if (Constants.LOG_ANALYTICS) {
					Singleton<AnalyticsManager>.Instance.LogAchievementComplete(achievementDef);
				}
				playerData.SetFlag(FlagType.SHOW_ACHIEVEMENT_LIST_ITEMS);
				if (OnAchievementLeveledUp != null) {
					OnAchievementLeveledUp();
				}
			}
		}
	}
}
