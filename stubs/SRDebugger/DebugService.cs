// Stand-in for SRDebugger's debug service: its bug report sheet captures the screen and sends the report.
using System.Collections;
using SRDebugger.Internal;
using UnityEngine;

namespace SRDebugger.Services
{
	public class DebugService : IDebugService
	{
		// Runs the sheet's coroutine; lives across scenes.
		readonly SRDebuggerHost mHost;

		public DebugService()
		{
			GameObject go = new GameObject("SRDebugger");
			Object.DontDestroyOnLoad(go);
			mHost = go.AddComponent<SRDebuggerHost>();
		}

		// The sheet is filled and submitted at once: descriptionContent is the description, sent with
		// the screenshot PNG; onComplete gets the server's answer.
		public void ShowBugReportSheet(ActionCompleteCallback onComplete = null, string descriptionContent = null)
		{
			mHost.StartCoroutine(SubmitCo(onComplete, descriptionContent ?? string.Empty));
		}

		IEnumerator SubmitCo(ActionCompleteCallback onComplete, string description)
		{
			IEnumerator capture = BugReportScreenshotUtil.ScreenshotCaptureCo();
			while (capture.MoveNext())
			{
				yield return capture.Current;
			}
			byte[] screenshot = BugReportScreenshotUtil.ScreenshotData;
			BugReportScreenshotUtil.ScreenshotData = null;
			bool success = BugReportServer.Submit(new BugReport(description, screenshot));
			if (onComplete != null)
			{
				onComplete(success);
			}
		}
	}
}
