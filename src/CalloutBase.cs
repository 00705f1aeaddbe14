using UnityEngine;

/// <summary>
/// Base of callouts shown by CalloutManager: keeps its data and measures its size from the layout
/// bounds.
/// </summary>
public abstract class CalloutBase : MonoBehaviour
{
	public tk2dUILayout uiLayout;

	protected IGuiData calloutData { get; private set; }

	float mWidth;
	float mHeight;

	public float width { get { return mWidth; } }
	public float height { get { return mHeight; } }

	//--MONOBEHAVIOR BUILT-IN METHODS--
	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	//--EXTERNAL METHODS--
	public virtual void SetData(IGuiData theCalloutData)
	{
		calloutData = theCalloutData;
	}

	//--INTERNAL METHODS--
	/// <summary>
	/// Reads the size back from the layout; subclasses call it after resizing the layout to fit
	/// their text.
	/// </summary>
	protected void CalculateSize()
	{
		Vector3 minBounds = uiLayout.GetMinBounds();
		Vector3 maxBounds = uiLayout.GetMaxBounds();
		mWidth = maxBounds.x - minBounds.x;
		mHeight = maxBounds.y - minBounds.y;
	}
}
