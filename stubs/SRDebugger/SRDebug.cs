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
}
