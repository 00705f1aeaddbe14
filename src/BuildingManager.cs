using System;
using UnityEngine;

/// <summary>
/// Builds building levels: a level started takes its hours, counted on a clock that runs with the
/// frames and catches up the time away on resume. Added to ClickGame's object.
/// </summary>
public class BuildingManager : MonoBehaviour
{
	public delegate void ApplicationResumed();
	public delegate void BuildingLeveledUp(int buildingDefId);

	public static event ApplicationResumed OnApplicationResumed;
	public static event BuildingLeveledUp OnBuildingLeveledUp;

	private DateTime mNow;

	void Awake()
	{
		mNow = DateTime.UtcNow;
	}

	void OnEnable()
	{
		PlayerDataManager.OnApplicationResumed += HandleApplicationResumed;
	}

	void OnDisable()
	{
		PlayerDataManager.OnApplicationResumed -= HandleApplicationResumed;
	}

	void Update()
	{
		mNow = mNow.AddSeconds(Time.deltaTime);
		CheckBuildings();
	}

	void HandleApplicationResumed(float elapsedTimeS, DateTime curDateTime)
	{
		mNow = mNow.AddSeconds(elapsedTimeS);
		CheckBuildings();
		if (OnApplicationResumed != null) {
			OnApplicationResumed();
		}
	}

	/// <summary>
	/// The building clock (UTC).
	/// </summary>
	public DateTime now { get { return mNow; } }

	//-- building

	/// <summary>
	/// Spends the next level's diamonds and starts its build time.
	/// </summary>
	public void StartBuilding(DefBuilding buildingDef)
	{
		DataBuilding buildingData = buildingDef.buildingData;
		int nextLevel = buildingData.level + 1;
		Singleton<PlayerDataManager>.Instance.SpendDiamonds(buildingDef.CostDiamondsForLevel(nextLevel));
		buildingData.isBuilding = true;
		buildingData.buildEndTime = mNow.AddSeconds(buildingDef.SecondsForLevel(nextLevel));
	}

	public void FinishBuildingNow(DefBuilding buildingDef)
	{
		LevelUp(buildingDef);
	}

	public void ReduceBuildTime(DefBuilding buildingDef, double seconds)
	{
		DataBuilding buildingData = buildingDef.buildingData;
		buildingData.buildEndTime = buildingData.buildEndTime.AddSeconds(-seconds);
		CheckBuildings();
	}

	private void CheckBuildings()
	{
		foreach (DefBuilding buildingDef in Singleton<DefDataManager>.Instance.GetBuildingDefs()) {
			DataBuilding buildingData = buildingDef.buildingData;
			if (buildingData.isBuilding && mNow >= buildingData.buildEndTime) {
				LevelUp(buildingDef);
			}
		}
	}

	private void LevelUp(DefBuilding buildingDef)
	{
		DataBuilding buildingData = buildingDef.buildingData;
		buildingData.isBuilding = false;
		buildingData.level++;
		if (OnBuildingLeveledUp != null) {
			OnBuildingLeveledUp(buildingDef.defId);
		}
		Singleton<ClickGame>.Instance.player.RecalculateDps();
	}
}
