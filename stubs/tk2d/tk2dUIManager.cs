// Stand-in for 2D Toolkit's tk2dUIManager: the UI input manager object; presses come through tk2dUIItem.SimulateClick.
// It serves every scene, so it outlives scene changes.
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
