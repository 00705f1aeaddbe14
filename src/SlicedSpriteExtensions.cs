public static class SlicedSpriteExtensions
{
	/// <summary>
	/// Height of the sprite in world units (its dimensions scaled by the transform).
	/// </summary>
	public static float GetHeight(this tk2dSlicedSprite sprite)
	{
		return sprite.dimensions.y * sprite.transform.localScale.y;
	}
}
