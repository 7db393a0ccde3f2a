/*
 * Native ad formats; this enum has one member, CustomTemplate.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
