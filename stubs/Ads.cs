// Plain stand-ins for the ad and analytics services (AdmobAd, AdsHandler, GoogleAnalytics), which
// are not here: each call prints one line, and nothing goes on the network.
using System;

public class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() => instance;

	public void LoadInterstitialAd(bool value) {
		Console.WriteLine("ad: interstitial loading");
	}
	public void ShowInterstitialAd() {
		Console.WriteLine("ad: interstitial shown");
	}
}

public class AdsHandler {
	public static readonly AdsHandler Instance = new AdsHandler();

	public void LoadAd() {
		Console.WriteLine("ad: loading");
	}
}

public class GoogleAnalytics {
	public static readonly GoogleAnalytics instance = new GoogleAnalytics();

	public void LogScreen(string name) {
		Console.WriteLine("analytics: " + name);
	}
}
