// Stand-in for SRDebugger's IDebugService: what SRDebug.Instance offers.
namespace SRDebugger.Services
{
	public interface IDebugService
	{
		void ShowBugReportSheet(ActionCompleteCallback onComplete = null, string descriptionContent = null);
	}
}
