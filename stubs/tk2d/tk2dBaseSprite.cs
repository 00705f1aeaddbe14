// Stand-in for 2D Toolkit's tk2dBaseSprite: keeps the collection, sprite, color and sorting order it is given.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	tk2dSpriteCollectionData mCollection;
	int mSpriteId;
	string mSpriteName;

	public tk2dSpriteCollectionData Collection
	{
		get { return mCollection; }
	}

	public int spriteId
	{
		get { return mSpriteId; }
	}

	// Name of the shown sprite in its collection.
	public string spriteName
	{
		get { return mSpriteName; }
	}

	public Color color { get; set; } = Color.white;

	public int SortingOrder { get; set; }

	//--SPRITE--
	// By name within the current collection; a sprite with no collection yet (a placeholder) keeps the name and answers false.
	public bool SetSprite(string name)
	{
		if (mCollection == null)
		{
			mSpriteName = name;
			return false;
		}
		return SetSprite(mCollection, mCollection.GetSpriteIdByName(name));
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string name)
	{
		return SetSprite(newCollection, newCollection.GetSpriteIdByName(name));
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		mCollection = newCollection;
		mSpriteId = newSpriteId;
		mSpriteName = newCollection.GetSpriteNameById(newSpriteId);
		return mSpriteName != null;
	}
}
