// Stand-in for SRDebugger's debug service: its bug report sheet captures the screen and sends the report.
using System.Collections;
using SRDebugger.Internal;
using UnityEngine;

namespace SRDebugger.Services
{
	public class DebugService : IDebugService
	{
		SRDebuggerHost mHost;

		public DebugService()
		{
			EnsureHost();
		}

		// The sheet is filled and submitted at once: descriptionContent is the description, with the
		// screenshot PNG when takeScreenshot; onComplete gets the server's answer.
		public void ShowBugReportSheet(ActionCompleteCallback onComplete = null, bool takeScreenshot = true, string descriptionContent = null)
		{
			EnsureHost();
			mHost.StartCoroutine(SubmitCo(onComplete, takeScreenshot, descriptionContent ?? string.Empty));
		}

		IEnumerator SubmitCo(ActionCompleteCallback onComplete, bool takeScreenshot, string description)
		{
			byte[] screenshot = null;
			if (takeScreenshot)
			{
				IEnumerator capture = BugReportScreenshotUtil.ScreenshotCaptureCo();
				while (capture.MoveNext())
				{
					yield return capture.Current;
				}
				screenshot = BugReportScreenshotUtil.ScreenshotData;
				BugReportScreenshotUtil.ScreenshotData = null;
			}
			bool success = BugReportServer.Submit(new BugReport(description, screenshot));
			if (onComplete != null)
			{
				onComplete(success);
			}
		}

		// The object that runs the sheet's coroutine lives across scenes; it is made again if destroyed.
		void EnsureHost()
		{
			if (mHost == null)
			{
				GameObject go = new GameObject("SRDebugger");
				Object.DontDestroyOnLoad(go);
				mHost = go.AddComponent<SRDebuggerHost>();
			}
		}
	}
}
