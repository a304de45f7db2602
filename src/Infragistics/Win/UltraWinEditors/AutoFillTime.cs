/*
 * None, valued 0, is this enum's only member and its default.
 */
namespace Infragistics.Win.UltraWinEditors
{
    public enum AutoFillTime
    {
        None = 0,
    }
}
