using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What ClickGame shows of the planet: the floor on the current layer with rows of blocks below it,
/// a digger character for each digger bought, and one earthworm that comes up at intervals while
/// digging.
/// </summary>
public class PlanetView : MonoBehaviour
{
	const int NUM_BLOCK_LAYERS = 6;
	const float BLOCK_LAYER_HEIGHT = 32f;

	private IsoTileFloor mFloor;
	private List<IsoTileBlockLayer> mBlockLayers = new List<IsoTileBlockLayer>();
	private Earthworm mEarthworm;
	private float mEarthwormTimer;
	private System.Random mRandom = new System.Random();

	//-- lifecycle

	void Awake()
	{
		tk2dSpriteCollectionData planetSpriteCollectionData = Singleton<SpriteCollectionManager>.Instance.GetSpriteCollection(SpriteCollectionType.Planet);
		mFloor = Helpers.CreateInstance<IsoTileFloor>("IsoTileFloor", transform);
		mFloor.transform.SetPositionXY(Helpers.ScreenCenterX, groundY);
		for (int i = 0; i < NUM_BLOCK_LAYERS; i++) {
			IsoTileBlockLayer blockLayer = Helpers.CreateInstance<IsoTileBlockLayer>("IsoTileBlockLayer", transform);
			blockLayer.transform.SetPositionXY(Helpers.ScreenCenterX, groundY - (i + 1) * BLOCK_LAYER_HEIGHT);
			blockLayer.Init(null, planetSpriteCollectionData);
			mBlockLayers.Add(blockLayer);
		}
		mEarthworm = Helpers.CreateInstance<Earthworm>("Earthworm", transform);
		mEarthworm.Recycle();
	}

	void OnEnable()
	{
		DiggerListItem.OnDiggerFirstLevelPurchased += AddDigger;
	}

	void OnDisable()
	{
		DiggerListItem.OnDiggerFirstLevelPurchased -= AddDigger;
	}

	void Start()
	{
		foreach (DefDigger diggerDef in Singleton<DefDataManager>.Instance.GetDiggerDefs()) {
			if (diggerDef.diggerData.level > 0) {
				AddDigger(diggerDef.defId);
			}
		}
	}

	/// <summary>
	/// Counts the time without a worm while digging; the worm recycles itself when it goes back.
	/// </summary>
	void Update()
	{
		if (mEarthworm.gameObject.activeSelf || Singleton<PlayerDataManager>.Instance.activePlanetData.currentlyComplete) {
			return;
		}
		mEarthwormTimer += Time.deltaTime;
		if (mEarthwormTimer >= Constants.SECONDS_BETWEEN_EARTHWORMS) {
			mEarthwormTimer = 0;
			ShowEarthworm();
		}
	}

	//-- ground

	float groundY { get { return Helpers.ScreenCenterY; } }

	/// <summary>
	/// The floor shows the layer's tiles, the block rows that layer and the ones below it.
	/// </summary>
	public void ShowLayer(PlanetTimeline planetTimeline, int layerId)
	{
		mFloor.SetTileSprites(planetTimeline.GetTileSpriteNameForLayer(layerId));
		for (int i = 0; i < mBlockLayers.Count; i++) {
			mBlockLayers[i].UpdateLayer(layerId + i, planetTimeline.GetTileSpriteNameForLayer(layerId + i));
		}
	}

	//-- diggers and earthworm

	void AddDigger(int diggerDefId)
	{
		Digger digger = Helpers.CreateInstance<Digger>("Digger", transform);
		int numDiggers = Singleton<DefDataManager>.Instance.GetDiggerDefs().Count;
		digger.transform.SetPositionXY(Helpers.ScreenExtentsWidth * (diggerDefId + 1) / (numDiggers + 1), groundY);
		digger.Init(diggerDefId);
		digger.UpdateExtraSpritesSortingOrder();
	}

	/// <summary>
	/// The worm comes up at a random spot on the floor; it drops diamonds while the player has the
	/// stat for them, and the first one of a save points at itself.
	/// </summary>
	void ShowEarthworm()
	{
		PlayerDataManager playerData = Singleton<PlayerDataManager>.Instance;
		mEarthworm.transform.SetPositionXY((float)mRandom.NextDouble() * Helpers.ScreenExtentsWidth, groundY);
		mEarthworm.gameObject.SetActive(true);
		mEarthworm.SetDropDiamonds(Singleton<ClickGame>.Instance.player.ReadStat(PlayerStatType.EarthwormDiamondDropNumDiamonds) > 0);
		mEarthworm.ShowTutorial(!playerData.TutorialHasBeenViewed(TutorialType.EARTHWORM));
		playerData.SetTutorialViewed(TutorialType.EARTHWORM);
	}
}
