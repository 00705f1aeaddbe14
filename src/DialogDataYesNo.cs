/// <summary>
/// Carries everything a yes/no dialog shows: heading, message, both button labels, the transition
/// type and one callback per button. Either callback may be null, because DialogYesNo checks before
/// invoking, and the dialog clears both callbacks here when it is destroyed.
/// </summary>
public class DialogDataYesNo : DialogDataBase
{
	public string headingText;
	public string messageText;
	public System.Action buttonNoClicked;
	public System.Action buttonYesClicked;
	public string buttonNoText;
	public string buttonYesText;
	
	//--CONSTRUCTION--
	public DialogDataYesNo(string headingText, 
	                       string messageText, 
	                       System.Action buttonNoClicked, 
	                       System.Action buttonYesClicked, 
	                       string buttonNoText, 
	                       string buttonYesText,
	                       UiTransitionType transitionType
	                       ) : base()
	{
		prefabName = "DialogYesNo";
		this.headingText = headingText;
		this.messageText = messageText;
		this.buttonNoClicked = buttonNoClicked;
		this.buttonYesClicked = buttonYesClicked;
		this.buttonNoText = buttonNoText;
		this.buttonYesText = buttonYesText;
		this.transitionType = transitionType;
	}
}
