namespace Infragistics.Win.UltraWinGrid
{
    using System.Runtime;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinScrollBar;

    /// <summary>
    /// Scroll bar UI element.
    /// </summary>
    public class RowScrollbarUIElement : ScrollBarUIElement
    {
        /// <summary>
        /// Stays null until initialize is called, so RowScrollRegion returns null for an element
        /// that was only constructed.
        /// </summary>
        private RowScrollRegion rowScrollRegion = null;

        internal RowScrollbarUIElement( UIElement parent,
            Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollInfo )
:
            base( parent, scrollInfo )
        {
        }

        /// <summary>
        /// Lets an existing element be reused for another region: the field, the primary context
        /// and the scroll info are all replaced.
        /// </summary>
        internal void initialize( RowScrollRegion rowScrollRegion,
            Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollInfo )
        {
            this.rowScrollRegion = rowScrollRegion;

            this.PrimaryContext = rowScrollRegion;
            // Reset runs after PrimaryContext is set, so the scroll bar state is rebuilt from the
            // given info with the region already attached.
            this.Reset( scrollInfo );
        }

        /// <summary>
        /// Returns the scrollregion object associated with this element
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> Not all UIElements will return a context, and of those that
        /// do the actual data type will depend upon which element is being queried. Consult the
        /// documentation of the specific UIElement you are querying.</para>
        /// </remarks>
        /// <value>Returns the RowScrollRegion object associated with the element.</value>
        public RowScrollRegion RowScrollRegion
        {
            get
            {
                return this.rowScrollRegion;
            }
        }
    }
}
