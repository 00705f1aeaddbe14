// Stand-in for UnityEngine.Analytics.Analytics: events are kept in a list (tests read it) and printed.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static readonly List<AnalyticsEvent> events = new List<AnalyticsEvent>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			return Add(customEventName, new Dictionary<string, object>(eventData));
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			values["productId"] = productId;
			values["amount"] = amount;
			values["currency"] = currency;
			return Add("Transaction", values);
		}

		static AnalyticsResult Add(string name, Dictionary<string, object> values)
		{
			events.Add(new AnalyticsEvent(name, values));
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, object> entry in values)
			{
				parts.Add(entry.Key + "=" + entry.Value);
			}
			Console.WriteLine("Analytics: " + name + " {" + string.Join(", ", parts) + "}");
			// Always Ok here, whereas Unity's Analytics can report failures such as disabled
			// analytics or too many items.
			return AnalyticsResult.Ok;
		}
	}
}
