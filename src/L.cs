using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Strings from Resources/{language}.txt (key TAB text a line; "\n" in a text is a line break).
/// A missing key answers the key itself.
/// </summary>
public static class L
{
	private static string sLanguage = "English";
	private static Dictionary<string, string> sStrings;

	public static string language {
		get { return sLanguage; }
		set {
			sLanguage = value;
			sStrings = null;
		}
	}

	/// <summary>
	/// With args, the key is formatted first: Get("DiggerName_{0}", 3) looks up "DiggerName_3".
	/// </summary>
	public static string Get(string key, params object[] args)
	{
		if (args != null && args.Length > 0) {
			key = string.Format(key, args);
		}
		if (sStrings == null) {
			Load();
		}
		string text;
		if (sStrings.TryGetValue(key, out text)) {
			return text;
		}
		return key;
	}

	private static void Load()
	{
		sStrings = new Dictionary<string, string>();
		TextAsset asset = Resources.Load(sLanguage) as TextAsset;
		if (asset == null) {
			Debug.LogError("L - no strings file for language {0}", sLanguage);
			return;
		}
		foreach (string rawLine in asset.text.Split('\n')) {
			string line = rawLine.TrimEnd('\r');
			int tab = line.IndexOf('\t');
			if (tab <= 0) {
				continue;
			}
			sStrings[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
		}
	}
}
