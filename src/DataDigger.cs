/// <summary>
/// Save data for one digger; level 0 means not bought yet.
/// </summary>
[System.Serializable]
public class DataDigger
{
	public int defId { get; private set; }
	public int level { get; set; }
	public bool isUnlocked { get; set; }

	/// <summary>
	/// The digger's starting state (a new game and each prestige).
	/// </summary>
	public void Init(DefDigger diggerDef)
	{
		defId = diggerDef.defId;
		level = 0;
		isUnlocked = diggerDef.startsUnlocked;
	}

	//-- computeds
	public DefDigger diggerDef { get { return Singleton<DefDataManager>.Instance.GetDiggerDef(defId); } }
	public double currentDpsNoMultipliers { get { return diggerDef.totalDpsAtLevel(level); } }
	public bool isFinalDigger { get { return defId >= Singleton<DefDataManager>.Instance.GetDiggerDefs().Count - 1; } }
	public bool nextDiggerUnlocked { get { return !isFinalDigger && Singleton<PlayerDataManager>.Instance.GetDiggerData(defId + 1).isUnlocked; } }
}
