/// <summary>
/// Save data for one digger upgrade: unlocked once its digger reaches the unlock level, then bought.
/// </summary>
[System.Serializable]
public class DataDiggerUpgrade
{
	public int defId { get; private set; }
	public bool isUnlocked { get; set; }
	public bool isPurchased { get; set; }

	public void Init(int diggerUpgradeDefId)
	{
		defId = diggerUpgradeDefId;
		isUnlocked = false;
		isPurchased = false;
	}

	public DefDiggerUpgrade diggerUpgradeDef { get { return Singleton<DefDataManager>.Instance.GetDiggerUpgradeDef(defId); } }
}
