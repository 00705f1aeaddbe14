/*
 * Swaps the sprites of four groups of floor tiles (top, left, right and flat) to match a tile
 * sprite name. Awake fetches the planet sprite collection and creates a per-name cache, so
 * SetTileSprites must be called after Awake. Each new name is resolved once into four sprite ids,
 * and a repeat call with the name already shown returns early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IsoTileFloor : MonoBehaviour {
	public List<tk2dSprite> normalTiles;
	public List<tk2dSprite> leftTiles;
	public List<tk2dSprite> rightTiles;
	public List<tk2dSprite> flatTiles;

	private tk2dSpriteCollectionData mPlanetSpriteCollectionData;

	private string mCurTileSpriteName = string.Empty;
	/// <summary>
	/// Stays false until the first SetTileSprites call finishes, so that call is never skipped,
	/// even when its name equals the empty starting value.
	/// </summary>
	private bool mTilesSetOnce;

	struct TileSpriteIds{
		public int topSpriteId;
		public int leftSpriteId;
		public int rightSpriteId;
		public int flatSpriteId;
	}

	private Dictionary<string,TileSpriteIds> mTileSpriteIdsBySpriteName; 
	private TileSpriteIds mTempTileSpriteIds;
	private void Awake(){
		mPlanetSpriteCollectionData = Singleton<SpriteCollectionManager>.Instance.GetSpriteCollection(SpriteCollectionType.Planet);
		mTileSpriteIdsBySpriteName = new Dictionary<string, TileSpriteIds>();
	}
	public void SetTileSprites(string tileSpriteName){
		if (mTilesSetOnce && mCurTileSpriteName.Equals(tileSpriteName)) {
			return;
		}

		//CacheStates for better performance
	
		if (!mTileSpriteIdsBySpriteName.TryGetValue(tileSpriteName, out mTempTileSpriteIds)){
			// The side and flat names build on the top name: for "grass", ids come from
			// "grass_top", "grass_top_left", "grass_top_right" and "grass_top_flat".
			string spriteName = tileSpriteName+ "_top";
			mTempTileSpriteIds = new TileSpriteIds(){ 
				topSpriteId =  mPlanetSpriteCollectionData.GetSpriteIdByName(spriteName),
				leftSpriteId = mPlanetSpriteCollectionData.GetSpriteIdByName(spriteName +"_left"),
				rightSpriteId = mPlanetSpriteCollectionData.GetSpriteIdByName(spriteName +"_right"),
				flatSpriteId = mPlanetSpriteCollectionData.GetSpriteIdByName(spriteName +"_flat"),
			};
			mTileSpriteIdsBySpriteName.Add(tileSpriteName, mTempTileSpriteIds);
		}

		for (int i = 0; i < normalTiles.Count; i++) {
			normalTiles [i].SetSprite(mPlanetSpriteCollectionData, mTempTileSpriteIds.topSpriteId);
		}
		for (int i = 0; i < leftTiles.Count; i++) {
			leftTiles[i].SetSprite(mPlanetSpriteCollectionData, mTempTileSpriteIds.leftSpriteId);
		}
		for (int i = 0; i < rightTiles.Count; i++) {
			rightTiles[i].SetSprite(mPlanetSpriteCollectionData, mTempTileSpriteIds.rightSpriteId);
		}
		for (int i = 0; i < flatTiles.Count; i++) {
			flatTiles[i].SetSprite(mPlanetSpriteCollectionData, mTempTileSpriteIds.flatSpriteId);
		}

		mCurTileSpriteName = tileSpriteName;
		mTilesSetOnce = true;
	}
}
