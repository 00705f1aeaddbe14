/// <summary>
/// Base of callout data: names the callout prefab and whether touches close the callout.
/// </summary>
public class CalloutDataBase : IGuiData
{
	public string prefabName { get; protected set; }
	public bool closeOnTouchCallout { get; protected set; }
	public bool closeOnTouchOutsideCallout { get; protected set; }

	//--CONSTRUCTION--
	public CalloutDataBase()
	{
		closeOnTouchCallout = true;
		closeOnTouchOutsideCallout = true;
	}
}
