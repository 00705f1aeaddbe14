// Stand-in for UnityEngine.Screen: the screen size in pixels, set by the host.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 750;

		public static int height { get; set; } = 1334;
	}
}
