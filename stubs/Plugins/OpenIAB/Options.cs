// Stand-in for OpenIAB (OnePF): Options for OpenIAB.init and the store name constants.
using System.Collections.Generic;

namespace OnePF
{
	public enum OptionsVerifyMode
	{
		VERIFY_EVERYTHING = 0,
		VERIFY_SKIP = 1,
		VERIFY_ONLY_KNOWN = 2,
	}

	public enum SearchStrategy
	{
		INSTALLER = 0,
		BEST_FIT = 1,
		INSTALLER_THEN_BEST_FIT = 2,
	}

	public class Options
	{
		public const int INVENTORY_CHECK_TIMEOUT_MS = 10000;
		public const int DISCOVER_TIMEOUT_MS = 5000;

		public int discoveryTimeoutMs = DISCOVER_TIMEOUT_MS;
		public bool checkInventory = true;
		public int checkInventoryTimeoutMs = INVENTORY_CHECK_TIMEOUT_MS;
		public OptionsVerifyMode verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		public SearchStrategy storeSearchStrategy = SearchStrategy.INSTALLER;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
		public string[] prefferedStoreNames = new string[] { };
		public string[] availableStoreNames = new string[] { };
		public int samsungCertificationRequestCode;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
		public const string STORE_AMAZON = "com.amazon.apps";
		public const string STORE_SAMSUNG = "com.samsung.apps";
		public const string STORE_NOKIA = "com.nokia.nstore";
		public const string STORE_SKUBIT = "com.skubit.android";
		public const string STORE_SKUBIT_TEST = "net.skubit.android";
		public const string STORE_YANDEX = "com.yandex.store";
		public const string STORE_APPLAND = "Appland";
		public const string STORE_SLIDEME = "SlideME";
		public const string STORE_APTOIDE = "cm.aptoide.pt";
	}

	public static class OpenIAB_iOS
	{
		public const string STORE = "appstore";
	}
}
