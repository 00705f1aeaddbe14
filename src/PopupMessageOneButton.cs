/*
 * Shows a heading and a message taken from PopupDataMessageOneButton. While the popup is enabled,
 * its single okay button dismisses the top popup through PopupManager.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Pop up showing a message with a single okay button.
/// </summary>
public class PopupMessageOneButton : PopupBase
{
	public tk2dUIItem okayButton;
	
	public TextMeshPro headingLabel;
	public TextMeshPro messageLabel;
	
	// ========================================================================== //
	
	// UI Callbacks
	
	private void OnEnable()
	{
		this.okayButton.OnClick += HandleOkayClicked;
	}
	
	private void OnDisable()
	{
		// Unhooked in OnDisable so a disabled popup no longer reacts to the button.
		this.okayButton.OnClick -= HandleOkayClicked;
	}
	
	private void HandleOkayClicked()
	{
		Singleton<PopupManager>.Instance.DismissPopup();
	}
	
	#region Public
	
	public override void SetData(IGuiData thePopupData)
	{
		base.SetData(thePopupData);
		
		// Get the data
		PopupDataMessageOneButton popupData = thePopupData as PopupDataMessageOneButton;
		
		this.headingLabel.text = popupData.headingText;
		this.messageLabel.text = popupData.message;
	}
	
	protected override void OnDestroy() 
	{
		base.OnDestroy();
	}
	
	#endregion
}
