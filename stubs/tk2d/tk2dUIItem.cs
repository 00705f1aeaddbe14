// Stand-in for 2D Toolkit's tk2dUIItem: a pressable UI item; the host and tests press it with SimulateClick.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;
	public event Action OnRelease;

	// One press and release over the item; an item that is not active in the scene, or whose object's
	// collider is switched off, gets no input.
	public void SimulateClick()
	{
		if (!EngineActive)
		{
			return;
		}
		foreach (Component c in gameObject.EngineComponents)
		{
			if (c is Collider && !((Collider)c).enabled)
			{
				return;
			}
		}
		if (OnDown != null)
		{
			OnDown();
		}
		if (OnUp != null)
		{
			OnUp();
		}
		if (OnClick != null)
		{
			OnClick();
		}
		if (OnClickUIItem != null)
		{
			OnClickUIItem(this);
		}
		if (OnRelease != null)
		{
			OnRelease();
		}
	}
}
