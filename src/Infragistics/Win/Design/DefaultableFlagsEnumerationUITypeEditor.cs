namespace Infragistics.Win.Design
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Drops down a checked list of the fields of a flags enumeration whose Default field stands
    /// for the owner's default set, such as <see cref="Infragistics.Win.FormattedLinkLabel.FormattedTextMenuItems"/>.
    /// </summary>
    [ComVisible(false)]
    public class DefaultableFlagsEnumerationUITypeEditor : Infragistics.Shared.FlagsEnumUITypeEditor
    {
    }
}
