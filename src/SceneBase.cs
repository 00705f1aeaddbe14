using UnityEngine;

/// <summary>
/// Base of the scene controllers (the root object of each scene).
/// </summary>
public class SceneBase : MonoBehaviour
{
	protected virtual void Start()
	{
	}
}
