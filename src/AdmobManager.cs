/*
 * Loads and shows one interstitial ad per ShowInter call. Each call builds a new InterstitialAd
 * for the ad unit id and wires its three events to the handlers below. A loaded ad is shown; the
 * ad is released after it closes or when the load fails.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

/// <summary>
/// インタースティシャル広告を出す (RankingPanel が閉じる5回に1回).
/// </summary>
public class AdmobManager : MonoBehaviour {

	const string INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";

	InterstitialAd interstitial;

	/// <summary>
	/// 広告を読み込み、読み込めたら出す.
	/// </summary>
	public void ShowInter() {
		interstitial = new InterstitialAd(INTERSTITIAL_ID);
		// Handlers are attached before LoadAd so that a result raised during the load itself still
		// reaches them.
		interstitial.OnAdLoaded += HandleOnAdLoaded;
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		interstitial.OnAdClosed += HandleOnAdClosed;
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	void HandleOnAdLoaded(object sender, EventArgs args) {
		interstitial.Show();
	}

	void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log("Interstitial failed to load: " + args.Message);
		interstitial.Destroy();
	}

	void HandleOnAdClosed(object sender, EventArgs args) {
		interstitial.Destroy();
	}
}
