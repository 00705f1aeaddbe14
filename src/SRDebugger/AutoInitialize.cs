using UnityEngine;

namespace SRDebugger
{
    /// <summary>
    /// Responsible for auto-initialization of the SRDebugger system, if <see cref="SRDebugger.Settings.AutoLoad"/> is set to <code>true</code>.
    /// </summary>
    public static class AutoInitialize
    {
		/// <summary>
		/// Perform initialization on load.
		/// </summary>
        [RuntimeInitializeOnLoadMethod()]
        public static void OnLoad()
        {
            // Both settings must be on. Otherwise SRDebug.Init is left to other code, such as
            // SceneStartup.
            if (Settings.Instance.IsEnabled == false || Settings.Instance.AutoLoad == false)
            {
                return;
            }

            SRDebug.Init();
        }
    }
}
