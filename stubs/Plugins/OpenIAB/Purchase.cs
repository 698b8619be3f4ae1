// Stand-in for OpenIAB (OnePF): Purchase, a bought item as the store reports it.
namespace OnePF
{
	public class Purchase
	{
		public string ItemType { get; private set; }
		public string OrderId { get; private set; }
		public string PackageName { get; private set; }
		public string Sku { get; private set; }
		public long PurchaseTime { get; private set; }
		public int PurchaseState { get; private set; }
		public string DeveloperPayload { get; private set; }
		public string Token { get; private set; }
		public string OriginalJson { get; private set; }
		public string Signature { get; private set; }
		public string AppstoreName { get; private set; }
		public string Receipt { get; private set; }

		Purchase () { }

		public static Purchase CreateFromSku (string sku) { return CreateFromSku(sku, ""); }

		public static Purchase CreateFromSku (string sku, string developerPayload)
		{
			Purchase p = new Purchase();
			p.ItemType = "inapp";
			p.Sku = sku;
			p.DeveloperPayload = developerPayload ?? "";
			p.OrderId = "stand-in." + System.Guid.NewGuid().ToString("N");
			p.PackageName = "";
			p.PurchaseTime = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			p.PurchaseState = 0;
			p.Token = p.OrderId;
			p.OriginalJson = "{\"productId\":\"" + sku + "\",\"orderId\":\"" + p.OrderId + "\"}";
			p.Signature = "";
			p.AppstoreName = OpenIAB.StandInStoreName;
			p.Receipt = "";
			return p;
		}

		public override string ToString ()
		{
			return "SKU:" + Sku + ";" + OriginalJson;
		}
	}
}
