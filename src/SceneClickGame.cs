/*
 * Before the click-game scene starts, loads the active planet's sprite collection if it is not
 * already loaded, and makes sure the ClickGame prefab exists.
 */
using UnityEngine;

public class SceneClickGame : SceneBase
{
	#region Unity Methods

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}

	void Awake()
	{
		if (!Singleton<SpriteCollectionManager>.Instance.SpriteCollectionCurrentlyLoaded(SpriteCollectionType.Planet))
		{
			// A planet defId of 3 loads "Planet3SpriteCollection" with the three sprite names
			// listed.
			Singleton<SpriteCollectionManager>.Instance.LoadSpriteCollection(SpriteCollectionType.Planet, 
				string.Format("Planet{0}SpriteCollection", Singleton<PlayerDataManager>.Instance.activePlanetDef.defId), 
				"cave_wall_overlay", "IsoBlockBottoms", "IsoTiles");
		}
		Singleton<ClickGame>.EnsurePrefab("ClickGame", null);
	}

	protected override void Start()
	{
		base.Start();
	}

	void OnDestroy()
	{
	}

	#endregion
}
