// Stand-in for UnityEngine.Input: only the gyroscope switch.
namespace UnityEngine
{
	public static class Input
	{
		public static Gyroscope gyro { get; } = new Gyroscope();
	}
}
