/*
 * Captures the screen as PNG bytes into a static field, and logs a warning when earlier bytes are
 * about to be replaced.
 */
using UnityEngine;
using System.Collections;

namespace SRDebugger.Internal
{
	public class BugReportScreenshotUtil
	{
		public static byte[] ScreenshotData;
		
		public static IEnumerator ScreenshotCaptureCo()
		{
			if (ScreenshotData != null)
			{
				UnityEngine.Debug.LogWarning("[SRDebugger] Warning, overriding existing screenshot data.");
			}

			// Waits for the frame to finish rendering so that ReadPixels copies the complete
			// image.
			yield return new WaitForEndOfFrame();

			Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			tex.Apply();
			ScreenshotData = tex.EncodeToPNG();
			Object.Destroy(tex);
		}
	}
}
