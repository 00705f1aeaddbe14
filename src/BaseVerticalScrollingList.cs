using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vertical list of BaseListItem rows under this transform, stacked downward from the top with
/// itemGapVertical between them. The rows are added once, by AddInitialItems, when the list first
/// starts (after its owner had the chance to give it its data). Scrolling moves the rows up by a
/// fraction (0 = top, 1 = end) of the content that does not fit the visible area.
/// </summary>
public abstract class BaseVerticalScrollingList : MonoBehaviour
{
	public GameObject listItemPrefab;
	public float itemGapVertical;

	List<BaseListItem> mItems = new List<BaseListItem>();
	float mContentLength;
	float mVisibleAreaLength;
	float mScrollOffset;
	bool mScrollingEnabled = true;

	protected float contentLength { get { return mContentLength; } }
	protected float visibleAreaLength { get { return mVisibleAreaLength; } }

	//--MONOBEHAVIOR BUILT-IN METHODS--
	protected virtual void OnEnable()
	{
	}

	/// <summary>
	/// Start runs once, so the rows are added once.
	/// </summary>
	protected void Start()
	{
		AddInitialItems();
	}

	//--EXTERNAL METHODS--
	public void SetVisibleAreaLength(float length)
	{
		mVisibleAreaLength = length;
	}

	//--INTERNAL METHODS--
	protected abstract void AddInitialItems();

	protected void AddItem(BaseListItem item)
	{
		item.transform.SetParent(transform, false);
		mItems.Add(item);
		LayoutItems();
	}

	protected void RemoveItemAtIndex(int index, bool destroyItem = true)
	{
		BaseListItem item = mItems[index];
		mItems.RemoveAt(index);
		if (destroyItem)
		{
			Destroy(item.gameObject);
		}
		LayoutItems();
	}

	protected int GetItemIndex(BaseListItem item)
	{
		return mItems.IndexOf(item);
	}

	protected void RefreshUiAllItems()
	{
		for (int i = 0; i < mItems.Count; i++)
		{
			mItems[i].RefreshUi();
		}
	}

	protected void ScrollImmediate(float normalizedPosition)
	{
		if (!mScrollingEnabled)
		{
			return;
		}
		mScrollOffset = normalizedPosition * System.Math.Max(0, mContentLength - mVisibleAreaLength);
		LayoutItems();
	}

	protected void DisableScrolling()
	{
		mScrollingEnabled = false;
		mScrollOffset = 0;
		LayoutItems();
	}

	/// <summary>
	/// Puts each row's top at the running length of the rows above it, moved up by the scroll
	/// offset; x and z of the rows are kept.
	/// </summary>
	void LayoutItems()
	{
		float offset = 0;
		for (int i = 0; i < mItems.Count; i++)
		{
			if (i > 0)
			{
				offset += itemGapVertical;
			}
			mItems[i].transform.SetLocalPositionY(mScrollOffset - offset);
			offset += mItems[i].GetHeight();
		}
		mContentLength = offset;
	}
}
