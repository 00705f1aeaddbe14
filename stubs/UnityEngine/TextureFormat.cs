// Stand-in for UnityEngine.TextureFormat: pixel formats.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4
	}
}
