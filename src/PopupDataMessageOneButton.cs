/// <summary>
/// Data for PopupMessageOneButton: a heading and a message.
/// </summary>
public class PopupDataMessageOneButton : PopupDataBase
{
	public string headingText;
	public string message;

	//--CONSTRUCTION--
	public PopupDataMessageOneButton(string headingText, string message, UiTransitionType transitionType)
	{
		this.prefabName = "PopupMessageOneButton";
		this.headingText = headingText;
		this.message = message;
		this.transitionType = transitionType;
	}
}
