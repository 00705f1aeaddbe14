// Stand-in for UnityEngine.Mathf: float math helpers.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Abs(float value) { return Math.Abs(value); }

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		// t is clamped to 0..1.
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}
}
