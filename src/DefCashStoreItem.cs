/// <summary>
/// Describes an in-app store item, with flags for the consumable, diamond pack and player stat
/// modifier kinds. The description fills "[quantity]" only when quantity is positive, and the
/// displayed price is requested from the IAP manager by passing this definition.
/// </summary>
[System.Serializable]
public class DefCashStoreItem : DefBase
{
	// exposed ints
	public int defId { get; private set; }
	
	// exposed strings
	public string itemId { get; private set; }
	
	// exposed bools
	public bool isConsumable { get; private set; }
	public bool isDiamondPack { get; private set; }
	public bool isPlayerStatMod { get; private set; }
	
	// exposed numbers
	public int quantity { get; private set; }
	public float costMultiplier { get; private set; }
	
	public int playerStatTypeDefId { get; private set; }
	public double effectAmount { get; private set; }

	// exposed computeds
	public string name { get { return L.Get("CashStoreItemName_{0}", defId); } }
	public string description { get {
			// With a quantity of 0 or less, the localized text is returned unchanged, so any
			// "[quantity]" token in it remains.
			if (quantity > 0) {
				return L.Get("CashStoreItemDesc_{0}", defId).Replace("[quantity]", quantity.ToString());
			}
			return L.Get("CashStoreItemDesc_{0}", defId); 
		}
	}
	public string localizedPrice { get {
			return Singleton<IapManager>.Instance.GetLocalizedPriceString (this); 
		}
	}
	
	
	public string iconName { get { return "diamond_pack_icon_"+defId.ToString("00"); } }
	
	
	
	
	
	
	
	public DataCashStoreItem cashStoreItemData { get { return Singleton<PlayerDataManager>.Instance.GetCashStoreItemData(defId); } }
}
