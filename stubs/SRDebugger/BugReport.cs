// Stand-in for SRDebugger's BugReport: what a bug report sends.
namespace SRDebugger.Services
{
	public class BugReport
	{
		public string description;
		// PNG bytes of the screen.
		public byte[] screenshotPng;

		public BugReport(string description, byte[] screenshotPng)
		{
			this.description = description;
			this.screenshotPng = screenshotPng;
		}
	}
}
