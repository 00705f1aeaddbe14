// Stand-in for UnityEngine.Transform: position, local position, scale and the parent/child tree (no rotation).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		readonly List<Transform> mChildren = new List<Transform>();
		Transform mParent;

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		// World position: the parent's position plus the local position.
		public Vector3 position
		{
			// Ignores the parents' scale, and there is no rotation, where Unity's world position
			// is transformed by both.
			get { return mParent is not null ? mParent.position + localPosition : localPosition; }
			set { localPosition = mParent is not null ? value - mParent.position : value; }
		}

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return mChildren.Count; }
		}

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		internal void EngineDetachFromParent()
		{
			if (mParent is not null)
			{
				mParent.mChildren.Remove(this);
			}
			mParent = null;
		}

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			if (ReferenceEquals(parent, this))
			{
				return;
			}
			Vector3 world = position;
			bool wasActive = gameObject is not null && gameObject.activeInHierarchy;
			EngineDetachFromParent();
			mParent = parent;
			if (mParent is not null)
			{
				mParent.mChildren.Add(this);
			}
			if (worldPositionStays)
			{
				position = world;
			}
			if (gameObject is not null && wasActive != gameObject.activeInHierarchy)
			{
				Engine.ActiveChanged(gameObject, !wasActive);
			}
		}
	}
}
