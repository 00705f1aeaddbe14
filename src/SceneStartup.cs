/*
 * Bootstraps the game from the startup scene. Start creates a "Persistent" object that is kept
 * across scene loads, then sets up the Session, SRDebug, texture quality, frame rate, DOTween and
 * language. FinishStart then either runs the splash sequence or creates the persistent managers
 * directly and changes scene. The splash path fades a full-screen overlay over the company logo
 * and, if enabled, the publisher logo, creating the managers after the first fade-in. The
 * singletons created here are parented to mPersistentParent, so Start must create it before
 * FinishStart runs.
 */
using UnityEngine;
using System.Diagnostics;
using DG.Tweening;

public class SceneStartup : SceneBase
{
	#region Unity Methods

	const float SPLASH_FADE_TWEEN_TIME_SECONDS = .5f;
	const float SPLASH_LOGO_SHOW_DURATION_SECONDS = 1.5f;
	public tk2dSpriteFromTexture splashSprite;
	public SceneType sceneToLoad;
	tk2dSlicedSprite mDarknessOverlay;
	GameObject mPersistentParent;

	void Awake()
	{
		Input.gyro.enabled = false;
		DoubleExtensions.Init();
	}

	protected override void Start()
	{
		mPersistentParent = new GameObject("Persistent");
		GameObject.DontDestroyOnLoad(mPersistentParent);

		Singleton<Session>.EnsureExists(mPersistentParent);
		Session.Log("Screen resolution: {0} x {1}", Screen.width, Screen.height);
		
		SRDebug.Init();
		
		InitAssetQuality();
		
		Application.targetFrameRate = 60;
		DOTween.Init();
		L.language = "English";
		// In the splash path FinishStart only builds the sequence, so base.Start runs before the
		// persistent managers exist.
		FinishStart();	
		base.Start();
	}

	void FinishStart()
	{
		if (Constants.SHOW_SPLASH_SCREEN)
		{
			HandleSplashLogos();
		}
		else
		{
			InitPersistentObjects();
			FinishInitialization();
		}
	}
	
	void FinishInitialization()
	{
		Singleton<PlayerDataManager>.Instance.PlaySong("bg_music");
		string activeSceneName = sceneToLoad.ToString();
		// The scene is named after the name of the sceneToLoad enum value.
		Singleton<SceneManagerFentatra>.Instance.ChangeScene(activeSceneName, false);	
	}
	
	void InitAssetQuality()
	{
		// The shorter screen side picks the tier: 1080 by 1920 gives 1080 and tier "3x", 720 gives
		// "2x", and 320 gives "1x".
		int minRes = Mathf.Min(Screen.width, Screen.height);
		
		string platform = string.Empty;
		
		if (minRes <= 320)
		{
			platform = "1x";
			Constants.TEXTURE_QUALITY = 1;
		}
		else if (minRes <= 900)
		{
			platform = "2x";
			Constants.TEXTURE_QUALITY = 2;
		}
		else if (minRes <= 1200)
		{
			platform = "3x";
			Constants.TEXTURE_QUALITY = 3;
		}
		else
		{
			platform = "4x";
			Constants.TEXTURE_QUALITY = 4;
		}
		
		// This is set here, before InitPersistentObjects loads the UI sprite collection.
		tk2dSystem.CurrentPlatform = platform;
		Session.Log("Asset Quality: {0}", platform);
	}
	
	void HandleSplashLogos()
	{
		CreateDarknessOverlay();		
		
		// Without the publisher logo, the steps take 0.1 + 0.5 + 1.5 + 0.5 = 2.6 s before
		// FinishInitialization; the publisher block adds 2.5 s.
		Sequence seq = DOTween.Sequence();
		seq.AppendCallback(delegate {
			InitCompanyLogo();
		});
		seq.AppendInterval(.1f);
		
		//fade from black to visible
		seq.Append(DOTween.To(() => mDarknessOverlay.color, x => mDarknessOverlay.color = x, Color.clear, SPLASH_FADE_TWEEN_TIME_SECONDS));
		// The managers are created once the first fade-in ends, while the company logo is fully
		// shown.
		seq.AppendCallback(delegate {
			InitPersistentObjects();
		});
		//stay visible for this amount of time
		seq.AppendInterval(SPLASH_LOGO_SHOW_DURATION_SECONDS);
		
		//fade from visible to black
		seq.Append(DOTween.To(() => mDarknessOverlay.color, x => mDarknessOverlay.color = x, Color.black, SPLASH_FADE_TWEEN_TIME_SECONDS));

		if (Constants.SHOW_PUBLISHER_LOGO)
		{
			seq.AppendCallback(delegate {
				InitPublisherLogo();
			});
			
			//fade from black to visible
			seq.Append(DOTween.To(() => mDarknessOverlay.color, x => mDarknessOverlay.color = x, Color.clear, SPLASH_FADE_TWEEN_TIME_SECONDS));

			//stay visible for this amount of time
			seq.AppendInterval(SPLASH_LOGO_SHOW_DURATION_SECONDS);
			
			//fade from visible to black
			seq.Append(DOTween.To(() => mDarknessOverlay.color, x => mDarknessOverlay.color = x, Color.black, SPLASH_FADE_TWEEN_TIME_SECONDS));
		}

		seq.AppendCallback(delegate {
			FinishInitialization();
		});
	}
	
	void CreateDarknessOverlay()
	{
		mDarknessOverlay = Helpers.CreateInstance<tk2dSlicedSprite>("SplashScreenDarknessOverlay", transform);
		// The overlay is sized 4 larger and offset by -2, so it overhangs each screen edge by 2.
		mDarknessOverlay.dimensions = new Vector2(Helpers.ScreenExtentsWidth + 4, Helpers.ScreenExtentsHeight + 4);
		mDarknessOverlay.transform.SetLocalPositionXY(-2, -2);
		mDarknessOverlay.gameObject.SetActive(true);
	}

	void InitCompanyLogo()
	{
		Texture texture = null;
		
		// Tiers 1 and 2 use the 2x texture at 2 pixels per meter; tiers 3 and 4 use the 4x texture
		// at 4.
		if (Constants.TEXTURE_QUALITY == 1 || Constants.TEXTURE_QUALITY == 2)
		{
			splashSprite.spriteCollectionSize.pixelsPerMeter = 2f;
			texture = Resources.Load("company_logo_2x") as Texture;
		}
		else
		{
			splashSprite.spriteCollectionSize.pixelsPerMeter = 4f;
			texture = Resources.Load("company_logo_4x") as Texture;
		}
		
		splashSprite.texture = texture;
		splashSprite.ForceBuild();
		splashSprite.transform.SetPositionXY(Helpers.ScreenCenterX, Helpers.ScreenCenterY);
	}
	
	void InitPublisherLogo()
	{
		Texture companyTexture = splashSprite.texture;
		
		Texture texture = null;
		
		if (Constants.TEXTURE_QUALITY == 1 || Constants.TEXTURE_QUALITY == 2)
		{
			texture = Resources.Load("publisher_logo_2x") as Texture;
		}
		else
		{
			texture = Resources.Load("publisher_logo_4x") as Texture;
		}
		
		splashSprite.texture = texture;
		splashSprite.ForceBuild();
		splashSprite.transform.SetPositionXY(Helpers.ScreenCenterX, Helpers.ScreenCenterY);
		// The company texture is unloaded only after the sprite has switched to the publisher
		// texture.
		Resources.UnloadAsset(companyTexture);
	}
	
	void InitPersistentObjects()
	{
		Singleton<ErrorHandler>.EnsureExists(mPersistentParent);
		Singleton<AdMediationManagerBase>.EnsureExists(mPersistentParent);
		// Created without mPersistentParent, unlike the singletons around it.
		Helpers.CreateInstance<tk2dUIManager>("tk2dUiManagerCustom");
		Singleton<SpriteCollectionManager>.EnsureExists(mPersistentParent);
		Singleton<DefDataManager>.EnsureExists(mPersistentParent);
		// If PlayerDataManager already exists, the method logs an error and returns, so none of
		// the managers after this check are created by this call.
		if (Singleton<PlayerDataManager>.exists)
		{
			Debug.LogError("SceneStartup - attempted to init PlayerDataManager, but it already exists -> this is likely due to someone accessing it somewhere before this point, which should not be happening!");
			return;
		}
		Singleton<PlayerDataManager>.EnsureExists(mPersistentParent);
		Singleton<ModalDialogManager>.EnsureExists(mPersistentParent);
		Singleton<PopupManager>.EnsureExists(mPersistentParent);
		Singleton<CalloutManager>.EnsureExists(mPersistentParent);
		Singleton<NotificationManager>.EnsureExists(mPersistentParent);
		Singleton<TutorialManager>.EnsureExists(mPersistentParent);

		if (Constants.ALLOW_ANALYTICS)
		{
			Singleton<AnalyticsManager>.EnsureExists(mPersistentParent);
			// PlayerDataManager is created above, so the player's analytics choice can be read
			// here; without ALLOW_ANALYTICS, logging is always off.
			Constants.LOG_ANALYTICS = Singleton<PlayerDataManager>.Instance.allowAnalytics;
		}
		else
		{
			Constants.LOG_ANALYTICS = false;
		}

		Singleton<SceneManagerFentatra>.EnsureExists(mPersistentParent);
		Singleton<GameCenterManagerBase>.EnsureExists(mPersistentParent);
		Singleton<IapManager>.EnsureExists(mPersistentParent);
		
		//load the UI sprites early because they're used everywhere (and so that characters don't look different while the rest of the scene is loading)
		Singleton<SpriteCollectionManager>.Instance.LoadSpriteCollection(SpriteCollectionType.Ui,
			"UiSpriteCollection",
			"white", "GameHud", "2dUi");
		
		// Created from the prefab, after the UI sprite collection has been loaded.
		Singleton<DiggerDetailsSpineManager>.EnsurePrefab("DiggerDetailsSpineManager", mPersistentParent);
	}

	void OnDestroy()
	{
	}

	#endregion
}
