/*
 * Popup data that names the "PopupSpecialAdOffer" prefab and carries the ad-offer definition id
 * and transition.
 */
using UnityEngine;

public class PopupDataSpecialAdOffer : PopupDataBase
{
	public int defAdOfferId;

	public PopupDataSpecialAdOffer(int defAdOfferId, UiTransitionType transitionType)
	{
		this.prefabName = "PopupSpecialAdOffer";
		this.defAdOfferId = defAdOfferId;
		this.transitionType = transitionType;
	}
}
