// Stand-in for OpenIAB (OnePF): OpenIAB, a store that lists the products asked for and answers every purchase unpaid (purchaseFailedEvent).
using System;
using System.Collections.Generic;

namespace OnePF
{
	public class OpenIAB
	{
		/// <summary>The error code of a purchase answered unpaid (the store's "user cancelled").</summary>
		public const int UnpaidErrorCode = 1;

		/// <summary>The message of a purchase answered unpaid.</summary>
		public const string UnpaidMessage = "OpenIAB stand-in: purchase not paid";

		/// <summary>
		/// For tests only, and nothing in the product sets it: when set and it returns true for a SKU
		/// and payload, that purchase is answered paid (purchaseSucceededEvent, and the inventory owns
		/// it). Unset, every purchase is answered unpaid.
		/// </summary>
		public static Func<string, string, bool> TestOnlyPurchaseHook;

		/// <summary>
		/// For tests only: the details queryInventory reports for a SKU. A SKU not listed here is
		/// reported with price "0" and currency "XXX" (no currency).
		/// </summary>
		public static readonly Dictionary<string, SkuDetails> TestOnlySkuDetails = new Dictionary<string, SkuDetails>();

		static readonly List<string> s_purchaseRequests = new List<string>();
		static readonly Inventory s_inventory = new Inventory();

		/// <summary>Every SKU purchaseProduct was asked for, oldest first.</summary>
		public static IList<string> PurchaseRequests { get { return s_purchaseRequests.AsReadOnly(); } }

		/// <summary>Billing is reported supported (billingSupportedEvent, next frame).</summary>
		public static void init (Options options)
		{
			OpenIABEventManager.Post(OpenIABEventManager.RaiseBillingSupported);
		}

		/// <summary>Reports an inventory offering the SKUs asked for (see TestOnlySkuDetails) and owning what was bought paid.</summary>
		public static void queryInventory (string[] inAppSkus)
		{
			if (inAppSkus != null)
			{
				foreach (string sku in inAppSkus)
				{
					if (string.IsNullOrEmpty(sku)) continue;
					SkuDetails d;
					if (!TestOnlySkuDetails.TryGetValue(sku, out d)) d = new SkuDetails(sku, "0", "XXX", sku, "");
					s_inventory.AddSkuDetails(d);
				}
			}
			OpenIABEventManager.Post(() => OpenIABEventManager.RaiseQueryInventorySucceeded(s_inventory));
		}

		/// <summary>
		/// Answers unpaid: purchaseFailedEvent(UnpaidErrorCode, UnpaidMessage) next frame. Only
		/// TestOnlyPurchaseHook can make it paid.
		/// </summary>
		public static void purchaseProduct (string sku, string developerPayload)
		{
			s_purchaseRequests.Add(sku);
			Func<string, string, bool> hook = TestOnlyPurchaseHook;
			if (hook != null && hook(sku, developerPayload))
			{
				Purchase p = Purchase.CreateFromSku(sku, developerPayload);
				s_inventory.AddPurchase(p);
				if (s_inventory.GetSkuDetails(sku) == null)
				{
					SkuDetails d;
					if (!TestOnlySkuDetails.TryGetValue(sku, out d)) d = new SkuDetails(sku, "0", "XXX", sku, "");
					s_inventory.AddSkuDetails(d);
				}
				OpenIABEventManager.Post(() => OpenIABEventManager.RaisePurchaseSucceeded(p));
				return;
			}
			OpenIABEventManager.Post(() => OpenIABEventManager.RaisePurchaseFailed(UnpaidErrorCode, UnpaidMessage));
		}

		/// <summary>Removes an owned purchase (consumePurchaseSucceededEvent), or reports failure when it is not owned.</summary>
		public static void consumeProduct (Purchase purchase)
		{
			if (purchase != null && s_inventory.HasPurchase(purchase.Sku))
			{
				s_inventory.ErasePurchase(purchase.Sku);
				OpenIABEventManager.Post(() => OpenIABEventManager.RaiseConsumeSucceeded(purchase));
			}
			else
			{
				OpenIABEventManager.Post(() => OpenIABEventManager.RaiseConsumeFailed("OpenIAB stand-in: nothing to consume"));
			}
		}
	}
}
