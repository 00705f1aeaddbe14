// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool mEnabledFlag = true;

		// OnEnable / OnDisable follow a change while the object is active.
		public bool enabled
		{
			get { return mEnabledFlag; }
			set
			{
				if (mEnabledFlag == value)
				{
					return;
				}
				mEnabledFlag = value;
				if (gameObject is not null && gameObject.activeInHierarchy && this is MonoBehaviour)
				{
					Engine.Send((MonoBehaviour)this, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		internal void EngineSetEnabledSilently(bool value)
		{
			mEnabledFlag = value;
		}

		internal bool EngineActiveAndEnabled
		{
			get { return mEnabledFlag && !mEngineDestroyed && gameObject is not null && gameObject.activeInHierarchy; }
		}
	}
}
