// Stand-in for SRDebugger's bug report server: keeps the reports it receives; a test can take it offline.
using System.Collections.Generic;

namespace SRDebugger.Services
{
	public static class BugReportServer
	{
		public static readonly List<BugReport> reports = new List<BugReport>();
		// While false every report fails.
		public static bool online = true;

		// Gives whether the report was received.
		public static bool Submit(BugReport report)
		{
			if (!online)
			{
				return false;
			}
			reports.Add(report);
			return true;
		}
	}
}
