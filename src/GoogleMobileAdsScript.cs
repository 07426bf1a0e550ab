/*
 * Wraps Google Mobile Ads in static methods over one shared banner slot and one shared
 * interstitial slot, so callers need no instance. CreateBanner builds and loads a bottom banner
 * only while none exists, and Show and Hide do nothing before that. RequestInterstitial replaces
 * any earlier interstitial and starts loading it. ShowInterstitial shows it only after loading
 * finishes and returns false otherwise.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsScript : MonoBehaviour {
	static BannerView bannerView;

	static InterstitialAd interstitial;

	public static void CreateBanner() {
		if (bannerView == null) {
			RequestBanner();
		}
	}

	public static void ShowBanner() {
		if (bannerView != null) {
			bannerView.Show();
		}
	}

	public static void HideBanner() {
		if (bannerView != null) {
			bannerView.Hide();
		}
	}

	public static bool ShowInterstitial() {
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
			return true;
		} else {
			print("Interstitial is not ready yet.");
			return false;
		}
	}

	static void RequestBanner() {
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";

		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(createAdRequest());
	}

	public static void RequestInterstitial() {
		string adUnitId = "ca-app-pub-0000000000000000/1111111111";

		interstitial = new InterstitialAd(adUnitId);
		interstitial.LoadAd(createAdRequest());
	}

	/// <summary>
	/// Banner and interstitial requests share these settings, including the simulator test device.
	/// </summary>
	static AdRequest createAdRequest() {
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddKeyword("game,water game,water")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1984,10,2))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
			.Build();
	}
}
