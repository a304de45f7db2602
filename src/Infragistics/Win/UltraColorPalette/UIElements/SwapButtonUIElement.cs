using System.Windows.Forms;

namespace Infragistics.Win.UltraColorPalette.UIElements
{
    /// <summary>
    /// A UIElement subclass for the swap button.
    /// </summary>
    public class SwapButtonUIElement : ColorPaletteButtonUIElementBase
    {
        #region Constructor

        /// <summary>
        /// The UIElement state constructor.
        /// </summary>
        /// <param name="parent"></param>
        public SwapButtonUIElement(UIElement parent)
            : base(parent)
        {
            
        }
        #endregion Constructor

        #region Overrides

        #region ButtonClick
        /// <summary>
        /// Handles button clicking
        /// </summary>
        protected override bool ButtonClick()
        {
            // When the swap button is clicked, values of the primary color and the secondary color get swapped. 
            //
            this.ColorPalette.SwapPrimaryAndSecondaryColors();

            // The base handler is still called after the swap and its result is returned as is.
            return base.ButtonClick();
        }
        #endregion //ButtonClick

        // We don't want this element to take focus. With these changes Tab key is not used
        // for traversing from element to element making it unusable if we don't have this.
        // 
        #region CanTakeFocus
        internal override bool CanTakeFocus
        {
            get
            {
                return false;
            }
        }
        #endregion // CanTakeFocus

        #region InitAppearance
        /// <summary>
        /// Called to initialize the appearance structure. This method is meant to be overridden by the implementing classes.
        /// </summary>
        /// <param name="appearance">The appearance structure to be filled in. This structure may have values already set and/or flags set 'to signal' that it is already resoled from some other appearance/theme.</param>
        /// <param name="requestedProps">Requested properties. As the appearance properties are resolved, this parameter should be set to 0 to indicate that the appearance has already been resolved (thereby avoiding property resolution from themes).</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Swap-button settings are resolved first; the base call then only fills properties
            // still marked as requested.
            ColorPalette.ResolveSwapButtonAppearance(ref appearance, ref requestedProps, this.ButtonState);
            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion // InitAppearance
        #endregion Overrides
    }
}
