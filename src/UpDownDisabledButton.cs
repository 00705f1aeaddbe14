using UnityEngine;

//Class to handle a button UI item when you want on-down and on-up visuals
//one button can have multiple sub GOs
public class UpDownDisabledButton : tk2dUIBaseItemControl
{
	/// <summary>
	/// Each state object may be null; all changes go through the null-checked helper.
	/// </summary>
	public GameObject upStateGO;
	public GameObject downStateGO;
	public GameObject disabledStateGO;
	
	public BoxCollider boxCollider;
	
	[SerializeField]
	private bool useOnReleaseInsteadOfOnUp = false;
	public bool UseOnReleaseInsteadOfOnUp
	{
		get
		{
			return useOnReleaseInsteadOfOnUp;
		}
	}
	
	private bool isDisabled = false;
	private bool isDown = false;

	// if this button is disabled, skip setting the up/down state
	private void Awake()
	{
		if (!isDisabled)
		{
			// isDisabled is always false at Awake, so the up state is always applied here.
			SetState();
		}
	}
	
	private void OnEnable()
	{
		if (uiItem)
		{
			uiItem.OnDown += ButtonDown;
			
			// Handlers are added and removed with the same flag; InternalSetUseOnReleaseInsteadOfOnUp
			// moves them when the flag changes while enabled.
			if (useOnReleaseInsteadOfOnUp)
			{
				uiItem.OnRelease += ButtonUp;
			}
			else
			{
				uiItem.OnUp += ButtonUp;
			}
		}
	}
	
	private void OnDisable()
	{
		if (uiItem)
		{
			uiItem.OnDown -= ButtonDown;
			
			if (useOnReleaseInsteadOfOnUp)
			{
				uiItem.OnRelease -= ButtonUp;
			}
			else
			{
				uiItem.OnUp -= ButtonUp;
			}
		}
	}

	private void ButtonUp()
	{
		isDown = false;
		// A button disabled while pressed keeps showing only its disabled state.
		if (!isDisabled)
		{
			SetState();
		}
	}

	private void ButtonDown()
	{
		isDown = true;
		SetState();
	}

	private void SetState()
	{
		ChangeGameObjectActiveStateWithNullCheck(upStateGO, !isDown);
		ChangeGameObjectActiveStateWithNullCheck(downStateGO, isDown);
	}

	/// <summary>
	/// Gets or sets a value indicating whether this instance is disabled.
	/// NOTE: this does NOT look at the gameobject's active state
	/// and does not force it to true.
	/// </summary>
	public bool disabled
	{
		get 
		{
			return isDisabled;
		}
		set
		{	
			// Setting the same value again does nothing.
			if (isDisabled != value)
			{
				isDisabled = value;
				
				if (isDisabled)
				{
					// Turning the collider off stops input, so no down event can change the
					// visuals while disabled.
					boxCollider.enabled = false;
					
					ChangeGameObjectActiveStateWithNullCheck(upStateGO, false);
					ChangeGameObjectActiveStateWithNullCheck(downStateGO, false);
					ChangeGameObjectActiveStateWithNullCheck(disabledStateGO, true);
				}
				else
				{
					boxCollider.enabled = true;
					ChangeGameObjectActiveStateWithNullCheck(disabledStateGO, false);
					// On re-enable, shows the up or down state again from the last press.
					SetState();
				}
			}
		}
	}

	/// <summary>
	/// Be very careful using this function - it can break your flow logic! 
	/// It is intended as a way to "hack" a button at runtime after you are sure everything is setup already
	/// </summary>
	public void InternalSetUseOnReleaseInsteadOfOnUp(bool state)
	{
		// While enabled, the up handler moves to the new event, so OnDisable removes the one attached.
		if (isActiveAndEnabled)
		{
			OnDisable();
		}
		useOnReleaseInsteadOfOnUp = state;
		if (isActiveAndEnabled)
		{
			OnEnable();
		}
	}
}
