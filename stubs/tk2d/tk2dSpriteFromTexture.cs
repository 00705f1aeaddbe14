// Stand-in for 2D Toolkit's tk2dSpriteFromTexture: builds a sprite from a texture at a pixel density.
using UnityEngine;

public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture;
	public tk2dSpriteCollectionSize spriteCollectionSize = new tk2dSpriteCollectionSize();
	Vector2 mBuiltSize;

	// Size in units of the last built sprite: texture pixels over pixels per meter.
	public Vector2 builtSize
	{
		get { return mBuiltSize; }
	}

	public void ForceBuild()
	{
		mBuiltSize = texture == null ? Vector2.zero : new Vector2(texture.width / spriteCollectionSize.pixelsPerMeter, texture.height / spriteCollectionSize.pixelsPerMeter);
	}
}
