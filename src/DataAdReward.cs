/// <summary>
/// Save data for one ad reward: ads watched towards it and whether it was claimed.
/// </summary>
[System.Serializable]
public class DataAdReward
{
	public int defId { get; private set; }
	public bool availableToClaim { get; set; }
	public int numAdsWatched { get; set; }
	public bool claimed { get; set; }

	public void Init(int adRewardDefId, bool availableToClaim)
	{
		defId = adRewardDefId;
		this.availableToClaim = availableToClaim;
		numAdsWatched = 0;
		claimed = false;
	}

	public DefAdReward adRewardDef { get { return Singleton<DefDataManager>.Instance.GetAdRewardDef(defId); } }
}
