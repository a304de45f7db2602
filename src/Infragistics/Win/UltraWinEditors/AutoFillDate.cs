/*
 * Holds only None, 0, which is also the enum's default value.
 */
namespace Infragistics.Win.UltraWinEditors
{
    public enum AutoFillDate
    {
        None = 0,
    }
}
