using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// In-app purchases through the app store: shows the waiting dialog, buys, gives the item on
/// success, logs it and calls back with (itemId, success). The caller closes the waiting dialog.
/// </summary>
public class IapManager : MonoBehaviour
{
	/// <summary>
	/// The cash store item that is neither a diamond pack nor a stat mod.
	/// </summary>
	public DefCashStoreItem starterPackCashStoreItemDef
	{
		get
		{
			foreach (DefCashStoreItem cashStoreItemDef in Singleton<DefDataManager>.Instance.GetCashStoreItemDefs())
			{
				if (!cashStoreItemDef.isDiamondPack && !cashStoreItemDef.isPlayerStatMod)
				{
					return cashStoreItemDef;
				}
			}
			return null;
		}
	}

	public string GetLocalizedPriceString(DefCashStoreItem cashStoreItemDef)
	{
		return AppStore.GetLocalizedPrice(cashStoreItemDef.itemId);
	}

	public void AttemptPurchase(DefCashStoreItem cashStoreItemDef, Action<string, bool> purchaseCompletedCB)
	{
		Singleton<ModalDialogManager>.Instance.ShowDialog<DialogWaitingForSomething>("DialogWaitingForSomething",
			new DialogDataWaitingForSomething(L.Get("WaitingForPurchase")));

		AppStore.Purchase(cashStoreItemDef.itemId, (bool success) => {
			if (success)
			{
				GiveItem(cashStoreItemDef);
				LogPurchase(cashStoreItemDef);
			}

			purchaseCompletedCB(cashStoreItemDef.itemId, success);
		});
	}

	//--INTERNAL METHODS--
	private void GiveItem(DefCashStoreItem cashStoreItemDef)
	{
		cashStoreItemDef.cashStoreItemData.numPurchased++;

		if (cashStoreItemDef.isDiamondPack)
		{
			PlayerDataManager.Instance.AddDiamonds(cashStoreItemDef.quantity);
		}
		else if (cashStoreItemDef.isPlayerStatMod)
		{
			// The stat mod counts in the player's stats once bought.
			ClickGame.Instance.player.RecalculateDps();
		}
		else
		{
			if (cashStoreItemDef.quantity > 0)
			{
				PlayerDataManager.Instance.AddDiamonds(cashStoreItemDef.quantity);
			}
			// The starter pack's stat counts too.
			ClickGame.Instance.player.RecalculateDps();
			PlayerDataManager.Instance.SetStarterPackPurchased();
		}
	}

	/// <summary>
	/// The amount is the number in the store's price text, the currency what surrounds it.
	/// </summary>
	private void LogPurchase(DefCashStoreItem cashStoreItemDef)
	{
		if (!Constants.LOG_ANALYTICS)
		{
			return;
		}

		string price = GetLocalizedPriceString(cashStoreItemDef);
		string number = string.Empty;
		string currency = string.Empty;
		foreach (char c in price)
		{
			if (char.IsDigit(c) || c == '.')
			{
				number += c;
			}
			else if (!char.IsWhiteSpace(c))
			{
				currency += c;
			}
		}

		decimal amount;
		decimal.TryParse(number, NumberStyles.Number, CultureInfo.InvariantCulture, out amount);
		Singleton<AnalyticsManager>.Instance.LogInAppPurchase(cashStoreItemDef, cashStoreItemDef.itemId, amount, currency);
	}
}
