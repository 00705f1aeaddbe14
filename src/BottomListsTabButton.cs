using TMPro;
using UnityEngine;

/// <summary>
/// Tab button of the bottom lists with a "!" notifier; the toggle button's changes reach
/// TabToggled while the tab is enabled.
/// </summary>
public class BottomListsTabButton : MonoBehaviour
{
	public tk2dUIToggleButton toggleButton;
	public GameObject notifierGameObject;
	public TextMeshPro notifierValueLabel;

	protected bool mNotifierCurrentlyActive;

	protected bool isActiveTab { get { return toggleButton.IsOn; } }

	//--MONOBEHAVIOR BUILT-IN METHODS--
	/// <summary>
	/// The notifier starts hidden, then the subclass decides whether to show it.
	/// </summary>
	protected virtual void Start()
	{
		notifierGameObject.SetActive(mNotifierCurrentlyActive);
		UpdateUi();
	}

	protected virtual void OnEnable()
	{
		toggleButton.OnToggle += TabToggled;
	}

	protected virtual void OnDisable()
	{
		toggleButton.OnToggle -= TabToggled;
	}

	//--EVENT HANDLERS--
	protected virtual void TabToggled(tk2dUIToggleButton theToggleButton)
	{
	}

	//--INTERNAL METHODS--
	protected virtual void UpdateUi()
	{
	}
}
