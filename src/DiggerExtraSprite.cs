/*
 * Sorts a tk2d sprite by the height of its marker: a screen height of 1000 and a marker Y of 300
 * give an order of 700.
 */
using UnityEngine;

public class DiggerExtraSprite : MonoBehaviour
{
	public tk2dSprite sprite;
	public GameObject YSortMarker;
	
	void Start ()
	{
		UpdateSortingOrder();
	}
	
	public void UpdateSortingOrder()
	{
		sprite.SortingOrder = (int)(Helpers.ScreenExtents.height - YSortMarker.transform.GetPositionY());
	}
}
