/// <summary>
/// Save data for one hero.
/// </summary>
[System.Serializable]
public class DataHero
{
	public int defId { get; private set; }
	public int level { get; set; }

	/// <summary>
	/// The hero's starting state (a new game and each prestige): at its start level if it starts unlocked.
	/// </summary>
	public void Init(DefHero heroDef)
	{
		defId = heroDef.defId;
		level = heroDef.startsUnlocked ? heroDef.startLevel : 0;
	}

	public DefHero heroDef { get { return Singleton<DefDataManager>.Instance.GetHeroDef(defId); } }
	/// <summary>
	/// Money cost of the next level.
	/// </summary>
	public double upgradeCost { get { return CostForLevels(1); } }

	/// <summary>
	/// Money cost of the next numLevels levels.
	/// </summary>
	public double CostForLevels(int numLevels)
	{
		return Helpers.CostForLevels(heroDef.costForLevel, level, numLevels);
	}
}
