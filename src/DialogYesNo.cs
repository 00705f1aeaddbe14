/*
 * Shows a heading, a message and two labelled buttons from DialogDataYesNo. Each click logs, runs
 * that button's callback if one was given, then closes the dialog, so the callback runs while the
 * dialog is still open. OnDestroy clears the callbacks held here and in the data, so neither keeps
 * a reference to the callers after the dialog is gone.
 */
using TMPro;

public class DialogYesNo : DialogBase
{
	public TextMeshPro headingLabel;
	public TextMeshPro messageLabel;
	public tk2dUIItem noButton;
	public tk2dUIItem yesButton;

	public TextMeshPro noButtonLabel;
	public TextMeshPro yesButtonLabel;
	
	private System.Action mOnButtonNoClicked;
	private System.Action mOnButtonYesClicked;
	
	//--CONSTRUCTION--
	public DialogYesNo()
	{
	}
	
	private void OnEnable()
	{
		noButton.OnClick += HandleNoClicked;
		yesButton.OnClick += HandleYesClicked;
	}
	
	private void OnDisable()
	{
		noButton.OnClick -= HandleNoClicked;
		yesButton.OnClick -= HandleYesClicked;
	}
	
	
	private void HandleNoClicked()
	{
		Session.Log("Clicked no for yes/no dialog");

		// A null callback is allowed; the dialog still closes.
		if(mOnButtonNoClicked != null)
		{
			mOnButtonNoClicked();
		}
		
		Singleton<ModalDialogManager>.Instance.CloseDialog();
	}
	
	private void HandleYesClicked()
	{
		Session.Log("Clicked yes for yes/no dialog");

		if(mOnButtonYesClicked != null)
		{
			mOnButtonYesClicked();
		}
		
		Singleton<ModalDialogManager>.Instance.CloseDialog();
	}
	
	//--EXTERNAL METHODS--
	public override void SetData (IGuiData dialogData)
	{
		base.SetData(dialogData);
		
		DialogDataYesNo dialogDataYesNo = dialogData as DialogDataYesNo;
		headingLabel.text = dialogDataYesNo.headingText;
		messageLabel.text = dialogDataYesNo.messageText;
		
		mOnButtonNoClicked = dialogDataYesNo.buttonNoClicked;
		mOnButtonYesClicked = dialogDataYesNo.buttonYesClicked;
		
		noButtonLabel.text = dialogDataYesNo.buttonNoText;
		yesButtonLabel.text = dialogDataYesNo.buttonYesText;
	}
	
	//--INTERNAL METHODS--
	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		mOnButtonNoClicked = null;
		mOnButtonYesClicked = null;
		// Assumes the data passed to SetData was a DialogDataYesNo; otherwise this cast yields
		// null and the next line throws.
		DialogDataYesNo dataYesNo = dialogData as DialogDataYesNo;
		dataYesNo.buttonNoClicked = null;
		dataYesNo.buttonYesClicked = null;
	}
}
