using UnityEngine;

public static class RecycleExtensions
{
	/// <summary>
	/// Deactivates the object so it can be reused.
	/// </summary>
	public static void Recycle<T>(this T obj) where T : Component
	{
		obj.gameObject.SetActive(false);
	}
}
