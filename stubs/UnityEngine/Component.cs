// Stand-in for UnityEngine.Component: a part attached to a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		GameObject mGameObjectOwner;

		internal void EngineAttachTo(GameObject owner)
		{
			mGameObjectOwner = owner;
		}

		public GameObject gameObject
		{
			get { return mGameObjectOwner; }
		}

		public Transform transform
		{
			get
			{
				if (this is Transform)
				{
					return (Transform)this;
				}
				return mGameObjectOwner is not null ? mGameObjectOwner.transform : null;
			}
		}

		// The name of its object.
		public override string name
		{
			get { return mGameObjectOwner.name; }
		}

		public T GetComponent<T>()
		{
			// On a placeholder object this adds a missing component, where Unity's GetComponent
			// returns null.
			return mGameObjectOwner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return mGameObjectOwner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return mGameObjectOwner.GetComponentsInChildren<T>(includeInactive);
		}
	}
}
