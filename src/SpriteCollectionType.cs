/// <summary>
/// Slots of the loadable sprite collections.
/// </summary>
public enum SpriteCollectionType
{
	Ui,
	Planet
}
