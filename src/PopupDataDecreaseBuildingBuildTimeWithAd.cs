using System;

/// <summary>
/// Data for PopupDecreaseBuildingBuildTimeWithAd; onAdWatched is told whether the ad reward was
/// earned.
/// </summary>
public class PopupDataDecreaseBuildingBuildTimeWithAd : PopupDataBase
{
	public Action<bool> onAdWatched;

	//--CONSTRUCTION--
	public PopupDataDecreaseBuildingBuildTimeWithAd(Action<bool> onAdWatched, UiTransitionType transitionType)
	{
		this.prefabName = "PopupDecreaseBuildingBuildTimeWithAd";
		this.onAdWatched = onAdWatched;
		this.transitionType = transitionType;
	}
}
