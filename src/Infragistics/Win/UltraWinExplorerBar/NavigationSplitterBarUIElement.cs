using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Provides visual feedback by which the navigation pane can be expanded and collapsed.
    /// </summary>
    public class NavigationSplitterBarUIElement : UIElement
    {
        /// <summary>
        /// Constructor for the NavigationSplitterBarUIElement.
        /// </summary>
        /// <param name="parent">The parent UIElement.</param>
        public NavigationSplitterBarUIElement( UIElement parent )
            : base( parent )
        {
        }

        #region Base Class Overrides

        #region BorderSides

        /// <summary>
        /// Indicates which sides of the element are borders.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                // Office2000 style gets all four borders, Office2007 gets top and bottom, and
                // every other style gets the bottom border only.
                if ( this.ExplorerBar.IsViewStyleOffice2000 )
                {
                    return Border3DSide.All;
                }

                if ( this.ExplorerBar.IsViewStyleOffice2007 )
                {
                    return Border3DSide.Top | Border3DSide.Bottom;
                }

                return Border3DSide.Bottom;                
            }
        }
        #endregion  // BorderSides

        #region BorderStyle

        /// <summary>
        /// Returns a UIElementBorder.Solid.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get { return UIElementBorderStyle.Solid; }
        }
        #endregion  // BorderStyle

        #region ClipSelf

        /// <summary>
        /// Overridden. Returns true because the glyphs are drawn relative to the element, not relative to the clip rect.
        /// </summary>
        protected override bool ClipSelf
        {
            get { return true; }
        }
        #endregion  // ClipSelf

        #region Cursor

        /// <summary>
        /// Returns <see cref="System.Windows.Forms.Cursors.SizeNS"/>.
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                // The resize cursor shows when the bar can be dragged or in design mode. A
                // disabled bar at run time falls back to the base cursor.
                return this.ExplorerBar.Enabled || this.ExplorerBar.IsDesignMode
                    ? Cursors.SizeNS
                    : base.Cursor;
            }
        }
        #endregion  // Cursor

        #region DrawForeground

        /// <summary>
        /// Draws the element's foreground
        /// </summary>
        protected override void DrawForeground( ref UIElementDrawParams drawParams )
        {
            ExplorerBarDrawingHelper.DrawExplorerBarSplitterIndicator( ref drawParams );
        }
        #endregion  // DrawForeground

        #region DrawImageBackground

        /// <summary>
        /// Overridden. Doesn't draw anything.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {
        }
        #endregion  // DrawImageBackground

        #region InitAppearance

        /// <summary>
        /// Resolves the appearance of the navigation splitter bar element of the UltraExplorerBar.
        /// </summary>
        /// <param name="appearance">Appearance object that needs to be resolved.</param>
        /// <param name="requestedProps">Requested propeties in the appearance obejct that need to be resolved.</param>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            this.ExplorerBar.ResolveNavigationSplitterAppearance( ref appearance, ref requestedProps );
        }
        #endregion  // InitAppearance

        #region OnMouseDown

        /// <summary>
        /// Called to process a mouse down msg
        /// </summary>
        /// <param name="e"></param>
        /// <param name="adjustableArea"></param>
        /// <param name="captureMouseForElement"></param>
        /// <returns></returns>
        protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            // Left button on an enabled bar, even with other buttons also held, captures the mouse
            // to this element so moves and the release still arrive when the pointer leaves it.
            // Returns true to mark the press as handled.
            if ( MouseButtons.Left == ( e.Button & MouseButtons.Left ) && 
                this.ExplorerBar.Enabled )
            {
                captureMouseForElement = this;
                this.ExplorerBar.OnDragSplitterBegin();
                return true;
            }

            return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
        }
        #endregion  // OnMouseDown

        #region OnMouseMove

        /// <summary>
        /// Called to process a mouse move msg.
        /// </summary>
        /// <param name="e">Mouse event object.</param>
        protected internal override void OnMouseMove( System.Windows.Forms.MouseEventArgs e )
        {
            // Moves are forwarded only while a drag is in progress, the left button is still down
            // and the bar is enabled. The point is passed in the event's own coordinates.
            if ( ( this.ExplorerBar.DraggingSplitterBar )
                &&
                ( MouseButtons.Left == ( e.Button & MouseButtons.Left ) ) && 
                this.ExplorerBar.Enabled )
            {
                this.ExplorerBar.OnDragSplitterMove( new Point( e.X, e.Y ) );
            }

            // The base handler runs whether or not a drag move was forwarded.
            base.OnMouseMove( e );
        }
        #endregion  // OnMouseMove

        #region OnMouseUp

        /// <summary>
        /// Called to process a mouse up msg.
        /// </summary>
        /// <param name="e">Mouse event object.</param>
        protected internal override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
        {
            // Enabled and the button are not checked here, so a drag started earlier is ended on
            // any release, even if the bar was disabled meanwhile.
            if ( this.ExplorerBar.DraggingSplitterBar )
            {
                this.ExplorerBar.OnDragSplitterEnd();
            }

            return base.OnMouseUp( e );
        }
        #endregion  // OnMouseUp

        #region UIRole

        /// <summary>
        /// Overriden. Returns ExplorerBar.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            // Uses the NavigationSplitter role for this explorer bar, so app styling can target
            // the splitter separately from the rest of the control.
            get { return StyleUtils.GetRole( this.ExplorerBar, StyleUtils.Role.NavigationSplitter ); }
        }
        #endregion	//UIRole
        #endregion  // Base Class Overrides

        #region Properties

        #region ExplorerBar

        /// <summary>
        /// Other members dereference this without a null check, except AccessibilityInstance, so
        /// the element must be hosted by an UltraExplorerBar.
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get { return this.Control as UltraExplorerBar; }
        }
        #endregion  // ExplorerBar

        #region IsAccessibleElement

        /// <summary>
        /// Returns a boolean indicating whether this element is an accessible element.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }
        #endregion // IsAccessibleElement	

        #region AccessibilityInstance

        /// <summary>
        /// Override - returns the UltraExplorerBar SplitterBarAccessibleObject.
        /// </summary>
        public override System.Windows.Forms.AccessibleObject AccessibilityInstance
        {
            get { return this.ExplorerBar != null ? this.ExplorerBar.SplitterBarAccessibleObject : null; }
        }
        #endregion // AccessibilityInstance

        #region UIAutomation Support

        /// <summary>
        /// Called by the UIAutomationProvider property to create a new owner based UIAutomation element
        /// </summary>
        /// <returns>A UIAutomation IRawElementProviderFragment which serves as the UIAutomation proxy.</returns>
        protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider()
        {
            // If the control's provider is an UltraExplorerBarUIAProviderStub, its splitter
            // provider is reused. Otherwise a separate stub is built for this explorer bar.
            UltraExplorerBar.UltraExplorerBarUIAProviderStub stub =
                Infragistics.Win.UIAutomation.Utilities.GetStub(this.ExplorerBar.UIAutomationProvider)
                as UltraExplorerBar.UltraExplorerBarUIAProviderStub;

            if (stub != null)
            {
                return stub.GetNavigationSplitterBarProviderStub().Provider;
            }

            return new UltraExplorerBar.NavigationSplitterBarUiaProviderStub(this.ExplorerBar).Provider;
        }

        /// <summary>
        /// Returns the instance of the automation provider implementation.
        /// </summary>
        public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
        {
            get
            {
                // Nothing is cached, so each get goes through CreateUIAutomationProvider again and
                // may build a new stub in the fallback case.
                return this.CreateUIAutomationProvider();
            }
        }

        /// <summary>
        /// Returns true since this element is exposed as an automation element.
        /// </summary>
        public override bool IsUiaElement
        {
            get { return true; }
        }

        #endregion //UIAutomation Support

        #endregion  // Properties
    }
}
