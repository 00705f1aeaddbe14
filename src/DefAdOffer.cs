/// <summary>
/// Describes an ad offer that grants an amount of a player stat for a number of seconds. Its
/// localized description fills "[amount]" with up to two decimals and "[duration]" with the
/// seconds, and the offer's live state comes from the player data manager.
/// </summary>
[System.Serializable]
public class DefAdOffer : DefBase
{
	// exposed ints
	public int defId { get; private set; }
	public int playerStatTypeDefId { get; private set; }
	public double amount { get; private set; }
	public int durationSeconds { get; private set; }
	
	// exposed strings
	public string spriteName { get; private set; }




	// exposed computeds
	public string description { get { return L.Get("AdOfferDesc_{0}", playerStatTypeDefId).Replace("[amount]", amount.ToString("0.##")).Replace("[duration]",durationSeconds.ToString()); } }
	
	
	
	
	
	
	
	public DataAdOffer adOfferData { get { return Singleton<PlayerDataManager>.Instance.GetAdOfferData(defId); } }

}
