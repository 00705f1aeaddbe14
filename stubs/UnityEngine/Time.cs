// Stand-in for UnityEngine.Time: frame timing, set by Engine.Tick.
namespace UnityEngine
{
	public static class Time
	{
		// Kept in double so many small frames add up exactly enough for timers.
		internal static double timeExact;

		public static float deltaTime { get; internal set; }

		public static float time
		{
			get { return (float)timeExact; }
		}
	}
}
