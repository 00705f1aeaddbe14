using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Modal dialogs: a shown dialog is instantiated from its data's prefab under this object and
/// put on top; closing destroys the top one, and does nothing when none is open.
/// </summary>
public class ModalDialogManager : MonoBehaviour
{
	List<DialogBase> mDialogStack = new List<DialogBase>();

	public DialogBase currentDialog { get { return mDialogStack.Count > 0 ? mDialogStack[mDialogStack.Count - 1] : null; } }

	//--EXTERNAL METHODS--
	/// <summary>
	/// dialogName is a label for the log.
	/// </summary>
	public T ShowDialog<T>(string dialogName, DialogDataBase dialogData) where T : DialogBase
	{
		Session.Log("Show dialog: {0}", dialogName);

		T dialog = Helpers.CreateInstance<T>(dialogData.prefabName, transform);
		mDialogStack.Add(dialog);
		dialog.SetData(dialogData);
		return dialog;
	}

	public void CloseDialog()
	{
		if (mDialogStack.Count == 0)
		{
			return;
		}

		DialogBase dialog = mDialogStack[mDialogStack.Count - 1];
		mDialogStack.RemoveAt(mDialogStack.Count - 1);
		if (dialog != null)
		{
			Destroy(dialog.gameObject);
		}
	}
}
