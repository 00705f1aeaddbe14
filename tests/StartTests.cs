/*
 * Checks start-up. Loading the startup scene builds the shared services, picks a texture quality
 * from the screen size and moves on to the click-game scene. Two tests start from a fresh game.
 * The third creates one service beforehand to see which start-up steps are then skipped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SplashCreatesEveryServiceAndChangesToClickGame()
	{
		StartGame();

		Assert.Equal("SceneClickGame", SceneManager.GetActiveScene().name);
		Assert.True(Singleton<ErrorHandler>.exists);
		Assert.True(Singleton<AdMediationManagerBase>.exists);
		Assert.NotNull(Object.FindObjectOfType<tk2dUIManager>());
		Assert.True(Singleton<DefDataManager>.exists);
		Assert.True(Singleton<PlayerDataManager>.exists);
		Assert.True(Singleton<ModalDialogManager>.exists);
		Assert.True(Singleton<PopupManager>.exists);
		Assert.True(Singleton<CalloutManager>.exists);
		Assert.True(Singleton<NotificationManager>.exists);
		Assert.True(Singleton<TutorialManager>.exists);
		Assert.True(Singleton<AnalyticsManager>.exists);
		Assert.True(Singleton<SceneManagerFentatra>.exists);
		Assert.True(Singleton<GameCenterManagerBase>.exists);
		Assert.True(Singleton<IapManager>.exists);
		Assert.True(Singleton<DiggerDetailsSpineManager>.exists);
		// The Ui and Planet sprite collections must both be loaded by the time the click game is
		// running.
		Assert.True(Singleton<SpriteCollectionManager>.Instance.SpriteCollectionCurrentlyLoaded(SpriteCollectionType.Ui));
		Assert.True(Singleton<SpriteCollectionManager>.Instance.SpriteCollectionCurrentlyLoaded(SpriteCollectionType.Planet));
		Assert.True(Singleton<ClickGame>.exists);
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void ServicesAfterPlayerDataManagerAreSkippedWhenItAlreadyExists()
	{
		// With PlayerDataManager created beforehand, start-up still makes DefDataManager but none
		// of the services checked after it, and one frame is enough to see this.
		Singleton<PlayerDataManager>.EnsureExists(null);
		SceneManager.LoadScene("SceneStartup");
		Frames(1);

		Assert.True(Singleton<DefDataManager>.exists);
		Assert.False(Singleton<ModalDialogManager>.exists);
		Assert.False(Singleton<PopupManager>.exists);
		Assert.False(Singleton<IapManager>.exists);
	}

	/// <summary>
	/// The shorter side picks the tier: 320 gives 1x, 321 to 900 give 2x (1334 by 900 counts as
	/// 900), 901 to 1200 give 3x, and 1201 upward give 4x. TEXTURE_QUALITY is the tier's number.
	/// </summary>
	[Theory]
	[InlineData(320, 480, "1x", 1)]
	[InlineData(321, 480, "2x", 2)]
	[InlineData(1334, 900, "2x", 2)]
	[InlineData(901, 1600, "3x", 3)]
	[InlineData(1200, 1920, "3x", 3)]
	[InlineData(1201, 2048, "4x", 4)]
	public void AssetQualityFollowsTheShorterScreenSide(int width, int height, string platform, int quality)
	{
		Screen.width = width;
		Screen.height = height;
		SceneManager.LoadScene("SceneStartup");
		Engine.Tick(1f / 60f);

		Assert.Equal(platform, tk2dSystem.CurrentPlatform);
		Assert.Equal(quality, Constants.TEXTURE_QUALITY);
	}
}
