// Stand-in for UnityEngine.Behaviour: a component that runs while its object is active in the scene.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool EngineActive
		{
			get { return !mEngineDestroyed && gameObject is not null && gameObject.activeInHierarchy; }
		}

		public bool isActiveAndEnabled
		{
			get { return EngineActive; }
		}
	}
}
