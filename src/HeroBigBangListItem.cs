using UnityEngine;

/// <summary>
/// Row offering the big bang (prestige): its button opens the prestige details, whose yes does it.
/// </summary>
public class HeroBigBangListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dUIItem bigBangButtonUiItem;

	private void OnEnable()
	{
		bigBangButtonUiItem.OnClick += HandleBigBangButtonClicked;
	}

	private void OnDisable()
	{
		bigBangButtonUiItem.OnClick -= HandleBigBangButtonClicked;
	}

	private void HandleBigBangButtonClicked()
	{
		PopupManager.Instance.ShowPopupOnStack<PopupPrestigeDetails>(new PopupDataBase());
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
	}
}
