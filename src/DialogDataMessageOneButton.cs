/// <summary>
/// Carries the message and transition type for a one-button message dialog.
/// </summary>
public class DialogDataMessageOneButton : DialogDataBase
{
	public string message;

	//--CONSTRUCTION--
	public DialogDataMessageOneButton(string message, UiTransitionType transitionType) : base()
	{
		prefabName = "DialogMessageOneButton";
		this.message = message;
		this.transitionType = transitionType;
	}
}
