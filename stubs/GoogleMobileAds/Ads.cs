// Stand-in for the AdMob plug-in: the banner and the interstitial. No ad is fetched; each call
// prints one line.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Top, Bottom }

	public class AdSize {
		public static AdSize Banner = new AdSize();
	}

	public class AdRequest {
		public List<string> testDevices = new List<string>();

		public class Builder {
			AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId) {
				request.testDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build() {
				return request;
			}
		}
	}

	public class BannerView {
		AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.position = position;
		}

		public void LoadAd(AdRequest request) { Console.WriteLine("banner: loaded at " + position); }
		public void Show() { Console.WriteLine("banner: shown at " + position); }
		public void Hide() { Console.WriteLine("banner: hidden at " + position); }
		public void Destroy() { Console.WriteLine("banner: destroyed at " + position); }
	}

	public class InterstitialAd {
		bool loaded;

		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			Console.WriteLine("interstitial: loaded");
			// The ad counts as loaded at once here. The real plug-in fetches it over the network,
			// so IsLoaded stays false until it arrives.
			loaded = true;
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			Console.WriteLine("interstitial: shown");
			loaded = false;
		}

		public void Destroy() {
			Console.WriteLine("interstitial: destroyed");
			loaded = false;
		}
	}
}
