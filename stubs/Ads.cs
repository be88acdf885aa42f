// Stand-ins for the two ad networks, which cannot be reached here: Unity Ads is always ready and
// prints that a video was shown; an AdMob interstitial loads when asked and prints when shown.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady () {
			return true;
		}
		public static void Show () {
			Console.WriteLine ("Unity Ads video shown");
		}
	}
}

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class InterstitialAd {
		bool loaded;
		public InterstitialAd (string adUnitId) {
		}
		public void LoadAd (AdRequest request) {
			loaded = true;
		}
		public bool IsLoaded () {
			return loaded;
		}
		public void Show () {
			Console.WriteLine ("AdMob interstitial shown");
			loaded = false;
		}
	}
}
