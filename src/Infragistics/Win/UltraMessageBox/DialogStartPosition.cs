/*
 * Enumerates twelve start-position choices for a dialog, numbered 0 to 11 in the listed order, so
 * Default is the zero value.
 */
namespace Infragistics.Win.UltraMessageBox
{
    public enum DialogStartPosition
    {
        Default = 0,
        Center = 1,
        CenterOwner = 2,
        CenterOwnerScreen = 3,
        CenterParent = 4,
        CenterScreen = 5,
        CenterStartLocation = 6,
        Manual = 7,
        PrimaryScreenCenter = 8,
        WindowsDefaultBounds = 9,
        WindowsDefaultCenter = 10,
        WindowsDefaultLocation = 11,
    }
}
