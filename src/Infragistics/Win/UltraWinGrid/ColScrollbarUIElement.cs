namespace Infragistics.Win.UltraWinGrid
{
    using Infragistics.Win;
    using Infragistics.Win.UltraWinScrollBar;

    /// <summary>
    /// The horizontal scroll bar of a column scroll region.
    /// </summary>
    public class ColScrollbarUIElement : ScrollBarUIElement
    {
        private ColScrollRegion colScrollRegion = null;

        internal ColScrollbarUIElement( UIElement parent, ScrollBarInfo scrollInfo ) : base( parent, scrollInfo )
        {
        }

        /// <summary>
        /// Ties the element to a column scroll region and its scroll bar information; a reused
        /// element takes the new region and information.
        /// </summary>
        internal void initialize( ColScrollRegion colScrollRegion, ScrollBarInfo scrollInfo )
        {
            this.colScrollRegion = colScrollRegion;
            this.PrimaryContext = colScrollRegion;
            this.Reset( scrollInfo );
        }

        /// <summary>
        /// The column scroll region the scroll bar scrolls.
        /// </summary>
        public ColScrollRegion ColScrollRegion
        {
            get { return this.colScrollRegion; }
        }
    }
}
