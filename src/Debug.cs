/// <summary>
/// Format-argument logging over UnityEngine.Debug (global, so it wins over the engine's Debug in game files).
/// </summary>
public static class Debug
{
	public static void Log(string format, params object[] args)
	{
		UnityEngine.Debug.Log(Format(format, args));
	}

	public static void LogWarning(string format, params object[] args)
	{
		UnityEngine.Debug.LogWarning(Format(format, args));
	}

	public static void LogError(string format, params object[] args)
	{
		UnityEngine.Debug.LogError(Format(format, args));
	}

	/// <summary>
	/// A message without args is taken as is, so braces in it are kept.
	/// </summary>
	internal static string Format(string format, object[] args)
	{
		if (args == null || args.Length == 0) {
			return format;
		}
		return string.Format(format, args);
	}
}
