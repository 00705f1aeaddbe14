/// <summary>
/// Kinds of collectible; the value is the DefItemDrop def id.
/// </summary>
public enum ItemDropType
{
	COIN,
	DIAMOND,
	ACTIVE_FOSSIL
}
