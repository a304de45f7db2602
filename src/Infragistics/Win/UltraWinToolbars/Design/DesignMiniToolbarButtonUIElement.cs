namespace Infragistics.Win.UltraWinToolbars.Design
{
    /// <summary>
    /// UI element that represents the MiniToolbar button in MiniToolbar designers.
    /// </summary>
    public class DesignMiniToolbarButtonUIElement : ToolbarsDesignerButtonUIElement
    {

        /// <summary>
        /// Initializes a new instance of the DesignMiniToolbarButtonUIElement class.
        /// </summary>
        /// <param name="parent">The parent UIElement for this new element.</param>
        public DesignMiniToolbarButtonUIElement(UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Method invoked when the button element is clicked.  When this method is invoked, 
        /// it will trigger the open of the MiniToolbar designer.
        /// </summary>
        /// <returns>Returns true if button was clicked.</returns>
        protected override bool ButtonClick()
        {
            // Only a toolbars manager has a mini toolbar to design; for any other control the
            // click is swallowed without opening anything.
            if (this.ControlElement.UltraControl is UltraToolbarsManager uc)
                uc.MiniToolbar.ShowDesigner();

            // The click is reported as handled even when no designer was opened.
            return true;
        }
    }
}
