/*
 * A list entry that has only a background sprite. Its size is the sprite's dimensions scaled by
 * the transform, and refreshing does nothing.
 */
using UnityEngine;

public class HeroSkillPanelListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;

	void OnEnable()
	{

	}

	void OnDisable()
	{

	}

	public void Initialize()
	{
		RefreshUi();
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
