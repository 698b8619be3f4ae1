// Stand-in for OpenIAB (OnePF): Purchase, a bought item as the store reports it.
namespace OnePF
{
	public class Purchase
	{
		public string Sku { get; private set; }
		public string OriginalJson { get; private set; }
		public string Signature { get; private set; }

		Purchase () { }

		public static Purchase CreateFromSku (string sku, string developerPayload)
		{
			Purchase p = new Purchase();
			p.Sku = sku;
			string orderId = "stand-in." + System.Guid.NewGuid().ToString("N");
			p.OriginalJson = "{\"productId\":\"" + sku + "\",\"orderId\":\"" + orderId + "\"}";
			p.Signature = "";
			return p;
		}
	}
}
