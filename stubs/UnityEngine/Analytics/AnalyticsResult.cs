// Stand-in for UnityEngine.Analytics.AnalyticsResult: the answer of an analytics call.
namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}
}
