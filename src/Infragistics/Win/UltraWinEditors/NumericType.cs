/*
 * Three numeric kinds with fixed numbers; Decimal, being zero, is the default.
 */
namespace Infragistics.Win.UltraWinEditors
{
    public enum NumericType
    {
        Decimal = 0,
        Double = 1,
        Integer = 2,
    }
}
