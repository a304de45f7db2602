/*
 * Shared peek popup defaults: a zero auto-hide delay and the caption and content padding.
 */
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;


namespace Infragistics.Win.Misc.PeekPopup.Internal
{
    internal static class Constants
    {
        internal const int Default_AutoHideDelay = 0;

        // Cached default Peek padding values
        internal static System.Windows.Forms.Padding Default_PeekCaptionMargin = new System.Windows.Forms.Padding(8, 8, 8, 2);
        /// <summary>
        /// Padding order is left, top, right, bottom, so the caption's bottom 2 plus the content's
        /// top 4 leaves 6 pixels between them.
        /// </summary>
        internal static System.Windows.Forms.Padding Default_PeekContentMargin = new System.Windows.Forms.Padding(8, 4, 8, 8);
        internal static System.Windows.Forms.Padding Default_PeekContentNoCaptionMargin = new System.Windows.Forms.Padding(8, 8, 8, 8);
    }
}
