/*
 * Three wrap choices with fixed numbers; Default is zero, an unset field's value.
 */
namespace Infragistics.Win.UltraWinEditors
{
    public enum SpinWrapBehavior
    {
        Default = 0,
        NoWrapping = 1,
        WrapCurrentSection = 2,
    }
}
