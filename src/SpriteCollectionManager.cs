using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads tk2d sprite collections by name, one a SpriteCollectionType, kept under this object.
/// </summary>
public class SpriteCollectionManager : MonoBehaviour
{
	Dictionary<SpriteCollectionType, tk2dSpriteCollectionData> mSpriteCollections = new Dictionary<SpriteCollectionType, tk2dSpriteCollectionData>();

	//--EXTERNAL METHODS--
	/// <summary>
	/// Callers load each type once (SceneClickGame checks SpriteCollectionCurrentlyLoaded first).
	/// textureNames are the collection's atlases, which the collection stand-in has no use for.
	/// </summary>
	public void LoadSpriteCollection(SpriteCollectionType type, string collectionName, params string[] textureNames)
	{
		GameObject collectionObject = new GameObject(collectionName);
		collectionObject.transform.SetParent(transform);
		tk2dSpriteCollectionData collection = collectionObject.AddComponent<tk2dSpriteCollectionData>();
		collection.spriteCollectionName = collectionName;
		mSpriteCollections[type] = collection;
	}

	public tk2dSpriteCollectionData GetSpriteCollection(SpriteCollectionType type)
	{
		tk2dSpriteCollectionData collection;
		mSpriteCollections.TryGetValue(type, out collection);
		return collection;
	}

	public bool SpriteCollectionCurrentlyLoaded(SpriteCollectionType type)
	{
		return GetSpriteCollection(type) != null;
	}
}
