using UnityEngine;

/// <summary>
/// Base of popups shown by PopupManager; SetData keeps the data the popup was opened with.
/// </summary>
public abstract class PopupBase : MonoBehaviour
{
	protected IGuiData popupData { get; private set; }

	//--EXTERNAL METHODS--
	public virtual void SetData(IGuiData thePopupData)
	{
		popupData = thePopupData;
	}

	//--INTERNAL METHODS--
	protected virtual void OnDestroy()
	{
	}
}
