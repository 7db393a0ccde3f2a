using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Keeps the banner at the bottom of the screen through the plug-in's banner client.
/// </summary>
public class MyAdsManager : MonoBehaviour {

	public string adUnitId;
	private static IBannerClient banner;

	void Start () {
		banner = new BannerClient();
		banner.CreateBannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd(new AdRequest());
		banner.ShowBannerView();
	}

	public static void HideBanner () {
		banner.HideBannerView();
	}
}
