// Stand-in for SRDebugger's Settings asset: whether the debugger is on and starts by itself on load.
namespace SRDebugger
{
	public class Settings
	{
		static readonly Settings sInstance = new Settings();

		public static Settings Instance
		{
			get { return sInstance; }
		}

		public bool IsEnabled { get; set; } = true;

		public bool AutoLoad { get; set; } = true;
	}
}
