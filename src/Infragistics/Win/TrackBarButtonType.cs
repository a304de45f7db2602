/*
 * Explicit values identify the four kinds of track bar button.
 */
namespace Infragistics.Win
{
    public enum TrackBarButtonType
    {
        Decrement = 0,
        Increment = 1,
        Maximum = 2,
        Minimum = 3,
    }
}
