/*
 * Its only member, CustomTemplate, is also the default value.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum used to specify the type of native ad being requested.
    /// </summary>
    public enum NativeAdType
    {
        CustomTemplate
    }
}
