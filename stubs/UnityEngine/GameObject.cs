// Stand-in for UnityEngine.GameObject: a named object with a Transform, components and an active state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		const int MAX_FILL_DEPTH = 4;
		const int NUM_FILLED_ELEMENTS = 3;

		readonly List<Component> mComponents = new List<Component>();
		readonly Transform mTransform;
		bool mActiveSelf = true;
		// Kept across scene loads (DontDestroyOnLoad).
		internal bool mEngineKeep;
		// A prefab template or an object made to fill a serialized field: GetComponent adds what it lacks.
		internal bool mEnginePlaceholder;
		// A loaded asset (prefab template): not in the scene, gets no messages.
		internal bool mEngineAsset;

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			mEngineAsset = asset;
			// Every transform is a RectTransform, so a label's rectTransform is its own transform.
			mTransform = new RectTransform();
			mTransform.EngineAttachTo(this);
			mComponents.Add(mTransform);
			if (!asset)
			{
				Engine.sObjects.Add(this);
			}
		}

		internal List<Component> EngineComponents
		{
			get { return mComponents; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return mTransform; }
		}

		//--ACTIVE STATE--
		public bool activeSelf
		{
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return mActiveSelf && (mTransform.parent is null || mTransform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value)
			{
				return;
			}
			bool before = activeInHierarchy;
			mActiveSelf = value;
			if (before != activeInHierarchy)
			{
				Engine.ActiveChanged(this, value);
			}
		}

		//--COMPONENTS--
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = EngineAttach(componentType);
			Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		// On a placeholder, a missing non-abstract component type is added (its fields filled) and returned.
		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			if (mEnginePlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Transform).IsAssignableFrom(type))
			{
				return EngineAddFilled(type, 0);
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.mComponents)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
				}
			}
			for (int i = 0; i < go.mTransform.childCount; i++)
			{
				CollectInChildren(go.mTransform.GetChild(i).gameObject, includeInactive, found);
			}
		}

		//--ENGINE INTERNALS--
		// Creates and attaches a component without sending it any message.
		internal Component EngineAttach(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.EngineAttachTo(this);
			mComponents.Add(c);
			if (c is MonoBehaviour && !mEngineAsset)
			{
				Engine.sBehaviours.Add((MonoBehaviour)c);
			}
			return c;
		}

		internal Component EngineAddFilled(Type componentType, int depth)
		{
			Component c = EngineAttach(componentType);
			if (!mEngineAsset)
			{
				EngineFill(c, depth);
				Engine.Awaken(c);
			}
			return c;
		}

		internal void EngineDetach(Component c)
		{
			mComponents.Remove(c);
		}

		// Instantiate: same name, active state, local placement and component types; serialized field
		// values are copied unless they point into the source's own hierarchy; null references are
		// filled before any Awake.
		internal static GameObject EngineClone(GameObject source, Transform parent)
		{
			GameObject clone = new GameObject(source.name);
			clone.mEnginePlaceholder = source.mEnginePlaceholder;
			clone.mActiveSelf = source.mActiveSelf;
			clone.mTransform.localPosition = source.mTransform.localPosition;
			clone.mTransform.localScale = source.mTransform.localScale;
			if (parent != null)
			{
				clone.mTransform.SetParent(parent, false);
			}
			List<Component> added = new List<Component>();
			foreach (Component original in source.mComponents.ToArray())
			{
				if (original is Transform)
				{
					continue;
				}
				Component c = clone.EngineAttach(original.GetType());
				foreach (FieldInfo f in SerializedFields(c.GetType()))
				{
					object value = f.GetValue(original);
					if (!PointsInto(value, source))
					{
						f.SetValue(c, value);
					}
				}
				added.Add(c);
			}
			foreach (Component c in added)
			{
				EngineFill(c, 0);
			}
			foreach (Component c in added)
			{
				Engine.Awaken(c);
			}
			return clone;
		}

		static bool PointsInto(object value, GameObject root)
		{
			if (value is Object)
			{
				Object o = (Object)value;
				GameObject go = o is GameObject ? (GameObject)o : (o is Component ? ((Component)o).gameObject : null);
				for (; go != null; go = go.mTransform.parent != null ? go.mTransform.parent.gameObject : null)
				{
					if (ReferenceEquals(go, root))
					{
						return true;
					}
				}
				return false;
			}
			if (value is IList && !(value is string))
			{
				foreach (object element in (IList)value)
				{
					if (PointsInto(element, root))
					{
						return true;
					}
				}
			}
			return false;
		}

		// Serialized fields: public (not [NonSerialized]) or [SerializeField], declared below the engine's base classes.
		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					if ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), true))
					{
						yield return f;
					}
				}
			}
		}

		// Fills the component's null serialized references with placeholder children named after the field.
		// As on a prefab, one control is one object: a tk2dUIBaseItemControl's tk2dUIItem and collider sit on
		// its own object, and a screen's tk2dUIItem field is the uiItem of the control field whose name
		// shares its longest beginning (upgradeButtonUiItem / upgradeUpDownDisabledButton).
		internal static void EngineFill(Component c, int depth)
		{
			if (depth > MAX_FILL_DEPTH)
			{
				return;
			}
			// Items last, so that the controls they belong to are filled first.
			List<FieldInfo> fields = new List<FieldInfo>(SerializedFields(c.GetType()).OrderBy(f => f.FieldType == typeof(tk2dUIItem)));
			foreach (FieldInfo f in fields)
			{
				if (f.GetValue(c) != null)
				{
					continue;
				}
				Type type = f.FieldType;
				object value = null;
				FieldInfo control = type == typeof(tk2dUIItem) ? PairedControl(fields, f) : null;
				if (c is tk2dUIBaseItemControl && (type == typeof(tk2dUIItem) || typeof(Collider).IsAssignableFrom(type)) && !type.IsAbstract)
				{
					value = c.gameObject.GetComponent(type) ?? c.gameObject.EngineAddFilled(type, depth + 1);
				}
				else if (control != null && control.GetValue(c) != null)
				{
					value = ((tk2dUIBaseItemControl)control.GetValue(c)).uiItem;
				}
				else if (IsFillable(type))
				{
					value = MakeFilled(type, f.Name, c.transform, depth);
				}
				else if (type.IsArray && IsFillable(type.GetElementType()))
				{
					Array array = Array.CreateInstance(type.GetElementType(), NUM_FILLED_ELEMENTS);
					for (int i = 0; i < NUM_FILLED_ELEMENTS; i++)
					{
						array.SetValue(MakeFilled(type.GetElementType(), f.Name + i, c.transform, depth), i);
					}
					value = array;
				}
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsFillable(type.GetGenericArguments()[0]))
				{
					IList list = (IList)Activator.CreateInstance(type);
					for (int i = 0; i < NUM_FILLED_ELEMENTS; i++)
					{
						list.Add(MakeFilled(type.GetGenericArguments()[0], f.Name + i, c.transform, depth));
					}
					value = list;
				}
				if (value != null)
				{
					f.SetValue(c, value);
				}
			}
		}

		// The control field whose best-matching tk2dUIItem field (longest shared beginning of the names, at
		// least three letters) is itemField.
		static FieldInfo PairedControl(List<FieldInfo> fields, FieldInfo itemField)
		{
			foreach (FieldInfo control in fields)
			{
				if (!typeof(tk2dUIBaseItemControl).IsAssignableFrom(control.FieldType))
				{
					continue;
				}
				FieldInfo best = null;
				int bestLength = 2;
				foreach (FieldInfo item in fields)
				{
					int length = 0;
					while (item.FieldType == typeof(tk2dUIItem) && length < Math.Min(item.Name.Length, control.Name.Length) && item.Name[length] == control.Name[length])
					{
						length++;
					}
					if (length > bestLength)
					{
						best = item;
						bestLength = length;
					}
				}
				if (best == itemField)
				{
					return control;
				}
			}
			return null;
		}

		static bool IsFillable(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				return type == typeof(Transform);
			}
			return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);
		}

		static object MakeFilled(Type type, string name, Transform parent, int depth)
		{
			GameObject child = new GameObject(name);
			child.mEnginePlaceholder = true;
			child.mTransform.SetParent(parent, false);
			if (type == typeof(GameObject))
			{
				return child;
			}
			if (type == typeof(Transform))
			{
				return child.mTransform;
			}
			return child.EngineAddFilled(type, depth + 1);
		}
	}
}
