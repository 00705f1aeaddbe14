// Stand-in for a recorded analytics event: its name and a copy of its values.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public class AnalyticsEvent
	{
		public readonly string name;
		public readonly Dictionary<string, object> values;

		public AnalyticsEvent(string name, Dictionary<string, object> values)
		{
			this.name = name;
			this.values = values;
		}
	}
}
