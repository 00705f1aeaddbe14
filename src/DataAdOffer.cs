using System;

/// <summary>
/// Save data for one ad offer: when its effect, started by a watched video, ends.
/// </summary>
[System.Serializable]
public class DataAdOffer
{
	public int defId { get; private set; }
	public DateTime endTime;

	public bool isRunning { get { return DateTime.UtcNow < endTime; } }

	public void Init(int adOfferDefId)
	{
		defId = adOfferDefId;
	}
}
