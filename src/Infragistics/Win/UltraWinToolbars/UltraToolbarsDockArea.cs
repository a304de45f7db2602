using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents a low level object used as the host for toolbars
	/// </summary>
	[ToolboxItem(false)]
	[Designer( "Infragistics.Win.UltraWinToolbars.Design.UltraToolbarsDockAreaDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb" )]	
	public class UltraToolbarsDockArea : UltraControlBase, IDockingArea, IUltraControl, ISupportGlass, IValidatorClient, Infragistics.Win.Touch.IGestureConsumer
	{
		#region Private Vars

        private UltraToolbarsDockAreaUIElement mainElement;
		private UltraToolbarsManager toolbarsManager;
		private DockedPosition dockedPosition = DockedPosition.Floating;
		private bool isPopupArea;
		private List<DockRow> dockRows  = new List<DockRow>(5);
		private bool firstPaint = true;
		private bool ignoreNextMouseClick;
		private bool repositioningToolbar;
		private System.ComponentModel.CancelEventHandler floatingFormClosingHandler;
        [NonSerialized]
		private ToolbarLocation[] toolbarLocations;		
		private System.Windows.Forms.AccessibleObject accessibleObject;		
		private System.Windows.Forms.AccessibleObject lastFocusedAccessibleObject;
		private AccessibleEvents accessiblePendingEventId = AccessibleEvents.HelpChange;
		private int accessiblePendingChildId = -2;
		private object subclasser;
		// Size requested when making the control larger or smaller
		//
		private Size requestedDockAreaSize = new Size(-1, -1);
		private bool isUpdatingDockAreaSize;
		private MenuAgentBase owningMenuAgent;

		private bool onlyShowToolbarListForTools = false;

		private DefaultableBoolean isOutermostDockArea = DefaultableBoolean.Default;

		// Added to fix rendering problem when in RightToLeft mode.  
		//
		int initialResizeAreaExtent = 0;

		// Used with glass window support
		// 
		private Region transparentRegion;
		private Bitmap cachedPaint;

		// Used to track boundary rect to be set for the Dock Area in SetBoundsCore
		private System.Nullable<Rectangle> newBounds;

		// Added support for AutoSizeToContainedControl for popup controls. 
		//
		private bool isControlContainerHostForPopupMenu;

		#region CR 6736
		// Control to paint the contained controls on if they aren't visible
		// 
		private Control parentForHiddenContainedControls;

		private bool parentIsBackStage;

		#endregion // CR 6736

		// Window style values used when caching the paint
		//
		private const int GWL_EXSTYLE = -20;
		private const int WS_EX_COMPOSITED = 0x02000000;

		#endregion Private Vars

        #region Touch Gesture Support Code

        private Point? prevTouchPoint;
        private GestureAreaType currentGestureArea;
        private object gestureContext;

        #endregion // Touch Gesture Support Code

        #region Constructor

        /// <summary>
		/// Initializes a new instance of the <see cref="UltraToolbarsDockArea"/> class.
		/// </summary>
		public UltraToolbarsDockArea()
		{
			InitControlStyles();
		}

		#endregion Constructor
		
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="UltraToolbarsDockArea"/> class.
		/// </summary>
		/// <param name="dockedPosition">Specifies the docked position for the <see cref="UltraToolbarsDockArea"/> control.</param>
		public UltraToolbarsDockArea(DockedPosition dockedPosition)
		{
			InitControlStyles();

			Initialize(dockedPosition);
		}
		#endregion Constructor

		#region Constructor
		internal UltraToolbarsDockArea(DockStyle dockStyle) : this(dockStyle, false)
		{
		}

		internal UltraToolbarsDockArea(DockStyle dockStyle, bool isControlContainerHostForPopupMenu)
		{
			InitControlStyles();

			dockedPosition = DockedPosition.Floating;

			// Added support for AutoSizeToContainedControl for popup controls. 
			//
			this.isControlContainerHostForPopupMenu = isControlContainerHostForPopupMenu;

			base.Dock = dockStyle;

			this.isPopupArea = true;
		}
		#endregion Constructor

		#region Constructor 
		internal UltraToolbarsDockArea( MenuAgentBase owningMenuAgent )
			: this( DockStyle.None )
		{
			this.owningMenuAgent = owningMenuAgent;
		}

		// Overload that takes the parentIsBackStage parameter.
		// 
		internal UltraToolbarsDockArea( MenuAgentBase owningMenuAgent, bool parentIsBackStage )
			: this( DockStyle.None )
		{
			this.owningMenuAgent = owningMenuAgent;
			this.parentIsBackStage = parentIsBackStage;
		}
		#endregion Constructor

		#region CreateAccessibilityInstance
		/// <summary>
		/// Creates the accessibility instance for this object.
		/// </summary>
		/// <returns>A new <see cref="AccessibleObject" /> for this System.Windows.Forms.Control.</returns>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			if (toolbarsManager == null)
				return null;
			
			this.accessibleObject = toolbarsManager.CreateAccessibilityInstance(this);
			return this.accessibleObject;
		}// CreateAccessibilityInstance
		#endregion // CreateAccessibilityInstance

		#region Dispose  

		/// <summary>
		/// Releases the unmanaged resources used by a component.
		/// </summary>
		/// <param name="disposing">A boolean value indicating whether the object is disposing. This MUST be 'false' if called from the finallizer.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.dockRows != null)
				{
					foreach (DockRow dockRow in this.dockRows)
						dockRow.Dispose();
					
					this.dockRows.Clear();
				}

				this.subclasser = null;

				this.owningMenuAgent = null;

				this.ClearCachedPaint();
				this.ClearTransparentRegion();

                this.gestureContext = null;
			}
			base.Dispose(disposing);
		}

		#endregion Dispose

		#region Dock

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		/// <value>The dock style of toolbar dock area.</value>
		[ Browsable(false) ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]	 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		new public System.Windows.Forms.DockStyle Dock 
		{
			get { return base.Dock; }
			set
			{
				throw new NotSupportedException( Shared.SR.GetString("LE_V2_Exception_89") );
			}
		}

		#endregion // Dock	
 
        #region Font

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		/// <value>The font of dock area.</value>
		[ Browsable(false)]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]	 
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		new public System.Drawing.Font Font 
		{
			get{ return base.Font; }
			set{ }
		}

		#endregion // Font

		#region IsInputChar

		/// <summary>
		/// explicit implementation of this method. This is to be able to tell if an 
		/// alt-key combination or if a key only should be passed to ProcessMnemonic.
		/// Note - we cannot override the protected property from here.
		/// </summary>
		/// <param name="charCode">The character key</param>
		/// <returns>Returns true if the character should be sent directly to the 
		/// control and not preprocessed.</returns> 
		protected override bool IsInputChar( char charCode )
		{
			// If there is an editor active, we aren't alt-key combination and not a mnemonic
			//
			if ( ! ( ( ModifierKeys & Keys.Alt ) == Keys.Alt ) && this.toolbarsManager.IsInEditMode )
				return true;

			return base.IsInputChar( charCode );
		}

		#endregion // IsInputChar
		
		#region IsPointDesignTimeActive

		/// <summary>
		/// Returns true if the point is to be handled by .NET instead of by the control
		/// </summary>
		/// <param name="pt"></param>
		/// <returns></returns>
		protected internal override bool IsPointDesignTimeActive( Point pt )
		{
			if ( toolbarsManager == null )
				return false;

			if ( ! toolbarsManager.Customizing )
				return base.IsPointDesignTimeActive( pt );

			// If a ribbon tab item or group is begin dragged, then take it over anywhere
			// in the dock area so that the drop marker is displayed. This is more in line
			// with how toolbars work.
			// 
			if ( toolbarsManager.HasRibbon && toolbarsManager.Ribbon.TabManager.IsDragging )
				return true;

			UIElement element = this.ControlElement.ElementFromPoint( pt );

            if (element == null)
                return base.IsPointDesignTimeActive(pt);

            while (element != null)
            {
				if ( 
					element is ToolbarUIElement ||
					element is Infragistics.Win.UltraWinToolbars.Design.ToolbarsDesignerButtonUIElement ||
					element is RibbonTabItemUIElement ||
					element is Infragistics.Win.UltraWinToolbars.RibbonGroupUIElement ||
					element is TaskPaneToolbarUIElement ||

					element is ApplicationMenuButtonUIElementBase ||
					element is ContextualTabGroupCaptionUIElement || 
					element is RibbonPagerButtonUIElement ||

					element is Infragistics.Win.UltraWinToolbars.Design.NewRibbonGroupButtonUIElement ||
					element is RibbonGroupButtonUIElement ||
					element is QatQuickCustomizeToolUIElement ||
					element is ApplicationMenuBackButtonUIElement )
				{
					return true;
				}

                element = element.Parent;
            }

            return base.IsPointDesignTimeActive(pt);
		}

		#endregion	// IsPointDesignTimeActive

		#region OnClick
		/// <summary>
		/// Called when this control should process a Click action.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(System.EventArgs e)
		{
			base.OnClick(e);

			// The mouse-up that ended a toolbar capture also produces a click.
			// ignoreNextMouseClick stops that click from clearing the active tool.
			if (!this.ignoreNextMouseClick && !this.toolbarsManager.Customizing)
			{
				if (!this.isPopupArea)
				{
					// we need to clear the toolownercapture to stop the toolbar 
					// from being in hot state
					//
					this.toolbarsManager.ToolOwnerWithCapture = null;
					this.toolbarsManager.InternalSetActiveTool(null, false, true);
				}
			}
			
			
			this.ignoreNextMouseClick = false;
		}
		#endregion OnClick

		#region OnCreateControl
		/// <summary>
		/// Called when the control is first created.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			this.CreateSubclasser();
		}
		#endregion //OnCreateControl

		#region OnKeyDown
		/// <summary>
		/// Raises the OnKeyDown event.
		/// </summary>
		/// <param name="e">A System.Windows.Forms.KeyEventArgs that contains the event data.</param>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			this.toolbarsManager.ForwardKeyDownToEditor( e );

			base.OnKeyDown (e);
		}
		#endregion // OnKeyDown
        
		#region OnKeyPress
		/// <summary>
		/// Raises the OnKeyPress event.
		/// </summary>
		/// <param name="e">A System.Windows.Forms.KeyPressEventArgs that contains the event data.</param>
		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			this.toolbarsManager.ForwardKeyPressToEditor( e );

			base.OnKeyPress (e);
		}
		#endregion // OnKeyPress
		
		#region OnKeyUp
		/// <summary>
		/// Raises the OnKeyUp event.
		/// </summary>
		/// <param name="e">A System.Windows.Forms.KeyEventArgs that contains the event data.</param>
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			this.toolbarsManager.ForwardKeyUpToEditor( e );

			base.OnKeyUp (e);
		}
		#endregion // OnKeyUp

		#region OnLeave

		/// <summary>
		/// Raises the OnLeave event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected override void OnLeave(System.EventArgs e)
		{
			if ( this.toolbarsManager != null && 
				 this.toolbarsManager.ToolbarWithCapture != null &&
				 this.toolbarsManager.ToolbarWithCapture.UIElement != null &&
				 this.toolbarsManager.ToolbarWithCapture.UIElement.Control == this )
			{
				this.toolbarsManager.PerformExitEditModeTasks();

				this.toolbarsManager.ToolOwnerWithCapture = null;
				this.toolbarsManager.InternalSetActiveTool( null, false, true );
			}

			if ( this.toolbarsManager != null && 
				this.toolbarsManager.RibbonGroupWithCapture != null &&
				this.toolbarsManager.RibbonGroupWithCapture.UIElement != null &&
				this.toolbarsManager.RibbonGroupWithCapture.UIElement.Control == this )
			{
				this.toolbarsManager.PerformExitEditModeTasks();

				this.toolbarsManager.ToolOwnerWithCapture = null;
				this.toolbarsManager.InternalSetActiveTool( null, false, true );
			}

			base.OnLeave(e);
		}
		#endregion // OnLeave

        #region OnLocationChanged
		/// <summary>
		/// Called when the location of the control has changed.
		/// </summary>
		/// <param name="e"></param>
        protected override void OnLocationChanged(EventArgs e)
        {
			// Clearing the cache before the base call lets handlers recompute the value. If the
			// outermost state flipped on a rounded form, the corners change, so a full dirty is
			// posted after the current layout finishes.
			DefaultableBoolean oldIsOutermostDockArea = this.isOutermostDockArea;

			this.isOutermostDockArea = DefaultableBoolean.Default;
			
			base.OnLocationChanged(e);

			if ( DefaultableBoolean.Default != oldIsOutermostDockArea &&
				this.IsOutermostDockArea != ( oldIsOutermostDockArea == DefaultableBoolean.True ) &&
				this.IsHandleCreated && ! this.Disposing &&
				null != this.toolbarsManager && this.toolbarsManager.Initialized && 
				this.toolbarsManager.IsFormRounded )
			{
				// Dirty all elements on the form because rounded corners are effected
                this.BeginInvoke(new MethodInvoker(toolbarsManager.DirtyAllElements));
			}
		}
        #endregion //OnLocationChanged				

		#region OnMouseDown
		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		/// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if ( this.toolbarsManager == null )
			{
				base.OnMouseDown (e);
				return;
			}

			UltraToolbarsManager manager = this.toolbarsManager;

			manager.LeftButtonDownOnMenuItem = false;

			// While customizing, a backstage-hosted area routes the press to menu customizing
			// first. Toolbar customizing then gets the next chance, and either one may consume the
			// press.
			if ( this.IsParentedOnBackStage && manager.Customizing &&
				manager.ProcessMenuMouseDownWhileCustomizing( this.ControlElement, e ) )
				return;

			if ( manager.Customizing &&
				 manager.ProcessToolbarMouseDownWhileCustomizing( this.ControlElement, e ) )
				return;

			if ( manager.IsInHotkeyMode )
			{
				switch ( e.Button )
				{
					case System.Windows.Forms.MouseButtons.Left:
						// Left-click exit is deferred until after base.OnMouseDown, so the click
						// still reaches the tool under the pointer.
						manager.HotkeyModeExitPendingForLeftClick = true;
						break;
					case System.Windows.Forms.MouseButtons.Right:
						manager.ExitHotkeyMode( );
						break;
					case System.Windows.Forms.MouseButtons.Middle:{
						UltraToolbar toolbar = manager.ToolbarFromPoint(
							this.PointToScreen( e.Location ) );

						// If not invoked on the toolbar with capture, exit hotkey mode.
						// Go into the base implementation as usual.
						//
						if ( toolbar != null && toolbar == manager.ToolOwnerWithCapture )
							break;
						else
							manager.ExitHotkeyMode( );
						break;
					}
				}
			}

			base.OnMouseDown (e);

			if ( manager.HotkeyModeExitPendingForLeftClick )
			{
				manager.ExitHotkeyMode();
				manager.HotkeyModeExitPendingForLeftClick = false;
			}

			// Releases capture unless an element has taken it during base.OnMouseDown.
			if ( null == ControlUIElementBase.ControlElementWithMouseCapture )
				ToolbarsManagerUtilities.SetControlCapture(this, false);

			if (this.toolbarsManager.ToolbarWithCapture != null)
			{
				UltraToolbarBase toolbarUnderMouse = 
					this.toolbarsManager.ToolbarBaseFromPoint(Control.MousePosition);

				if (toolbarUnderMouse == this.toolbarsManager.ToolbarWithCapture)
					this.ignoreNextMouseClick = true;
				else if (
					this.toolbarsManager.ToolbarWithCapture is QuickAccessToolbar ||
					this.toolbarsManager.ToolbarWithCapture is MiniToolbar ||
					this.toolbarsManager.ToolbarWithCapture is RibbonTabItemToolbar )
				{
					// Ignore the next click if the mouse went down on a tool.
					//
					UIElement element = this.ControlElement.ElementFromPoint( new Point( e.X, e.Y ), UIElementInputType.MouseDownUp );
					if ( null != element && null != element.GetContext( typeof( ToolBase ) ) )
						this.ignoreNextMouseClick = true;
				}
			}
			else if ( this.toolbarsManager.RibbonGroupWithCapture != null )
			{
				RibbonGroup ribbonGroupUnderMouse = this.toolbarsManager.RibbonGroupFromPoint( 
					Control.MousePosition );

				if ( ribbonGroupUnderMouse == this.toolbarsManager.RibbonGroupWithCapture )
					this.ignoreNextMouseClick = true;
			}
		}
		#endregion // OnMouseDown
        
		#region OnMouseEnter
		/// <summary>
		/// Sends MouseEnter to UltraToolbarsManagerForm
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			FloatingToolbarWindowBase parentForm = ToolbarsManagerUtilities.GetParent(this) as FloatingToolbarWindowBase;

			if (parentForm != null)				
				parentForm.ForwardMouseEnter(e);

			base.OnMouseEnter(e);
		}
		#endregion //OnMouseEnter
	         
		#region OnMouseLeave
		/// <summary>
		/// Sends MouseLeave to UltraToolbarsManagerForm
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			FloatingToolbarWindowBase parentForm = ToolbarsManagerUtilities.GetParent(this) as FloatingToolbarWindowBase;

			if (parentForm != null)				
				parentForm.ForwardMouseLeave(e);

			base.OnMouseLeave(e);
		}
		#endregion //OnMouseLeave

		#region OnMouseUp
		/// <summary>
		/// Raises the MouseUp event.
		/// </summary>
		/// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
            UltraToolbarsManager manager = this.toolbarsManager;
			base.OnMouseUp (e);
            if(manager != null)
			    manager.LeftButtonDownOnMenuItem = false;
		}
		#endregion // OnMouseUp
	       
		#region OnPaint
		/// <summary>
		/// Raises the OnPaint event.
		/// </summary>
		/// <param name="pe">A System.Windows.Forms.PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs pe)
        {			
			// Check the cachedPaint and if not null, then draw it and free it. 
			// 
			if ( null != this.cachedPaint )
			{
				pe.Graphics.DrawImageUnscaled( this.cachedPaint, Point.Empty );
				this.ClearCachedPaint( );
				this.Invalidate();
				return;
			}

			this.SetDockAreaColorProps();
			base.OnPaint( pe );

			// A lone toolbar on a lone row can be the tearaway of a popup control container. Its
			// contained control is then hosted here, and on first paint the form and the control
			// are activated.
			if ( 1 == this.DockRows.Count )
			{
				DockRow dr = this.DockRows[ 0 ];
				if ( null != dr && 1 == dr.Toolbars.Count )
				{
					UltraToolbarBase tb = dr.Toolbars[ 0 ];
					ToolBase tearawayTool = null;
					PopupControlContainerToolBase popupControlContainer = null;
					if ( null != tb.TearawayToolOwnerInternal )
					{
						tearawayTool = tb.TearawayToolOwnerInternal;
						if ( null != tearawayTool )
							popupControlContainer = tearawayTool.UnderlyingTool as PopupControlContainerToolBase;
					}
					if ( null != popupControlContainer && popupControlContainer.IsControlContainer &&
						( this.isPopupArea || ! popupControlContainer.IsContainedControlShared ) )
					{
						if ( popupControlContainer.ToolWithContainedControl != popupControlContainer || ! popupControlContainer.IsContainedControlShared )
						{
							popupControlContainer.PopupToolbar.Tools[0].SetToolWithContainedControl( true, this );
							
							if ( this.firstPaint && UltraToolbarsManager.ShouldActivateToolControlAndForm( popupControlContainer ) )
							{
								Form fm = UltraToolbarsManager.FindFormHelper( this );
								if ( null != fm && fm != ToolbarsManagerUtilities.ActiveForm )
									ToolbarsManagerUtilities.ActivateForm( fm );

								if ( ! popupControlContainer.Control.ContainsFocus )
									ToolbarsManagerUtilities.FocusControl( popupControlContainer.Control );
							}
						}
					}
				}
			}

			this.firstPaint = false;
        }
		#endregion // OnPaint

		#region OnParentChanged
		/// <summary>
		/// If the control is floating on its own form then add a close handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			// The handler is hooked once per control. Only a floating area on a form other than
			// the backstage gives back its contained controls when that form closes.
			if (this.floatingFormClosingHandler == null)
			{
				try 
				{
					UIPermission uiPermesions = new UIPermission( PermissionState.Unrestricted	);
					// The assert lets FindForm and the event hookup run under partial trust. Any
					// failure leaves the handler unhooked.
					if ( Utilities.CanAssert )
						uiPermesions.Assert();

					if (this.dockedPosition == DockedPosition.Floating 
						&& ! this.parentIsBackStage
						&& this.Parent != null
						)
					{
						Form form = this.FindForm();
                
						if (form != null)
						{
							this.floatingFormClosingHandler = new System.ComponentModel.CancelEventHandler( this.OnFloatingFormClosing );
							form.Closing += this.floatingFormClosingHandler;

						}
					}		
				}
				catch( Exception	){}
			}
		}
		#endregion //OnParentChanged

		#region OnResize
		/// <summary>
		/// Raises the Resize event.
		/// </summary>
		/// <param name="e">A System.EventArgs that contains the event data.</param>
		protected override void OnResize( System.EventArgs e )
		{
			base.OnResize(e);

			ISupportGlass _this = this;
			_this.UpdateTransparentRegion();
			if (_this.HasTransparentRegion)
				this.Invalidate( _this.TransparentRegion );

			if ( this.toolbarsManager != null &&
				this.toolbarsManager.IsInResize &&
				this.toolbarsManager.IsFormRounded )
			{
				this.Update();
			}
		}
		#endregion // OnResize

		#region ProcessMnemonic
		/// <summary>
		/// when the dockarea contains a MenuBar for MDI children's system menu, Alt+- will enable the
		/// toolbarsmanager with the hotkey mode. Therefore we must exclude this toolbar
		/// as it has valid child windows as soon as the mdi parents menu is active.
		/// </summary>
		/// <param name="charCode"></param>
		/// <returns></returns>
		[UIPermissionAttribute( SecurityAction.LinkDemand, Window=UIPermissionWindow.AllWindows )]
		protected override bool ProcessMnemonic(char charCode)
		{
			if ( 
				this.toolbarsManager != null && 
				this.toolbarsManager.Enabled &&
				( ! this.toolbarsManager.Customizing )
				)
			{
				// Mnemonics are handled only by top and floating areas, so that a key is not
				// processed once per area.
				switch(this.DockedPosition)
				{
					case DockedPosition.Floating:
					case DockedPosition.Top:
						// Pass the control to toolbars manager.
						//
						return this.toolbarsManager.ProcessMnemonic( charCode );
				}
			}
			
			return base.ProcessMnemonic(charCode);
		}
		#endregion // ProcessMnemonic       

		#region SetBoundsCore
		/// <summary>
		/// Determines the new bounds of the UltraToolbarDockArea object.
		/// </summary> 
		/// <param name="x">The x-coordinate of this control.</param>
		/// <param name="y">The y-coordinate of this control.</param>
		/// <param name="width">The width of this control.</param>
		/// <param name="height">The height of this control.</param>
		/// <param name="specified">A bitwise combination of the System.Windows.Forms.BoundsSpecified values.</param>
		protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified )
		{
			// newBounds exposes the pending bounds to ClientAreaRect during the size calculation,
			// before base.SetBoundsCore has applied them. It is restored afterwards so that nested
			// calls still see their own values.
			Rectangle? original = newBounds;

			try
			{
				// Keep track of the new bounds so that we
				// can restore the old ones at the end of this call.
				//
				newBounds = new Rectangle( x, y, width, height );					

				// Refresh the size of the DockArea - this will effect height / width
				//
				if ( ( specified & BoundsSpecified.Size ) != 0 || specified == BoundsSpecified.None )
				{
					Size newSize = new Size( width, height );
					
					this.RefreshDockAreaSize( ref newSize );

					// Bottom DockArea will be appended - so need to do some adjustments
					//
					if ( this.DockedPosition == DockedPosition.Bottom )
					{
						y = y - (newSize.Height - height );						
					}
						// Same could happen to the Right DockArea
					else if ( this.DockedPosition == DockedPosition.Right )
					{
						x = x - (newSize.Width - width );						
					}
					
					width = newSize.Width;
					height = newSize.Height;
				}

				// Set the bounds
				base.SetBoundsCore( x, y, width, height, specified );
			}
			finally
			{
				// Restore the original value of newBounds so it does not affect
				// any further Dock Area functionality
				//
				newBounds = original;
			}
		}

		#endregion //SetBoundsCore

		#region TabIndex

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		new public int TabIndex
		{
			get{ return base.TabIndex; }
			set
			{ 
				throw new NotSupportedException( Shared.SR.GetString("LE_V2_Exception_90") );
			}
		}

		/// <summary>
		/// Determins whether the TabIndex property needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeTabIndex()
		{
			return false;
		}
		#endregion // TabIndex
        
		#region TabStop

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		new public bool TabStop
		{
			get
			{ return false; }
			set
			{ 
				throw new NotSupportedException( Shared.SR.GetString("LE_V2_Exception_91") );
			}
		}

		/// <summary>
		/// Determines whether the TabStop property need to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeTabStop()
		{
			return false;
		}

		#endregion // TabStop

		#region Properties

        #region ControlUIElement

        /// <summary>
        /// The ControlUIElement is the parent UIElement for our UIElement tree. 
        /// </summary>
        protected override ControlUIElementBase ControlUIElement
        {
            get
            {
                // The element is created lazily, and only once a manager is assigned. Before that
                // this returns null.
                if (this.mainElement == null && this.toolbarsManager != null)
                    this.mainElement = new UltraToolbarsDockAreaUIElement(this, this.isPopupArea);

                return this.mainElement;

            }
        }

        #endregion // ControlUIElement

		#region ToolbarManager
		/// <summary>
		/// Returns or sets the manager for this dock area.
		/// <seealso cref="T:Infragistics.Win.UltraWinToolbars.UltraToolbarsManager">UltraToolbarsManager</seealso>
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		public UltraToolbarsManager ToolbarsManager
		{
			get{ return this.toolbarsManager; }

			set
			{
				// Once set, the manager can only be cleared, not swapped for another one.
				if ( null != value && null != this.toolbarsManager && this.toolbarsManager != value )
				{
					// Should never occur
					//
					throw new NotSupportedException( Shared.SR.GetString("LE_V2_Exception_92") );
				}

				this.toolbarsManager = value;
				
				if ( this.toolbarsManager != null )
				{
					this.SetDockAreaColorProps();
					this.toolbarsManager.DockAreaInitialized( this );
					this.RefreshDockAreaSize();
				}
				else
				{
					// Clearing the manager drops the rows and the element tree. They are rebuilt
					// when a manager is set again.
					this.dockRows.Clear();
					if(null != this.mainElement)
					{
						this.mainElement.Dispose();
						this.mainElement = null;
					}
				}
			}
		}

		/// <summary>
		/// Determines whether the ToolbarsManager property needs to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeToolbarsManager()
		{
			return this.toolbarsManager != null;
		} 
		#endregion

		#region DockedPosition
		/// <summary>
		/// Identifies the docked location of the UltraToolbarsDockArea.
		/// <seealso cref="UltraWinToolbars.DockedPosition" />
		/// </summary>
		/// <seealso cref="UltraWinToolbars.DockedPosition" />
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )  ]
		public DockedPosition DockedPosition
		{
			get { return this.dockedPosition; }
			set
			{
				this.dockedPosition = value;

				this.Initialize( this.dockedPosition );
			}
		}
		
				
		/// <summary>
		/// Determines whether the DockedLocation property need to be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeDockedLocation()
		{
			return true;
		}

		#endregion // DockedPosition		
		
		#region InitialResizeAreaExtent

		/// <summary>
		/// This property is used internally. It indicates the initial extent of the resize area for
		/// a visible dock area with rounded corners.
		/// </summary>
		[DefaultValue( 0 )]
		[Browsable( false )]
		public int InitialResizeAreaExtent
		{
			get{ return this.initialResizeAreaExtent; }
			set{ this.initialResizeAreaExtent = value; }
		}
		#endregion // InitialResizeAreaExtent

		#region IsVertical

		/// <summary>
		/// Returns true if the dock area is docked to the left or the right.
		/// </summary>
		public bool IsVertical
		{
			get
			{
				return this.DockedPosition == DockedPosition.Left ||
					this.DockedPosition == DockedPosition.Right;
			}
		}

		#endregion // IsVertical

		#region UIRole

		/// <summary>
		/// Role associated with this object. Used to resolve appearance and style information.
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ Browsable(false) ]		
		public virtual UIRole UIRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if ( null == manager )
					return null;

				StyleUtils.Role role;
				switch ( this.dockedPosition )
				{
					case DockedPosition.Top:
						role = StyleUtils.Role.ToolbarDockAreaTop;
						break;
					case DockedPosition.Bottom:
						role = StyleUtils.Role.ToolbarDockAreaBottom;
						break;
					case DockedPosition.Left:
						role = StyleUtils.Role.ToolbarDockAreaLeft;
						break;
					case DockedPosition.Right:
						role = StyleUtils.Role.ToolbarDockAreaRight;
						break;
					case DockedPosition.Floating:
						{
							UltraToolbarBase toolbarBase = null;

							if ( this.DockRows.Count > 0 && this.DockRows[ 0 ].Toolbars.Count > 0 )
								toolbarBase = this.DockRows[ 0 ].Toolbars[ 0 ];

							if ( toolbarBase == null || toolbarBase.ToolbarType == ToolbarType.Popup )
								role = StyleUtils.Role.ToolbarDockAreaPopup;
							else
								role = StyleUtils.Role.ToolbarDockAreaFloating;
							break;
						}
					default:
						role = StyleUtils.Role.ToolbarDockArea;
						break;
				}

				return StyleUtils.GetRole( manager, role );
			}
		}

		#endregion // UIRole

        #region ClientAreaRect

        internal Rectangle ClientAreaRect
        {
            get
            {
				Point location = Point.Empty;
				Size size;
				
				if ( null == this.newBounds )
					size = this.ClientRectangle.Size;
				else
					size = this.newBounds.Value.Size;

                Rectangle rect = new Rectangle( location, size );
				this.AdjustClientRect( ref rect );
                return rect;
            }
        }
        #endregion //ClientAreaRect

        #region ContainsResizingArea

        internal bool ContainsResizingArea
        {
			get
			{
				if ( null == this.toolbarsManager || ! this.toolbarsManager.IsFormRounded ||
					! this.toolbarsManager.ShouldIncludeResizeArea( this.DockedPosition ) )
					return false;

				switch ( this.dockedPosition )
				{
					case DockedPosition.Top:
					case DockedPosition.Bottom:
					case DockedPosition.Left:
					case DockedPosition.Right:
						return this.IsOutermostDockArea;
				}
				return false;
			}
        }
        #endregion //IsDockAreaContainingResizingArea

		#region DisplayDesignerButtons
		internal bool DisplayDesignerButtons
		{
			get
			{
				if ( this.Dock == DockStyle.Top && this.toolbarsManager != null && this.toolbarsManager.Customizing )
					return this.toolbarsManager.CustomizeDialog.ShouldDisplayDesignerButtons;

				return false;
			}
		}
		#endregion // DisplayDesignerButtons

        #region DockRows
        internal List<DockRow> DockRows
		{
			get{ return this.dockRows; }
		}
		#endregion //DockRows

        #region ControlElement
		internal ControlUIElementBase ControlElement
		{
			get{ return this.ControlUIElement; }
		}
		#endregion //ControlElement

        #region IgnoreNextMouseClick
		internal bool IgnoreNextMouseClick
		{
			get{ return this.ignoreNextMouseClick; }
			set{ this.ignoreNextMouseClick = value; }
		}
		#endregion //IgnoreNextMouseClick       

		#region IsControlContainerHostForPopupMenu
		internal bool IsControlContainerHostForPopupMenu
		{
			get
			{
				return this.isControlContainerHostForPopupMenu;
			}
		}
		#endregion // IsControlContainerHostForPopupMenu

        #region IsDesignMode

		internal bool IsDesignMode
		{
			get
			{
				return this.DesignMode;
			}
		}
        #endregion //IsDesignMode

		#region IsParentedOnBackStage
		internal bool IsParentedOnBackStage
		{
			get
			{
				return this.parentIsBackStage;
			}
		}
		#endregion // IsParentedOnBackStage

		#region IsNavigationToolbarVisibleInDockArea
		internal bool IsNavigationToolbarVisibleInDockArea
		{
			get
			{
				return null != this.toolbarsManager &&
						DockedPosition.Top == this.DockedPosition &&
						this.toolbarsManager.HasNavigationToolbar && 
						this.toolbarsManager.NavigationToolbar.VisibleResolved;
			}
		}
		#endregion //IsNavigationToolbarVisibleInDockArea

        #region IsOutermostDockArea

		/// <summary>
		/// The result is cached until the location changes or autosizing starts. An area is not
		/// outermost if the container pads that side by more than 2 pixels, or if a visible sibling
		/// docked on the same side has a higher priority.
		/// </summary>
		internal bool IsOutermostDockArea
		{
			get
			{
				// If we aren't initialized we can't be the
				// outermost dock area
				if (this.isOutermostDockArea == DefaultableBoolean.Default)
				{
					if (this.DockedPosition == DockedPosition.Floating)
						return false;

					if (this.toolbarsManager == null || !this.toolbarsManager.Initialized )
						return false;

					Control dock = this.toolbarsManager.DockWithinContainer;
					if (dock == null ||dock.IsDisposed || this.IsDisposed)
						return false;

					// test each control to see if it has a higher priority. if it does, 
					// we don't consider ourselves outermost
					
					// get some useful objects
					int ourPriority = ((IDockingArea)this).PriorityLevel;
					DockStyle dockStyle = this.Dock;
					bool isOutermost = true;

					ScrollableControl scrollable = dock as ScrollableControl;

					if (scrollable != null)
					{
						switch (dockStyle)
						{
								// if the area is docked but the container has a larger
								// dock padding on that side, then we are not outermost
							case DockStyle.Top:
								isOutermost = scrollable.DockPadding.Top <= 2;
								break;
							case DockStyle.Bottom:
								isOutermost = scrollable.DockPadding.Bottom <= 2;
								break;
							case DockStyle.Left:
								isOutermost = scrollable.DockPadding.Left <= 2;
								break;
							case DockStyle.Right:
								isOutermost = scrollable.DockPadding.Right <= 2;
								break;
						}
					}

					for (int i = 0, count = dock.Controls.Count; i < count; i++)
					{
						// loop thru the controls looking for other dock areas
						Control child = dock.Controls[i];

						// if the area isn't visible or doesn't share the same position then skip it
						if (child == null || !child.Visible || child.Dock != dockStyle)
							continue;

						// get the child's priority and see if it is > than
						// the area we are checking
						int childPriority = DockingAreaManager.GetPriorityLevel(child);

						if (childPriority > ourPriority)
						{
							// we found a higher priority area so 
							// we are not outermost
							isOutermost = false;
							break;
						}
					}

					// cache the result on the object
					this.isOutermostDockArea = isOutermost ? DefaultableBoolean.True : DefaultableBoolean.False;
				}

				return this.isOutermostDockArea == DefaultableBoolean.True;
			}
		}
        #endregion IsOutermostDockArea
        
		#region IsRibbonVisibleInDockArea
		internal bool IsRibbonVisibleInDockArea
		{
			get
			{
				return null != this.toolbarsManager &&
						DockedPosition.Top == this.DockedPosition &&
						( this.toolbarsManager.HasRibbon &&
						    this.toolbarsManager.Ribbon.VisibleResolved 
						// Also return true if the ribbon isn't visible but the form is rounded.
						// 
						|| this.toolbarsManager.IsFormRounded );
			}
		}

		#endregion // IsRibbonVisibleInDockArea

		#region IsMdiParentMenuBarInDockArea
		internal bool IsMdiParentMenuBarInDockArea
		{
			get
			{
				if ( null != this.toolbarsManager && DockedPosition.Top == this.dockedPosition )
				{
					if ( this.toolbarsManager.IsFormRounded ||
						( this.toolbarsManager.HasNavigationToolbar && this.toolbarsManager.NavigationToolbar.VisibleResolved ) )
					{
						if (	null != this.toolbarsManager.ActiveMdiChildForm &&
								! this.toolbarsManager.ActiveMdiChildForm.IsDisposed &&
								! this.toolbarsManager.ActiveMdiChildForm.Disposing &&
								FormWindowState.Maximized == this.toolbarsManager.ActiveMdiChildForm.WindowState &&
								this.toolbarsManager.SystemMenuToolbar is MdiParentMainMenuBar )
						{
							return true;
						}
					}
				}

				return false;
			}
		}
		#endregion // IsMdiParentMenuBarInDockArea


        #region LogicalWidth

        internal int LogicalWidth
        {
            get
            {
				return this.IsVertical ? this.Height : this.Width;
            }
        }
        #endregion //LogicalWidth

        #region OnlyShowToolbarListForTools
		internal bool OnlyShowToolbarListForTools
		{
			get
			{
				return this.onlyShowToolbarListForTools;
			}
			set
			{
				this.onlyShowToolbarListForTools = value;
			}
		}
		#endregion // OnlyShowToolbarListForTools

		#region OwningMenuAgent
		internal MenuAgentBase OwningMenuAgent
		{
			get
			{
				return this.owningMenuAgent;
			}
		}
		#endregion // OwningMenuAgent

		#region ToolbarCount
		internal int ToolbarCount
		{
			get
			{
				int count = 0;

				foreach ( DockRow row in this.DockRows )
					count += row.Toolbars.Count;

				return count;
			}
		}
		#endregion // ToolbarCount

		#region IsAutoHideRibbon
		internal bool IsAutoHideRibbon
		{
			get
			{
				return this.owningMenuAgent is RibbonAutoHideMenuAgent;
			}
		}
		#endregion // IsAutoHideRibbon

		#endregion // Properties

		#region Methods

		#region Private Methods

		#region ClearCachedPaint
		
		private void ClearCachedPaint( )
		{
			if ( null != this.cachedPaint )
			{
				this.cachedPaint.Dispose( );
				this.cachedPaint = null;
			}
		}
		#endregion // ClearCachedPaint

		#region ClearTransparentRegion
		private void ClearTransparentRegion( )
		{
			if ( null != this.transparentRegion )
			{
				this.transparentRegion.Dispose( );
				this.transparentRegion = null;
			}
		}
		#endregion // ClearTransparentRegion     
		
		#region CreateSubclasser

		/// <summary>
		/// The native window is hooked once, after the handle exists and outside design mode.
		/// Permission failures are swallowed, leaving the area without the hook.
		/// </summary>
		private void CreateSubclasser()
		{
			if (this.subclasser != null)
				return;

			if (this.IsDisposed || this.Disposing || !this.IsHandleCreated || this.DesignMode)
				return;
			
			try
			{
				PermissionSet perm = new PermissionSet(null);
				perm.AddPermission( new SecurityPermission( SecurityPermissionFlag.UnmanagedCode ) );
				perm.AddPermission( new UIPermission( UIPermissionWindow.SafeTopLevelWindows ) );
				if ( Utilities.CanAssert )
					perm.Assert();

				this.CreateSubClasserHelper();

				PermissionSet.RevertAssert();
			}
			catch
			{
			}
		}

		private void CreateSubClasserHelper()
		{
			this.subclasser = new DockAreaSubClasser(this);
		}

		#endregion //CreateSubclasser

		#region GetRowFromOffset

		/// <summary>
		/// Maps an offset from the docked edge to a target row. insertNewRow says whether a new row
		/// is to be inserted at the returned index or whether the toolbar joins that row. An empty
		/// area always gives row 0 with a new row.
		/// </summary>
		private int GetRowFromOffset( int offset, UltraToolbarBase toolbar, int currentRowIndex, out bool insertNewRow )
		{
			if ( this.dockRows == null ||
				this.dockRows.Count == 0 )
			{
				insertNewRow = true;
				return 0;
			}

			insertNewRow = false;

			RowCol rowCol = GetToolbarPositionInDockArea( toolbar );

			bool isToolbarAlreadyInDockArea = rowCol.Row >=0 && rowCol.Col >= 0;

			bool draggedToolbarDoesntFillEntireRow = ! toolbar.FillEntireRowResolved;


			int computedOffset = 0;
			for ( int i = 0; i < this.dockRows.Count; i++ )
			{
				DockRow dockRow = this.dockRows[i];
				if ( dockRow == null )
					continue;

				int dockRowHeight = dockRow.CachedLogicalHeight;

				// Determine whether the toolbar should be merged into the row
				// under the offset or whether a new row should be inserted
				// before or after it.

				if ( offset <= computedOffset + dockRowHeight )
				{
					// Check if this dock row contains toolbars that fill the entire row.
					//
					bool containsToolbarsThatFillEntireRow = dockRow.Toolbars[0].FillEntireRowResolved;

					int dockRowUpperHalfOffset = computedOffset + dockRowHeight / 2;
					
					bool onSameRow = isToolbarAlreadyInDockArea && i == currentRowIndex;

					bool afterSameRow = isToolbarAlreadyInDockArea && i > currentRowIndex;

					
					// The toolbar shares its own row with others. Within 2 pixels of the row's
					// near edge it splits out into a new row before this one. Past height-1 it
					// goes into a new row after this one. Otherwise it stays in this row.
					if ( ! containsToolbarsThatFillEntireRow && onSameRow && dockRow.Toolbars.Count > 1 )
					{
						// If we ended up the same line but not in the same column
						// then we want to move the toolbar to the position where the mouse is.
						// But do not add a new dock row.
						//
						int dockRowToInsertAt;
						if ( computedOffset + 2 >= offset )
						{
							insertNewRow = true;
							dockRowToInsertAt = i;
						}
						else if ( computedOffset + dockRowHeight - 1  < offset )
						{
							insertNewRow = true;
							dockRowToInsertAt = i + 1;
						}
						else
						{
							dockRowToInsertAt = i;
						}

						return dockRowToInsertAt;
					}

					if ( containsToolbarsThatFillEntireRow && ! draggedToolbarDoesntFillEntireRow )
					{
						if ( onSameRow )
						{
							return i;
						}
						else
						{
							// Fill-entire-row rows are never merged into. The upper half of the
							// row inserts before it and the lower half inserts after it. For a row
							// at 0..30, offset 10 gives i and offset 20 gives i+1.
							int rowToInsertAt = offset < dockRowUpperHalfOffset ? i : i + 1;

							insertNewRow = isToolbarAlreadyInDockArea ? rowToInsertAt != currentRowIndex : true;
							return rowToInsertAt;
						}
					}
					else if ( ! containsToolbarsThatFillEntireRow && ! draggedToolbarDoesntFillEntireRow )
					{
						// The dragged toolbar fills an entire row, so add a new row before
						// or after this one.
						//
						int rowToInsertAt = offset <= dockRowUpperHalfOffset ? i  : i + 1;

						insertNewRow = isToolbarAlreadyInDockArea ? rowToInsertAt != currentRowIndex : true;
						return rowToInsertAt;
					}
					else if ( containsToolbarsThatFillEntireRow && draggedToolbarDoesntFillEntireRow )
					{
						// If the dockrow contains toolbars that fill an entire row then add a new
						// row to account for the height of our floating toolbar.
						//
						int rowToInsertAt = offset <= dockRowUpperHalfOffset ? i  : i + 1;

						insertNewRow = isToolbarAlreadyInDockArea ? rowToInsertAt != currentRowIndex : true;
						// The toolbar lands back on its own row index, but that row is shared, so
						// it still needs a row of its own.
						if ( ! insertNewRow && this.DockRows[ currentRowIndex ].Toolbars.Count > 1 )
							insertNewRow = true;

						return rowToInsertAt;
					}
					else if ( ! containsToolbarsThatFillEntireRow && draggedToolbarDoesntFillEntireRow )
					{
						// If the dockrow doesn't contain toolbars that fill the entire row then bring
						// it forward if offset is within it. Instead of appending the
						// height of a new dockrow for our floating toolbar, merge it with this row.
						//

						if ( onSameRow )
							return i;

						int rowToInsertAt;
						// Moving down past its own row, the row it leaves may vanish, so the
						// target leans back by one. The result is clamped at 0 below.
						if ( afterSameRow )
							rowToInsertAt = computedOffset + 2 <= offset ? i : i - 1;
						else
							rowToInsertAt = computedOffset + dockRowHeight - 2 >= offset ? i : i + 1;

						if ( isToolbarAlreadyInDockArea )
							insertNewRow = rowToInsertAt != i && rowToInsertAt != currentRowIndex;
						else
							insertNewRow = true;

						if ( rowToInsertAt < 0 )
							rowToInsertAt = 0;

						return rowToInsertAt;
					}
				}

				computedOffset += dockRowHeight;
			}

			// The offset lies beyond every row, or a null row was skipped. The result is a new row
			// after the last one, or before the first one.
			insertNewRow = true;
            if (offset > computedOffset)
                return this.DockRows.Count;
            else
                return 0;
		}

		private RowCol GetToolbarPositionInDockArea( UltraToolbarBase toolbar )
		{
			for (int i = 0; i < this.DockRows.Count; i++)
			{
				DockRow rows = this.DockRows[i];
				if (rows != null)
				{
					for (int j = 0; j < rows.Toolbars.Count; j ++)
					{
						if (rows.Toolbars[j].Equals(toolbar))
							return new RowCol(i, j);
					}
				}
			}
			return new RowCol(-1, -1);
		}

		#endregion //GetRowFromOffset

		#region InitControlStyles

		private void InitControlStyles()
		{
			if (this.toolbarsManager != null)
				base.Font = this.toolbarsManager.MenuFont;

			// Set the various styles of this control
			//
			SetStyle(	ControlStyles.SupportsTransparentBackColor | 
						ControlStyles.ContainerControl |
						ControlStyles.ResizeRedraw |
						ControlStyles.UserMouse |
						ControlStyles.StandardClick |
						ControlStyles.StandardDoubleClick |
						ControlStyles.FixedHeight |
						ControlStyles.FixedWidth,
						true);

			// Selectable is off, so the area never takes focus on click, and it paints directly
			// without the built-in double buffer.
			this.SetStyle( ControlStyles.Selectable | ControlStyles.OptimizedDoubleBuffer, false );

			// By default, TabStop is set this to true for this control;
			// Change it here
			//
			base.TabStop = false;
			
			// Set background color
			//
			this.SetDockAreaColorProps();

			if ( ! this.DesignMode )
			{
				if ( isPopupArea )
					this.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuPopup;
				else
					this.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			}
		}
		#endregion //InitControlStyles

		#region OnFloatingFormClosing

		/// <summary>
		/// Closing unhooks the handler first, so that a later reparent can hook it again. Contained
		/// controls are then released before the form is disposed.
		/// </summary>
		private void OnFloatingFormClosing( object sender, System.ComponentModel.CancelEventArgs e )
		{
			((Form)sender).Closing -= this.floatingFormClosingHandler;
			this.floatingFormClosingHandler = null;

			this.ReparentContainedControls( false );
		}
		#endregion //OnFloatingFormClosing

		#region OutputToolbarDragInfo
		[ Conditional( "DEBUG_TOOLBAR_DRAG" ) ]
		private static void OutputToolbarDragInfo( string message, string category )
		{
		}
		#endregion //OutputToolbarDragInfo

		#region SnapShotToolBarLocations
		/// <summary>
		/// Taken once per drag and cleared by ClearLocationSnaphot. Only UltraToolbar elements are
		/// recorded, so other toolbar kinds leave null slots at the end of the array.
		/// </summary>
		private void SnapShotToolBarLocations()
		{
			if ( null != this.toolbarLocations )
				return;

			int totalToolbars = 0;
			foreach ( DockRow row in this.DockRows )
				totalToolbars += row.Toolbars.Count;

			this.toolbarLocations = new ToolbarLocation[ totalToolbars ];

			int ndx = 0;
            foreach (UIElement toolbarElem in this.ControlElement.ChildElements)
			{
				UltraToolbarBase toolbar = toolbarElem.GetContext( typeof( UltraToolbarBase ), false ) as UltraToolbarBase;

				UIElement element = toolbarElem;

                if (toolbar is UltraToolbar && toolbar != null)
				{
					if ( ndx < this.toolbarLocations.Length )
					{
						this.toolbarLocations[ ndx ] = new ToolbarLocation( toolbar.DockedRowInternal, toolbar, element.Rect );
						ndx++;
					}
				}
			}
		}
		#endregion SnapShotToolBarLocations

		#endregion //Private Methods

		#region Internal Methods

		#region GetParentForHiddenContainedControls
		/// <summary>
		/// Lazily creates an invisible child, placed far off-screen, to hold contained controls
		/// that are not shown. They then stay parented to this area rather than to nothing.
		/// </summary>
		internal Control GetParentForHiddenContainedControls( bool shouldCreate )
		{
			if ( null == this.parentForHiddenContainedControls && shouldCreate )
			{
				this.parentForHiddenContainedControls = new Control( );
				this.parentForHiddenContainedControls.Location = new Point( -10000, -10000 );
				this.parentForHiddenContainedControls.Visible = false;
				this.parentForHiddenContainedControls.Parent = this;
			}

			return this.parentForHiddenContainedControls;
		}
		#endregion // GetParentForHiddenContainedControls
        
		#region AccessibilityNotifyClientsInternal
		/// <summary>
		/// All accessibility notifications are dropped once the handle is gone, because WinForms
		/// needs the handle to raise them.
		/// </summary>
		internal void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID) 
		{
			if (this.IsDisposed || this.Disposing || !IsHandleCreated)
				return;

			this.AccessibilityNotifyClientsDelayed(accEvent, childID);
		}
		#endregion //AccessibilityNotifyClientsInternal

		#region AccessibilityNotifyClientsDelayed
		private void AccessibilityNotifyClientsDelayed(AccessibleEvents accEvent, int childID)
		{
			if (this.IsDisposed || this.Disposing || !IsHandleCreated)
				return;

			// Clear Pending last focused accessible object event.
			if (accEvent == accessiblePendingEventId && childID == accessiblePendingChildId)
			{
				this.accessiblePendingEventId = AccessibleEvents.HelpChange;
				this.accessiblePendingChildId = -2;
			}

			// Repeated focus events for the same object are suppressed, so that screen readers
			// don't announce the item twice.
			if (accEvent == AccessibleEvents.Focus)
			{
				// Suppress the notification if the focused object hasn't changed.
				AccessibleObject focusedAccObj = null;
				if (this.accessibleObject != null)
				{
					focusedAccObj = this.accessibleObject.GetFocused();
				}

				if (this.lastFocusedAccessibleObject != null && this.lastFocusedAccessibleObject == focusedAccObj)
					return;

				this.lastFocusedAccessibleObject = focusedAccObj;
			}

			this.AccessibilityNotifyClients(accEvent, childID);			
		}

		private delegate void AccessibilityNotifyClientsDelegate(AccessibleEvents accEvent, int childID);
		#endregion // AccessibilityNotifyClientsDelayed
        
		#region AdjustClientRect

		/// <summary>
		/// Narrows the rect by the rounded-form resize borders that the left and right areas own.
		/// Top and bottom areas drop both, the left area drops only the left border and the right
		/// area drops only the right.
		/// </summary>
		internal void AdjustClientRect( ref Rectangle clientBounds )
		{
		    UltraToolbarsManager tbManager = this.ToolbarsManager;

		    if ( null == tbManager )
		        return;

			// If the auto-hide ribbon area is rounded then don't include any resizing borders
			// into the client rect because auto-hide tabs are displayed within the resizing
			// area and the ribbon area is auto-sizing itself to fit in the width.
			//
			if ( this.IsAutoHideRibbon && ToolbarFormBorderStyle.Themed != tbManager.CurrentToolbarFormBorderStyle )
				return;

		    switch ( this.DockedPosition )
		    {
		        case DockedPosition.Top:
		        case DockedPosition.Bottom:	
				{
					RemoveResizeBordersFromRect( ref clientBounds, tbManager, true, true );
		        }
		            break;
		        case DockedPosition.Left:
		        	{
						RemoveResizeBordersFromRect( ref clientBounds, tbManager, true, false );
				}
		            break;
		        case DockedPosition.Right:
		        	{
						RemoveResizeBordersFromRect( ref clientBounds, tbManager, false, true );
					}
		            break;
		    }
		}
		#endregion //AdjustClientRect

		#region AddToolbar

		/// <summary>
		/// With restoreOldPosition, a toolbar being reshown is placed relative to its neighbours,
		/// as reported by GetRelativeHiddenToolbarInfo, rather than at its stale DockedRow.
		/// </summary>
		internal RowCol AddToolbar( UltraToolbar toolbar, bool restoreOldPosition )
		{
			// If restoreOldPosition is true then don't use DockRow and DockColumn to
			// pass to AddToolbar, but instead try to make best guess about where the
			// toolbar should be positioned.
			//
			if ( ! restoreOldPosition )
				return this.AddToolbar( toolbar, toolbar.DockedRow, toolbar.DockedColumn );

			int r = 0;
			int c = toolbar.DockedColumn;
			bool needLoop = true, exclusiveOnRow = true;
			for ( int i = 0; needLoop && i < this.DockRows.Count; i++ )
			{
				DockRow rowInfo = this.DockRows[ i ];
				
				foreach ( UltraToolbarBase tb in rowInfo.Toolbars )
				{
					UltraToolbar t = tb as UltraToolbar;
					if ( t == null )
						continue;

					if ( ! needLoop )
						break;
					
					if ( toolbar == t )
						continue;

					// Determine where the hidden toolbar lies relative to this one.
					//
					RelativeHiddenToolbarInfo rhtInfo = t.GetRelativeHiddenToolbarInfo( toolbar );
					if ( null != rhtInfo )
					{
						switch ( rhtInfo.RelativeLocation )
						{
							case RelativeHiddenToolbarLocation.HiddenToolbarIsMoreOutside:
								needLoop = false;
								// A hidden toolbar lying further out goes just before the first
								// row that has a toolbar inside it. From row 0 this gives -1,
								// which AddToolbar treats as "append a new row".
								if ( 0 == r )
									r = i - 1;
								break;
							case RelativeHiddenToolbarLocation.HiddenToolbarIsOnSameRowWithHigherColumn:
								r = i;
								c = t.DockedColumn + 1;
                                exclusiveOnRow = false;
								break;
							case RelativeHiddenToolbarLocation.HiddenToolbarIsOnSameRowWithLowerColumn:
								needLoop = false;
								r = i;
								c = t.DockedColumn;
                                exclusiveOnRow = false;
                                break;
							case RelativeHiddenToolbarLocation.HiddenToolbarIsMoreInside:
								r = i + 1;
								break;
						}
					}
				}
			}
            return this.AddToolbar(toolbar, r, c, true, exclusiveOnRow);
		}

		internal RowCol AddToolbar( UltraToolbarBase toolbar, int row, int col )
		{
            return AddToolbar(toolbar, row, col, true, false);
		}

		/// <summary>
		/// Adds a toolbar at (row,col) and returns where it actually landed. A toolbar that is
		/// already present is left alone and its current position is returned. An out-of-range row
		/// appends a new row.
		/// </summary>
		internal RowCol AddToolbar( UltraToolbarBase toolbar, int row, int col, bool refreshDockAreaSize, bool exclusiveOnRow )
		{
			RowCol rc = this.GetToolbarPositionInDockArea( toolbar );
			if ( ( rc.Row != -1 && rc.Col != -1 ) )
				return rc; //already in the collection

			DockRow dockRow = null;

			int indexOfDockedRow = -1;
			int indexOfDockedColumn = -1;
			
			// Loop until a target row is settled: an empty row, a shareable row, or a freshly
			// inserted row. InitialDockPending toolbars skip forward instead of inserting, so that
			// their saved row order is kept.
			while ( true )
			{

				// need to add a new row
				if ( row < 0 || row >= this.dockRows.Count )
				{
					dockRow = new DockRow( this );
					this.dockRows.Add( dockRow );

					indexOfDockedRow = this.dockRows.Count-1;
					break;
				}

				if ( 0 == this.dockRows[row].Toolbars.Count )
				{
					dockRow = dockRows[row];
					indexOfDockedRow = row;
					break;
				}

                // Allow toolbars that don't fill the entire row to share the row with
                // other toolbars unless the toolbar is to be placed on a row by itself.
                //
				if ( ! exclusiveOnRow && ! this.dockRows[row].Toolbars[0].FillEntireRowResolved 
					&& ( ! toolbar.FillEntireRowResolved || dockRows[ row ].Toolbars.Count <= 0 )
					&& ! ( this.toolbarsManager.Customizing &&
					  ( toolbar.Width + dockRows[ row ].TotalToolbarWidth ) > this.LogicalWidth )
					)
				{
					dockRow = this.dockRows[row];
					indexOfDockedRow = row;

					break;
				}

				// need to add a new row
				if ( toolbar.InitialDockPending )
				{
					// if this toolbar has been saved we should retain the row placement
					// as much as possible so try the next row
					//
					row++;
					continue;
				}

				dockRow = new DockRow( this );
				this.dockRows.Insert( row, dockRow );

				indexOfDockedRow = row;

				// we just inserted a row into the collection, so we 
				// need to update the row positioning in subsequent rows
				//
				for ( int i = indexOfDockedRow + 1; i < this.dockRows.Count; i++ )
				{
					DockRow row1 = this.DockRows[ i ];
					if ( null != row1 )
					{
						for ( int j = 0; j < row1.Toolbars.Count; j++ )
							row1.Toolbars[ j ].InternalSetDockedRow( i );
					}
				}
					
				break;
			}

			// clear the flag			
			if ( toolbar.InitialDockPending )
				toolbar.InitialDockPending = false;

            //Insert toolbar at the right place
            if (col > -1)
            {
                if ( col < dockRow.Toolbars.Count )
                {
                    dockRow.Toolbars.Insert(col, toolbar);
                    indexOfDockedColumn = col;
					// Inserting mid-row shifts later toolbars right, so their stored columns are
					// renumbered.
					for ( int i = indexOfDockedColumn+1; i < dockRow.Toolbars.Count; i++ )
						dockRow.Toolbars[ i ].InternalSetDockedColumn( i );
                }
                else
                {
                    dockRow.Toolbars.Add(toolbar);
                    indexOfDockedColumn = dockRow.Toolbars.Count - 1;					
                }
            }
            else
            {
                dockRow.Toolbars.Add(toolbar);
                indexOfDockedColumn = dockRow.Toolbars.Count - 1;				
            }

			toolbar.SetDockedPosition( this.dockedPosition, true);

			// We should always resize dock area regardless of whether position
			// is restored or what.
			//
			if ( refreshDockAreaSize )
				this.RefreshDockAreaSize();

			// During RepositionToolbar the remove and add are one move. Metrics, child elements
			// and the reparenting of contained controls are done once rather than torn down and
			// rebuilt.
			if ( ! this.repositioningToolbar )
			{
				// Recalculate the dimensions of the dockrow to make sure its cached dimensions
				// are correct. Otherwise children elements might not be created/positioned correctly
				//
				dockRow.CalculateMetrics();

				ControlUIElement.VerifyChildElements( true );
				this.ReparentContainedControls( toolbar, true );
			}
            
			return new RowCol( indexOfDockedRow, indexOfDockedColumn );
		}
		#endregion AddToolbar

        #region CachePaint

		/// <summary>
		/// Snapshots the current look into a bitmap that the next OnPaint draws once. This is
		/// skipped when the form uses WS_EX_COMPOSITED, and skipped for a zero size, where Bitmap
		/// would throw.
		/// </summary>
		internal void CachePaint( )
		{
			if ( ! this.IsHandleCreated )
				return;

			Form form = this.ToolbarsManager.FindForm( );

			// only cache the paint if the parent form is not composited
			//
			if ( form != null && form.IsHandleCreated )
			{
				try
				{
					// GetWindowLong returns a pointer-sized value on 64-bit, and unchecked
					// truncates it to the 32-bit style bits.
					int exStyle = unchecked((int)NativeWindowMethods.GetWindowLong( form.Handle, GWL_EXSTYLE ));
					if ( ( exStyle & WS_EX_COMPOSITED ) == WS_EX_COMPOSITED )
						return;
				}
				catch ( SecurityException )
				{
					// ignore.
				}
			}

			Size tmp = this.Size;
			if ( tmp.Width > 0 && tmp.Height > 0 )
			{
				Bitmap newCachedPaint = new Bitmap( this.Size.Width, this.Size.Height );
				Infragistics.Win.Utilities.DrawControlToBitmap( this, newCachedPaint, this.ClientRectangle );
				this.cachedPaint = newCachedPaint;
			}
		}
		#endregion // CachePaint

		#region ClearLocationSnaphot
		internal void ClearLocationSnaphot()
		{
			this.toolbarLocations = null;
		}
		#endregion ClearLocationSnaphot

		#region ClearParentForHiddenContainedControls
		internal void ClearParentForHiddenContainedControls( )
		{
			this.parentForHiddenContainedControls = null;
		}
		#endregion // ClearParentForHiddenContainedControls

		#region DirtyChildElements
		internal void DirtyChildElements()
		{			
			if ( this.IsDisposed || this.Disposing )
				return;

			this.ClearCachedPaint( );

			this.EnsureAllToolsAreVisibleWhileCustomizing( );

			this.RefreshDockAreaSize();

			// Update the docked toolbars in this area
			//
			this.SetDockAreaColorProps();
	
			this.ControlUIElement.DirtyChildElements();
		}
		#endregion //DirtyChildElements
	
		#region DockColumnIndexFromDragPoint
		/// <summary>
		/// Computes the column at which a dragged toolbar would drop within dockRowIndex. It uses
		/// the rectangles snapshotted at drag start, so that toolbars moving during the drag don't
		/// feed back into the hit test.
		/// </summary>
		internal int DockColumnIndexFromDragPoint( UltraToolbar toolbar, Point point, int dockRowIndex, int currentRowIndex, int currentColumnIndex )
		{
			Point p = this.PointToClient(point);

			if (this.DockRows.Count <= dockRowIndex)
				return 0;

			// Update flushes pending layout so that the snapshot reflects the current element
			// rectangles.
			if (null == this.toolbarLocations)
			{
				this.Update();
				this.SnapShotToolBarLocations();
			}

			int totalInsertBefore = 0;
			int previousStart = -1;
			int previousEnd = -1;
			int beforeStart = -1;
			int beforeEnd = -1;
			int afterStart = -1;
			int afterEnd = -1;
			int endRowIndex = -1;
			bool isVertical = this.IsVertical;

			// x or y value depending on if layout is horizontal or not
			int distance = isVertical ? p.Y : p.X;
			int checkDistance = isVertical ? p.X : p.Y;

			int rowStart = -1;
			int rowEnd = -1;
			
			// determine the start and end indexes for the viewable area
			//
			for (int i = 0; i < this.toolbarLocations.Length; i++)
			{
				ToolbarLocation location = this.toolbarLocations[i];

				if ( location == null )
					continue;

				// once we've located the start and have moved onto the
				// next row we are done.
				//	
				if (rowStart != -1 && location.Row != dockRowIndex)
					break;

				if (rowStart == -1 && location.Row == dockRowIndex)
					rowStart = i;

				if (rowStart != -1)
					rowEnd = i;
			}

			// rowEnd stays -1 if no snapshot entry belongs to the row, and indexing with -1 then
			// throws. Callers must pass a row that holds toolbars.
			ToolbarLocation rowEndLocation = this.toolbarLocations[rowEnd];
			Rectangle rowEndRect = rowEndLocation.OriginalRect;

			int rightMostEdge = int.MinValue;
			endRowIndex = rowEnd;

			// loop thru the visible areas
			//
			for (int i = rowStart; i <= rowEnd; i++)
			{
				ToolbarLocation location = this.toolbarLocations[i];
				Rectangle locationRect = location.OriginalRect;

				if (rightMostEdge != int.MinValue)
				{
					if ( isVertical ? rightMostEdge != locationRect.X : rightMostEdge != locationRect.Y )
						break;
					else
						endRowIndex = i;
				}
				else
				{
					bool doesRectOverlap = false;

					switch (this.DockedPosition)
					{
						case DockedPosition.Top:
							doesRectOverlap = locationRect.Bottom > checkDistance ||
								( locationRect.Y == rowEndRect.Y && locationRect.Top <= checkDistance );
							break;
						case DockedPosition.Bottom:
							doesRectOverlap = locationRect.Top < checkDistance ||
								( locationRect.Y == rowEndRect.Y && locationRect.Bottom > checkDistance );
							break;
						case DockedPosition.Left:
							doesRectOverlap = locationRect.Right > checkDistance ||
								( locationRect.X == rowEndRect.X && locationRect.Left <= checkDistance );
							break;
						case DockedPosition.Right:
							doesRectOverlap = locationRect.Left < checkDistance ||
								( locationRect.X == rowEndRect.X && locationRect.Right > checkDistance );
							break;
					}

					// if we found a location that overlaps
					// then we reset the start index to the location index
					//
					if ( doesRectOverlap )
					{
						// Toolbars on earlier visual lines count as columns before the insertion
						// point.
						totalInsertBefore = i - rowStart;

						rowStart = i;
						endRowIndex = i;

						if ( isVertical )
                            rightMostEdge = locationRect.X;
						else
                            rightMostEdge =	locationRect.Y;
					}
				}
			}

			// determine the beforeStart and beforeEnd and afterStart
			// and afterEnd values for the current row
			//	
			ToolbarLocation locationBeforeBeginIndex = null;

			for ( int i = rowStart; i <= endRowIndex; i++ )
			{
				ToolbarLocation location = this.toolbarLocations[i];

				if ( location == null || location.Row != dockRowIndex )
					continue;

				Rectangle locationRect = location.OriginalRect;
				ToolbarLocation nextLocation = null;

				if (i < endRowIndex)
				{
					if (this.toolbarLocations[i + 1] != null && this.toolbarLocations[i + 1].Row == location.Row)
						nextLocation = this.toolbarLocations[i + 1];
				}				

				if (isVertical)
				{
					beforeStart = locationRect.Top;
					beforeEnd = locationRect.Bottom;

					if (nextLocation != null)
					{
						locationRect =nextLocation.OriginalRect;
						afterStart = locationRect.Top;
						afterEnd = locationRect.Bottom;
					}
				}
				else
				{
					beforeStart = locationRect.Left;
					beforeEnd = locationRect.Right;
					if (nextLocation != null)
					{
						locationRect = nextLocation.OriginalRect;
						afterStart = locationRect.Left;
						afterEnd = locationRect.Right;
					}
				}

				// if the toolbar being dragged is this toolbar and it hasn't passed the
				// middle of the next toolbar, keep it around its current position
				//
				if (currentRowIndex == dockRowIndex && toolbar == location.Toolbar &&
					(null == nextLocation || distance < ((afterStart + ((afterEnd - afterStart) / 2)))))
				{
					if ( null != nextLocation && distance > ( ( beforeStart + afterEnd ) / 2 ) && distance > ( ( afterStart + afterEnd ) / 2 ) )
						return totalInsertBefore + 1;

					if ( null != locationBeforeBeginIndex && distance < ( ( previousStart + previousEnd ) / 2 ) && distance < ( ( previousStart + beforeEnd ) / 2 ) )
						return totalInsertBefore - 1;

					return totalInsertBefore;
				}

				// otherwise we want to figure out if it should go right after
				// this toolbar or after the next toolbar. If the mouse position is
				// in the first half of this toolbar, then we put it before it.
				//								
				if (distance < ((beforeEnd + beforeStart) / 2))
					return totalInsertBefore;
				else
				{
					locationBeforeBeginIndex = location;
					previousStart = beforeStart;
					previousEnd = beforeEnd;
					++totalInsertBefore;
				}
			}
		
			return totalInsertBefore;
		}
		#endregion //DockColumnIndexFromDragPoint

		#region DockRowIndexFromDragPoint

		/// <summary>
		/// Converts a screen point into a row index measured from the docked edge outward. Top
		/// subtracts the ribbon and navigation toolbar heights so that offset 0 is the first
		/// toolbar row, Bottom and Right measure back from the far edge, and Left drops the
		/// rounded-form resize border.
		/// </summary>
		internal int DockRowIndexFromDragPoint( Point point, UltraToolbar toolbar, int currentRowIndex, out bool insertNewRow )
		{
			Point p = this.PointToClient(point);
			int distance = int.MinValue;
			
			switch (this.dockedPosition)
			{
				case DockedPosition.Top:
					distance = p.Y; 

                    if (null != this.toolbarsManager)
                    {
						if ( this.IsRibbonVisibleInDockArea )
							distance -= this.toolbarsManager.Ribbon.Metrics.GetRibbonHeight( this.IsAutoHideRibbon );

                        if (this.IsNavigationToolbarVisibleInDockArea)
                            distance -= this.toolbarsManager.NavigationToolbar.Height;
                    }
					break;
				case DockedPosition.Bottom:
					distance = this.ClientRectangle.Bottom - p.Y; 
					break;
				case DockedPosition.Left:
					distance = p.X; 
					// exclude the resize area from the hit test distance	                	
					if (this.ContainsResizingArea)
						distance -= this.toolbarsManager.RoundedFormBorderWidth;

					break;
				case DockedPosition.Right:
					distance = this.ClientRectangle.Right - p.X; 
					break;
				default:
					distance = p.Y; 
					break;
			}
			
			int rowIndex = GetRowFromOffset(distance, toolbar, currentRowIndex, out insertNewRow );

			return rowIndex;
		}
		#endregion //DockRowIndexFromDragPoint
        
		#region DrawContainedControl

		internal void DrawContainedControl( Control controlToDraw, Graphics graphics, Rectangle rect, Rectangle clipRect, float opacity )
		{
			this.DrawControl( controlToDraw, graphics, rect, clipRect, opacity );
		}
		#endregion // DrawContainedControl
        
		#region EnsureAllToolsAreVisibleWhileCustomizing

		/// <summary>
		/// While customizing with ExpandToolbarsToDisplayAllTools, wraps any row wider than the
		/// viewable length. Overflowing toolbars move into a new row inserted just below, and that
		/// new row is examined in turn on the next pass.
		/// </summary>
		internal void EnsureAllToolsAreVisibleWhileCustomizing( )
		{
			// Floating dock areas are not affected.
			//
			if ( DockedPosition.Floating == this.DockedPosition )
				return;

			if ( null == this.toolbarsManager || ! this.toolbarsManager.Customizing
				|| ! this.toolbarsManager.CustomizeDialog.ExpandToolbarsToDisplayAllTools )
				return;

			try
			{
				Infragistics.Win.DrawUtility.BeginGraphicsCaching();

				bool change = false;

				int viewableLength = this.IsVertical ? this.ClientRectangle.Height : this.ClientRectangle.Width;

				for ( int i = 0; i < this.DockRows.Count; i++ )
				{
					DockRow row = this.DockRows[i];
					if ( null == row || row.Toolbars.Count <= 0 )
						continue;

					int logicalWidth = 0;
					int thisToolbarLogicalWidth = 0;

					for ( int j = 0; j < row.Toolbars.Count; j++ )
					{
						UltraToolbarBase toolbarBase = row.Toolbars[j];
						if ( null == toolbarBase )
							continue;

						thisToolbarLogicalWidth = toolbarBase.Width;
						// The first toolbar of a row is never split off, even if it alone is too
						// wide. Otherwise a one-toolbar row would loop forever.
						if ( logicalWidth > 0 && thisToolbarLogicalWidth + logicalWidth > viewableLength )
						{
							DockRow newRow = new DockRow( this );
							newRow.Toolbars.AddRange( row.Toolbars.GetRange( j, row.Toolbars.Count - j ) );
							row.Toolbars.RemoveRange( j, row.Toolbars.Count - j );

							this.dockRows.Insert( i + 1, newRow ); 
							change = true;

							// Reset the target position of the newRow toolbars because there is
							// no point leaving hole at the start of the row.
							// 
							for ( int k = 0; k < newRow.Toolbars.Count; k++ )
								newRow.Toolbars[k].TargetPositionInDockedRow = 0;

							break;
						}

						logicalWidth += thisToolbarLogicalWidth;

						// Record the row and column of each toolbar and refresh once below.
						// 
						toolbarBase.InternalSetDockedRow( i, false );
						toolbarBase.InternalSetDockedColumn( j, false );
					}
				}

				// Refresh the dock area only once below as opposed to doing it for each change.
				// 
				if ( change )
					this.RefreshDockAreaSize( );
			}
			finally
			{
				Infragistics.Win.DrawUtility.EndGraphicsCaching();
			}
		}

		#endregion // EnsureAllToolsAreVisibleWhileCustomizing

		#region GetToolbarAtIndex
		/// <summary>
		/// A flat index runs across rows in order. For rows with 2 and 3 toolbars, index 3 is the
		/// second toolbar of row 1. An index beyond the last toolbar gives null.
		/// </summary>
		internal UltraToolbarBase GetToolbarAtIndex(int index)
		{
			int offset = 0;
			
			foreach(DockRow rowInfo in this.DockRows)
			{
				offset = rowInfo.Toolbars.Count;
				if (index < offset)
				{
					return rowInfo.Toolbars[index];					
				}
				index -= offset;	
			}

			return null;
			
		}
		#endregion //GetToolbarAtIndex

		#region Initialize
		/// <summary>
		/// Maps the docked position onto the base Dock; Floating fills its host form.
		/// </summary>
		internal void Initialize(DockedPosition dockedPosition)
		{
			this.dockedPosition = dockedPosition;

			switch (dockedPosition)
			{
				case DockedPosition.Top:
					base.Dock = DockStyle.Top;
					break;
				
				case DockedPosition.Bottom:
					base.Dock = DockStyle.Bottom;
					break;
				
				case DockedPosition.Left:
					base.Dock = DockStyle.Left;
					break;
				
				case DockedPosition.Right:
					base.Dock = DockStyle.Right;
					break;
				
				case DockedPosition.Floating:
					base.Dock = DockStyle.Fill;
					break;
				
				default:
					throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_V2_Exception_93"), Shared.SR.GetString("LE_V2_Exception_94"));
			}
		}
		#endregion //Initialize

		#region InvalidateNonClientAreas
		
		internal void InvalidateNonClientAreas( )
		{
			if ( this.mainElement != null )
				this.mainElement.InvalidateResizeAreas( );

			if ( this.IsRibbonVisibleInDockArea )
				this.toolbarsManager.Ribbon.DirtyRibbonCaptionElement( );
		}
		#endregion // InvalidateNonClientAreas

		#region IsDragOverPoint

		// When dragging the toolbar closer to the overlapped dock area, having this
		// resolution allows for the two dock areas to merge together.
		// 
		internal bool IsDragOverPoint( Point point, UltraToolbar toolbarBeingDragged )
		{
			
			if ( this.IsDisposed || this.Disposing )
				return false;

			if ( ! this.IsHandleCreated )
				return false;
			
			Rectangle clientScreenRect = this.RectangleToScreen( this.ClientRectangle );
			
			switch ( this.dockedPosition )
			{
				case DockedPosition.Top:
				case DockedPosition.Bottom:
					clientScreenRect.Inflate( 0, 20 );
					break;
				case DockedPosition.Left:
				case DockedPosition.Right:
					clientScreenRect.Inflate( 20, 0 );
					break;
			}

			return clientScreenRect.Contains( point );
		}

		#endregion // IsDragOverPoint

		#region MakeRoomJustClickedTool

		/// <summary>
		/// Slides the toolbars of a shared row so that a tool just added to one of them fits.
		/// Toolbars after it move out by the tool's width, and those before it move in, never below
		/// 0.
		/// </summary>
		internal void MakeRoomJustClickedTool( ToolBase tool )
		{
			if ( DockedPosition.Floating == this.DockedPosition )
				return;

			UltraToolbar toolbar = tool.OwningToolbarInternal as UltraToolbar;
			if ( null == toolbar )
				return;

			if ( toolbar.DockedPosition != this.DockedPosition )
				return;

			// DockedRow is assumed to be a valid index into DockRows for a toolbar docked on this
			// side.
			DockRow row = this.DockRows[ toolbar.DockedRow ];
			if ( null == row || row.Toolbars.Count < 2 ) // need at least two
			{
				DirtyChildElements( );
				return;
			}

			int logicalWidth = tool.CalculateLogicalSizeOfToolInstanceHelper().Width;
			bool afterToolbarBeingDragged = true;

			// Walk the toolbars from the last to the first
			//
			for ( int index = row.Toolbars.Count - 1; index >= 0; index -= 1 )
			{
				UltraToolbar toolbarBase = row.Toolbars[ index ] as UltraToolbar;
				if ( toolbarBase == null )
					continue;

				if ( toolbarBase == toolbar )
				{
					afterToolbarBeingDragged = false;

					// stop unless it's the last toolbar in the row
					if ( index != row.Toolbars.Count - 1 )
						break;
				}
				//Slide all the toolbars except the owning one
				//
				else if ( toolbarBase.TargetPositionInDockedRow > 0 )
				{
					if ( afterToolbarBeingDragged )
					{
						toolbarBase.TargetPositionInDockedRow += logicalWidth;
					}
					else
					{
						// Make sure it doesn't go below 0.
						//
						toolbarBase.TargetPositionInDockedRow = System.Math.Max( 0, toolbarBase.TargetPositionInDockedRow - logicalWidth );
					}
				}
			}

			this.DirtyChildElements();
		}
		#endregion //MakeRoomJustClickedTool

        #region NavigateToolbar

		/// <summary>
		/// Maps accessibility navigation onto rows and columns. Directions are rotated for bottom,
		/// left and right areas, so that Up always heads toward the docked edge. A target column
		/// beyond a shorter row is clamped to that row's last toolbar.
		/// </summary>
		internal AccessibleObject NavigateToolbar( 
			UltraToolbarBase toolbarBase, 
			AccessibleNavigation navdir )
		{
			switch ( navdir )
			{
				case AccessibleNavigation.FirstChild:
				{
					UIElement ui = null;
					for ( int i = 0; i < toolbarBase.Tools.Count; i++ )
					{
						ToolBase tool = toolbarBase.Tools[i];
						ui = tool.UIElement;

						if ( null != ui )
						{
							Rectangle toolRect = ui.Rect;
							if (!toolRect.IsEmpty)
								return tool.AccessibilityObject;
						}
					}

					if ( toolbarBase.ShowQuickCustomizeTool )
						return toolbarBase.QuickCustomizeTool.AccessibilityObject;
					
					return null;
				}
				case AccessibleNavigation.LastChild:
				{
					if ( toolbarBase.ShowQuickCustomizeTool )
						return toolbarBase.QuickCustomizeTool.AccessibilityObject;

					UIElement ui = null;
					for ( int i = toolbarBase.Tools.Count - 1; i >= 0; i-- )
					{
						ToolBase tool = toolbarBase.Tools[i];
						ui = tool.UIElement;
						if ( null != ui )
						{
							Rectangle toolRect = ui.Rect;
							if (!toolRect.IsEmpty)
								return tool.AccessibilityObject;
						}
					}

					return null;
				}
				default:
				{
					UltraToolbar toolbar = toolbarBase as UltraToolbar;
					if ( null == toolbar )
						return null;
					if ( toolbar.DockedPosition == DockedPosition.Floating )
						return null;

					RowCol rowCol = this.GetToolbarPositionInDockArea( toolbar );
					if ( rowCol.Row < 0 || rowCol.Col < 0 )
						return null; 

					int nRows = this.DockRows.Count;
					int nCols = this.DockRows[rowCol.Row].Toolbars.Count;
					int indexOfRow = -1, indexOfCol = -1;

					// Map the navigation direction according to the docked position.
					//
					if ( navdir == AccessibleNavigation.Up )
					{
						switch ( toolbar.DockedPosition )
						{
							case DockedPosition.Bottom:
								navdir = AccessibleNavigation.Down;
								break;
							case DockedPosition.Left:
							case DockedPosition.Right:
								navdir = AccessibleNavigation.Left;
								break;
						}
					}
					else if ( navdir == AccessibleNavigation.Down )
					{
						switch ( toolbar.DockedPosition )
						{
							case DockedPosition.Bottom:
								navdir = AccessibleNavigation.Up;
								break;
							case DockedPosition.Left:
							case DockedPosition.Right:
								navdir = AccessibleNavigation.Right;
								break;
						}
					}
					else if ( navdir == AccessibleNavigation.Left )
					{
						switch ( toolbar.DockedPosition )
						{
							case DockedPosition.Left:
								navdir = AccessibleNavigation.Up;
								break;
							case DockedPosition.Right:
								navdir = AccessibleNavigation.Down;
								break;
						}
					}
					else if ( navdir == AccessibleNavigation.Right )
					{
						switch ( toolbar.DockedPosition )
						{
							case DockedPosition.Left:
								navdir = AccessibleNavigation.Down;
								break;
							case DockedPosition.Right:
								navdir = AccessibleNavigation.Up;
								break;
						}
					}

					switch ( navdir )
					{					
						case AccessibleNavigation.Up:
							if ( rowCol.Row > 0 )
							{
								indexOfRow = rowCol.Row - 1;
								indexOfCol = rowCol.Col;
							}
							break;
						case AccessibleNavigation.Down:
							if ( rowCol.Row < nRows - 1 )
							{
								indexOfRow = rowCol.Row + 1;
								indexOfCol = rowCol.Col;
							}
							break;
						case AccessibleNavigation.Left:
							if ( rowCol.Col > 0 )
							{
								indexOfRow = rowCol.Row;
								indexOfCol = rowCol.Col - 1;
							}
							break;
						case AccessibleNavigation.Right:
							if ( rowCol.Col < nCols - 1 )
							{
								indexOfRow = rowCol.Row;
								indexOfCol = rowCol.Col + 1;
							}
							break;
						case AccessibleNavigation.Next:
						{
							if ( rowCol.Col < nCols - 1 )
							{
								indexOfRow = rowCol.Row;
								indexOfCol = rowCol.Col + 1;
							}
							else
							{
								switch ( toolbar.DockedPosition )
								{
									case DockedPosition.Top:
									case DockedPosition.Left:
										if ( rowCol.Row < nRows - 1 )
										{
											indexOfRow = rowCol.Row + 1;
											indexOfCol = 0;
										}
										break;
									case DockedPosition.Bottom:
									case DockedPosition.Right:
										if ( rowCol.Row > 0 )
										{
											indexOfRow = rowCol.Row - 1;
											indexOfCol = 0;
										}
										break;
								}
							}
						}
						break;
						case AccessibleNavigation.Previous:
						{
							if ( rowCol.Col > 0 )
							{
								indexOfRow = rowCol.Row;
								indexOfCol = rowCol.Col - 1;
							}
							else
							{
								switch ( toolbar.DockedPosition )
								{
									case DockedPosition.Top:
									case DockedPosition.Left:
										if ( rowCol.Row > 0 )
										{
											indexOfRow = rowCol.Row - 1;
											indexOfCol = this.DockRows[indexOfRow].Toolbars.Count - 1;
										}
										break;
									case DockedPosition.Bottom:
									case DockedPosition.Right:
										if ( rowCol.Row < nRows - 1 )
										{
											indexOfRow = rowCol.Row + 1;
											indexOfCol = this.DockRows[indexOfRow].Toolbars.Count - 1;
										}
										break;
								}
							}
						}
						break;
					}
					
					if ( indexOfRow >= 0 && indexOfRow < nRows )
					{
						indexOfCol = System.Math.Min( System.Math.Max( 0, indexOfCol ), this.DockRows[indexOfRow].Toolbars.Count - 1 );

						return this.DockRows[indexOfRow].Toolbars[indexOfCol].AccessibilityObject;
					}

					return null;
				}
			}			
		}
		#endregion // NavigateToolbar

		#region OnBeginCustomizing
		/// <summary>
		/// A floating area hosts a single toolbar, so only its contents are refreshed. Docked areas
		/// switch every toolbar and the ribbon into customize mode and then resize.
		/// </summary>
		internal void OnBeginCustomizing()
		{
			// For popups, there is always only one toolbar
			if ( DockedPosition.Floating == this.DockedPosition )
			{
				// check for null here, since when used with the QuickCustomize tool as part of
				// a dropdown gallery this can be null.
				//
				UltraToolbarBase toolbar = this.GetToolbarAtIndex( 0 );
				if ( null != toolbar )
					toolbar.RefreshDockAreaContents();

				return;
			}

			foreach ( DockRow row in this.DockRows )
			{
				if ( null != row )
				{
					foreach ( UltraToolbarBase toolbar1 in row.Toolbars )
						toolbar1.OnCustomizeModeBegin( );
				}
			}

			if ( null != this.ControlUIElement )
				this.ControlUIElement.DirtyChildElements( true );

			if ( this.IsRibbonVisibleInDockArea && null != this.toolbarsManager )
				this.toolbarsManager.Ribbon.OnCustomizeModeBegin( );

			this.RefreshDockAreaSize();
		}
		#endregion //OnBeginCustomizing

		#region OnEndCustomizing
		internal void OnEndCustomizing()
		{
			// For popups, there is always only one toolbar
			if ( DockedPosition.Floating == this.DockedPosition )
			{
				UltraToolbarBase popupToolbar = this.GetToolbarAtIndex( 0 );
				if ( null != popupToolbar )
					popupToolbar.RefreshDockAreaContents();

				return;
			}

			// Reorder the rows and the toolbars. This is needed because
			// EnsureAllToolsAreVisibleWhileCustomizing may reshuffle
			// and place the toolbars into more suitable location.
			//
			List<UltraToolbar> toolbars = new List<UltraToolbar>( );
			for ( int i = 0; i < this.DockRows.Count; i++ )
			{
				DockRow row = this.DockRows[i];
				if ( null != row )
				{
					for ( int j = 0; j < row.Toolbars.Count; j++ )
					{
						UltraToolbar toolbar = row.Toolbars[ j ] as UltraToolbar;

						// This assumes that every toolbar in a docked row is an UltraToolbar; any
						// other kind would be null here.
						toolbar.OnCustomizeModeEnd( );
												
						toolbars.Add( toolbar );
					}
				}
			}

			toolbars.Sort( new Infragistics.Win.UltraWinToolbars.DockedRowColSortComparer( ) );

			this.DockRows.Clear( );

			int prevRow = - 1;
			DockRow newRow = null;
			for ( int i = 0; i < toolbars.Count; i++ )
			{
				UltraToolbar t = toolbars[ i ];
				if ( prevRow != t.DockedRowInternal )
				{
					prevRow = t.DockedRowInternal;
					newRow = new DockRow( this );
					DockRows.Add( newRow );
				}

				newRow.Toolbars.Add( t );
				t.InternalSetDockedRow( DockRows.Count - 1 );
				t.InternalSetDockedColumn( newRow.Toolbars.Count - 1 );
			}

			if ( null != this.ControlUIElement )
				this.ControlUIElement.DirtyChildElements( true );

			if ( this.IsRibbonVisibleInDockArea && null != this.toolbarsManager )
				this.toolbarsManager.Ribbon.OnCustomizeModeEnd( );

			if ( this.IsRibbonVisibleInDockArea && null != this.toolbarsManager )
				this.toolbarsManager.Ribbon.OnCustomizeModeEnd( );

			this.RefreshDockAreaSize();
		}
		#endregion ToggleCustomizingMode

        #region RecreateControlElement

		/// <summary>
		/// The old element's children are cleared before disposal, so that they are not disposed
		/// along with it and can be reused.
		/// </summary>
		internal void RecreateControlElement()
		{
            if (null != this.mainElement)
            {
				this.mainElement.ChildElements.Clear( );
                this.mainElement.Dispose();
                this.mainElement = null;
            }
            this.mainElement = new UltraToolbarsDockAreaUIElement( this, isPopupArea );
            this.mainElement.Rect = this.ClientRectangle;
        }
        #endregion RecreateControlElement
        
		#region RefreshDockAreaSize

		/// <summary>
		/// Sizes the control to its computed extent. The flag stops the SetBoundsCore that this
		/// assignment triggers from recomputing the same size again.
		/// </summary>
		internal void RefreshDockAreaSize()
		{
		    Size tmp = this.Size;
	        this.RefreshDockAreaSize( ref tmp );

			bool oldIsUpdatingDockAreaSize = this.isUpdatingDockAreaSize;
			try
			{
				this.isUpdatingDockAreaSize = true;
				this.Size = tmp;
			}
			finally
			{
				this.isUpdatingDockAreaSize = oldIsUpdatingDockAreaSize;
			}
		}

		/// <summary>
		/// Computes the cross-axis extent, meaning height for top and bottom and width for left and
		/// right. It sums the ribbon, the MDI menu bar, the navigation toolbar, each row's height
		/// plus padding, the designer buttons, and any rounded-form resize border. Only that
		/// dimension of currentSize is changed.
		/// </summary>
		internal void RefreshDockAreaSize( ref Size currentSize )
		{
			if ( this.IsDisposed || this.Disposing )
				return;

			UltraToolbarsManager tbManager = this.ToolbarsManager;
			if ( null != tbManager )
			{
				// Don't auto-size if the manager is initializing.
				//
				if ( tbManager.Initializing )
					return;

                if (tbManager.FormWindowState == FormWindowState.Minimized)
                    return;
			}

			// At design time, don't create the child elements before the host gets initialized.
			//
			IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
			if ( null != host && host.Loading )
				return;

			// Don't need to recalculate the size of the dock area again
			// if we set the size of the dock area to what we had calculated earlier.
			//
			if ( this.isUpdatingDockAreaSize && currentSize == this.requestedDockAreaSize )
				return;

			if ( this.toolbarsManager != null )
				base.Font = this.toolbarsManager.MenuFont;

			// If we are floating then just refresh our size for the toolbars
			//
			if ( this.DockedPosition == DockedPosition.Floating )
			{
				FloatingToolbarWindowBase window = UltraToolbarsManager.FindFormHelper( this ) as FloatingToolbarWindowBase;
				if ( null != window )
					window.SetWindowSize();

				return;
			}

			bool isVerticalDockArea = this.DockedPosition == DockedPosition.Left || this.DockedPosition == DockedPosition.Right;

			try
			{
				// invalidate the isOutermostDockArea flag since we are about
				// to enter autosizing which could effect whether the area is outermost
				this.isOutermostDockArea = DefaultableBoolean.Default;

				Infragistics.Win.DrawUtility.BeginGraphicsCaching();

				// First resize the ribbon since this could have impact on the height of the
				// ribbon area.
				//
				if ( this.IsRibbonVisibleInDockArea )
					this.toolbarsManager.Ribbon.OnRibbonContainerResized( );

				int height = 0;

				// Add up the height of the ribbon area if it's visible.
				// 
				if ( this.IsRibbonVisibleInDockArea )
					height += this.toolbarsManager.Ribbon.Metrics.GetRibbonHeight( this.IsAutoHideRibbon );

				if ( this.IsMdiParentMenuBarInDockArea )
					height += this.toolbarsManager.MdiParentMainMenuBar.Height;

				
				if (this.IsNavigationToolbarVisibleInDockArea)
				{
					// Recalculate the size of the toolbar if it's docked to top of the main form.
					//
					if (null != this.toolbarsManager && this.toolbarsManager.HasNavigationToolbar
						&& DockedPosition.Top == this.DockedPosition )
					{
						// Since this toolbar has no grip the width shouldn't include the left diff so subtract 20
						//
						Rectangle rect = this.ClientAreaRect;
						// The navigation toolbar has no grip, so 20 pixels of grip allowance are
						// taken off its width.
						int width = rect.Width - 20;

						tbManager.NavigationToolbar.AdjustToolWidths( width );
					}

					height += this.toolbarsManager.NavigationToolbar.Height;
				}

				if ( null != this.toolbarsManager && ! this.toolbarsManager.HideToolbarsResolved )
				{
					foreach ( Object row in this.DockRows  )
					{
						DockRow dockRow = row as DockRow;
						if( dockRow != null )
						{
							dockRow.CalculateMetrics( );

							height += dockRow.CachedLogicalHeight + dockRow.Padding;
						}
					}

					// The designer buttons will overrun the dock area if it's smaller than their height.
					//
					if ( this.DisplayDesignerButtons )
						height += Math.Max( this.toolbarsManager.NewToolbarButtonSize.Height, this.toolbarsManager.ShowRibbonButtonSize.Height );
				}

				// A top or bottom dock area leaves the manager's horizontal borders around its rows.
				if ( null != this.toolbarsManager && ! isVerticalDockArea )
					height += this.toolbarsManager.DockAreaHorizontal.Borders.Vertical;
				
				int resizeAreaExtent = 0;

				// Include the resize area for the outermost dock areas of a
				// form with rounded corners.
				//
				if (this.ContainsResizingArea)
				{
					if ( isVerticalDockArea )
                        resizeAreaExtent = this.toolbarsManager.RoundedFormBorderWidth;
					else if ( DockedPosition.Bottom == this.DockedPosition 
						&& this.toolbarsManager.ShouldIncludeResizeArea( DockedPosition.Bottom ) )
					{
						resizeAreaExtent = this.toolbarsManager.RoundedFormBorderWidth;
					}
				}
				else if ( null == this.toolbarsManager 
					|| ( 0 != this.InitialResizeAreaExtent 
						&& this.toolbarsManager.IsFormRounded && this.toolbarsManager.ShouldIncludeResizeArea( this.DockedPosition )
						&& this.IsOutermostDockArea ) )
					resizeAreaExtent = this.InitialResizeAreaExtent;

				this.initialResizeAreaExtent = resizeAreaExtent;		
		
				// Resize the control to match the calculated height
				//
				height += this.initialResizeAreaExtent;
				this.requestedDockAreaSize = isVerticalDockArea ? new Size( height, currentSize.Height ) : new Size( currentSize.Width, height );

				if ( isVerticalDockArea )
					currentSize.Width = height;
				else
					currentSize.Height = height;
			}
			finally
			{
				// clear the cache
				Infragistics.Win.DrawUtility.EndGraphicsCaching();
			}
		}
		#endregion // RefreshDockAreaSize
  
		#region RemoveResizeBordersFromRect
		private static void RemoveResizeBordersFromRect( 
			ref Rectangle clientBounds, UltraToolbarsManager toolbarsManager,
			bool checkLeft, bool checkRight )
		{
			// Remove the resize areas of the left and right dock areas as requested.
			//
			if ( checkLeft )
			{
				UltraToolbarsDockArea leftDockArea = toolbarsManager.GetValidDockArea( DockedPosition.Left );
				if ( null != leftDockArea && leftDockArea.ContainsResizingArea )
				{
					// The left border shifts X and reduces the width; the right border reduces the
					// width only.
					clientBounds.X = clientBounds.X + toolbarsManager.RoundedFormBorderWidth;
					clientBounds.Width = clientBounds.Width - toolbarsManager.RoundedFormBorderWidth;
				}
			}
			if ( checkRight )
			{
				UltraToolbarsDockArea rightDockArea = toolbarsManager.GetValidDockArea( DockedPosition.Right );
				if ( null != rightDockArea && rightDockArea.ContainsResizingArea )
					clientBounds.Width = clientBounds.Width - toolbarsManager.RoundedFormBorderWidth;
			}
		}
		#endregion // RemoveResizeBordersFromRect

		#region RemoveToolbar

		internal bool RemoveToolbar(UltraToolbar toolbar)
		{
            return RemoveToolbar(toolbar, true);
		}

		/// <summary>
		/// Removes the toolbar and renumbers the columns after it. If the row then empties, the row
		/// is deleted and the later row numbers are shifted.
		/// </summary>
		internal bool RemoveToolbar(UltraToolbarBase toolbar, bool refreshDockAreaSize)
		{
			// A reposition keeps the contained controls and pager, because the toolbar stays in
			// this area.
			if (!this.repositioningToolbar)
			{
				// unparent any controls
				//
				this.ReparentContainedControls( toolbar, false );
			
				// Destroy the pager since the toolbar is no longer going to be docked
				// on this dock area.
				//
				UltraToolbar toolbarEx = toolbar as UltraToolbar;
				if ( null != toolbarEx && toolbarEx.DockedPosition == this.DockedPosition )
					this.toolbarsManager.DestroyPagerControlForToolbar( toolbarEx, this );
			}

			// iterate through the dockrows finding the row
			// containing the toolbar
			//
			for (int i = 0; i < this.DockRows.Count; i++)
			{
				DockRow rows = this.DockRows[i];
				if (rows != null)
				{
					for (int j = 0; j < rows.Toolbars.Count; j ++)
					{
						if (rows.Toolbars[j].Equals(toolbar))
						{
							rows.Toolbars.RemoveAt(j);

							// update the remaining column positions
							//
							for (int k = j; k < rows.Toolbars.Count; k++)
								rows.Toolbars[k].InternalSetDockedColumn(k);

							// we need to update the CachedLogicalHeight
							// to account for our removal
							//
							int count = rows.CalculateSingleRowLogicalHeight();
							if ( 0 == count )
							{
								if ( refreshDockAreaSize )
									this.RefreshDockAreaSize();

								// if we removed the last toolbar in the row then
								// remove the row as well
								//
								if (rows.Toolbars.Count < 1)
								{
									this.DockRows.RemoveAt(i);
		
									// we removed a row from the collection, so we 
									// need to update the row values for the remaining ones.
									//
									for (int n = i; n < this.dockRows.Count; n++)
									{
										DockRow row1 = this.DockRows[n];
										if (null != row1)
										{
											for (int m = 0; m < row1.Toolbars.Count; m ++)
												row1.Toolbars[m].InternalSetDockedRow(n);
										}
									}
								}
							}
 

							return true;
						}
					}
				}
			}

			return false;
		}
		#endregion //RemoveToolbar       

		#region ReparentContainedControls

		internal void ReparentContainedControls( bool takeOwnership )
		{
			foreach ( DockRow row in this.DockRows )
			{
				foreach ( UltraToolbarBase toolbar in row.Toolbars )
				{
					this.ReparentContainedControls( toolbar, takeOwnership );
				}
			}

			if ( this.OwningMenuAgent is RibbonTabMenuAgent )
			{
				this.ReparentContainedControls( ( (RibbonTabMenuAgent)this.OwningMenuAgent ).Tab, takeOwnership );
			}
			else if ( this.OwningMenuAgent is RibbonGroupMenuAgent )
			{
				this.ReparentContainedControls( ((RibbonGroupMenuAgent)this.OwningMenuAgent).Group.Tools, takeOwnership );
			}
			else if ( this.IsRibbonVisibleInDockArea && null != this.toolbarsManager )
			{
				this.ReparentContainedControls( this.toolbarsManager.Ribbon.SelectedTab, takeOwnership );
				if ( this.toolbarsManager.Ribbon.HasTabItemToolbar )
					this.ReparentContainedControls( this.toolbarsManager.Ribbon.TabItemToolbar, takeOwnership );
			}

			// Reparent the contained controls of the navigation toolbar.
			//
			if ( this.IsNavigationToolbarVisibleInDockArea )
				this.ReparentContainedControls( this.toolbarsManager.NavigationToolbar.Tools, takeOwnership );
		}

		/// <summary>
		/// Either hands each contained-control tool's control to this area or releases it. A shared
		/// control is released only by the tool that currently holds it.
		/// </summary>
		internal void ReparentContainedControls( UltraToolbarBase toolbar, bool takeOwnership )
		{
			this.ReparentContainedControls( toolbar.Tools, takeOwnership );
		}

		internal void ReparentContainedControls( RibbonTab tab, bool takeOwnership )
		{
			if ( null != tab )
			{
				for ( int i = 0; i < tab.Groups.Count; i++ )
				{
					RibbonGroup group = tab.Groups[i];

					// Ignore the hidden and collapsed groups. Ignore the collapsed because it would
					// take ownership of the contained control for unnecessary duration.
					// 
					if ( takeOwnership && group.Layout.IsCollapsed && ! group.IsGroupPopupOpen && ! group.IsGroupPopupOpening )
						continue;

					if ( takeOwnership && ! group.VisibleResolved )
						continue;

					this.ReparentContainedControls( group.Tools, takeOwnership );
				}
			}
		}

		internal void ReparentContainedControls( ToolsCollectionBase tools, bool takeOwnership )
		{
			ReparentContainedControls( tools, takeOwnership, this );
		}

		internal static void ReparentContainedControls( ToolsCollectionBase tools, bool takeOwnership, UltraToolbarsDockArea dockArea )
		{
            foreach ( ToolBase tool in tools )
            {
                if ( tool.IsControlContainer )
				{
					// If the owning toolbar doesn't represent the tearaway toolbar of a
					// popup control container tool, then its tools are irrelevant.
					//
					if ( tool.UnderlyingTool is PopupControlContainerToolBase )
					{
						PopupControlContainerToolBase popupContainerTool = null;

						if ( tools.OwnerIsToolbar )
						{
							UltraToolbarBase owningToolbar = tools.Owner as UltraToolbarBase;
							if ( null != owningToolbar.TearawayToolOwnerInternal )
								popupContainerTool = owningToolbar.TearawayToolOwnerInternal.UnderlyingTool as PopupControlContainerToolBase;
						}

						// Ignore popup control container tools that aren't being docked on a
						// tearaway toolbar.
						//
						if ( null == popupContainerTool )
							continue;
					}

					if ( takeOwnership )
					{
						tool.SetToolWithContainedControl( true, dockArea );
					}
					else
					{
						if ( tool.ToolWithContainedControl == tool || ! tool.IsContainedControlShared )
							tool.SetToolWithContainedControl( false, null );
					}					
				}
			}
		}

		#endregion //ReparentContainedControls							

		#region RepostionToolbar

		/// <summary>
		/// Moves a toolbar within this area or into it. It returns true without work when the
		/// position is unchanged and the row arrangement already matches.
		/// </summary>
		internal bool RepositionToolbar( UltraToolbarBase toolbar, int newDockRow, int newDockColumn, bool exclusiveOnRow )
		{
			RowCol oldPos = this.GetToolbarPositionInDockArea( toolbar );
			if ( oldPos.Row == newDockRow && oldPos.Col == newDockColumn )
			{
                if (exclusiveOnRow == false && toolbar.FillEntireRowResolved == false)
                {
                    return true;
                }
                else if ( 1 == this.DockRows[ oldPos.Row ].Toolbars.Count && this.DockRows[ oldPos.Row ].Toolbars[ 0 ] == toolbar )
                {
                    return true;
                }
			}
		
			// dragging from within the dock area
			if ( oldPos.Row >= 0 )
				this.repositioningToolbar = true;

			RowCol added = new RowCol( -1, -1 );

			try
			{

                // if we are dragging below the toolbar's own single-toolbar row,
                // that row is removed so decrement the target by 1.
                //
                if (oldPos.Row >= 0 && oldPos.Row < newDockRow && this.DockRows[ oldPos.Row ].Toolbars.Count == 1)
                    newDockRow--;

				// The size is refreshed once by AddToolbar rather than here as well.
				this.RemoveToolbar( toolbar, false );
				
                added = this.AddToolbar( toolbar, newDockRow, newDockColumn, true, exclusiveOnRow );
			}
			finally
			{
				this.repositioningToolbar = false;
			}

			// sync the toolbars dock row position
			//
			toolbar.InternalSetDockedRow( added.Row );
			toolbar.InternalSetDockedColumn( added.Col );

			return true; 
		}
		#endregion //RepositionToolbar	

		#region ResetTransparentRegion
		
		internal void ResetTransparentRegion( )
		{
			if ( null != this.transparentRegion )
				this.transparentRegion.Dispose( );

			this.transparentRegion = null;
		}
		#endregion // ResetTransparentRegion

		#region SetDockAreaColorProps

		/// <summary>
		/// Pulls BackColor and ForeColor from the resolved appearance. A floating non-popup-host
		/// area with a fully transparent back color falls back to SystemColors.Control.
		/// </summary>
		internal void SetDockAreaColorProps( )
		{
			if ( this.toolbarsManager == null )
				return;

			// Get the COMPLETE resolved appearance for this object.
			//
			AppearanceData appData = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
			this.toolbarsManager.ResolveDockAreaAppearance( this, ref appData, ref flags );				

			//set the backcolor for our control object
			//
			if ( this.dockedPosition == DockedPosition.Floating )
			{
				if ( appData.BackColor.A == 0 && ! this.IsControlContainerHostForPopupMenu )
					appData.BackColor = SystemColors.Control;
			}

			Color backColor = appData.BackColor;
			// With a glass region present, alpha is dropped from the back color, because that
			// region is made transparent separately.
			if ( backColor.A < 255 && ((ISupportGlass)this).HasTransparentRegion )
				backColor = Color.FromArgb( backColor.R, backColor.G, backColor.B );

			this.BackColor = backColor;

			//set the forecolor for our control object
			//
			this.ForeColor = appData.ForeColor;

			this.AlphaBlendMode = this.toolbarsManager.AlphaBlendMode;
		}        
		#endregion // SetDockAreaColorProps

		#endregion //Internal Methods																			

		#region Interfaces
		// IDockableDockingArea

		#region PriorityLevel

		int IDockingArea.PriorityLevel
		{
			// Higher priority takes the outer position. Top is above Bottom, and both are above
			// Left and Right, so the vertical areas lie inside the horizontal ones.
			get
			{
				switch (this.DockedPosition)
				{
					// Top and bottom have different levels so that the vertical
					// areas can be outermost.
					//
					case DockedPosition.Top:
						return 650;
					case DockedPosition.Bottom:
						return 500;

					default:
						return 400;
				}
			}
		}
		#endregion //PriorityLevel
		#endregion //Interfaces

		#endregion //Methods

		#region ISupportGlass Members

		bool ISupportGlass.HasTransparentRegion
		{
			get { return null != this.transparentRegion; }
		}

		Region ISupportGlass.TransparentRegion
		{
			get { return this.transparentRegion; }
		}

		void ISupportGlass.UpdateTransparentRegion()
		{
			if (this.toolbarsManager == null ||
				!this.toolbarsManager.IsGlassSupportedResolved || 
				this.ControlUIElement == null)
			{
				this.ClearTransparentRegion();
				return;
			}

			Rectangle glassRect = this.CalculateGlassRect();
			if (glassRect != Rectangle.Empty)
			{
				this.ClearTransparentRegion();
				this.transparentRegion = new Region(glassRect);
				return;
			}

			this.ClearTransparentRegion();
		}

		#endregion

		#region CalculateGlassRect

		/// <summary>
		/// Only a top-level Form hosting the manager gets glass, and Office2013 gets none. The rect
		/// covers the ribbon caption, plus the tab row on Office2010, or the navigation toolbar and
		/// optionally the caption, or the caption alone for a top area.
		/// </summary>
		internal Rectangle CalculateGlassRect()
		{
			if ( this.toolbarsManager == null ||
				this.toolbarsManager.DockWithinContainer == null ||
				this.ControlElement == null ||
				! ( this.toolbarsManager.DockWithinContainer is Form ) )
				return Rectangle.Empty;

			if ( this.toolbarsManager.StyleResolved == ToolbarStyle.Office2013 )
				return Rectangle.Empty;

			Rectangle glassRect = Rectangle.Empty;
			Rectangle bounds = this.ControlElement.Control.Bounds;
			FormDisplayStyle displayStyle = this.toolbarsManager.FormDisplayStyleResolved;

			if ( this.toolbarsManager.HasRibbon &&
				this.toolbarsManager.Ribbon.VisibleResolved &&
				this.toolbarsManager.Ribbon.RibbonContainer != null &&
				this == this.toolbarsManager.Ribbon.RibbonContainer &&
				ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea( displayStyle ) )
			{
				int captionHeight = this.toolbarsManager.Ribbon.Metrics.CaptionAreaHeight;
				glassRect = new Rectangle( bounds.X, bounds.Y, bounds.Width, captionHeight );

				if ( this.toolbarsManager.StyleResolved == ToolbarStyle.Office2010 && this.ToolbarsManager.Ribbon.IsTabAreaVisible )
					glassRect.Height += this.toolbarsManager.Ribbon.Metrics.TabItemAreaElementHeight;
			}
			else if ( this.toolbarsManager.HasNavigationToolbar &&
				this.toolbarsManager.NavigationToolbar.VisibleResolved &&
				this == this.toolbarsManager.NavigationToolbar.NavigationToolbarContainer )
			{
				int height = this.toolbarsManager.NavigationToolbar.Height;

				if ( ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea( displayStyle ) )
					height += this.toolbarsManager.Ribbon.Metrics.CaptionAreaHeight;

				glassRect = new Rectangle( bounds.X, bounds.Y, bounds.Width, height );
			}
			else if ( ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea( displayStyle ) && this.Dock == DockStyle.Top )
			{
				int captionHeight = this.toolbarsManager.Ribbon.Metrics.CaptionAreaHeight;
				glassRect = new Rectangle( bounds.X, bounds.Y, bounds.Width, captionHeight );
			}

			return glassRect;
		}

		#endregion // CalculateGlassRect

		#region IValidatorClient Members

		bool IValidatorClient.IsValidatorSupported
		{
			get
			{
				return true;
			}
		}

		#endregion


        #region Touch Gesture Support Code

        private ToolbarsEventManager EventManager
        {
            get
            {
                if (this.toolbarsManager != null)
                {
                    return this.toolbarsManager.EventManager;
                }

                return null;
            }
        }

		internal bool GesturesEnabledResolved
		{
			get
			{
				if ( this.toolbarsManager == null )
					return false;

				return this.toolbarsManager.GesturesEnabledResolved;
			}
		}

		#region gesture methods

		int Infragistics.Win.Touch.IGestureConsumer.ConvertItemsToScrollUnits(UIElement containerElement, Orientation orientation, int items)
		{
			return GestureConsumer.ConvertItemsToScrollUnits(containerElement, orientation, items);
		}

		int Infragistics.Win.Touch.IGestureConsumer.ConvertPixelsToScrollUnits(UIElement containerElement, Orientation orientation, int pixels)
		{
			return GestureConsumer.ConvertPixelsToScrollUnits(containerElement, orientation, pixels);
		}

		Infragistics.Win.Touch.GestureInfo Infragistics.Win.Touch.IGestureConsumer.GetGestureInfo( Point clientPos )
		{
			return GestureConsumer.GetGestureInfo( this, clientPos );
		}

		bool Infragistics.Win.Touch.IGestureConsumer.StartDragSelection(UIElement containerElement, Keys modifierKeys, out IEnumerable<Infragistics.Shared.ISelectableItem> initialSelection, out Type selectableItemType)
		{
			return GestureConsumer.StartDragSelection(containerElement, modifierKeys, out initialSelection, out selectableItemType);
		}

		bool Infragistics.Win.Touch.IGestureConsumer.GesturesEnabled
		{
			get
			{
				if (this.Enabled == false)
					return false;
				return this.GesturesEnabledResolved;
			}
		}

		bool Infragistics.Win.Touch.IGestureConsumer.SupportsPressAndHold(Point clientPos)
		{
			return GestureConsumer.SupportsPressAndHold(this.toolbarsManager, clientPos);
		}

		Infragistics.Win.Touch.SupportedPanningActions Infragistics.Win.Touch.IGestureConsumer.GetSupportedPanningActions(UIElement containerElement, Point clientPos)
		{
			return GestureConsumer.GetSupportedPanningActions(containerElement, clientPos);
		}

		bool Infragistics.Win.Touch.IGestureConsumer.PerformDefaultAction(Infragistics.Win.Touch.GestureEventArgs eventArgs)
		{
			return GestureConsumer.PerformDefaultAction(eventArgs);
		}

		void Infragistics.Win.Touch.IGestureConsumer.StartGesture( Infragistics.Win.Touch.Gesture gesture )
		{
			GestureConsumer.StartGesture( this.toolbarsManager, gesture );
		}

		void Infragistics.Win.Touch.IGestureConsumer.RaiseEvent(Infragistics.Win.Touch.GestureEventIds eventId, EventArgs eventArgs)
		{
			this.RaiseGestureEventInternal(eventId, eventArgs);
		}
		#endregion


		#region Gesture event methods

		/// <summary>
		/// OnGestureQueryStatus event handler
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnGestureQueryStatus(Infragistics.Win.Touch.GestureQueryStatusEventArgs e)
		{
			// clear the current area; it is set when we getting the start gesture
			this.CurrentGestureArea = GestureAreaType.None;

			// The base handler, which raises the public event, runs only when that event is
			// enabled on the manager's event manager. The same pattern applies to the other
			// gesture overrides.
			if (this.EventManager.IsEnabled(ToolbarEventIds.GestureQueryStatus))
			{
				// Enable firing of this event
				//
				base.OnGestureQueryStatus(e);
			}
		}

		/// <summary>
		/// OnGestureStarting event handler
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnGestureStarting(Infragistics.Win.Touch.GestureStartingEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.GestureStarting))
			{
				// Enable firing of this event
				//
				base.OnGestureStarting(e);
			}

			if ( !((Infragistics.Win.Touch.IGestureConsumer)this).GesturesEnabled)
				return;

			// these should always be 'null' when we start a new gesture
			this.prevTouchPoint = null;
			this.CurrentGestureArea = GestureAreaType.None;
			this.gestureContext = null;

			// if we find a target UIElement that _supports_ gestures then
			// remember where the Location was and updated the gesture area
			UIElement gestureContainer = this.GetGestureContainerUIElement(e.Location, true);
			if (gestureContainer != null)
			{
				this.prevTouchPoint = this.PointToScreen(e.Location);

				// Starting a gesture on a pannable area closes the open popups, unless the popup
				// is the backstage or is this area's own parent.
				if (!(typeof(BackStageViewControl).IsInstanceOfType(this.toolbarsManager.CurrentPopupControl))
					&&
					this.toolbarsManager.CurrentPopupControl != this.Parent)
				{
					this.toolbarsManager.PopupManager.CloseAllPopups();
				}
			}
		}

		/// <summary>
		/// OnGestureCompleted event handler
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnGestureCompleted(Infragistics.Win.Touch.GestureCompletedEventArgs e)
		{
			// clear the gesture area
			this.CurrentGestureArea = GestureAreaType.None;
			this.gestureContext = null;

			if(this.EventManager.IsEnabled(ToolbarEventIds.GestureCompleted))
			{
				// Enable firing of this event
				//
				base.OnGestureCompleted(e);
			}
		}

		/// <summary>
		/// OnPanGesture event handler
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnPanGesture(Infragistics.Win.Touch.PanGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.PanGesture))
			{
				// Enable firing of this event
				//
				base.OnPanGesture(e);
			}

			if ( e.Handled )
				return;

			if ( !((Infragistics.Win.Touch.IGestureConsumer)this).GesturesEnabled)
				return;

			this.DoTouchScroll(e);
		}

		/// <summary>
        /// Handles the scrolling for OnPanGesture
		/// </summary>
		/// <param name="e">PanGestureEventArgs</param>
		private void DoTouchScroll( Infragistics.Win.Touch.PanGestureEventArgs e )
		{
			// Panning starts only if OnGestureStarting found a gesture container and recorded the
			// start point. Each step scrolls by the change since the last applied point.
			if (this.prevTouchPoint != null)
			{
				Point touchPoint = this.PointToScreen(e.Location);
				GestureAreaType prevGestureArea = this.CurrentGestureArea;

				switch ( prevGestureArea )
				{
					case GestureAreaType.RibbonTabItemArea:
					case GestureAreaType.RibbonGroupArea:
						{
							int xDiff = this.prevTouchPoint.Value.X - touchPoint.X;

							if (xDiff == 0)
								break;

							Infragistics.Win.UltraWinToolbars.RibbonPagerAreaUIElement pagerAreaElement = this.GetGestureContainerUIElement(this.CurrentGestureArea) as Infragistics.Win.UltraWinToolbars.RibbonPagerAreaUIElement;

							if (pagerAreaElement == null)
								break;

							pagerAreaElement.Position = pagerAreaElement.Position + xDiff;
							pagerAreaElement.DirtyChildElements(true);
							// reset the 'prevDelta' to be the current distance
							this.prevTouchPoint = touchPoint;
							e.Handled = true;
						}

						break;

					case GestureAreaType.GalleryPreviewArea:
						{
							int yDiff = this.prevTouchPoint.Value.Y - touchPoint.Y;

							if (yDiff == 0)
								break;

							GalleryPreviewItemAreaUIElement previewAreaElement = this.GetGestureContainerUIElement(this.CurrentGestureArea) as GalleryPreviewItemAreaUIElement;

							if (previewAreaElement == null)
								break;

							PopupGalleryTool galleryTool = this.gestureContext as PopupGalleryTool;

							if (galleryTool == null)
								break;

							GalleryPreviewInfo previewInfo = galleryTool.PreviewInfo;

							// convert the distance into a number of rows
							int rowDiff = yDiff / galleryTool.ItemSizeInPreviewResolved.Height;

							if (rowDiff == 0)
								break;

							int newRow = previewInfo.CurrentRow + rowDiff;
							if (newRow < 0)
								newRow = 0;
							else if (newRow >= previewInfo.TotalRows)
								newRow = previewInfo.TotalRows - 1;

							previewInfo.CurrentRow = newRow;
							this.prevTouchPoint = touchPoint;
							e.Handled = true;
						}

						break;

					case GestureAreaType.BackStage:
						{
							// In backstage, moves of 5 pixels or less on an axis are ignored. This
							// keeps a mostly vertical pan from jittering horizontally.
							int noTouchZone = 5;
							int xDiff = this.prevTouchPoint.Value.X - touchPoint.X;
							int yDiff = this.prevTouchPoint.Value.Y - touchPoint.Y;
							bool xDiffApplys = (Math.Abs(xDiff) > noTouchZone);
							bool yDiffApplys = (Math.Abs(yDiff) > noTouchZone);
							if ( xDiffApplys || yDiffApplys )
							{								
								if ( this.toolbarsManager.Ribbon.ApplicationMenu2010.MenuAgent.PopupControl 
									is BackStageViewControl )
								{
									BackStageViewControl backStage1 = this.toolbarsManager.Ribbon.ApplicationMenu2010.MenuAgent.PopupControl as BackStageViewControl;
									if (xDiffApplys)
                                    {
										Infragistics.Win.Misc.ScrollProperties sb = backStage1.ScrollPanel.HorizontalScrollProperties;
										
										int newValue = sb.Value + xDiff;
                                        if (newValue < sb.Minimum)
                                            newValue = sb.Minimum;
                                        else if (newValue  > sb.Maximum)
                                            newValue = sb.Maximum;
										sb.Value = newValue ;
                                    }
									if (yDiffApplys)
									{
										Infragistics.Win.Misc.ScrollProperties sb = backStage1.ScrollPanel.VerticalScrollProperties;

										int newValue = sb.Value + yDiff;
										if (newValue < sb.Minimum)
											newValue = sb.Minimum;
										else if (newValue > sb.Maximum)
											newValue = sb.Maximum;
										sb.Value = newValue;
									}

									this.prevTouchPoint = touchPoint;
									e.Handled = true;
								}
							}
						}
						break;
				}
			}
		}
            
		/// <summary>
        /// Gets the UIElement for the Gesture area at the specified point
		/// </summary>
		/// <param name="location">The current location in client coordinates</param>
		/// <param name="startingGesture">true if we are starting a gesture</param>
		/// <returns></returns>
		internal UIElement GetGestureContainerUIElement(Point location, bool startingGesture)
		{
            if (null == this.mainElement)
                return null;

            UIElement elementUnderPosition = this.mainElement.ElementFromPoint(location);

            if (null != elementUnderPosition)
            {
				UIElement uiElement = elementUnderPosition.GetAncestor( typeof( GalleryPreviewItemAreaUIElement ) );
				if ( null != uiElement )
				{
					if ( startingGesture )
					{
						this.CurrentGestureArea = GestureAreaType.GalleryPreviewArea;
						this.gestureContext = uiElement.GetContext( );
					}
					return uiElement;
				}

				uiElement = elementUnderPosition.GetAncestor( typeof( RibbonPagerAreaUIElement ) );
				if ( null != uiElement )
				{
					if ( startingGesture )
					{
						// A pager inside a tab page scrolls groups; any other pager scrolls tab
						// items.
						if ( uiElement.GetAncestor( typeof( RibbonTabPageUIElement ) ) != null )
							this.CurrentGestureArea = GestureAreaType.RibbonGroupArea;
						else
							this.CurrentGestureArea = GestureAreaType.RibbonTabItemArea;
					}
					return uiElement;
				}

				uiElement = elementUnderPosition.GetAncestor( typeof( BackStageMainUIElement ) );
				if ( null != uiElement )
				{
					if ( startingGesture )
					{
						this.CurrentGestureArea = GestureAreaType.BackStage;
					}
					return uiElement;
				}
			}

            if (startingGesture)
            {
                this.CurrentGestureArea = GestureAreaType.None;
                this.gestureContext = null;
            }

            return null;
		}

		/// <summary>
		/// Returns the ui element for the specified CurrentGestureArea
		/// </summary>
		/// <param name="gestureArea"></param>
		/// <returns></returns>
        private UIElement GetGestureContainerUIElement(GestureAreaType gestureArea)
		{
			if (null == this.mainElement)
				return null;

			if (gestureArea == GestureAreaType.None)
				return null;

			if (this.toolbarsManager == null)
				return null;

			UIElement uiElement = null;

			switch (gestureArea)
			{
				case GestureAreaType.RibbonGroupArea:
				case GestureAreaType.RibbonTabItemArea:
				case GestureAreaType.GalleryPreviewArea:
					{
						if (this.IsRibbonVisibleInDockArea == false && this.isPopupArea == false)
							return null;

						UIElement container = this.ControlUIElement;
						if (container == null)
							return null;

						switch (gestureArea)
						{
							case GestureAreaType.RibbonTabItemArea:
							{
								UIElement tabArea = container.GetDescendant(typeof(Infragistics.Win.UltraWinToolbars.RibbonTabItemAreaUIElement));
		
								if (tabArea == null)
									return null;

								uiElement = tabArea.GetAncestor( typeof( Infragistics.Win.UltraWinToolbars.RibbonPagerAreaUIElement ) );

								return uiElement;
							}
							case GestureAreaType.RibbonGroupArea:
							{
								UIElement tabPage = container.GetDescendant(typeof(RibbonTabPageUIElement));
		
								if (tabPage == null)
									return null;

								uiElement = tabPage.GetDescendant( typeof( RibbonPagerAreaUIElement ) );

								return uiElement;
							}
							case GestureAreaType.GalleryPreviewArea:
							{
								return container.GetDescendant(typeof(GalleryPreviewItemAreaUIElement), this.gestureContext);
							}
							default:
								Debug.Assert(false);
								return null;
						}
					}
				case GestureAreaType.MenuArea:
					return uiElement;
				default:
					Debug.Assert(false);
					return null;
			}
		}

		/// <summary>
		/// Keeps track of the current gesture area
		/// </summary>
		private GestureAreaType CurrentGestureArea
		{
			get
			{
				return this.currentGestureArea;
			}
			set
			{
				// The manager's GestureInProgress follows this area's state, and is set only when
				// the area actually changes.
				if (this.currentGestureArea != value)
				{
					this.currentGestureArea = value;
                    if (this.toolbarsManager != null)
                        this.toolbarsManager.GestureInProgress = (this.currentGestureArea != GestureAreaType.None);
				}
			}
		}

		/// <summary>
		/// OnZoomGesture event handler
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnZoomGesture(Infragistics.Win.Touch.ZoomGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.ZoomGesture))
			{
				// Enable firing of this event
				//
				base.OnZoomGesture(e);
			}
		}

		/// <summary>
		/// OnRotateGesture event handler
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnRotateGesture(Infragistics.Win.Touch.RotateGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.RotateGesture))
			{
				// Enable firing of this event
				//
				base.OnRotateGesture(e);
			}
		}

		/// <summary>
		/// OnPressAndTapGesture event handler
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnPressAndTapGesture(Infragistics.Win.Touch.PressAndTapGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.PressAndTapGesture))
			{
				// Enable firing of this event
				//
				base.OnPressAndTapGesture(e);
			}
		}

		/// <summary>
		/// OnTwoFingerTapGesture event handler
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnTwoFingerTapGesture(Infragistics.Win.Touch.TwoFingerTapGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.TwoFingerTapGesture))
			{
				// Enable firing of this event
				//
				base.OnTwoFingerTapGesture(e);
			}
		}

		/// <summary>
		/// OnPressAndHoldGesture event handler
		/// </summary>
		/// <param name="e"></param>
		protected internal override void OnPressAndHoldGesture(Infragistics.Win.Touch.PressAndHoldGestureEventArgs e)
		{
			if (this.EventManager.IsEnabled(ToolbarEventIds.PressAndHoldGesture))
			{
				// Enable firing of this event
				//
				base.OnPressAndHoldGesture(e);
			}
		}
		#endregion

		/// <summary>
		/// OnTouchProviderRegistrationChanged event handler
		/// </summary>
		/// <param name="touchProvider"></param>
		/// <param name="touchProviderListVersion"></param>
		protected internal override void OnTouchProviderRegistrationChanged(Infragistics.Win.Touch.ITouchProvider touchProvider, int touchProviderListVersion)
		{
			this.toolbarsManager.OnTouchModeChanged();
			base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
		}

		/// <summary>
		/// OnTouchProviderStateChange event handler
		/// </summary>
		/// <param name="invalidate"></param>
		protected internal override void OnTouchProviderStateChange(bool invalidate)
		{
			this.toolbarsManager.OnTouchModeChanged();
			base.OnTouchProviderStateChange(invalidate);
		}

        internal void RaiseGestureEventInternal( Infragistics.Win.Touch.GestureEventIds eventId, EventArgs eventArgs )
        {
            switch ( eventId )
            {
            case Infragistics.Win.Touch.GestureEventIds.GestureQueryStatus:
                this.OnGestureQueryStatus( eventArgs as Infragistics.Win.Touch.GestureQueryStatusEventArgs );
                break;
            case Infragistics.Win.Touch.GestureEventIds.GestureStarting:
                this.OnGestureStarting( eventArgs as Infragistics.Win.Touch.GestureStartingEventArgs );
                break;
            case Infragistics.Win.Touch.GestureEventIds.PanGesture:
                this.OnPanGesture( eventArgs as Infragistics.Win.Touch.PanGestureEventArgs );
                break;
            case Infragistics.Win.Touch.GestureEventIds.ZoomGesture:
                this.OnZoomGesture( eventArgs as Infragistics.Win.Touch.ZoomGestureEventArgs );
                break;
            case Infragistics.Win.Touch.GestureEventIds.RotateGesture:
                this.OnRotateGesture( eventArgs as Infragistics.Win.Touch.RotateGestureEventArgs );
                break;
            case Infragistics.Win.Touch.GestureEventIds.PressAndTapGesture:
                this.OnPressAndTapGesture( eventArgs as Infragistics.Win.Touch.PressAndTapGestureEventArgs );
                break;
            case Infragistics.Win.Touch.GestureEventIds.TwoFingerTapGesture:
                this.OnTwoFingerTapGesture( eventArgs as Infragistics.Win.Touch.TwoFingerTapGestureEventArgs );
                break;
            case Infragistics.Win.Touch.GestureEventIds.PressAndHoldGesture:
                this.OnPressAndHoldGesture( eventArgs as Infragistics.Win.Touch.PressAndHoldGestureEventArgs );
                break;
            case Infragistics.Win.Touch.GestureEventIds.GestureCompleted:
                this.OnGestureCompleted( eventArgs as Infragistics.Win.Touch.GestureCompletedEventArgs );
                break;
            default:
                Debug.Assert( false, "Unknown Gesture event type:" + eventId.ToString() );
                break;
            }
        }

		#region GestureAreaType

		internal enum GestureAreaType
		{
			None = 0,
			RibbonTabItemArea = 1,
			RibbonGroupArea = 2,
			MenuArea = 3,
			GalleryPreviewArea = 4,
			BackStage = 5,
		}

		#endregion // GestureAreaType

        #endregion // Touch Gesture Support Code

		#region UIA

		/// <summary>
		/// Returns a System.Windows.Automation.Provider.IRawElementProviderFragment implementation for this UIElement if one exists. 
		/// </summary>
		/// <param name="context">The context object for this UIA request.</param>
		/// <returns>An instance of a IRawElementProviderFragment implementation or null.</returns>
		protected override System.Windows.Automation.Provider.IRawElementProviderFragment CreateUIAutomationProvider(object context)
		{
			if (context == this)
				return new UltraToolbarsDockAreaUIAutomationProviderStub(this).Provider;

			return base.CreateUIAutomationProvider(context);
		}

		/// <summary>
		/// Defines the UltraToolbarsDockArea UI Automation Provider
		/// </summary>
		protected class UltraToolbarsDockAreaUIAutomationProviderStub  : UltraControlBase.UltraControlUIAProviderStub
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="UltraToolbarsDockAreaUIAutomationProviderStub"/> class for the given <see cref="UltraToolbarsDockArea"/>
			/// </summary>
			/// <param name="ultraToolbarsDockArea"></param>
			internal UltraToolbarsDockAreaUIAutomationProviderStub(UltraToolbarsDockArea ultraToolbarsDockArea) : base(ultraToolbarsDockArea)
			{
			}

			#region Base Class Overrides

			/// <summary>
			/// Retrieves the element that represents the control at the specified point
			/// </summary>
			/// <param name="clientPoint"></param>
			public override System.Windows.Automation.Provider.IRawElementProviderFragment ElementProviderFromPoint( Point clientPoint )
			{
				System.Windows.Automation.Provider.IRawElementProviderFragment provider = base.ElementProviderFromPoint( clientPoint );

				if ( provider == null )
					return null;

				Infragistics.Win.UIAutomation.IAutomationProviderFromPoint providerFromPoint = Infragistics.Win.UIAutomation.Utilities.GetStub(provider) as Infragistics.Win.UIAutomation.IAutomationProviderFromPoint;

				while (providerFromPoint != null)
				{
					System.Windows.Automation.Provider.IRawElementProviderFragment nextProvider = providerFromPoint.AutomationProviderFromPoint(clientPoint);

					if (nextProvider == null)
						break;

					provider = nextProvider;
			
					providerFromPoint = Infragistics.Win.UIAutomation.Utilities.GetStub(provider) as Infragistics.Win.UIAutomation.IAutomationProviderFromPoint;
				}

				return provider;
			}

			/// <summary>
			/// Returns the ControlType 
			/// </summary>
			/// <returns></returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				return System.Windows.Automation.ControlType.Pane;
			}

			#endregion //Base Class Overrides

			#region Private Properties
			private UltraToolbarsDockArea UltraToolbarsDockArea
			{
				get
				{
					return this.UltraControl as UltraToolbarsDockArea;
				}
			}

			private UltraToolbarsManager UltraToolbarsManager 
			{
				get
				{
					return this.UltraToolbarsDockArea.ToolbarsManager;
				}
			}
            #endregion //Private Properties
		}
		#endregion UIA

		#region DockAreaSubClasser

		[System.Runtime.InteropServices.ComVisible( false )]
		[ System.Security.SuppressUnmanagedCodeSecurity ]
		[System.Security.SecurityCritical]
		private class DockAreaSubClasser : ControlNativeWindow
		{
			private const int WM_MOUSEACTIVATE = 0x21;
			private const int WM_NCHITTEST = 0x84;
			private const int MA_NOACTIVATE = 3;
			private const int HTTRANSPARENT = -1;
			private const int HTCLIENT = 1;
			private const int HTCAPTION = 2;
			private const int HTSYSMENU = 3;

			UltraToolbarsDockArea dockArea;

			bool active = false;

			internal DockAreaSubClasser(UltraToolbarsDockArea	dockArea) : base( dockArea ) 
			{
				this.dockArea = dockArea;
			}

			public override void Activate()
			{
				active = true;
				base.Activate ();
			}

			public override void Deactivate()
			{
				active = false;
				base.Deactivate ();
			}

			[SecurityPermissionAttribute( SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
			protected override void WndProc (ref System.Windows.Forms.Message m)
			{
				// Messages are intercepted only while the native hook is active. Otherwise
				// everything goes to the default window procedure.
				if ( active )
				{
					switch ( m.Msg )
					{
						case WM_MOUSEACTIVATE:
						{						
							// While the owning form is active, clicks do not activate this window,
							// so focus stays in the form's active control.
							if ( null != this.dockArea.toolbarsManager &&
								this.dockArea.toolbarsManager.IsFormActiveInternal
								)
							{
								m.Result = new IntPtr( MA_NOACTIVATE );
								return; 
							}
						}
						break;

						case WM_NCHITTEST:
						{
							// The popup control container host lets the hit test pass through.
							// 
							if ( this.dockArea.IsControlContainerHostForPopupMenu )
							{
								m.Result = new IntPtr( HTTRANSPARENT );
								return;
							}

							// Call default window proc first
							//
							base.WndProc( ref m );

							// Capture NCHITTEST messages here and adjust for the the rounded corners.
							//
							if ( null != this.dockArea.toolbarsManager && DockedPosition.Floating != this.dockArea.dockedPosition && this.dockArea.toolbarsManager.IsFormRounded )
							{
								Point pt = dockArea.PointToClient( ToolbarsManagerUtilities.PointFromLParam( m.LParam ) );
								UIElement element = ((IUltraControlElement)this.dockArea).MainUIElement.ElementFromPoint( pt, true );

								if ( null != element )
								{
									int hitTestCode = element.GetNonClientHitTestCode( pt );

									// If there is a valid non-client area code, let the form handle it.
									//
									if ( HTCLIENT != hitTestCode )
									{
										Form tbForm = this.dockArea.toolbarsManager.DockWithinContainer as Form;

										if ( 
											HTCAPTION == hitTestCode 
											|| HTSYSMENU == hitTestCode
											|| ( null != tbForm && FormWindowState.Normal == tbForm.WindowState ) )
										{
											// Set the lastNCHitTestCode so the proper coordinates can be constructed
											// during the ResizeForm mouse events.
											//
											this.dockArea.toolbarsManager.LastNCHitTestCode = hitTestCode;

											m.Result = new IntPtr( HTTRANSPARENT );
										}
									}
								}
							}
						}
						// Every WM_NCHITTEST path has already set m.Result, so the message must
						// not reach the base procedure a second time.
						return;
					}
				}

				base.WndProc (ref m);
			}
		}
		#endregion // DockAreaSubClasser
	}
}
