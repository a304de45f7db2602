/*
 * Numbers the tool tip properties 0 to 11 alphabetically; the explicit values fix each id
 * regardless of member order.
 */
namespace Infragistics.Win.UltraWinToolTip
{
    public enum ToolTipPropertyIds
    {
        Appearance = 0,
        AutoPopDelay = 1,
        DisplayStyle = 2,
        Enabled = 3,
        InitialDelay = 4,
        ToolTipImage = 5,
        ToolTipInfo = 6,
        ToolTipText = 7,
        ToolTipTextFormatted = 8,
        ToolTipTextStyle = 9,
        ToolTipTitle = 10,
        ToolTipTitleAppearance = 11,
    }
}
