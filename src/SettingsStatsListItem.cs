/*
 * A stats row whose height follows the text of its headings label. Initialize fills the three
 * labels, then stretches the layout to the headings label's preferred height plus 40. It then
 * takes the row's width and height from the layout bounds.
 */
using UnityEngine;

public class SettingsStatsListItem : BaseListItem
{
	public tk2dUILayout uiLayout;
	public tk2dSlicedSprite bgSprite;
	public TMPro.TextMeshPro titleLabel;
	public TMPro.TextMeshPro headingsLabel;
	public TMPro.TextMeshPro valuesLabel;

	private float mWidth;
	private float mHeight;

	public void Initialize(StatsGroup statsGroup)
	{
		SetStatsGroup(statsGroup);

		// Stretch the layout bounds to fit the label.
		mHeight = headingsLabel.preferredHeight + 40f;
		Vector3 minBounds = uiLayout.GetMinBounds();
		Vector3 maxBounds = uiLayout.GetMaxBounds();
		// Only the top edge moves. For example, a preferred height of 200 gives 240, so max y
		// becomes min y plus 240.
		uiLayout.SetBounds(minBounds, new Vector3(maxBounds.x, minBounds.y + mHeight, maxBounds.z));

		// Replaces both sizes with the span of the new bounds, after SetBounds has taken effect.
		CalculateSize();

		RefreshUi();
	}

	public void SetStatsGroup(StatsGroup statsGroup)
	{
		titleLabel.text = statsGroup.title;
		headingsLabel.text = statsGroup.statNames;
		valuesLabel.text = statsGroup.statValues;
	}

	public override float GetWidth()
	{
		return mWidth;
	}

	public override float GetHeight()
	{
		return mHeight;
	}

	public override void RefreshUi()
	{

	}

	public void CalculateSize()
	{
		Vector3 maxBounds = uiLayout.GetMaxBounds();
		Vector3 minBounds = uiLayout.GetMinBounds();
		// Size is the distance from the minimum to the maximum bound on each axis.
		mWidth = maxBounds.x - minBounds.x;
		mHeight = maxBounds.y - minBounds.y;
	}
}
