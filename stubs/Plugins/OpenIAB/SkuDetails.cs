// Stand-in for OpenIAB (OnePF): SkuDetails, a product the store offers (SKU, price, currency).
namespace OnePF
{
	public class SkuDetails
	{
		public string Sku { get; private set; }
		public string CurrencyCode { get; private set; }

		/// <summary>The price as a number in text (what double.Parse takes).</summary>
		public string PriceValue { get; private set; }

		public SkuDetails (string sku, string priceValue, string currencyCode, string title = "", string description = "")
		{
			Sku = sku;
			PriceValue = priceValue;
			CurrencyCode = currencyCode;
		}
	}
}
