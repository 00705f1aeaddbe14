/// <summary>
/// Save data for one planet; the seed makes its tile layout repeat.
/// </summary>
[System.Serializable]
public class DataPlanet
{
	public int defId { get; private set; }
	public int randomSeed { get; set; }
	public bool currentlyComplete { get; set; }
	public int numTimesCompleted { get; set; }

	public void Init(int planetDefId, int randomSeed)
	{
		defId = planetDefId;
		this.randomSeed = randomSeed;
		currentlyComplete = false;
		numTimesCompleted = 0;
	}

	public DefPlanet planetDef { get { return Singleton<DefDataManager>.Instance.GetPlanetDef(defId); } }
}
