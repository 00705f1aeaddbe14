using UnityEngine;

/// <summary>
/// Details panel of the artifact selected in the buy-artifacts popup.
/// </summary>
public class BuyArtifactSelectedItem : MonoBehaviour
{
	public tk2dSprite iconSprite;
	public TMPro.TextMeshPro nameLabel;
	public TMPro.TextMeshPro descLabel;

	public void SetArtifactDef(DefArtifact artifactDef)
	{
		iconSprite.SetSprite(artifactDef.iconNameLarge);
		nameLabel.text = artifactDef.name;
		// A bought artifact starts at level 1, so the offer shows the level 1 effect.
		descLabel.text = artifactDef.descriptionForPurchase;
	}
}
