/// <summary>
/// Save data for one artifact.
/// </summary>
[System.Serializable]
public class DataArtifact
{
	public int defId { get; private set; }
	public int level { get; set; }
	public bool unlocked { get; set; }
	/// <summary>
	/// 1-based purchase order; 0 while not bought.
	/// </summary>
	public int unlockOrder { get; set; }
	/// <summary>
	/// -1 = not on offer; else the slot in the current store offer.
	/// </summary>
	public int artifactStoreOrder { get; set; }

	public void Init(int artifactDefId)
	{
		defId = artifactDefId;
		level = 0;
		unlocked = false;
		unlockOrder = 0;
		artifactStoreOrder = -1;
	}

	public DefArtifact artifactDef { get { return Singleton<DefDataManager>.Instance.GetArtifactDef(defId); } }
}
