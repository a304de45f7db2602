namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// When links are underlined. Default leaves it to the link appearances; a link's own style
    /// (such as a "text-decoration") wins over all of them.
    /// </summary>
    public enum UnderlineLink : int
    {
        Default = 0,
        Always = 1,
        Never = 2,
        WhenHovered = 3,
    }
}
