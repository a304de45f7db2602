/*
 * Three fixed-number choices; ResetToNull, being zero, is an unset field's value.
 */
namespace Infragistics.Win.UltraWinEditors
{
    public enum InvalidTextBehavior
    {
        ResetToNull = 0,
        RevertToLastValidValue = 1,
        RevertToOriginalValueOnEnter = 2,
    }
}
