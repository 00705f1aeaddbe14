// Stand-in for 2D Toolkit's tk2dSystem: the asset platform ("1x".."4x") sprites load for.
public class tk2dSystem
{
	public static string CurrentPlatform { get; set; } = string.Empty;
}
