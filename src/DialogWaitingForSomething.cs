/*
 * Shows a waiting message followed by dots that cycle while the dialog is open. SetData sets and
 * centres the text, and Update appends zero to three dots every 0.3 seconds.
 */
using TMPro;
using UnityEngine;

public class DialogWaitingForSomething : DialogBase
{
	private const float DELAY_BETWEEN_DOT_UPDATES = 0.3f;

	public TextMeshPro messageLabel;
	
	private float mElapsed;
	private string mMessage;
	private string mDotsString = string.Empty;
	
	public DialogWaitingForSomething()
	{
	}
	
	//--EXTERNAL METHODS--
	public override void SetData (IGuiData dialogData)
	{
		base.SetData(dialogData);
		
		DialogDataWaitingForSomething dialogDataWaitingForSomething = dialogData as DialogDataWaitingForSomething;
		// Turns literal backslash-n sequences into real line breaks.
		mMessage = dialogDataWaitingForSomething.message.Replace("\\n", "\n");
		messageLabel.text = mMessage;

		//re-center the label
		float width = messageLabel.preferredWidth;
		// Moves the label left by half its width, so 300-wide text sits at -150.
		messageLabel.transform.SetLocalPositionX(-(width/2f));
	}
	
	//--INTERNAL METHODS--
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	private void Update()
	{
		mElapsed += Time.deltaTime;
		if(mElapsed >= DELAY_BETWEEN_DOT_UPDATES)
		{
			// Subtracting keeps the overshoot, so 0.35 elapsed carries 0.05 into the next
			// interval; the dots go none, one, two, three and back, a 1.2 s cycle.
			mElapsed -= DELAY_BETWEEN_DOT_UPDATES;

			if(mDotsString.Equals("..."))
			{
				mDotsString = string.Empty;
			}
			else
			{
				mDotsString += ".";
			}
						
			messageLabel.text = mMessage + mDotsString;
		}
	}
}
