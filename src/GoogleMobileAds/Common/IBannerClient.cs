/*
 * Banner contract: one call creates the view from an ad unit id, size and screen position, and
 * others load a request into it or show, hide or destroy it. Five events report loading, load
 * failure, opening, closing and leaving the application.
 */
using System;

namespace GoogleMobileAds.Common
{
    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(
                string adUnitId,
                GoogleMobileAds.Api.AdSize adSize,
                GoogleMobileAds.Api.AdPosition position);

        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
} // GoogleMobileAds.Common
