/// <summary>
/// Save data for one building: its level and the level under construction.
/// </summary>
[System.Serializable]
public class DataBuilding
{
	public int defId { get; private set; }
	public int level { get; set; }
	public bool isBuilding { get; set; }
	/// <summary>
	/// UTC time the level under construction is done.
	/// </summary>
	public System.DateTime buildEndTime { get; set; }

	public void Init(int buildingDefId)
	{
		defId = buildingDefId;
		level = 0;
		isBuilding = false;
		buildEndTime = System.DateTime.MinValue;
	}

	public DefBuilding buildingDef { get { return Singleton<DefDataManager>.Instance.GetBuildingDef(defId); } }
}
