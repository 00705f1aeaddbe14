// Stand-in for 2D Toolkit's tk2dClippedSprite: a sprite shown only inside its clip rectangle.
using UnityEngine;

public class tk2dClippedSprite : tk2dBaseSprite
{
	// Size of the sprite in units: the stand-in has no sprite definitions, so it is zero unless set.
	public Vector2 spriteSize;

	// Top right corner of the shown part, as fractions of the sprite.
	public Vector2 clipTopRight { get; set; } = new Vector2(1, 1);

	// Height of the whole sprite in world units.
	public float GetSpriteHeight()
	{
		return spriteSize.y * transform.localScale.y;
	}
}
