using System.Windows.Forms;
using System.Drawing;


namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Element that hosts the contained control of a tool.
	/// </summary>
	public class ControlContainerUIElement : UIElement, IProvideToolElementResizeInfo
	{
        #region Private Members

		/// <summary>
		/// The control handed in by the parent tool element; it is drawn as a picture while
		/// customizing and moved into place otherwise.
		/// </summary>
		private System.Windows.Forms.Control containedControl;

        #endregion //Private Members

		#region Constructor
		
		/// <summary>
		/// Constructor for the ControlContainerUIElement.
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="tool">the ControlContainerTool related to this element.</param>
		/// <param name="containedControl">Contained control</param>
		public ControlContainerUIElement( UIElement parent, ToolBase tool, Control containedControl ) : base( parent )
		{
			this.PrimaryContext = tool;

			this.containedControl = containedControl;
		}

		#endregion //Constructor
        #region Base Class Overrides

			#region ChildElementCapacity
		/// <summary>
		/// Protected property returning the number of child elements this element supports. 
		/// Overridden. Returns 1.
		/// </summary>
		protected override int ChildElementArrayCapacity { get { return 1; } }
			#endregion //ChildElementCapacity

			#region DrawBackColor
		/// <summary>
		/// Draws the UIElement's background color.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams structure that is being used to draw this object</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// Don't let the container draw the back color since the
			// contained control should be drawn over it
			//
		}
			#endregion //DrawBackColor

			#region DrawImageBackground
		/// <summary>
		/// Draws the UIElement's background image.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams structure that is being used to draw this object</param>
		protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
		{
			// Don't let the container draw the background image since the
			// contained control should be drawn over it
			//
		}
			#endregion //DrawImageBackground

			#region DrawForeground
		
		/// <summary>
		/// Draws the foreground area for the element.
		/// Overridden. 
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams structure that holds necessary drawing-related information</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// Only a dock area host can draw a picture of the contained control; other hosts draw
			// nothing here.
			UltraToolbarsDockArea controlContainer = 
				drawParams.ControlElement.Control as UltraToolbarsDockArea;

			if ( null != controlContainer )
			{
				// Get out if the manager is null
				if ( null == this.ToolbarsManager )
					return;

				// Outside customizing, when this tool owns the control and the control is parented
				// to this host, the control paints itself; otherwise a picture of it is drawn at
				// 0.6.
				if ( ! this.ToolbarsManager.Customizing
					 || this.containedControl == null )
				{
					if ( ToolHasControl )
						return;
				}

				// The draw logic is on UltraToolbarsDockArea
				// so that PopupMenuTool can reuse the code
				//
				controlContainer.DrawContainedControl( 
					this.containedControl,
					drawParams.Graphics,
					this.Rect,
					drawParams.InvalidRect,
					0.6f );
			}
		}
				
			#endregion //DrawForeground	

			#region OnMouseDown
		/// <summary>
		/// Called when a mouse button has been pressed while the mouse pointer is over the element.
		/// Overridden. Handles customization mode, otherwise 
		/// saves state, redraws toolbar.
		/// </summary>
		/// <param name="e">Mouse Event Params</param>
		protected internal override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
            if ( null == this.ToolbarsManager )
                return true;

            if ( this.ToolbarsManager.Customizing )
			{
				this.ToolbarsManager.ToolBeingCustomized = this.Tool;
				this.ToolbarsManager.CloseAllOpenToolbarSubmenus();

				if ( e.Button == MouseButtons.Right &&
					 null != this.Control &&
					 !this.Control.IsDisposed &&	
					 !this.Control.Disposing		)
				{	
					// show the custom menu
					Point pt = this.Control.PointToScreen( new Point( e.X, e.Y ) );

					if ( this.ToolbarsManager.CustomizeDialog != null )
						this.ToolbarsManager.CustomizeDialog.DisplayToolContextMenu( this.Tool, pt );
				}

				return true;
			}

			// Make sure the tool knows it has a containedControl.
			//
			if ( this.Tool.IsControlContainer )
			{
				this.Tool.SetToolWithContainedControl( true, this.Control as UltraToolbarsDockArea );

				// Dirty the child elements so we can initialize the
				// control container ui elements.
				//
				this.DirtyChildElements();
			}

			return true;
		}
				
		#endregion //OnMouseDown

        #region PointInAdjustableArea

		/// <summary>
		/// Returns a boolean indicating where the point is within the adjustable area
		/// </summary>
		/// <param name="point">Point to be tested relative to container.</param>
		/// <returns>True if mouse is within element rect.</returns>
		public override bool PointInAdjustableArea( System.Drawing.Point point )
		{
            // Resizing belongs to the tool element that holds this one, so hit testing is passed
            // to it.
            return this.Parent.PointInAdjustableArea(point);
		}

        #endregion //PointInAdjustableArea
		
        #endregion //Base Class Overrides

        #region Methods
			#region InitializeElement

		internal void InitializeElement( ToolBase tool, Control containedControl )
		{
			this.PrimaryContext = tool;
			this.containedControl = containedControl;
		}
			#endregion //InitializeElement
        #endregion //Methods

        #region Properties
			#region ContainedControl

		/// <summary>
		/// Returns the contained control
		/// </summary>
		public Control ContainedControl
		{
			get
			{
				return this.containedControl;
			}
		}
			#endregion //ContainedControl

			#region Tool

		/// <summary>
		/// Gets a reference to the ControlContainerTool
		/// or returns null if the primary context hasn't been initialized.
		/// </summary>
		public ToolBase Tool
		{
			get { return this.PrimaryContext as ToolBase; }
		}
			#endregion //Tool
			
			#region ToolbarsManager

		/// <summary>
		/// Gets the toolbars manager of the tool
		/// </summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get	{ return this.Tool.ToolbarsManager; }
		}
			#endregion //ToolbarsManager
			
			#region ToolHasControl

		internal bool ToolHasControl
		{
			get
			{
				// True only when this tool owns the shared control and the control's parent is
				// this element's host control.
				if ( false == this.Tool.IsControlContainer ||
					 this.Tool.ToolWithContainedControl != this.Tool )
					return false;	

				try
				{
					// A failure while reading the parent is swallowed and counts as having the
					// control.
					if ( this.Tool.Control.Parent != this.Control )
						return false;
				}
				catch
				{
				}

				return true;
			}
		}
			#endregion //ToolHasControl	
            #endregion //Properties

		#region PositionChildElements
		/// <summary>
		/// Overridden. Positions the contained control.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// If there is no manager or we are
			// in the middle of setting the size of the tool
			// get out
			//
			if ( null == this.ToolbarsManager
				 || ( this.Tool as ControlContainerTool ) != null
					&& ( this.Tool as ControlContainerTool ).IsSettingSize )
				return;

            System.Drawing.Rectangle rect;
            Point controlLocation;
			if ( this.Tool is PopupControlContainerTool &&
				 this.Tool.IsOnBackStage == false )
			{
                // Non-backstage popup container tools put their control at the host origin, not at
                // this element's location.
                controlLocation = Point.Empty;
			}
			else
			{
				rect = this.Rect;
				controlLocation = rect.Location;
			}

			// If our manager is in customizing mode don't try to set the 
			// location of the contained control since we must be in 
			// design mode
			//
			if ( ! this.ToolbarsManager.Customizing 
					&& this.ToolHasControl
					&& this.containedControl.Dock != System.Windows.Forms.DockStyle.Fill
					&& this.containedControl.Location != controlLocation )
				this.containedControl.Location = controlLocation;
		}
			#endregion //PositionChildElements

		#region IProvideToolElementResizeInfo Members

		/// <summary>
		/// Resize ability comes from the parent element; with no such parent, resizing is not
		/// allowed.
		/// </summary>
		bool IProvideToolElementResizeInfo.CanResizeHeight
		{
			get 
			{
				// Get the resize ability from our parent if it implements 
				// IProvideToolElementResizeInfo
				if ( this.Parent is IProvideToolElementResizeInfo )
					return ((IProvideToolElementResizeInfo)this.Parent).CanResizeHeight;

				return false;
			}
		}

		bool IProvideToolElementResizeInfo.CanResizeWidth
		{
			get 
			{
				// Get the resize ability from our parent if it implements 
				// IProvideToolElementResizeInfo
				if ( this.Parent is IProvideToolElementResizeInfo )
					return ((IProvideToolElementResizeInfo)this.Parent).CanResizeWidth;

				return false;
			}
		}

		#endregion
	}
}
