namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// The line drawn under text: the "text-decoration" values underline, double, single-acct and
    /// double-acct of a style ("none" draws none; Default leaves it to the font's underline).
    /// </summary>
    public enum UnderlineStyle : int
    {
        Default = 0,
        None = 1,
        Single = 2,
        Double = 3,
        SingleAccounting = 4,
        DoubleAccounting = 5,
    }
}
