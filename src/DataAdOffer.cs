/// <summary>
/// Save data for one ad offer.
/// </summary>
[System.Serializable]
public class DataAdOffer
{
	public int defId { get; private set; }

	public void Init(int adOfferDefId)
	{
		defId = adOfferDefId;
	}
}
