using UnityEngine;

/// <summary>
/// Manager that registers itself as Singleton<T> on Awake and outlives scene changes (a root object
/// is kept with DontDestroyOnLoad; a child of the "Persistent" object is kept with it).
/// </summary>
public abstract class PersistentSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance { get { return Singleton<T>.Instance; } }

	public virtual void Awake()
	{
		Singleton<T>.Register(this as T);
		if (transform.parent == null) {
			DontDestroyOnLoad(gameObject);
		}
	}
}
