/*
 * Lays out the navigation area of the control: the group header area across the top, and directly
 * below it the overflow button area whenever the control shows one. Both heights come from the
 * control's navigation pane metrics, which work out how many headers fit on first read after a
 * reset.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The NavigationAreaUIElement class represents the navigation area of the control.
	/// </summary>
    public class NavigationAreaUIElement : UIElement
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">The parent element.</param>
        public NavigationAreaUIElement(UIElement parent) : base(parent)
        {
        }

        #endregion // Constructor

        #region Methods

        #region PositionChildElements
        /// <summary>
        /// Function called that will cause the element to position its child elements.
        /// </summary>
        protected override void PositionChildElements()
		{
			UIElementsCollection chElements = this.ChildElements;
			// The old children are kept in chElements and the collection field is cleared, so that
			// ExtractExistingElement lets each area reuse its previous instance while only the
			// elements added below are attached.
			this.childElementsCollection = null;

			Rectangle headerAreaRect = this.RectInsideBorders;

			// Get the navigation name header element. 
			NavigationGroupHeaderAreaUIElement navigationGroupHeaderAreaUIElement = (NavigationGroupHeaderAreaUIElement)ExtractExistingElement( chElements, typeof(NavigationGroupHeaderAreaUIElement), true );

            if ( null == navigationGroupHeaderAreaUIElement )
			{
				navigationGroupHeaderAreaUIElement = new NavigationGroupHeaderAreaUIElement( this );
			}

			Rectangle rectNavigationGroupHeaderArea = headerAreaRect;
			// Only the height changes; the header area keeps the full width and the top edge of
			// the inside-borders rectangle.
			rectNavigationGroupHeaderArea.Height	= this.ExplorerBar.Metrics.NavigationPane.NavigationGroupHeaderAreaHeight;

			navigationGroupHeaderAreaUIElement.Rect = rectNavigationGroupHeaderArea;

			this.ChildElements.Add( navigationGroupHeaderAreaUIElement );

				if ( this.ExplorerBar.NavigationOverflowButtonAreaVisible )
				{
					NavigationOverflowButtonAreaUIElement navigationOverflowButtonAreaUIElement = (NavigationOverflowButtonAreaUIElement)ExtractExistingElement( chElements, typeof(NavigationOverflowButtonAreaUIElement), true );
						
					if ( null == navigationOverflowButtonAreaUIElement )
					{
						navigationOverflowButtonAreaUIElement = new NavigationOverflowButtonAreaUIElement( this );
					}

					Rectangle rectNavigationOverflowButtonArea	= headerAreaRect;
					// The overflow area starts where the header area ends and spans the same
					// width.
					rectNavigationOverflowButtonArea.Y += this.ExplorerBar.Metrics.NavigationPane.NavigationGroupHeaderAreaHeight;
					rectNavigationOverflowButtonArea.Height	= this.ExplorerBar.Metrics.NavigationPane.NavigationOverflowButtonAreaHeight;

					navigationOverflowButtonAreaUIElement.Rect = rectNavigationOverflowButtonArea;

					this.ChildElements.Add( navigationOverflowButtonAreaUIElement );
				}
		}

        #endregion //PositionChildElements

        #region ExplorerBar

        /// <summary>
        /// A reference to the associated instance of the UltraExplorerBar.
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get
            {
                // This is null when the owning control is not an UltraExplorerBar.
                return this.Control as UltraExplorerBar;
            }
        }
        #endregion //ExplorerBar

        #endregion // Methods
    }
}
