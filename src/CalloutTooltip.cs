/*
 * Lays out tooltip text the same way as the simple text callout, then can hide the visuals for a
 * delay. SetData resets the timer and hides visualParent when the delay is positive. Update adds
 * frame time until the delay is reached, then shows the visuals and stops counting.
 */
using TMPro;
using UnityEngine;

public class CalloutTooltip : CalloutBase
{
	public const float SIDE_GAP = 10f;

	public GameObject visualParent;
	public TextMeshPro label;
	private float mDelayBeforeShowing;
	
	private float mCurTimeS;
	private bool mShowing;

	//--CONSTRUCTION--
	public CalloutTooltip()
	{}

	//--EXTERNAL METHODS--
	public override void SetData (IGuiData theCalloutData)
	{
		base.SetData (theCalloutData);
		
		CalloutDataTooltip calloutData = theCalloutData as CalloutDataTooltip;
		
		label.text = calloutData.text;
		
		label.ForceMeshUpdate();
		Vector3 textSize = new Vector3(label.preferredWidth, label.preferredHeight, 0);
		
		float width = textSize.x + SIDE_GAP*2f;
		float height = textSize.y + SIDE_GAP*2f;
		
		Vector3 minWorldBounds = uiLayout.GetMinBounds();
		Vector3 maxWorldBounds = uiLayout.GetMaxBounds();
		uiLayout.SetBounds(minWorldBounds, new Vector3(minWorldBounds.x + width, minWorldBounds.y + height, maxWorldBounds.z));
		
		//position the label based on how it is aligned
		if(label.alignment == TextAlignmentOptions.Left)
		{
			label.rectTransform.SetLocalPositionX((label.rectTransform.rect.width - textSize.x)/2f);
		}
		else if(label.alignment == TextAlignmentOptions.Right)
		{
			label.rectTransform.SetLocalPositionX(-(label.rectTransform.rect.width - textSize.x)/2f);
		}

		CalculateSize();

		//delayed showing
		mDelayBeforeShowing = calloutData.delayBeforeShowing;
		// A delay of 0 or less marks the tooltip as showing at once and leaves visualParent as it
		// is.
		if(mDelayBeforeShowing > 0)
		{
			mShowing = false;
			mCurTimeS = 0;
			visualParent.SetActive(false);
		}
		else
		{
			mShowing = true;
		}
	}

	private void Update()
	{
		if(mShowing)
		{
			return;
		}

		mCurTimeS += Time.deltaTime;

		// With a 0.5 s delay and 0.2 s frames, the total reaches 0.6 on the third frame and the
		// visuals appear.
		if(mCurTimeS >= mDelayBeforeShowing)
		{
			mShowing = true;
			visualParent.SetActive(true);
		}
	}
}
