// Stand-in for the mobile ad SDK (an ad service, not rebuilt): a requested ad is loaded in the
// next frame, showing a loaded ad prints one line and uses it up, and a shown rewarded video pays
// its reward to the handlers registered for it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public static class MobileAds { public static void Initialize(string appId) { } }

	public class AdRequest {
		public class Builder { public AdRequest Build() { return new AdRequest(); } }
	}

	public class InterstitialAd {
		string unit;
		int requested = -1;
		public InterstitialAd(string unit) { this.unit = unit; }
		public void LoadAd(AdRequest request) { requested = Time.frameCount; }
		public bool IsLoaded() { return requested >= 0 && Time.frameCount > requested; }
		public void Show() {
			if (!IsLoaded()) return;
			requested = -1;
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
		int requested = -1;

		public void LoadAd(AdRequest request, string unit) { this.unit = unit; requested = Time.frameCount; }
		public bool IsLoaded() { return requested >= 0 && Time.frameCount > requested; }
		public void Show() {
			if (!IsLoaded()) return;
			Console.WriteLine("[rewarded video " + unit + " shown full screen]");
			requested = -1;
			if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coins", Amount = 10 });
		}
	}
}
