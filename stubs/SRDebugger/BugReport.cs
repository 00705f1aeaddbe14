// Stand-in for SRDebugger's BugReport: what a bug report sends.
namespace SRDebugger.Services
{
	public class BugReport
	{
		public string description;
		// PNG bytes, or null when no screenshot was taken.
		public byte[] screenshotPng;

		public BugReport(string description, byte[] screenshotPng)
		{
			this.description = description;
			this.screenshotPng = screenshotPng;
		}
	}
}
