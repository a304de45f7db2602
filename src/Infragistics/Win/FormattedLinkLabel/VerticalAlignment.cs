namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// The "vertical-align" of an inline item within its line: on the base line, at the top, middle
    /// or bottom of the line, or lowered (sub) or raised (super) from the base line.
    /// </summary>
    public enum VerticalAlignment : int
    {
        Default = 0,
        BaseLine = 1,
        Top = 2,
        Middle = 3,
        Bottom = 4,
        Sub = 5,
        Super = 6,
    }
}
