/*
 * Records a layer id and tile sprite name and shows that sprite on every block in the list. Init
 * must run before UpdateLayer, which reads the sprite collection that Init stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IsoTileBlockLayer : MonoBehaviour {

	public List<List<int>> blockSortingOrderCache;

	public List<tk2dSprite> blocks;

	private TMPro.TextMeshPro mDepthLabel;
	private TMPro.TextMeshPro mIdLabel;

	private int mLayerId;
	private string mTileSpriteName = String.Empty;

	private tk2dSpriteCollectionData mPlanetSpriteCollectionData;

	public void Init(GameObject isoTileLabelPrefab, tk2dSpriteCollectionData planetSpriteCollectionData) {
		mPlanetSpriteCollectionData = planetSpriteCollectionData;
	}

	public void UpdateLayer (int newLayerId, string tileSpriteName){
		mLayerId = newLayerId;
		mTileSpriteName = tileSpriteName;

		// The id is looked up once by name and reused for each block, so all blocks show the same
		// sprite.
		int spriteId = mPlanetSpriteCollectionData.GetSpriteIdByName(mTileSpriteName);
		for (int i = 0; i < blocks.Count; i++) {
			blocks [i].SetSprite(mPlanetSpriteCollectionData, spriteId );
		}	}

	public string tileSpriteName{
		get {return mTileSpriteName;}
	}

	public int layerId{
		get {return mLayerId;}
	}
}
