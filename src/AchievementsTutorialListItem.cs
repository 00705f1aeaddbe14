/*
 * Fixed tutorial card. Initialize fills its two localized texts, and its size is the background
 * sprite scaled by the row's transform.
 */
using UnityEngine;

/// <summary>
/// The static card shown first in the achievement list.
/// </summary>
public class AchievementsTutorialListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public TMPro.TextMeshPro titleLabel;
	public TMPro.TextMeshPro descLabel;

	public void Initialize()
	{
		titleLabel.text = L.Get("AchievementsTutorialTitle");
		descLabel.text = L.Get("AchievementsTutorialDesc");
	}

	public override float GetWidth()
	{
		return bgSprite.dimensions.x * transform.localScale.x;
	}

	public override float GetHeight()
	{
		return bgSprite.dimensions.y * transform.localScale.y;
	}

	/// <summary>
	/// Left empty because the card's text does not change after Initialize.
	/// </summary>
	public override void RefreshUi()
	{
	}
}
