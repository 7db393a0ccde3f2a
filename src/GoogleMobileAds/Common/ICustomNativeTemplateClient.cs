using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Access to one loaded custom template ad: assets are read by key, valid keys come from
    /// GetAvailableAssetNames, and clicks and impressions are reported back by asset name.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the id of the custom native template
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns the image data the Ad contains for the given key using the byte[] format
        /// </summary>
        /// <param name="key">The key for the requested image asset</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns a list of all asset's names.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the text string that the Ad contains for the given key.
        /// </summary>
        /// <param name="key">The key for the requested text asset</param>
        string GetText(string key);

        /// <summary>
        /// Simulates a click in the asset identified by assetName.
        /// </summary>
        /// <param name="assetName">The name of the asset to be clicked</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records that an impression has happened
        /// </summary>
        void RecordImpression();
    }
}
