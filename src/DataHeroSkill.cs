/// <summary>
/// Save data for one hero skill: bought at its start level, then upgraded up to its max level.
/// </summary>
[System.Serializable]
public class DataHeroSkill
{
	public int defId { get; private set; }
	public int level { get; set; }
	public bool isPurchased { get; set; }

	/// <summary>
	/// The skill's starting state (a new game and each prestige).
	/// </summary>
	public void Init(DefHeroSkill heroSkillDef)
	{
		defId = heroSkillDef.defId;
		level = heroSkillDef.startLevel;
		isPurchased = false;
	}

	//-- computeds
	public DefHeroSkill heroSkillDef { get { return Singleton<DefDataManager>.Instance.GetHeroSkillDef(defId); } }
	public bool isUnlocked { get { return Singleton<PlayerDataManager>.Instance.GetHeroData(heroSkillDef.heroDefId).level >= heroSkillDef.heroLevelUnlockedAt; } }
	public bool soldOut { get { return isPurchased && level >= heroSkillDef.maxLevel; } }
	/// <summary>
	/// The purchase costs the start level; each upgrade costs the next level.
	/// </summary>
	public double upgradeCost { get { return heroSkillDef.costForLevel(isPurchased ? level + 1 : level); } }
}
