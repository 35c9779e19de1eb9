/*
 * Three values, with Unknown first, so it is the enum default.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum used to represent a user's gender.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    };
}
