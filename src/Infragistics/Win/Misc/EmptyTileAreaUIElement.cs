namespace Infragistics.Win.Misc
{
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinToolTip;
    using Infragistics.Win.FormattedLinkLabel;
    using Infragistics.Shared;
    using Infragistics.Win.AppStyling;

    /// <summary>
    /// A UI Element that represent an empty area within the tile area of a tile panel control.
    /// </summary>
    public class EmptyTileAreaUIElement : UIElement
    {
        /// <summary>
        /// Creates an instance of empty tile area UI Element.
        /// </summary>
        /// <param name="parent">The parent element</param>
        public EmptyTileAreaUIElement(UIElement parent) : base(parent)
        { 
        }

        /// <summary>
		/// Returns the border style of the element.
		/// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // Comes from the panel's resolved setting, so it is shared by every empty tile
                // area.
                return TilePanel.EmptyTileAreaBorderStyleResolved;
            }
        }

        /// <summary>
        /// Initializes the appearance for this element.
        /// </summary>
        /// <param name="appearance">Reference to the element's appearance object</param>
        /// <param name="requestedProps">A value indicating which properties are being requested</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The panel's settings are resolved first. The base call then fills only the
            // properties still left in requestedProps.
            TilePanel.ResolveEmptyTileAreaAppearance(ref appearance, ref requestedProps, true, true);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

		/// <summary>
		/// Gets a value that defines the UI role of the element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get { return StyleUtils.GetRole(this.TilePanel, StyleUtils.Role.EmptyTileArea); }
		}

        private UltraTilePanel TilePanel
        {
            // Looked up through the element's context on each access rather than cached. The cast
            // expects the element to sit under an UltraTilePanel.
            get { return (UltraTilePanel)this.GetContext(typeof(UltraTilePanel)); }
        }
    }
}
