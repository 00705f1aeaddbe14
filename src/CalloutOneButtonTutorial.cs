/*
 * Shows tutorial text in a callout with one button. Clicking the button reports the tutorial as
 * dismissed to the tutorial manager, then closes the current callout. SetData stores the tutorial
 * type the click reports, fills the label and sizes the callout.
 */
using TMPro;

public class CalloutOneButtonTutorial : CalloutBase
{
	public const float SIDE_GAP = 10f;
	
	public TextMeshPro label;
	public tk2dUIItem buttonUiItem;
	
	private TutorialType mTutorialType;
	
	//--CONSTRUCTION--
	public CalloutOneButtonTutorial()
	{}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		buttonUiItem.OnClick += HandleButtonClicked;
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		
		buttonUiItem.OnClick -= HandleButtonClicked;
	}

	private void HandleButtonClicked()
	{
		//dismiss the associated tutorial
		Singleton<TutorialManager>.Instance.TutorialDismissed(mTutorialType);

		//close the callout
		Singleton<CalloutManager>.Instance.CloseCallout();
	}
	
	//--EXTERNAL METHODS--
	public override void SetData (IGuiData theCalloutData)
	{
		base.SetData (theCalloutData);
		
		// Expects a CalloutDataOneButtonTutorial; any other type makes as return null, and the
		// next line throws.
		CalloutDataOneButtonTutorial calloutData = theCalloutData as CalloutDataOneButtonTutorial;
		mTutorialType = calloutData.tutorialType;
		
		label.text = calloutData.text;
		
		CalculateSize();
	}
	
	//--INTERNAL METHODS--
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

}
