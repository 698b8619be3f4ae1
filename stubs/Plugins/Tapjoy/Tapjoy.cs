// Stand-in for the Tapjoy SDK: TapjoyUnity.Tapjoy records the user id, level and purchases it is given; nothing is sent.
using System.Collections.Generic;

namespace TapjoyUnity
{
	public sealed class Tapjoy
	{
		/// <summary>A purchase as TrackPurchase was given it.</summary>
		public sealed class PurchaseRecord
		{
			public string ProductId;
			public string CurrencyCode;
			public double ProductPrice;
			public string CampaignId;
		}

		static string s_userId;
		static int s_userLevel = -1;
		static readonly List<PurchaseRecord> s_purchases = new List<PurchaseRecord>();

		/// <summary>The user id last set (null before any).</summary>
		public static string UserID { get { return s_userId; } }

		/// <summary>The level last set (-1 before any).</summary>
		public static int UserLevel { get { return s_userLevel; } }

		/// <summary>The purchases tracked, oldest first.</summary>
		public static IList<PurchaseRecord> Purchases { get { return s_purchases.AsReadOnly(); } }

		public static void SetUserID (string userId) { s_userId = userId; }

		public static void SetUserLevel (int userLevel) { s_userLevel = userLevel; }

		public static void TrackPurchase (string productId, string currencyCode, double productPrice, string campaignId)
		{
			s_purchases.Add(new PurchaseRecord { ProductId = productId, CurrencyCode = currencyCode, ProductPrice = productPrice, CampaignId = campaignId });
		}
	}
}
