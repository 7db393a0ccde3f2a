// Stand-in for the ad plug-in's banner client: no ad is fetched or shown. It only keeps the
// banner's state and logs each change; the events are never raised.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common {

#pragma warning disable 0067
	internal class BannerClient : IBannerClient {
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;
		public string state = "none";

		public void CreateBannerView (string adUnitId, AdSize adSize, AdPosition position) {
			Set("created for " + adUnitId + " at the " + position);
		}
		public void LoadAd (AdRequest request) {
			Set("loaded");
		}
		public void ShowBannerView () {
			Set("shown");
		}
		public void HideBannerView () {
			Set("hidden");
		}
		public void DestroyBannerView () {
			Set("destroyed");
		}

		void Set (string value) {
			state = value;
			Debug.Log("Banner " + value);
		}
	}
}
