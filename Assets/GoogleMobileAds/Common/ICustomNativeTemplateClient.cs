/*
 * Contract for a loaded custom native template ad: it exposes the template id, asset names, text
 * and image bytes, and records clicks and impressions.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        List<string> GetAvailableAssetNames();

        byte[] GetImageByteArray(string key);

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
