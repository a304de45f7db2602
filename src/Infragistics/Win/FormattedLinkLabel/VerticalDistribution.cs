namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// How the lines of a formatted text element are spread over its height when they do not fill
    /// it: Justify spreads the space between the lines, Distributed also above the first and below
    /// the last.
    /// </summary>
    public enum VerticalDistribution : int
    {
        Justify = 0,
        Distributed = 1,
    }
}
