using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the dig: each frame the player's DPS wears the current layer down, a tap on the dirt adds the
/// heroes' click damage, a cleared layer pays and the next begins until the planet is complete.
/// Created from the "ClickGame" prefab, an object of SceneClickGame: loading that scene again makes
/// a new one.
/// </summary>
public class ClickGame : PersistentSingleton<ClickGame>
{
	public delegate void PlanetCompleted(DefPlanet planetDef);
	public delegate void BuyQuantityModified(int buyQuantity);

	public static event PlanetCompleted OnPlanetCompleted;
	public static event BuyQuantityModified OnBuyQuantityModified;

	const float DPS_RECALCULATE_INTERVAL_S = 1f;

	public tk2dUIItem dirtUiItem;

	private Player mPlayer;
	private PlanetTimeline mPlanetTimeline;
	private DirtLayerLogic mDirtLayerLogic;
	private GameHud mGameHud;
	[SerializeField] private Hero mHero;
	private PlanetView mPlanetView;
	private int mBuyQuantity = 1;
	private float mRecalculateTimer;
	private float mSpecialAdOfferTimer;
	private int mNextAdOfferId;

	//-- lifecycle

	public override void Awake()
	{
		// Registered but not kept on a scene change, unlike the persistent services.
		Singleton<ClickGame>.Register(this);
		mGameHud = new GameHud();
		mPlayer = new Player();
		gameObject.AddComponent<AchievementManager>();
		gameObject.AddComponent<BuildingManager>();
		mPlanetView = gameObject.AddComponent<PlanetView>();
	}

	void OnEnable()
	{
		if (dirtUiItem != null) {
			dirtUiItem.OnClick += HandleTap;
		}
		PlayerDataManager.OnFossilsModified += HandleFossilsModified;
		PlayerDataManager.OnApplicationResumed += HandleApplicationResumed;
		Player.OnDpsModified += HandleDpsModified;
	}

	void OnDisable()
	{
		if (dirtUiItem != null) {
			dirtUiItem.OnClick -= HandleTap;
		}
		PlayerDataManager.OnFossilsModified -= HandleFossilsModified;
		PlayerDataManager.OnApplicationResumed -= HandleApplicationResumed;
		Player.OnDpsModified -= HandleDpsModified;
	}

	void Start()
	{
		mPlanetTimeline = new PlanetTimeline(Singleton<PlayerDataManager>.Instance.activePlanetDef);
		mDirtLayerLogic = new DirtLayerLogic();
		StartLayer();
		if (Singleton<PlayerDataManager>.Instance.StartStarterPackOffer()) {
			Singleton<ModalDialogManager>.Instance.ShowDialog<DialogBuyStarterPack>("DialogBuyStarterPack",
				new DialogDataBuyStarterPack(Singleton<IapManager>.Instance.starterPackCashStoreItemDef, UiTransitionType.Grow));
		}
		ShowAwayCoinsPopup();
	}

	void Update()
	{
		mSpecialAdOfferTimer += Time.deltaTime;
		if (mSpecialAdOfferTimer >= Constants.SECONDS_BETWEEN_SPECIAL_AD_OFFERS) {
			mSpecialAdOfferTimer = 0;
			OfferSpecialAd();
		}
		mRecalculateTimer += Time.deltaTime;
		if (mRecalculateTimer >= DPS_RECALCULATE_INTERVAL_S) {
			mRecalculateTimer = 0;
			mPlayer.RecalculateDps();
		}
		DamageLayer(mPlayer.dps * Time.deltaTime);
	}

	void HandleFossilsModified()
	{
		mPlayer.RecalculateDps();
	}

	void HandleDpsModified()
	{
		UpdateAwayCoinsPerSecond();
	}

	/// <summary>
	/// The away coins show on the next frame, after the other resume handlers, such as a free diamonds row
	/// that dismisses its store, have run.
	/// </summary>
	void HandleApplicationResumed(float elapsedTimeS, DateTime curDateTime)
	{
		this.CallActionDelayed(ShowAwayCoinsPopup);
	}

	//-- accessors

	public Player player { get { return mPlayer; } }
	public PlanetTimeline planetTimeline { get { return mPlanetTimeline; } }
	public DirtLayerLogic dirtLayerLogic { get { return mDirtLayerLogic; } }
	public GameHud gameHud { get { return mGameHud; } }
	public int curLayerId { get { return Singleton<PlayerDataManager>.Instance.gameSave.curLayerId; } }
	public double curLayerHp { get { return mDirtLayerLogic.curHp; } }
	public int buyQuantity { get { return mBuyQuantity; } }

	public void SetBuyQuantity(int buyQuantity)
	{
		mBuyQuantity = buyQuantity;
		if (OnBuyQuantityModified != null) {
			OnBuyQuantityModified(mBuyQuantity);
		}
	}

	//-- digging

	/// <summary>
	/// One tap on the dirt: the heroes' click damage, counted in the tap stats.
	/// </summary>
	void HandleTap()
	{
		PlayerDataManager playerData = Singleton<PlayerDataManager>.Instance;
		playerData.ModifyStat(GameStatType.TAPS, 1);
		playerData.ModifyStat(GameStatType.CUR_GAME_TAPS, 1);
		if (mHero != null) {
			mHero.PlayDigAnimation();
		}
		DamageLayer(mPlayer.ClickDamage());
	}

	private void DamageLayer(double damage)
	{
		if (mDirtLayerLogic == null || Singleton<PlayerDataManager>.Instance.activePlanetData.currentlyComplete) {
			return;
		}
		if (mDirtLayerLogic.ApplyDamage(damage)) {
			LayerCleared();
		}
	}

	private void StartLayer()
	{
		mDirtLayerLogic.SetLayer(mPlanetTimeline, curLayerId);
		mPlanetView.ShowLayer(mPlanetTimeline, curLayerId);
		UpdateAwayCoinsPerSecond();
	}

	/// <summary>
	/// Pays the cleared layer's money and fossils, counts it, and starts the next layer or completes
	/// the planet after the last diggable one.
	/// </summary>
	private void LayerCleared()
	{
		PlayerDataManager playerData = Singleton<PlayerDataManager>.Instance;
		PlanetLayerInfo layerInfo = mDirtLayerLogic.layerInfo;

		double money = Math.Round(layerInfo.money * mPlayer.layerMoneyMultiplier);
		if (money > 0) {
			playerData.AddMoney(money);
		}
		if (layerInfo.fossils > 0) {
			playerData.AddPendingPrestigeFossils(layerInfo.fossils);
		}
		if (layerInfo.coreSamples > 0) {
			Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupCoreSampleComic>(new PopupDataBase());
		}
		playerData.ModifyStat(GameStatType.TOTAL_GROUND_LAYERS_DESTROYED, 1);
		if (layerInfo.isObsidian) {
			playerData.ModifyStat(GameStatType.TOTAL_OBSIDIAN_LAYERS_DESTROYED, 1);
			playerData.ModifyStat(GameStatType.CUR_GAME_OBSIDIAN_LAYERS_DESTROYED, 1);
		}
		else {
			playerData.ModifyStat(GameStatType.CUR_GAME_NORMAL_GROUND_LAYERS_DESTROYED, 1);
		}

		playerData.gameSave.curLayerId++;
		LogProgress();
		if (curLayerId >= mPlanetTimeline.numDiggableLayers) {
			CompletePlanet();
		}
		else {
			StartLayer();
		}
	}

	/// <summary>
	/// Logs each 10 percent of the planet dug.
	/// </summary>
	private void LogProgress()
	{
		if (!Constants.LOG_ANALYTICS) {
			return;
		}
		int numLayers = mPlanetTimeline.numDiggableLayers;
		int percent = curLayerId * 100 / numLayers;
		int prevPercent = (curLayerId - 1) * 100 / numLayers;
		if (percent / 10 != prevPercent / 10) {
			Singleton<AnalyticsManager>.Instance.LogPlanetPercentCompleteFunnel(Singleton<PlayerDataManager>.Instance.activePlanetDef, (percent / 10) * 10);
		}
	}

	private void CompletePlanet()
	{
		PlayerDataManager playerData = Singleton<PlayerDataManager>.Instance;
		DefPlanet planetDef = playerData.activePlanetDef;
		DataPlanet planetData = playerData.activePlanetData;
		bool firstTime = planetData.numTimesCompleted == 0;
		planetData.currentlyComplete = true;
		planetData.numTimesCompleted++;
		UpdateAwayCoinsPerSecond();

		if (Constants.LOG_ANALYTICS) {
			Singleton<AnalyticsManager>.Instance.LogPlanetComplete(planetDef);
			if (firstTime) {
				Singleton<AnalyticsManager>.Instance.LogPlanetCompleteFirstTime(planetDef);
			}
		}
		if (OnPlanetCompleted != null) {
			OnPlanetCompleted(planetDef);
		}
	}

	/// <summary>
	/// What the diggers earn a second on the current layer, saved to pay the time away.
	/// </summary>
	private void UpdateAwayCoinsPerSecond()
	{
		PlayerDataManager playerData = Singleton<PlayerDataManager>.Instance;
		if (mDirtLayerLogic == null) {
			return;
		}
		PlanetLayerInfo layerInfo = mDirtLayerLogic.layerInfo;
		if (playerData.activePlanetData.currentlyComplete || layerInfo.hp <= 0) {
			playerData.gameSave.awayCoinsPerSecond = 0;
			return;
		}
		playerData.gameSave.awayCoinsPerSecond = mPlayer.dps * layerInfo.money * mPlayer.layerMoneyMultiplier / layerInfo.hp;
	}

	//-- offers

	/// <summary>
	/// Shows the pending away coins, unless an away coins popup already shows them.
	/// </summary>
	private void ShowAwayCoinsPopup()
	{
		PopupManager popupManager = Singleton<PopupManager>.Instance;
		if (Singleton<PlayerDataManager>.Instance.pendingAwayCoins > 0 && popupManager.GetComponentInChildren<PopupAwayCoins>() == null
			&& popupManager.GetComponentInChildren<PopupAwayCoinsDoubleWithAd>() == null) {
			popupManager.ShowPopupOnStack<PopupAwayCoins>(new PopupDataBase(), true);
		}
	}

	/// <summary>
	/// Offers the next ad offer in turn when an ad is ready, no offer is running and no popup shows.
	/// </summary>
	private void OfferSpecialAd()
	{
		List<DefAdOffer> adOfferDefs = Singleton<DefDataManager>.Instance.GetAdOfferDefs();
		if (!AdMediationManagerBase.manager.isAdAvailable || adOfferDefs.Exists(def => def.adOfferData.isRunning)
			|| Singleton<PopupManager>.Instance.numPopupsOnStack > 0) {
			return;
		}
		Singleton<PopupManager>.Instance.ShowPopupOnStack<PopupSpecialAdOffer>(new PopupDataSpecialAdOffer(mNextAdOfferId, UiTransitionType.Grow));
		mNextAdOfferId = (mNextAdOfferId + 1) % adOfferDefs.Count;
	}

	//-- drops

	/// <summary>
	/// Credits the drop at once: coins as money, diamonds and fossils.
	/// </summary>
	public void CreateItemDrops(ItemDropType dropType, double amount, Vector3 position = default(Vector3), bool positionIsLocal = false)
	{
		PlayerDataManager playerData = Singleton<PlayerDataManager>.Instance;
		switch (dropType) {
		case ItemDropType.COIN:
			playerData.AddMoney(amount);
			break;
		case ItemDropType.DIAMOND:
			playerData.AddDiamonds((int)Math.Round(amount));
			break;
		case ItemDropType.ACTIVE_FOSSIL:
			playerData.AddFossils(amount);
			break;
		}
	}

	public void CreateItemDrops(ItemDropType dropType, double amount, int maxNumDrops)
	{
		CreateItemDrops(dropType, amount);
	}

	//-- prestige

	/// <summary>
	/// Pending fossils become fossils, NUM_TIMES_PRESTIGED + 1; money, diggers, heroes and the
	/// current-game stats start over, and SceneClickGame loads again from the reset save, digging
	/// from layer 0 with its lists built anew.
	/// </summary>
	public void Prestige()
	{
		Singleton<PlayerDataManager>.Instance.ResetForPrestige();
		Singleton<SceneManagerFentatra>.Instance.ChangeScene(SceneType.SceneClickGame.ToString(), true);
	}
}
