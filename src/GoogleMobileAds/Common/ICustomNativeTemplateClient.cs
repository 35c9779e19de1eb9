/*
 * Reads a custom template ad's id, asset names, and text and image bytes by key, and performs
 * clicks and records impressions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
