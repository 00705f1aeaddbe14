using UnityEngine;

/// <summary>
/// Base of the rows of a BaseVerticalScrollingList; the list lays rows out by their height.
/// </summary>
public abstract class BaseListItem : MonoBehaviour
{
	public abstract float GetWidth();

	public abstract float GetHeight();

	public abstract void RefreshUi();
}
