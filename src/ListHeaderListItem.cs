/*
 * A list header that displays one name. Its width and height are the background sprite's
 * dimensions times the local scale.
 */
using UnityEngine;

public class ListHeaderListItem : BaseListItem
{
	public tk2dSlicedSprite bgSprite;
	public TMPro.TextMeshPro nameLabel;

	public void Initialize(string name)
	{
		nameLabel.text = name;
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
