using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// The element representing a contained control in a <b>PopupMenuTool</b>
    /// </summary>
    public class ControlContainerToolMenuItemUIElement : PopupMenuItemUIElement
	{
        #region Constructor

		/// <summary>
		/// Shown only in popup menus; the tool comes from the menu item, which is also stored as
		/// the element's primary context.
		/// </summary>
		internal ControlContainerToolMenuItemUIElement( UIElement parent, MenuItemBase menuItem ) : base( parent, menuItem )
		{
			this.PrimaryContext = menuItem;
		}

        #endregion //Constructor

        #region Base Class Overrides

		/// <summary>
		/// Returns the border lines that are visible on the element. Read-only.
		/// </summary>
        public override System.Windows.Forms.Border3DSide BorderSides
        {
			get { return 0; }
        }

		/// <summary>
		/// Returns the value that determines the type of border for an object
		/// </summary>
        public override UIElementBorderStyle BorderStyle
        {
			get { return UIElementBorderStyle.None; }
        }

		/// <summary>
		/// Draws the foreground area for the element.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams structure that holds necessary drawing-related information</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// Without a manager there is no customizing state to check, so the base class paints
			// the item as usual.
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null == manager )
			{
				base.DrawForeground( ref drawParams );
				return;
			}

			ControlContainerTool tool;
			UltraToolbarsDockArea host;

			// The host comes back null when the tool is not a ControlContainerTool, has no
			// control, or has no owning menu; tool.Control can be used below only after that
			// check.
			this.GetToolAndHost( out tool, out host );

			// If the tool doesn't have a host just exit
			//
			if ( null == host )
				return;

			// Otherwise, if we are not customizing and the tool's
			// contained control has been parented to its own host
			// just allow the base class to paint it normally.
			//
			if ( !manager.Customizing )
			{
				// If the tool's ToolWithContainedControl is itself and
				// the parent of its control is the host, then allow
				// the base class to paint it normally
				//
				if ( tool.ToolWithContainedControl == this.Tool
					&& tool.Control.Parent == host )
				{
					// The live control is parented to the host and paints itself, so only the base
					// class drawing is needed.
					base.DrawForeground( ref drawParams );
					return;
				}
			}

			// Otherwise, we will draw the control ourselves.

			// Get the bounding rectangle of the contained control
			//
			Rectangle boundingRect = this.GetContainedControlBounds( tool.Control );

			// Draw the child control
			//
			host.DrawContainedControl( tool.Control, drawParams.Graphics, boundingRect,
				drawParams.InvalidRect, 0.6f );

			// Finish painting the element by allowing the base class
			// to draw any remaining bits of the element
			//
			base.DrawForeground( ref drawParams );
		}

		/// <summary>
		/// Implemented in derived classes. Returns the appropriate role for this element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				ToolBase tool = this.Tool;

				return tool != null ? tool.UIRoleOnMenus : null;
			}
		}
        #endregion //Base Class Overrides

        #region Properties

		/// <summary>
		/// Returns the tool associated with this element. (Read-Only)
		/// </summary>
		public ToolBase Tool { get { return this.MenuItem.Tool; } }

        #endregion //Properties

        #region Private Methods

			#region IsAdjacentToolRecentlyUsed
        private bool IsAdjacentToolRecentlyUsed(bool searchBackwards)
        {
            return false;
        }
			#endregion //IsAdjacentToolRecentlyUsed

			#region GetContainedControlBounds
		private Rectangle GetContainedControlBounds( System.Windows.Forms.Control control )
		{
			// The bounds are based on the size of the control as well as the 
			// reserved non-text area size and the border.
			//
			Size nonTextAreaSize = this.MenuItem.GetNonTextAreaSize( );
			Rectangle rect = this.Rect;

			// The control starts past the reserved image/check area and 4 pixels below the item
			// top, and keeps its own size; with a non-text width of 24 and an item at (0,40), a
			// 100x21 control lands at (24,44,100,21).
			return new Rectangle(
				rect.Left   + nonTextAreaSize.Width ,
				rect.Top    + 4,
				control.Width,
				control.Height );
		}
			#endregion //GetContainedControlBounds

			#region GetToolAndHost
		/// <summary>
		/// Returns information about the tool associated with this element
		/// </summary>
		/// <param name="tool">Returns the ControlContainerTool associated with this element</param>
		/// <param name="controlContainerHost">Returns the host the <b>ControlContainerTool</b> is
		/// currently being hosted in.</param>
		private void GetToolAndHost( out ControlContainerTool tool,
			out UltraToolbarsDockArea controlContainerHost )
		{
			tool = this.Tool as ControlContainerTool;

			controlContainerHost = null;

			if ( null == tool || null == tool.Control )
				return;

			// Get the tool's popup menu which should provide the host
			//
			PopupMenuTool popupMenuTool = tool.OwningMenu;

			if ( null == popupMenuTool )
				return;

			// Get the host from the popup
			//
			controlContainerHost = popupMenuTool.ControlContainerHost;
		}
			#endregion //GetToolAndHost

			#region PositionContainedControl

		/// <summary>
		/// The region is passed by reference so callers can gather the invalid areas of several
		/// items; it is created on the first change and unioned after that.
		/// </summary>
		internal void PositionContainedControl( ref System.Drawing.Region region )
		{
			ControlContainerTool tool;
			UltraToolbarsDockArea host;

			this.GetToolAndHost( out tool, out host );

			// If the tool doesn't have a host just exit
			//
			if ( null == host )
				return;

			Rectangle boundingRect = this.GetContainedControlBounds( tool.Control );

			// The invalid area is only added when this tool takes over the control, because only
			// then does the control move from another host.
			if ( tool.ToolWithContainedControl != tool )
			{
				tool.SetToolWithContainedControl( true, host );

				// accumulate the rectangle to be invalidated
				//
				if ( null == region )
					region = new Region( boundingRect );
				else
					region.Union( boundingRect );
			}

			// position the control once we have set the host
			if ( tool.Control.Parent == host )
				tool.Control.Bounds = boundingRect;
		}
			#endregion //PositionContainedControl

        #endregion //Private Methods
	}
}
