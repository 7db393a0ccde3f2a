/*
 * Loader contract: LoadAd takes a request, and the result arrives as either a failure event or a
 * custom-template loaded event.
 */
using System;

namespace GoogleMobileAds.Common
{
    internal interface IAdLoaderClient
    {
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
} // GoogleMobileAds.Common
