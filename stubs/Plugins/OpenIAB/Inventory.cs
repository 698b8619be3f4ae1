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

		/// <summary>The purchase of the product, or null when it is not owned.</summary>
		public Purchase GetPurchase (string sku)
		{
			Purchase p;
			return sku != null && _purchaseMap.TryGetValue(sku, out p) ? p : null;
		}

		public bool HasPurchase (string sku) { return sku != null && _purchaseMap.ContainsKey(sku); }

		public bool HasDetails (string sku) { return sku != null && _skuMap.ContainsKey(sku); }

		public void ErasePurchase (string sku) { if (sku != null) _purchaseMap.Remove(sku); }

		public List<string> GetAllOwnedSkus () { return new List<string>(_purchaseMap.Keys); }

		public List<string> GetAllOwnedSkus (string itemType)
		{
			List<string> list = new List<string>();
			foreach (Purchase p in _purchaseMap.Values) if (p.ItemType == itemType) list.Add(p.Sku);
			return list;
		}

		public List<Purchase> GetAllPurchases () { return new List<Purchase>(_purchaseMap.Values); }

		public List<SkuDetails> GetAllAvailableSkus () { return new List<SkuDetails>(_skuMap.Values); }

		public void AddSkuDetails (SkuDetails d) { if (d != null) _skuMap[d.Sku] = d; }

		public void AddPurchase (Purchase p) { if (p != null) _purchaseMap[p.Sku] = p; }

		public override string ToString ()
		{
			return "{purchaseMap:" + string.Join(",", _purchaseMap.Keys) + ";skuMap:" + string.Join(",", _skuMap.Keys) + "}";
		}
	}
}
