namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// How text is smoothed when drawn: as the system settings say (Default and SystemSettings)
    /// or anti aliased.
    /// </summary>
    public enum TextSmoothingMode : int
    {
        Default = 0,
        SystemSettings = 1,
        AntiAlias = 2,
    }
}
