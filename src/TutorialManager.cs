using System.Collections.Generic;

/// <summary>
/// Shows each tutorial's callout at most once a run, and never after the player dismissed it.
/// The callout text is the string "Tutorial" + the tutorial type name.
/// </summary>
public class TutorialManager : PersistentSingleton<TutorialManager>
{
	HashSet<TutorialType> mTutorialsTriedThisRun = new HashSet<TutorialType>();

	//--EXTERNAL METHODS--
	public void ShowTutorialOnlyTryOnce(TutorialType tutorialType, float x, float y)
	{
		if (Singleton<PlayerDataManager>.Instance.TutorialHasBeenViewed(tutorialType) || mTutorialsTriedThisRun.Contains(tutorialType))
		{
			return;
		}
		mTutorialsTriedThisRun.Add(tutorialType);

		CalloutDataOneButtonTutorial calloutData = new CalloutDataOneButtonTutorial(L.Get("Tutorial" + tutorialType.ToString()), tutorialType);
		CalloutOneButtonTutorial callout = Singleton<CalloutManager>.Instance.ShowCallout<CalloutOneButtonTutorial>(calloutData);
		callout.transform.SetPositionXY(x, y);
	}

	public void TutorialDismissed(TutorialType tutorialType)
	{
		Singleton<PlayerDataManager>.Instance.SetTutorialViewed(tutorialType);
	}
}
