// Stand-in for 2D Toolkit's tk2dUIBaseItemControl: base of controls driven by a tk2dUIItem.
using UnityEngine;

public class tk2dUIBaseItemControl : MonoBehaviour
{
	public tk2dUIItem uiItem;

	public static void ChangeGameObjectActiveStateWithNullCheck(GameObject go, bool isActive)
	{
		if (go != null && go.activeSelf != isActive)
		{
			go.SetActive(isActive);
		}
	}
}
