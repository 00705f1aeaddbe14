using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stack of popups: a shown popup is instantiated from its data's prefab under this object and
/// put on top; dismissing destroys the top one.
/// </summary>
public class PopupManager : PersistentSingleton<PopupManager>
{
	List<PopupBase> mPopupStack = new List<PopupBase>();

	public int numPopupsOnStack { get { return mPopupStack.Count; } }
	public PopupBase topPopup { get { return mPopupStack.Count > 0 ? mPopupStack[mPopupStack.Count - 1] : null; } }

	//--EXTERNAL METHODS--
	/// <summary>
	/// The overlay arguments (a darkness overlay, its alpha and a delay) describe the show
	/// transition, which is not animated here: the popup shows at once. Data naming no prefab (a plain
	/// PopupDataBase, as the core sample comic takes) shows the prefab named after T.
	/// </summary>
	public T ShowPopupOnStack<T>(PopupDataBase popupData, bool showDarknessOverlay = true, float darknessOverlayAlpha = 0.8f, float delay = 0f) where T : PopupBase
	{
		T popup = Helpers.CreateInstance<T>(popupData.prefabName ?? typeof(T).Name, transform);
		mPopupStack.Add(popup);
		popup.SetData(popupData);
		return popup;
	}

	public void DismissPopup()
	{
		if (mPopupStack.Count == 0)
		{
			return;
		}

		PopupBase popup = mPopupStack[mPopupStack.Count - 1];
		mPopupStack.RemoveAt(mPopupStack.Count - 1);
		if (popup != null)
		{
			Destroy(popup.gameObject);
		}
	}
}
