/*
 * Lists the view styles; Default, being 0, is what unset fields hold.
 */
namespace Infragistics.Win.UltraActivityIndicator
{
    public enum ActivityIndicatorViewStyle
    {
        Default = 0,
        Standard = 1,
        Aero = 2,
    }
}
