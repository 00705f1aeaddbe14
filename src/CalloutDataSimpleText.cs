/// <summary>
/// Carries a callout's text and names the simple text prefab that shows it.
/// </summary>
public class CalloutDataSimpleText : CalloutDataBase
{
	public string text;
	
	//--CONSTRUCTION--
	public CalloutDataSimpleText(string text) : base()
	{
		prefabName = "CalloutSimpleText";
		this.text = text;
	}
}
