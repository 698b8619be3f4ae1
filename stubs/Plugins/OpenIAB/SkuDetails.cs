// Stand-in for OpenIAB (OnePF): SkuDetails, a product the store offers (SKU, price, currency).
namespace OnePF
{
	public class SkuDetails
	{
		public string ItemType { get; private set; }
		public string Sku { get; private set; }
		public string Type { get; private set; }
		public string Price { get; private set; }
		public string Title { get; private set; }
		public string Description { get; private set; }
		public string Json { get; private set; }
		public string CurrencyCode { get; private set; }

		/// <summary>The price as a number in text (what double.Parse takes).</summary>
		public string PriceValue { get; private set; }

		public SkuDetails (string sku, string priceValue, string currencyCode, string title = "", string description = "")
		{
			ItemType = "inapp";
			Type = "inapp";
			Sku = sku;
			PriceValue = priceValue;
			CurrencyCode = currencyCode;
			Price = priceValue + " " + currencyCode;
			Title = title ?? "";
			Description = description ?? "";
			Json = "{\"productId\":\"" + sku + "\",\"price\":\"" + Price + "\"}";
		}

		public override string ToString ()
		{
			return string.Format("[SkuDetails: type = {0}, SKU = {1}, title = {2}, price = {3}, description = {4}, priceValue={5}, currency={6}]",
				ItemType, Sku, Title, Price, Description, PriceValue, CurrencyCode);
		}
	}
}
