/*
 * Lists marquee animation styles; an unset value of this type is BounceBack.
 */
namespace Infragistics.Win.UltraActivityIndicator
{
    public enum MarqueeAnimationStyle
    {
        BounceBack = 0,
        Continuous = 1,
        Wrap = 2,
    }
}
