/*
 * Processor contract: validate a product id, handle completed purchases, supply an Android public
 * key.
 */
using System;

namespace GoogleMobileAds.Api
{
    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        bool IsValidPurchase(String sku);
        String AndroidPublicKey { get; }
    }
}
