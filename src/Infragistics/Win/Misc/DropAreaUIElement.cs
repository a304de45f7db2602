namespace Infragistics.Win.Misc
{
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinToolTip;
    using Infragistics.Win.FormattedLinkLabel;
    using Infragistics.Shared;
    using Infragistics.Win.AppStyling;

    /// <summary>
    /// A UI Element that represent the drop area within the tile section of a tile panel control.
    /// </summary>
    public class DropAreaUIElement : UIElement
    {
        /// <summary>
        /// Creates an instance of drop area UI Element.
        /// </summary>
        /// <param name="parent">The parent element</param>
        public DropAreaUIElement(UIElement parent) : base(parent)
        { 
        }

        /// <summary>
		/// Returns the border style of the element.
		/// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // Resolved by the owning tile panel, so every drop area shares one border style.
                return TilePanel.DropAreaBorderStyleResolved;
            }
        }

        /// <summary>
        /// Initializes the appearance for this element.
        /// </summary>
        /// <param name="appearance">Reference to the element's appearance object</param>
        /// <param name="requestedProps">A value indicating which properties are being requested</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The panel's drop area settings are resolved first. The base call then sees only the
            // flags still left in requestedProps.
            TilePanel.ResolveDropAreaAppearance(ref appearance, ref requestedProps);
            base.InitAppearance(ref appearance, ref requestedProps);
        }

		/// <summary>
		/// Gets a value that defines the UI role of the element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get { return StyleUtils.GetRole(this.TilePanel, StyleUtils.Role.TileDropArea); }
		}

		private UltraTilePanel TilePanel
        {
            // The panel is looked up through the element's context on each access rather than
            // stored. The cast expects the element to sit under an UltraTilePanel.
            get { return (UltraTilePanel)this.GetContext(typeof(UltraTilePanel)); }
        }
    }
}
