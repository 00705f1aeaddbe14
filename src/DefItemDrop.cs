/// <summary>
/// A kind of collectible; defId is the ItemDropType value.
/// </summary>
[System.Serializable]
public class DefItemDrop : DefBase
{
	public int defId { get; private set; }
	public string spriteNameUiSpriteCollection { get; private set; }
}
