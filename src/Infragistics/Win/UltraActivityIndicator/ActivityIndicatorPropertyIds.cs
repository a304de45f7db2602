/*
 * Names the properties of an activity indicator by fixed numeric ids, numbered 0 to 10 in the
 * alphabetical order of their names.
 */
namespace Infragistics.Win.UltraActivityIndicator
{
    public enum ActivityIndicatorPropertyIds
    {
        AnimationEnabled = 0,
        AnimationEnabledText = 1,
        AnimationSpeed = 2,
        Appearance = 3,
        Appearances = 4,
        BorderStyle = 5,
        MarqueeAnimationStyle = 6,
        MarqueeFillAppearance = 7,
        MarqueeMarkerWidth = 8,
        RightToLeft = 9,
        ViewStyle = 10,
    }
}
