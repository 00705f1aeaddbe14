// Stand-in for 2D Toolkit's tk2dSlicedSprite: a 9-sliced sprite that keeps its dimensions.
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
	// Starts at tk2d's default size of a new sliced sprite.
	public Vector2 dimensions { get; set; } = new Vector2(50, 50);
}
