/*
 * Two tab navigation choices for the masked editor, numbered 0 and 1.
 */
namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskedEditTabNavigation
    {
        NextControl = 0,
        NextSection = 1,
    }
}
