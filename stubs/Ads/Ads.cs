// Stand-in for Google Mobile Ads (GoogleMobileAds.Api) and Unity Ads (UnityEngine.Advertisements): no network, reports on the console.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdSize { Banner }
	public enum AdPosition { Top }

	public class AdRequest {
		public class Builder { public AdRequest Build() => new AdRequest(); }
	}

	public class BannerView {
		readonly string id; readonly AdSize size; readonly AdPosition position;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { id = adUnitId; this.size = size; this.position = position; }
		public void LoadAd(AdRequest request) => Debug.Log("Banner ad " + id + " would show: " + size + " at " + position);
	}

	public class InterstitialAd {
		readonly string id; bool loaded;
		public InterstitialAd(string adUnitId) { id = adUnitId; }
		public void LoadAd(AdRequest request) => loaded = true;
		public bool IsLoaded() => loaded;
		public void Show() => Debug.Log("Interstitial ad shown: " + id);
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isSupported => true;
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId, bool testMode) => isInitialized = true;
		public static bool IsReady() => isInitialized;
		public static void Show() => Debug.Log("Video ad would show");
	}
}
