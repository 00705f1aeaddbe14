/*
 * A tutorial row whose icon, title and description are all set by Initialize. Its size comes from
 * the scaled background sprite.
 */
using UnityEngine;

public class ListTutorialListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro titleLabel;
	public TMPro.TextMeshPro descLabel;

	public void Initialize(string iconSpriteName, string title, string desc)
	{
		iconSprite.SetSprite(iconSpriteName);
		titleLabel.text = title;
		descLabel.text = desc;
	}

	public override float GetWidth()
	{
		// For example, a sprite 400 wide at x scale 0.5 reports 200.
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
