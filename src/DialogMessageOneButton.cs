/*
 * Shows a message with a single okay button that closes the dialog; SetData copies the message
 * into the label and keeps nothing else.
 */
using TMPro;

public class DialogMessageOneButton : DialogBase
{
	public tk2dUIItem okayButton;

	public TextMeshPro messageLabel;

	//--CONSTRUCTION--
	public DialogMessageOneButton()
	{
	}

	private void OnEnable()
	{
		okayButton.OnClick += HandleOkayClicked;
	}
	
	private void OnDisable()
	{
		okayButton.OnClick -= HandleOkayClicked;
	}


	private void HandleOkayClicked()
	{
		Singleton<ModalDialogManager>.Instance.CloseDialog();
	}

	//--EXTERNAL METHODS--
	public override void SetData (IGuiData theDialogData)
	{
		base.SetData(theDialogData);

		// Needs a DialogDataMessageOneButton; any other type yields null here, and the next line
		// throws.
		DialogDataMessageOneButton dialogDataMessageOneButton = theDialogData as DialogDataMessageOneButton;
		messageLabel.text = dialogDataMessageOneButton.message;
	}

	//--INTERNAL METHODS--
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
