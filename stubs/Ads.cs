// Stand-ins of the ad services, not the services themselves: AdMob, the ad network, Chartboost and
// Unity Ads. Each call prints one line saying what was loaded or shown; nothing goes on the network.

public class AdMob {
	public static void showInterstitial() {
		System.Console.WriteLine("ad: AdMob interstitial shown");
	}
}

public class AdNetwork {
	public static void loadAdNetwork() {
		System.Console.WriteLine("ad: ad network loaded");
	}
}

namespace ChartboostSDK {

	public enum CBLocation { Default }

	public class CBExternal {
		public static void showInterstitial(CBLocation location) {
			System.Console.WriteLine("ad: Chartboost interstitial shown at " + location);
		}
	}
}

namespace UnityEngine.Advertisements {

	/// <summary>
	/// Ready once initialized.
	/// </summary>
	public static class Advertisement {
		static bool initialized;

		public static void Initialize(string appId, bool testMode) {
			initialized = true;
			System.Console.WriteLine("ad: Unity Ads initialized");
		}

		public static bool isReady() {
			return initialized;
		}

		public static void Show() {
			System.Console.WriteLine("ad: Unity ad shown");
		}
	}
}
