/*
 * Identifies the pager's properties, one member each, listed alphabetically with values from zero
 * to twelve.
 */
namespace Infragistics.Win.Pager
{
    public enum PagerInfoPropertyIds
    {
        /// <summary>
        /// Each value is written out, so adding a member elsewhere does not renumber the others.
        /// </summary>
        AutoScroll = 0,
        BorderStyle = 1,
        ButtonExtent = 2,
        ButtonStyle = 3,
        ContentAreaAppearance = 4,
        ContentAreaBorderStyle = 5,
        DisplayStyle = 6,
        HotTrackScrollButtonAppearance = 7,
        Orientation = 8,
        PagerInfo = 9,
        Position = 10,
        ScrollButtonAppearance = 11,
        ScrollIncrement = 12,
    }
}
