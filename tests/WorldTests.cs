using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class WorldTests : GameTest
{
	readonly ITestOutputHelper o;
	public WorldTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Harness()
	{
		StartGame();
		Earthworm worm = Helpers.CreateInstance<Earthworm>("Earthworm", null);
		SkeletonAnimation sk = worm.GetComponent<SkeletonAnimation>();
		o.WriteLine("anim " + sk.AnimationName + " active " + worm.gameObject.activeSelf + " money " + Data.curMoney + " order " + worm.sortingOrder);
		for (int i = 0; i < 16; i++) { Frames(0.5f); o.WriteLine((i+1)*0.5 + " anim " + sk.AnimationName + " active " + worm.gameObject.activeSelf); }
		worm.gameObject.SetActive(true);
		o.WriteLine("re anim " + sk.AnimationName + " active " + worm.gameObject.activeSelf);
		Frames(2);
		worm.ShowTutorial(true);
		float y0 = worm.fingerPointerSprite.transform.localPosition.y;
		Frames(0.5f);
		o.WriteLine("finger " + y0 + " -> " + worm.fingerPointerSprite.transform.localPosition.y + " active " + worm.fingerPointerSprite.gameObject.activeSelf);
		double m0 = Data.curMoney;
		worm.uiItem.SimulateClick();
		o.WriteLine("clicked anim " + sk.AnimationName + " money " + Data.curMoney + " finger " + worm.fingerPointerSprite.transform.localPosition.y + " " + worm.fingerPointerSprite.gameObject.activeSelf + " stat " + Data.ReadStat(GameStatType.EARTHWORMS_CLICKED));
		Engine.Tick(0.05f);
		o.WriteLine("0.05 money " + Data.curMoney);
		Engine.Tick(0.06f);
		o.WriteLine("0.11 money " + Data.curMoney + " raw " + Game.dirtLayerLogic.moneyRawValueNoObsidianOrFinalLayerInAreaMultipliers);
		Frames(1);
		o.WriteLine("after anim " + sk.AnimationName + " active " + worm.gameObject.activeSelf);
		worm.gameObject.SetActive(true);
		worm.SetDropDiamonds(true);
		Singleton<DefDataManager>.Instance.GetArtifactDefs()[5].artifactData.unlocked = true;
		Singleton<DefDataManager>.Instance.GetArtifactDefs()[5].artifactData.level = 3;
		int d0 = Data.curDiamonds;
		worm.uiItem.SimulateClick();
		Frames(1.2f);
		o.WriteLine("diamonds " + d0 + " -> " + Data.curDiamonds + " active " + worm.gameObject.activeSelf);
	}
}
