// Stand-in for SRDebugger's ActionCompleteCallback: tells whether an action (sending a bug report) succeeded.
namespace SRDebugger
{
	public delegate void ActionCompleteCallback(bool success);
}
