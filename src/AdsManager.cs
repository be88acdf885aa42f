using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour {
	//AdMob interstitials, kept across scenes
	public static AdsManager Instance;
	public string adUnitId;
	InterstitialAd interstitial;
	void Awake () {
		// Only the first instance is kept, as BGMusic does, so a reloaded Title adds no second one.
		if (Instance) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}
	public void LoadAdMobIntertitial(){
		interstitial = new InterstitialAd (adUnitId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}
	public void ShowAdMobIntertitial(){
		// Only a loaded interstitial is shown, and the next one is asked for at once.
		if (interstitial != null && interstitial.IsLoaded ()) {
			interstitial.Show ();
			LoadAdMobIntertitial ();
		}
	}
}
