using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;


namespace Infragistics.Win.UltraWinToolbars.Design
{
    /// <summary>
    /// UI element that represents the "New Ribbon Group" button in the toolbars designer.
    /// </summary>
    public class NewRibbonGroupButtonUIElement : ImageAndTextButtonExUIElement
    {
        private RibbonTab                   tab;
        /// <summary>
        /// The button pressed at the last mouse down on this element. It is reset after a click so
        /// a stale value cannot trigger a second add.
        /// </summary>
        private MouseButtons                lastMouseDown       = MouseButtons.None;

        /// <summary>
        /// Initializes a new instance of the NewRibbonGroupButtonUIElement class.
        /// </summary>
        /// <param name="parent">The parent UIElement for this new element.</param>
        /// <param name="tab">The RibbonTab where the new RibbonGroup will be added.</param>
        public NewRibbonGroupButtonUIElement( UIElement parent, RibbonTab tab)
            : base( parent )
        {
            this.Initialize(tab);
        }

        #region Initialize

        internal void Initialize(RibbonTab tab)
        {
            this.tab = tab;
            // PrimaryContext is set to the tab, so re-initializing a reused element also updates
            // its context.
            this.PrimaryContext = tab;
        }
        #endregion Initialize

        #region ButtonClick

        /// <summary>
        /// Method invoked when the button element is clicked.
        /// </summary>
        /// <returns>Returns true if button was clicked.</returns>
        protected override bool ButtonClick()
        {
            // Only a left press recorded on this element counts. A click that follows a drag or
            // another button adds nothing and returns false.
            if (this.lastMouseDown != MouseButtons.Left)
                return false;
            
            this.lastMouseDown  = MouseButtons.None;

            UltraToolbarsManager uc = this.ControlElement.UltraControl as UltraToolbarsManager;

            // We know what tab we want to add the group to.
            if( uc != null &&
                tab != null )
            {
                // The key is made unique within the tab's groups, using "ribbonGroup" as the base.
                RibbonGroup group = tab.Groups.Add( 
                    Ribbon.GetUniqueKey( tab.Groups, "ribbonGroup" ) );

                // In customize mode the new group becomes the selection. Clearing
                // ToolBeingCustomized first deselects any tool.
                if ( uc.Customizing )
                {
                    uc.ToolBeingCustomized = null;
                    uc.CustomizeDialog.OnRibbonGroupClicked( group );
                }
            }

            return true;
        }

        #endregion ButtonClick

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraToolbarsDockArea dockArea = this.Control as UltraToolbarsDockArea;
            if (dockArea != null && dockArea.ToolbarsManager != null)
            {
                // The designer button appearance is resolved only when the element is hosted in a
                // dock area that has a manager, before the base defaults fill the rest.
                UltraToolbarsManager.ResolveDesignerButtonAppearance(ref appearance, ref requestedProps);
            }

            base.InitAppearance(ref appearance, ref requestedProps);
        }
        #endregion InitAppearance

        #region OnMouseDown

        // We need to store the button on mouse down so if a drag operation
        // occurs between the mouse down and mouse up we don't trigger an operation
        // when the button is clicked.

        /// <summary>
        /// Called when the mouse is down over the control.
        /// </summary>
        protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            this.lastMouseDown = e.Button;

            return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
        }
        #endregion OnMouseDown

        #region PositionChildElements

        /// <summary>
        /// Method to trigger post positioning changes to child elements.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method is called immediately after the children have been positioned. Elements that need to override the positioning set up by their children
        /// can do so here.</p>
        /// </remarks>
        protected override void PositionChildElements()
        {
            // MouseOver is forced on every layout so the button always looks hot, whether or not
            // the pointer is over it.
            this.ButtonState |= UIElementButtonState.MouseOver;

            base.PositionChildElements();
        }
        #endregion PositionChildElements
    }
}
