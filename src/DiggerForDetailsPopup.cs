using UnityEngine;

/// <summary>
/// The Spine digger shown in the digger details popup, lent by DiggerDetailsSpineManager; the
/// offsets place it relative to the popup's anchor.
/// </summary>
public class DiggerForDetailsPopup : MonoBehaviour
{
	public float offsetX;
	public float offsetY;
}
