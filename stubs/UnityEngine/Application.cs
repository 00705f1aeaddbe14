// Stand-in for UnityEngine.Application: frame rate, quit, opened URLs and the save folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		// URLs passed to OpenURL, in order (tests read them).
		public static readonly List<string> openedUrls = new List<string>();

		public static int targetFrameRate { get; set; } = -1;

		// The folder in environment variable GAME_DATA_DIR, else ./save; created on first use.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(path))
				{
					path = "save";
				}
				path = Path.GetFullPath(path);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// Sends OnApplicationQuit to every live behaviour.
		public static void Quit()
		{
			Engine.SendToAll("OnApplicationQuit");
		}

		public static void OpenURL(string url)
		{
			openedUrls.Add(url);
		}
	}
}
