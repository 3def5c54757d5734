// Stand-in for the mobile ad SDK (an ad service, not rebuilt): a request loads an ad at once,
// showing a loaded ad prints one line and uses it up, and a shown rewarded video pays its reward
// to the handlers registered for it.
using System;

namespace GoogleMobileAds.Api {

	public static class MobileAds { public static void Initialize(string appId) { } }

	public class AdRequest {
		public class Builder { public AdRequest Build() { return new AdRequest(); } }
	}

	public class InterstitialAd {
		string unit;
		bool loaded;
		public InterstitialAd(string unit) { this.unit = unit; }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() { return loaded; }
		public void Show() {
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("[interstitial ad " + unit + " shown full screen]");
		}
	}

	public enum AdSize { SmartBanner }
	public enum AdPosition { Bottom }

	public class BannerView {
		string unit;
		AdSize size;
		AdPosition position;
		public BannerView(string unit, AdSize size, AdPosition position) { this.unit = unit; this.size = size; this.position = position; }
		public void LoadAd(AdRequest request) { Console.WriteLine("[banner ad " + unit + ", " + size + ", at the " + position + "]"); }
	}

	public class Reward : EventArgs {
		public string Type;
		public double Amount;
	}

	public class RewardBasedVideoAd {
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler<Reward> OnAdRewarded;
		string unit;

		public void LoadAd(AdRequest request, string unit) { this.unit = unit; }
		public void Show() {
			if (unit == null) return;
			Console.WriteLine("[rewarded video " + unit + " shown full screen]");
			unit = null;
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coins", Amount = 10 });
		}
	}
}
