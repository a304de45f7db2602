/*
 * Three glyph styles with fixed numbers; Default is zero, an unset field's value.
 */
namespace Infragistics.Win.UltraWinEditors
{
    public enum GlyphStyle
    {
        Default = 0,
        Standard = 1,
        Office2007 = 2,
    }
}
