/*
 * Runs a row of toggle tabs, each paired by index with a content object, and can show only a
 * leading subset of them. Initialize sets how many show, hides the rest and collects the clickable
 * items. OnEnable and OnDisable iterate that list, so Initialize must run before the component is
 * enabled. Start checks the arrays and selects the stored tab, and each click goes through its
 * list position to SelectTab.
 */
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIExtTabContainerBottomLists : MonoBehaviour
{
	public tk2dUIToggleButton[] tabs;
	public GameObject[] contents;

	public int selectedTab;

	private List<tk2dUIItem> uiItems;

	private int mNumTabsToShow = -1;
	
	//--EXTERNAL METHODS--
	//if no value for how many tabs to show, assume we should show ALL the tabs
	public void Initialize(int numTabsToShow = -1)
	{
		if(numTabsToShow == -1)
		{
			mNumTabsToShow = tabs.Length;
		}
		else
		{
			mNumTabsToShow = numTabsToShow;
		}

		uiItems = new List<tk2dUIItem>(mNumTabsToShow);
		// With 4 tabs and numTabsToShow of 2, tabs 0 and 1 join uiItems, while tabs 2 and 3 are
		// hidden along with their contents.
		for(int i = 0; i < tabs.Length; i++)
		{
			tk2dUIToggleButton curTab = tabs[i];
			if(i < mNumTabsToShow)
			{
				uiItems.Add(curTab.uiItem);
			}
			else
			{
				curTab.gameObject.SetActive(false);
				contents[i].gameObject.SetActive(false);
			}
		}
	}

	#region MonoBehaviour
	void Start()
	{
		// Showing all tabs needs arrays of equal length; showing fewer only needs enough entries
		// in each.
		if(mNumTabsToShow == tabs.Length)
		{
			if (tabs.Length != contents.Length)
			{
				Debug.LogError("The length of tabs and contents doesn't match. Please setup your TabContainer correctly!");
				return;
			}
		}
		else
		{
			if(tabs.Length < mNumTabsToShow)
			{
				Debug.LogError("Asked to show {0} tabs, but only {1} tab items are available. Please setup your TabContainer correctly!", mNumTabsToShow, tabs.Length);
				return;
			}
			else if(contents.Length < mNumTabsToShow)
			{
				Debug.LogError("Asked to show {0} tabs, but only {1} contents items are available. Please setup your TabContainer correctly!", mNumTabsToShow, contents.Length);
				return;
			}
		}
		
		SelectTab(selectedTab, true);
	}
	
	void OnEnable()
	{
		foreach(tk2dUIItem uiItem in uiItems)
		{
			uiItem.OnClickUIItem += uiItem_OnClickUIItem;
		}
	}
	
	void OnDisable()
	{
		foreach(tk2dUIItem uiItem in uiItems)
		{
			uiItem.OnClickUIItem -= uiItem_OnClickUIItem;
		}
	}
	#endregion
	
	void uiItem_OnClickUIItem (tk2dUIItem obj)
	{
		// List positions match tab indices because Initialize adds items in tab order starting
		// from 0.
		int tabIndex = uiItems.IndexOf(obj);

		if(selectedTab == tabIndex)
		{
			// Clicking the tab that is already selected sets it on again instead of selecting
			// anew, so it stays the selected tab.
			tabs[selectedTab].IsOn = true;
		}
		else
		{
			SelectTab(tabIndex);
		}
	}

	public void SelectTab(int tabIndex, bool isFirstSelection = false)
	{
		// Clamped to the visible tabs, so an index past them selects the last visible one.
		selectedTab = Mathf.Clamp(tabIndex, 0, mNumTabsToShow-1);
		
		for(int i = 0; i < mNumTabsToShow; i++)
		{
			bool isActive = (i == selectedTab);
			tabs[i].IsOn = isActive;
			contents[i].SetActive(isActive);
		}
	}
}
