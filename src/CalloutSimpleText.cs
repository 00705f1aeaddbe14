/*
 * Fits a callout to its text. SetData measures the label, resizes the layout bounds to the text
 * plus a margin, and shifts left- or right-aligned labels so the text block sits centred.
 */
using TMPro;
using UnityEngine;

public class CalloutSimpleText : CalloutBase
{
	public const float SIDE_GAP = 10f;

	public TextMeshPro label;

	//--CONSTRUCTION--
	public CalloutSimpleText()
	{}

	//--EXTERNAL METHODS--
	public override void SetData (IGuiData theCalloutData)
	{
		base.SetData (theCalloutData);

		CalloutDataSimpleText calloutData = theCalloutData as CalloutDataSimpleText;

		label.text = calloutData.text;

		// Forces a mesh rebuild so preferredWidth and preferredHeight reflect the new text.
		label.ForceMeshUpdate();
		Vector3 textSize = new Vector3(label.preferredWidth, label.preferredHeight, 0);

		// Adds SIDE_GAP on both sides: text 100 by 30 gives bounds of 120 by 50 from the minimum
		// corner, keeping the maximum z.
		float width = textSize.x + SIDE_GAP*2f;
		float height = textSize.y + SIDE_GAP*2f;

		Vector3 minWorldBounds = uiLayout.GetMinBounds();
		Vector3 maxWorldBounds = uiLayout.GetMaxBounds();
		uiLayout.SetBounds(minWorldBounds, new Vector3(minWorldBounds.x + width, minWorldBounds.y + height, maxWorldBounds.z));

		//position the label based on how it is aligned
		if(label.alignment == TextAlignmentOptions.Left)
		{
			// Shifts by half the spare width: a 200-wide rect holding 100-wide text moves right by
			// 50, and right alignment moves it left by 50.
			label.rectTransform.SetLocalPositionX((label.rectTransform.rect.width - textSize.x)/2f);
		}
		else if(label.alignment == TextAlignmentOptions.Right)
		{
			label.rectTransform.SetLocalPositionX(-(label.rectTransform.rect.width - textSize.x)/2f);
		}

		CalculateSize();
	}

	//--INTERNAL METHODS--
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
}
