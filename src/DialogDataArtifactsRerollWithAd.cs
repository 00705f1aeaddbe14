/// <summary>
/// Carries the callback that receives whether the ad earned a reward, plus the transition type, for
/// the re-roll dialog prefab.
/// </summary>
public class DialogDataArtifactsRerollWithAd : DialogDataBase
{
	public System.Action<bool> onAdWatched;

	//--CONSTRUCTION--
	public DialogDataArtifactsRerollWithAd(System.Action<bool> onAdWatched, UiTransitionType transitionType) : base()
	{
		prefabName = "DialogArtifactsRerollWithAd";
		this.onAdWatched = onAdWatched;
		this.transitionType = transitionType;
	}
}
