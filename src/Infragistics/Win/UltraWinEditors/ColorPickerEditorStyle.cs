/*
 * Three color picker styles numbered 0 to 2, with Default as zero.
 */
namespace Infragistics.Win.UltraWinEditors
{
    public enum ColorPickerEditorStyle
    {
        Default = 0,
        ColorPalette = 1,
        VisualStudio = 2,
    }
}
