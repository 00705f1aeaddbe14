// Stand-in for UnityEngine.Mathf: float math helpers.
namespace UnityEngine
{
	public struct Mathf
	{
		public static int Min(int a, int b) { return a < b ? a : b; }

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		// t is clamped to 0..1.
		public static float Lerp(float a, float b, float t)
		{
			t = t < 0f ? 0f : (t > 1f ? 1f : t);
			return a + (b - a) * t;
		}
	}
}
