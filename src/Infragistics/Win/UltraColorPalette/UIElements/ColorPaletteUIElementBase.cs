namespace Infragistics.Win.UltraColorPalette.UIElements
{
    /// <summary>
    /// Base class for color-picker-specific UIElements.
    /// </summary>
    public abstract class ColorPaletteUIElementBase : UIElement
    {
        #region Constructor
        /// <summary>
        /// The UIElement state constructor.
        /// </summary>
        /// <param name="parent"></param>
        public ColorPaletteUIElementBase(UIElement parent)
            : base(parent)
        {

        }
        #endregion Constructor

        #region Public Properties
        /// <summary>
        /// Returns the <see cref="UltraColorPalette"/> from which this UIElement derives from. May be null.
        /// </summary>
        public UltraColorPalette ColorPalette
        {
            // Null when the hosting control is not an UltraColorPalette.
            get { return this.Control as UltraColorPalette; }
        }

        #region ColorPaletteControlUIElement
        /// <summary>
        /// Returns the control UIElement of the palette containing this UIElement. May be null.
        /// </summary>
        public UltraColorPaletteUIElement ColorPaletteControlUIElement
        {
            get
            {
                return this.GetAncestor(typeof(UltraColorPaletteUIElement)) as UltraColorPaletteUIElement;
            }
        }

        #endregion //ColorPaletteControlUIElement
        #endregion Public Properties

        #region Internal Properties

        #region CanTakeFocus
        internal virtual bool CanTakeFocus
        {
            get
            {
                return false;
            }
        }
        #endregion // CanTakeFocus

        #region TabIndex
        /// <summary>
        /// -1 means unset, and TabIndexResolved then falls back to the nearest palette ancestor's
        /// value.
        /// </summary>
        private decimal tabIndex = -1;

        internal decimal TabIndex
        {
            get { return this.tabIndex; }
            set { this.tabIndex = value; }
        }
        #endregion //TabIndex
        #region TabIndexResolved
        internal decimal TabIndexResolved
        {
            get
            {
                if (-1 == this.tabIndex)
                {
                    UIElement parent = this.Parent;
                    if (parent != null)
                    {
                        // The parent will either be a ColorPaletteUIElementBase or a UltraColorPalette itself,
                        // which derives from Control rather than UIElement. Don't want to use GetDescendant
                        // because it's super-2-expensive.
                        ColorPaletteUIElementBase parentNode = parent.GetAncestor(typeof(ColorPaletteUIElementBase)) as ColorPaletteUIElementBase;
                        if (parentNode != null)
                            return parentNode.TabIndex;
                    }
                }

                return this.tabIndex;
            }
        }
        #endregion //TabIndexResolved
        #endregion //Internal Properties

        #region Internal Methods

        #region GetPaletteInfo
        internal UltraPaletteInfo GetPaletteInfo()
        {
            UltraColorPalette colors = ColorPalette;
            return colors == null ? null : colors.PaletteInfo;
        }
        #endregion //GetPaletteInfo
        #endregion //Internal Methods

        #region Public Methods

        #region SetFocus
        /// <summary>
        /// Gives focus to this element.
        /// </summary>
        public void SetFocus()
        {
            // Throws if the element has no UltraColorPalette ancestor element.
            this.ColorPaletteControlUIElement.ElementWithFocus = this;
        }
        #endregion //SetFocus

        #endregion //Public Methods

        #region OnMouseDown
        protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            // Elements that take focus get it on press, before the base handling runs.
            if (this.CanTakeFocus)
                this.SetFocus();

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion // OnMouseDown
    }
}
