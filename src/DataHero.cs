/// <summary>
/// Save data for one hero.
/// </summary>
[System.Serializable]
public class DataHero
{
	public int defId { get; private set; }
	public int level { get; set; }

	public void Init(int heroDefId, int level)
	{
		defId = heroDefId;
		this.level = level;
	}

	public DefHero heroDef { get { return Singleton<DefDataManager>.Instance.GetHeroDef(defId); } }
	/// <summary>
	/// Money cost of the next level.
	/// </summary>
	public double upgradeCost { get { return heroDef.costForLevel(level + 1); } }
}
