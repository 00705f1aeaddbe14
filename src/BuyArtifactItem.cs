/*
 * Slot showing one artifact's icon in the buy popup. A click raises the static OnArtifactSelected
 * with the slot's definition. UpdateSelected turns the highlight on only for the slot holding that
 * definition.
 */
using UnityEngine;

/// <summary>
/// One selectable artifact slot of the buy-artifacts popup; a press selects its artifact.
/// </summary>
public class BuyArtifactItem : MonoBehaviour
{
	public delegate void ArtifactSelected(DefArtifact artifactDef);
	public static event ArtifactSelected OnArtifactSelected;

	public tk2dUIItem uiItem;
	public tk2dSprite iconSprite;
	public GameObject selectedHighlight;

	private DefArtifact mArtifactDef;

	private void OnEnable()
	{
		uiItem.OnClick += HandleClicked;
	}

	private void OnDisable()
	{
		uiItem.OnClick -= HandleClicked;
	}

	private void HandleClicked()
	{
		if (OnArtifactSelected != null)
		{
			OnArtifactSelected(mArtifactDef);
		}
	}

	public void SetArtifactDef(DefArtifact artifactDef)
	{
		mArtifactDef = artifactDef;
		iconSprite.SetSprite(artifactDef.iconName);
	}

	public void UpdateSelected(DefArtifact selectedArtifactDef)
	{
		// This compares references, so a null selection clears every slot's highlight.
		selectedHighlight.SetActive(selectedArtifactDef == mArtifactDef);
	}
}
