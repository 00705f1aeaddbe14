// The start: a short console host doing the engine's part. It sets the screen, calls the
// [RuntimeInitializeOnLoadMethod] methods, loads the first scene, runs frames of 1/60 s for the
// given number of seconds (default 5), quits (the game saves) and prints what the game holds.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 5f;
		Screen.width = 750;
		Screen.height = 1334;

		Assembly game = typeof(SceneStartup).Assembly;
		foreach (MethodInfo method in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))) {
			if (method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null) {
				method.Invoke(null, null);
			}
		}

		SceneManager.LoadScene("SceneStartup");
		int frames = (int)Math.Round(seconds * 60);
		for (int i = 0; i < frames; i++) {
			Engine.Tick(1f / 60f);
		}
		Application.Quit();

		PlayerDataManager data = Singleton<PlayerDataManager>.Instance;
		Console.WriteLine("scene:    {0}", SceneManager.GetActiveScene().name);
		Console.WriteLine("planet:   {0}", data.activePlanetDef.planetName);
		Console.WriteLine("layer:    {0}", Singleton<ClickGame>.exists ? Singleton<ClickGame>.Instance.curLayerId.ToString() : "-");
		Console.WriteLine("money:    {0}", data.curMoney.SpecialFormat());
		Console.WriteLine("diamonds: {0}", data.curDiamonds);
		Console.WriteLine("fossils:  {0} (pending {1})", data.curFossils.SpecialFormat(), data.curPendingPrestigeFossils.SpecialFormat());
		Console.WriteLine("dps:      {0}", Singleton<ClickGame>.exists ? Singleton<ClickGame>.Instance.player.dps.SpecialFormat() : "-");
		Console.WriteLine("save:     {0}", Path.Combine(Application.persistentDataPath, "game.ttd"));
	}
}
