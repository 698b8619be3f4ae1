// Stand-in for OpenIAB (OnePF): Inventory, the products the store offers and the purchases owned.
using System.Collections.Generic;

namespace OnePF
{
	public class Inventory
	{
		readonly Dictionary<string, SkuDetails> _skuMap = new Dictionary<string, SkuDetails>();
		readonly Dictionary<string, Purchase> _purchaseMap = new Dictionary<string, Purchase>();

		public Inventory () { }

		/// <summary>The product's details, or null when the store does not offer it.</summary>
		public SkuDetails GetSkuDetails (string sku)
		{
			SkuDetails d;
			return sku != null && _skuMap.TryGetValue(sku, out d) ? d : null;
		}

		public bool HasPurchase (string sku) { return sku != null && _purchaseMap.ContainsKey(sku); }

		public void ErasePurchase (string sku) { if (sku != null) _purchaseMap.Remove(sku); }

		public void AddSkuDetails (SkuDetails d) { if (d != null) _skuMap[d.Sku] = d; }

		public void AddPurchase (Purchase p) { if (p != null) _purchaseMap[p.Sku] = p; }
	}
}
