using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single instance of a MonoBehaviour manager: found in the scene, or made on a new object named after the type.
/// </summary>
public static class Singleton<T> where T : MonoBehaviour
{
	private static T sInstance;

	public static T Instance {
		get {
			if (!exists) {
				EnsureExists(null);
			}
			return sInstance;
		}
	}

	public static bool exists {
		get {
			if (sInstance == null) {
				sInstance = UnityEngine.Object.FindObjectOfType<T>();
			}
			return sInstance != null;
		}
	}

	/// <summary>
	/// Called by PersistentSingleton.Awake, so the instance is known while its own Awake runs.
	/// </summary>
	internal static void Register(T instance)
	{
		sInstance = instance;
	}

	//-- creation

	/// <summary>
	/// Makes object "T" carrying T under parent, once. An abstract T gets its single concrete subclass.
	/// </summary>
	public static T EnsureExists(GameObject parent)
	{
		if (exists) {
			return sInstance;
		}
		GameObject go = new GameObject(typeof(T).Name);
		if (parent != null) {
			go.transform.SetParent(parent.transform, false);
		}
		T component = (T)go.AddComponent(ConcreteType());
		if (sInstance == null) {
			sInstance = component;
		}
		return sInstance;
	}

	/// <summary>
	/// Instantiates the named Resources prefab under parent, once.
	/// </summary>
	public static T EnsurePrefab(string prefabName, GameObject parent)
	{
		if (exists) {
			return sInstance;
		}
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		GameObject go = parent != null ? UnityEngine.Object.Instantiate(prefab, parent.transform) : UnityEngine.Object.Instantiate(prefab);
		T component = go.GetComponent<T>();
		if (sInstance == null) {
			sInstance = component;
		}
		return sInstance;
	}

	private static Type ConcreteType()
	{
		Type type = typeof(T);
		if (!type.IsAbstract) {
			return type;
		}
		List<Type> found = new List<Type>();
		foreach (Type t in type.Assembly.GetTypes()) {
			if (!t.IsAbstract && t.IsSubclassOf(type)) {
				found.Add(t);
			}
		}
		if (found.Count != 1) {
			throw new InvalidOperationException(string.Format("Singleton<{0}> needs exactly one concrete subclass, found {1}", type.Name, found.Count));
		}
		return found[0];
	}
}
