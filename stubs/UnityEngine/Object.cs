// Stand-in for UnityEngine.Object: the base of engine objects, with Unity's null semantics for destroyed objects.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool mEngineDestroyed;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		//--STATIC API--
		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null);
		}

		// Clones a GameObject (the only thing the game instantiates); the parent is set before Awake,
		// keeping the original's local position.
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)(Object)GameObject.EngineClone((GameObject)(Object)original, parent);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (IsNull(go))
			{
				return;
			}
			while (go.transform.parent != null)
			{
				go = go.transform.parent.gameObject;
			}
			go.mEngineKeep = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.sObjects.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (go is T)
				{
					found.Add(go as T);
				}
				foreach (Component c in go.EngineComponents)
				{
					if (c is T)
					{
						found.Add(c as T);
					}
				}
			}
			return found.ToArray();
		}

		//--NULL SEMANTICS--
		internal static bool IsNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.mEngineDestroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return IsNull(this);
			}
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Gives the short type name, where Unity's ToString gives the full name with its
			// namespace.
			return name + " (" + GetType().Name + ")";
		}
	}
}
