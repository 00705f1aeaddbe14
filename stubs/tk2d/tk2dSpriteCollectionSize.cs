// Stand-in for 2D Toolkit's tk2dSpriteCollectionSize: how many texture pixels make one world unit.
public class tk2dSpriteCollectionSize
{
	public float pixelsPerMeter = 100f;
}
