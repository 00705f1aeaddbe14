using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lends one DiggerForDetailsPopup a digger: made on first request, active while lent, kept
/// inactive under this object when returned.
/// </summary>
public class DiggerDetailsSpineManager : MonoBehaviour
{
	Dictionary<int, DiggerForDetailsPopup> mDiggers = new Dictionary<int, DiggerForDetailsPopup>();

	//--EXTERNAL METHODS--
	public DiggerForDetailsPopup GetDigger(int diggerDefId)
	{
		DiggerForDetailsPopup digger;
		// A lent digger destroyed with its popup is made again.
		if (!mDiggers.TryGetValue(diggerDefId, out digger) || digger == null)
		{
			digger = Helpers.CreateInstance<DiggerForDetailsPopup>("DiggerForDetailsPopup", transform);
			mDiggers[diggerDefId] = digger;
		}
		digger.gameObject.SetActive(true);
		return digger;
	}

	public void ReturnDigger(int diggerDefId)
	{
		DiggerForDetailsPopup digger;
		if (mDiggers.TryGetValue(diggerDefId, out digger) && digger != null)
		{
			digger.transform.SetParent(transform);
			digger.gameObject.SetActive(false);
		}
	}
}
