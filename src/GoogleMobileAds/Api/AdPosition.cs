/*
 * Seven placement choices: top and bottom edges, four corners and center.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents where an ad should be placed on the screen.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
