// Stand-in for SRDebugger's SRDebug: the entry point that starts the debug service.
using SRDebugger.Services;

public static class SRDebug
{
	static IDebugService sInstance;

	// Null until Init.
	public static IDebugService Instance
	{
		get { return sInstance; }
	}

	// Starts the service once.
	public static void Init()
	{
		if (sInstance == null)
		{
			sInstance = new DebugService();
		}
	}

	// For Engine.Reset: not started, the settings on, the bug-report server online and empty.
	public static void EngineReset()
	{
		sInstance = null;
		SRDebugger.Settings.Instance.IsEnabled = true;
		SRDebugger.Settings.Instance.AutoLoad = true;
		BugReportServer.reports.Clear();
		BugReportServer.online = true;
	}
}
