/*
 * Shows an error box sized to its message. Initialize sets the text, measures it, and grows the
 * layout from its min corner to the text size plus SIDE_GAP on each side. It then shifts the label
 * for left or right alignment, centres the box on screen and stretches two darkness overlays
 * behind it. The submit button opens the SRDebugger bug report sheet over the second overlay.
 */
using UnityEngine;
using TMPro;

public class ErrorMessageBox : MonoBehaviour
{
	public TextMeshPro errorLabel;
	public tk2dSlicedSprite darknessOverlay;
	public tk2dSlicedSprite reportBugDarknessOverlay;
	public tk2dUILayout uiLayout;
	public UpDownDisabledButton submitBugReportButton;
	public tk2dUIItem submitBugReportButtonUiItem;
	public tk2dSlicedSprite submitBugReportButtonUpSprite;
	public const float SIDE_GAP = 10f;
	float mWidth;
	float mHeight;
	
	void Awake()
	{

	}
	
	void OnEnable()
	{
		submitBugReportButtonUiItem.OnClick += HandleSubmitBugReportClicked;
	}
	
	void OnDisable()
	{
		submitBugReportButtonUiItem.OnClick -= HandleSubmitBugReportClicked;
	}
	
	public void Initialize(string message)
	{
		errorLabel.text = message;
		// Rebuilds the mesh now so that preferredWidth and preferredHeight reflect the new text.
		errorLabel.ForceMeshUpdate();
		Vector3 preferredSize = new Vector3(errorLabel.preferredWidth, errorLabel.preferredHeight);
		// Text measuring 200 by 50 gives a box of 220 by 70.
		float modalWidth = preferredSize.x + SIDE_GAP * 2;
		float modalHeight = preferredSize.y + SIDE_GAP * 2;
		
		Vector3 minBounds = uiLayout.GetMinBounds();
		Vector3 maxBounds = uiLayout.GetMaxBounds();
		uiLayout.SetBounds(minBounds, new Vector3(minBounds.x + modalWidth, minBounds.y + modalHeight, maxBounds.z));
		
		if (errorLabel.alignment == TextAlignmentOptions.Left)
		{
			// A 300-wide rect holding 200-wide text gives x = 150 + 50 = 200.
			errorLabel.rectTransform.SetLocalPositionX( errorLabel.rectTransform.rect.width / 2f + (errorLabel.rectTransform.rect.width - preferredSize.x) / 2f);
		}
		else if (errorLabel.alignment == TextAlignmentOptions.Right)
		{
			errorLabel.rectTransform.SetLocalPositionX(errorLabel.rectTransform.rect.width / 2f - (errorLabel.rectTransform.rect.width - preferredSize.x) / 2f);
		}
		
		// A 220-wide box and a 100-wide button give x = 60.
		submitBugReportButton.transform.SetLocalPositionX(-(submitBugReportButtonUpSprite.dimensions.x - modalWidth) / 2f);
		
		CalculateSize();

		// On a 1000 by 600 screen, a 220 by 70 box is placed at (390, 335).
		transform.position = new Vector3((Helpers.ScreenExtentsWidth - mWidth) / 2f, Helpers.ScreenExtentsHeight / 2f + mHeight / 2f, transform.position.z);
		// The overlay is sized 4 larger and placed at -2, so it overhangs each screen edge by 2.
		darknessOverlay.dimensions = new Vector2(Helpers.ScreenExtentsWidth + 4, Helpers.ScreenExtentsHeight + 4);
		darknessOverlay.transform.position = new Vector3(-2, -2, darknessOverlay.transform.position.z);
		
		reportBugDarknessOverlay.dimensions = new Vector2(Helpers.ScreenExtentsWidth + 4, Helpers.ScreenExtentsHeight + 4);
		reportBugDarknessOverlay.transform.position = new Vector3(-2, -2, reportBugDarknessOverlay.transform.position.z);
		reportBugDarknessOverlay.gameObject.SetActive(false);
	}
	
	void CalculateSize()
	{
		Vector3 maxBounds = uiLayout.GetMaxBounds();
		Vector3 minBounds = uiLayout.GetMinBounds();
		mWidth = maxBounds.x - minBounds.x;
		mHeight = maxBounds.y - minBounds.y;
	}
	
	void HandleExitGameClicked()
	{
		Application.Quit();
	}
	
	void HandleSubmitBugReportClicked()
	{
		reportBugDarknessOverlay.gameObject.SetActive(true);
		SRDebug.Instance.ShowBugReportSheet(delegate(bool success) 
			{
				// The button is disabled only after a successful send; the overlay is hidden
				// either way.
				if (success)
				{
					submitBugReportButton.disabled = true;
				}
				
				reportBugDarknessOverlay.gameObject.SetActive(false);
			});
	}
}
