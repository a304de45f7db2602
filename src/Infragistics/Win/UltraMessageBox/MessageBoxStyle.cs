/*
 * Three message box styles numbered 0 to 2, with Default as zero.
 */
namespace Infragistics.Win.UltraMessageBox
{
    public enum MessageBoxStyle
    {
        Default = 0,
        Standard = 1,
        Vista = 2,
    }
}
