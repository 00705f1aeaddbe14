/// <summary>
/// Save data for one cash store item.
/// </summary>
[System.Serializable]
public class DataCashStoreItem
{
	public int defId { get; private set; }
	public int numPurchased { get; set; }

	public void Init(int cashStoreItemDefId)
	{
		defId = cashStoreItemDefId;
		numPurchased = 0;
	}

	public DefCashStoreItem cashStoreItemDef { get { return Singleton<DefDataManager>.Instance.GetCashStoreItemDef(defId); } }
}
