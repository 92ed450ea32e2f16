// Stand-in for the Unibill billing plug-in: billing is not rebuilt. It reads the inventory and
// reports ready, but takes no payment, so no purchase completes unless a test completes one.
using System;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Unibill { }

public enum UnibillState { SUCCESS }

public class PurchasableItem
{
	public string Id { get; set; }
	public string name { get; set; }
	public decimal priceInLocalCurrency { get; set; }
	public string isoCurrencySymbol { get; set; }
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; internal set; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];

	public static void Initialise()
	{
		TextAsset inventory = (TextAsset)Resources.Load("unibillInventory.json");
		AllPurchasableItems = JsonSerializer.Deserialize<PurchasableItem[]>(inventory.text);
		onBillerReady?.Invoke(UnibillState.SUCCESS);
	}

	public static void initiatePurchase(string purchasableId, string developerPayload)
	{
		Debug.Log("Billing stand-in: no payment taken for " + purchasableId);
	}

	/// <summary>For tests only: completes a purchase as the store would once paid.</summary>
	public static void CompletePurchaseInTest(string purchasableId)
	{
		onPurchaseCompleteEvent?.Invoke(new PurchaseEvent { PurchasedItem = AllPurchasableItems.First(i => i.Id == purchasableId) });
	}
}
