// Stand-in for 2D Toolkit's tk2dClippedSprite: a sprite shown only inside its clip rectangle.
using UnityEngine;

public class tk2dClippedSprite : tk2dBaseSprite
{
	// Size of the sprite in units (as the prefab gives it; the stand-in has no sprite definitions).
	public Vector2 spriteSize;
	Vector2 mClipTopRight = new Vector2(1, 1);

	// Top right corner of the shown part, as fractions of the sprite.
	public Vector2 clipTopRight
	{
		get { return mClipTopRight; }
		set { mClipTopRight = value; }
	}

	// Height of the whole sprite in world units.
	public float GetSpriteHeight()
	{
		return spriteSize.y * transform.localScale.y;
	}
}
