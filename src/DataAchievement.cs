/// <summary>
/// Save data for one achievement; the level indexes its required values.
/// </summary>
[System.Serializable]
public class DataAchievement
{
	public int defId { get; private set; }
	public int level { get; set; }

	public void Init(int achievementDefId)
	{
		defId = achievementDefId;
		level = 0;
	}

	public DefAchievement achievementDef { get { return Singleton<DefDataManager>.Instance.GetAchievementDef(defId); } }
}
