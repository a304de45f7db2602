namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// How the value of a formatted link label is read: as formatted text (the markup), as a URL
    /// (the whole value is one link), or decided from the value (Auto).
    /// </summary>
    public enum TreatValueAs : int
    {
        Auto = 0,
        FormattedText = 1,
        URL = 2,
    }
}
