using UnityEngine;

/// <summary>
/// Shows one callout at a time, instantiated from its data's prefab under this object.
/// </summary>
public class CalloutManager : MonoBehaviour
{
	public CalloutBase currentCallout { get; private set; }

	//--EXTERNAL METHODS--
	/// <summary>
	/// A callout already showing is closed first.
	/// </summary>
	public T ShowCallout<T>(CalloutDataBase calloutData) where T : CalloutBase
	{
		CloseCallout();

		T callout = Helpers.CreateInstance<T>(calloutData.prefabName, transform);
		currentCallout = callout;
		callout.SetData(calloutData);
		return callout;
	}

	public void CloseCallout()
	{
		if (currentCallout != null)
		{
			Destroy(currentCallout.gameObject);
		}
		currentCallout = null;
	}
}
