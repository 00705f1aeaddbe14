// Stand-in for 2D Toolkit's tk2dUIToggleButton: an on/off button that a click of its uiItem flips.
using System;

public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
	bool mIsOn;

	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn
	{
		get { return mIsOn; }
		set
		{
			if (mIsOn == value)
			{
				return;
			}
			mIsOn = value;
			if (OnToggle != null)
			{
				OnToggle(this);
			}
		}
	}

	void OnEnable()
	{
		if (uiItem)
		{
			uiItem.OnClick += HandleClick;
		}
	}

	void OnDisable()
	{
		if (uiItem)
		{
			uiItem.OnClick -= HandleClick;
		}
	}

	void HandleClick()
	{
		IsOn = !IsOn;
	}
}
