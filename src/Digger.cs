/*
 * Drives a Spine-based digger character. Awake adds its idle animation through the base class and
 * collects the child DiggerExtraSprite components, and Start plays idle. Init updates the sorting
 * order and shows or hides the id label, and UpdateExtraSpritesSortingOrder re-sorts each
 * collected extra sprite.
 */
using UnityEngine;
using Spine;
using TMPro;

public class Digger : SpineCharacterBase
{
	#region Unity Methods

	/// <summary>
	/// This is declared false, so Init takes the branch that hides the label.
	/// </summary>
	private static bool SHOW_ID_LABELS = false;
	private DiggerExtraSprite[] mExtraSprites;
	private int mDiggerDefId;
	public TextMeshPro idLabel;

	protected override void Awake()
	{
		base.Awake();
		AddAnimation(DiggerAnimationType.Idle, true);
		mExtraSprites = gameObject.GetComponentsInChildren<DiggerExtraSprite>();
	}
	
	void Start()
	{
		PlayAnimation(DiggerAnimationType.Idle, false);
	}

	#endregion
	
	public void Init(int diggerDefId)
	{
		UpdateSortingOrder();

		if (SHOW_ID_LABELS)
		{
			idLabel.gameObject.SetActive(true);
			idLabel.text = diggerDefId.ToString();
			idLabel.sortingOrder = 2000;
		}
		else
		{
			idLabel.gameObject.SetActive(false);
		}
	}
	
	public void UpdateExtraSpritesSortingOrder()
	{
		for (int i = 0; i < mExtraSprites.Length; i++)
		{
			mExtraSprites[i].UpdateSortingOrder();
		}
	}
}
