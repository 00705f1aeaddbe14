// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: a named collection whose sprites get ids in the order their names are first asked for.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public string spriteCollectionName;
	readonly Dictionary<string, int> mIdsByName = new Dictionary<string, int>();
	readonly List<string> mNames = new List<string>();

	// A name not seen before gets the next id.
	public int GetSpriteIdByName(string name)
	{
		int id;
		if (!mIdsByName.TryGetValue(name, out id))
		{
			id = mNames.Count;
			mNames.Add(name);
			mIdsByName.Add(name, id);
		}
		return id;
	}

	// Null for an id that no name has.
	public string GetSpriteNameById(int id)
	{
		return id >= 0 && id < mNames.Count ? mNames[id] : null;
	}
}
