/*
 * Row for one owned artifact, bound to its definition and saved data. The level-up click checks
 * max level and fossils, raises the level, spends the fossils and recalculates DPS.
 * FossilsModified greys out the button when the next level is unaffordable or the max is reached.
 * RefreshUi calls it too, so the button matches after every refresh.
 */
using UnityEngine;

/// <summary>
/// Row for one owned artifact; its button raises the level with fossils until the max level.
/// </summary>
public class ArtifactListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro levelLabel;
	public TMPro.TextMeshPro descLabel;
	public TMPro.TextMeshPro costLabel;
	public tk2dUIItem levelUpButtonUiItem;
	public UpDownDisabledButton levelUpUpDownDisabledButton;

	private DefArtifact mArtifactDef;
	private DataArtifact mArtifactData;

	private void OnEnable()
	{
		levelUpButtonUiItem.OnClick += HandleLevelUpButtonClicked;
	}

	private void OnDisable()
	{
		levelUpButtonUiItem.OnClick -= HandleLevelUpButtonClicked;
	}

	public void Initialize(DefArtifact artifactDef)
	{
		mArtifactDef = artifactDef;
		mArtifactData = artifactDef.artifactData;

		iconSprite.SetSprite(artifactDef.iconName);
		nameLabel.text = artifactDef.name;

		RefreshUi();
	}

	/// <summary>
	/// Only the row of the artifact just bought acts: its effect reaches the player's stats.
	/// </summary>
	public void ApplyArtifactEffectIfJustUnlocked(DefArtifact artifactDef)
	{
		// Every row receives this call. The defId match selects the bought artifact's row, and the
		// unlocked check skips an artifact not yet owned.
		if (artifactDef.defId == mArtifactDef.defId && mArtifactData.unlocked)
		{
			ClickGame.Instance.player.RecalculateDps();
			RefreshUi();
		}
	}

	public void FossilsModified(double curFossils)
	{
		levelUpUpDownDisabledButton.disabled = isMaxLevel || curFossils < levelUpCost;
	}

	private void HandleLevelUpButtonClicked()
	{
		double cost = levelUpCost;
		// The checks run again at click time, since the greyed look only reflects the last
		// FossilsModified call.
		if (isMaxLevel || !PlayerDataManager.Instance.CanAffordPurchaseWithFossils(cost))
		{
			return;
		}

		// The level is raised before RecalculateDps, so the new level already counts in the DPS.
		mArtifactData.level++;
		PlayerDataManager.Instance.SpendFossils(cost);
		ClickGame.Instance.player.RecalculateDps();

		RefreshUi();
	}

	private double levelUpCost
	{
		get
		{
			// The price of the next level: at level 3 this is FossilCostForLevel(4).
			return mArtifactDef.FossilCostForLevel(mArtifactData.level + 1);
		}
	}

	private bool isMaxLevel
	{
		get
		{
			// An artifact without hasMaxLevel never reaches max, however high its level goes.
			return mArtifactDef.hasMaxLevel && mArtifactData.level >= mArtifactDef.maxLevel;
		}
	}

	public override float GetWidth()
	{
		return bgSprite.dimensions.x * transform.localScale.x;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	public override void RefreshUi()
	{
		levelLabel.text = L.Get("ArtifactLevel").Replace("[num]", mArtifactData.level.ToString());
		descLabel.text = mArtifactDef.description;

		if (isMaxLevel)
		{
			// At max level the button is hidden and the cost label is left as it was. Nothing here
			// shows the button again.
			levelUpButtonUiItem.gameObject.SetActive(false);
		}
		else
		{
			costLabel.text = levelUpCost.SpecialFormat();
		}

		FossilsModified(PlayerDataManager.Instance.curFossils);
	}
}
