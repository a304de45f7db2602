namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// User interface element that displays the ultragridtemplated row in the row list area.
    /// </summary>
    public class PlaceholderRowUIElement : UIElement
    {
        /// <summary>
        /// Private variable to hold property value.
        /// </summary>
        private UltraGridPlaceholderRow placeholderRow;

        /// <summary>
        /// Initializes an instance of a ultragrid row object.
        /// </summary>
        /// <param name="parent">parent ui element</param>
        /// <param name="placeholderRow">the row that will be displayed in the ui element</param>
        public PlaceholderRowUIElement(UIElement parent, UltraGridPlaceholderRow placeholderRow) : base(parent)
        {
            // Construction defers to Initialize so the row and primary context are set in one
            // place; Initialize can also be called again to point this element at another row.
            this.Initialize(placeholderRow);
        }

        /// <summary>
        /// Returns whether this element 'paints'
        /// </summary>
        public override bool IsElementDrawn { get { return false; } }

        /// <summary>
        /// Initializes the element object.
        /// </summary>
        /// <param name="placeholderRow">the row that will be displayed in the ui element</param>
        internal void Initialize(UltraGridPlaceholderRow placeholderRow)
        {
            // The row is kept both here and as the primary context; the PlaceholderRow property
            // reads this field, not the context.
            this.placeholderRow = placeholderRow;


            // Set the primary object as our context. This is used
            // to get values (such as the parent element, tool tip text,
            // and the image for the image area) so it is useful to
            // always have it set.
            //
            this.PrimaryContext = placeholderRow;
        }

        /// <summary>
        /// Returns the Row that this object represents.
        /// </summary>
        public UltraGridPlaceholderRow PlaceholderRow
        {
            // Returns whatever row was last passed to Initialize, which may be null if null was
            // passed.
            get {
                return this.placeholderRow;
            }
        }
    }
}
