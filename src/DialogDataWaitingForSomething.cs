/// <summary>
/// Carries the message text for the waiting dialog prefab.
/// </summary>
public class DialogDataWaitingForSomething : DialogDataBase
{
	public string message;

	//--CONSTRUCTION--
	public DialogDataWaitingForSomething(string message) : base()
	{
		prefabName = "DialogWaitingForSomething";
		this.message = message;
	}
}
