/// <summary>
/// Carries tooltip text and a delay in seconds, 0 by default, and names the tooltip prefab.
/// </summary>
public class CalloutDataTooltip : CalloutDataBase
{
	public string text;
	public float delayBeforeShowing;

	//--CONSTRUCTION--
	public CalloutDataTooltip(string text, float delayBeforeShowing = 0) : base()
	{
		prefabName = "CalloutTooltip";
		this.text = text;
		this.delayBeforeShowing = delayBeforeShowing;
	}
}
