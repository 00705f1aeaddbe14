/// <summary>
/// Carries the text and tutorial type for a one-button tutorial callout, names its prefab and
/// clears both close-on-touch flags inherited from the base.
/// </summary>
public class CalloutDataOneButtonTutorial : CalloutDataBase
{
	public string text;
	public TutorialType tutorialType;
	
	//--CONSTRUCTION--
	public CalloutDataOneButtonTutorial(string text, TutorialType tutorialType) : base()
	{
		prefabName = "CalloutOneButtonTutorial";
		this.text = text;
		this.tutorialType = tutorialType;

		this.closeOnTouchCallout = false;
		this.closeOnTouchOutsideCallout = false;
	}
}
