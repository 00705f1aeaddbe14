using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine and an empty save folder for each test, and the start as the
/// host runs it.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saveDir;

	protected GameTest()
	{
		saveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveDir);
		Engine.Reset();
		GameSaveManager.SAVES_DISABLED_DUE_TO_NO_DISK_SPACE = false;
		AppStore.SetPaysForTest(false);
		AdNetwork.SetRewardedVideoReadyForTest(true);
		Screen.width = 750;
		Screen.height = 1334;
	}

	public void Dispose()
	{
		System.Collections.Generic.List<Exception> errors = new System.Collections.Generic.List<Exception>(Engine.errors);
		Engine.Reset();
		if (Directory.Exists(saveDir)) {
			Directory.Delete(saveDir, true);
		}
		// A message or coroutine that threw fails the test, though the engine carries on.
		Assert.Empty(errors);
	}

	protected static void Frames(float seconds)
	{
		for (int i = 0; i < (int)Math.Round(seconds * 60); i++) {
			Engine.Tick(1f / 60f);
		}
	}

	/// <summary>Loads SceneStartup and runs the splash through to SceneClickGame.</summary>
	protected static void StartGame()
	{
		SceneManager.LoadScene("SceneStartup");
		Frames(6);
	}

	protected static PlayerDataManager Data { get { return Singleton<PlayerDataManager>.Instance; } }
	protected static ClickGame Game { get { return Singleton<ClickGame>.Instance; } }
}
