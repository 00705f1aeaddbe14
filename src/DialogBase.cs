using UnityEngine;

/// <summary>
/// Base of modal dialogs shown by ModalDialogManager; SetData keeps the data the dialog was opened
/// with.
/// </summary>
public abstract class DialogBase : MonoBehaviour
{
	protected IGuiData dialogData { get; private set; }

	//--EXTERNAL METHODS--
	public virtual void SetData(IGuiData theDialogData)
	{
		dialogData = theDialogData;
	}

	//--INTERNAL METHODS--
	protected virtual void OnDestroy()
	{
	}
}
