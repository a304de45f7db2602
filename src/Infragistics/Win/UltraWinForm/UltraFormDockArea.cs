using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;


using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinForm
{
	/// <summary>
	/// Represents a dockable area in an <see cref="UltraFormManager"/> that can hold either toolbars or user controls. 
	/// </summary>
	/// <remarks>
	/// 	<para class="note"><b>Note:</b>		
	/// While you can add a control that is derived from the base Windows Forms <b>Control</b> class
	/// and that is docked at Top, Left, Right, or Bottom to the drop area using the <see cref="FormManager"/>
	/// property, we recommend that you use <see href="Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea.html">UltraToolbarsDockArea</see> instead because it provides more features and has better support in general for toolbar functionality.
	///		</para>
	/// </remarks>
	/// <seealso cref="UltraFormManager"/>
	/// <seealso cref="DockedPosition"/>
	/// <seealso cref="UltraFormAreaPositions"/>
	[ToolboxItem(false)]
	[Designer("Infragistics.Win.UltraWinForm.Design.UltraFormDockAreaDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	public class UltraFormDockArea : UltraControlBase, Infragistics.Win.UltraWinDock.IDockingArea, IUltraControl, ISupportGlass
	{
		private UltraFormDockAreaUIElement mainElement;
		private UltraFormManager formManager;
		private DockedPosition dockedPosition = DockedPosition.None;
		private bool isPopupArea;

		private AccessibleObject   accessibleObject;
		private AccessibleObject   lastFocusedAccessibleObject;
		private AccessibleEvents   accessiblePendingEventId = AccessibleEvents.HelpChange;
		private int                accessiblePendingChildId = -2;

		private object             subclasser;

		private bool               isUpdatingDockAreaSize;

		private DefaultableBoolean isOutermostDockArea = DefaultableBoolean.Default;



		private int	initialResizeAreaExtent = 0;

		private System.Drawing.Size	requestedDockAreaSize = new System.Drawing.Size(-1,-1);
		private System.Drawing.Region transparentRegion = null;
		private System.Drawing.Bitmap cachedPaint = null;

		

		private System.Nullable<System.Drawing.Rectangle> newBounds = null;

		private bool isControlContainerHostForPopupMenu = false;


		private System.Windows.Forms.Control parentForHiddenContainedControls = null;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="UltraFormDockArea"/> class.
		/// </summary>
		public UltraFormDockArea()
		{
			this.InitControlStyles();
		}

		/// <summary>
		/// Initializes a new instance of <see cref="UltraFormDockArea"/> class.
		/// </summary>
		/// <param name="dockedPosition">Specifies the position in the form for the dock area.</param>
		public UltraFormDockArea(DockedPosition dockedPosition)
		{
			this.InitControlStyles();
			this.Initialize(dockedPosition);
		}

		internal UltraFormDockArea(DockStyle dockStyle)
		: this(dockStyle, false) {}

		internal UltraFormDockArea(DockStyle dockStyle, bool isControlContainerHostForPopupMenu)
		{
			this.InitControlStyles();
			this.dockedPosition = DockedPosition.None;
			this.isControlContainerHostForPopupMenu = isControlContainerHostForPopupMenu;
			base.Dock = dockStyle;
			this.isPopupArea = true;
		}

		#endregion //Constructors

		#region CreateAccessibilityInstance

		/// <summary>
		/// Retrieves the AccessibleObject assigned to the control.
		/// </summary>
		/// <returns><b>AccessibleObject</b> assigned to the <see cref="UltraFormDockArea"/>.</returns>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			// Without a form manager no accessible object is created and null is returned.
			if (this.formManager == null)
				return null;

			this.accessibleObject = this.formManager.CreateAccessibilityInstance(this);
			return this.accessibleObject;
		}

		#endregion //CreateAccessibilityInstance

		#region Dispose

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="UltraFormDockArea"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.ClearCachedPaint();
				this.ClearTransparentRegion();
			}

			base.Dispose(disposing);
		}

		#endregion //Dispose

		#region Dock

		/// <summary>
		/// Returns or sets which edges of the parent control that the control is bound to and how it is resized with the parent.
		/// </summary>
		/// <remarks>
		///	<para class="body">This property is not available for the <see cref="UltraFormDockArea"/> 
		/// because the dock style is determined by the <see cref="UltraFormAreaPositions"/> class.
		///	</para>
		/// </remarks>
		/// <exception cref="NotSupportedException">The <see cref="Dock"/> property is not supported.</exception>
		/// <seealso cref="UltraFormDockArea"/>
		/// <seealso cref="UltraFormDockArea.FormManager"/>
		/// <seealso cref="UltraFormAreaPositions"/>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new DockStyle Dock
		{
			get
			{
				return base.Dock;
			}
			set
			{
				throw new NotSupportedException(SR.GetString("LE_V2_Exception_89"));
			}
		}

		#endregion //Dock

		#region Font

		/// <summary>
		/// Not Implemented
		/// </summary>
		/// <seealso cref="UltraFormDockArea"/>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public new System.Drawing.Font Font { get { return base.Font; } set { } }

		#endregion //Font

		#region OnCreateControl

		/// <summary>
		/// Invoked when the <see cref="UltraFormDockArea"/> is initialized.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			this.CreateSubclasser();
		}

		#endregion //OnCreateControl

		#region OnLocationChanged

		/// <summary>
		/// Invokes when the Location property changes. 
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnLocationChanged(EventArgs e)
		{
			// The cached outermost flag is cleared so it is recomputed after the move. The earlier
			// value is kept so a real change can be detected.
			DefaultableBoolean prevValUL = this.isOutermostDockArea;
			this.isOutermostDockArea = DefaultableBoolean.Default;

			base.OnLocationChanged(e);

			// Only a change in the outermost state of a rounded form requires a repaint of every
			// element. The repaint is posted with BeginInvoke so it runs after the layout pass
			// that caused the move has finished.
			if ( prevValUL != DefaultableBoolean.Default &&
				this.IsOutermostDockArea != (prevValUL == DefaultableBoolean.True) &&
				this.IsHandleCreated &&
				!this.Disposing &&
				this.formManager != null &&
				this.formManager.Initialized &&
				this.formManager.IsFormRounded)
			{
				this.BeginInvoke( new MethodInvoker( this.formManager.DirtyAllElements ));
			}
		}

		#endregion OnLocationChanged

		#region OnMouseDown

		/// <summary>
		/// Invokes when the dock area receives a mouse down even
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
		}

		#endregion //OnMouseDown

		#region OnPaint

		/// <summary>
		/// Invoked when the <see cref="UltraFormDockArea"/> is drawn.
		/// </summary>
		/// <param name="pe">A <b>PaintEventArgs</b> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// A cached bitmap is drawn once in place of a normal paint and then discarded. The
			// Invalidate call then forces a real paint straight after.
			if (this.cachedPaint != null)
			{
				pe.Graphics.DrawImageUnscaled(this.cachedPaint, Point.Empty);
				this.ClearCachedPaint();
				this.Invalidate();
			}
			else
			{
				// Make sure the back color is set properly
				this.SetDockAreaColorProps();
				base.OnPaint( pe );
			}
		}

		/// <summary>
		/// Called when the control is resized.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// The transparent glass region depends on the bounds, so it is rebuilt on every resize
			// and then repainted.
			ISupportGlass isgIface = this;
			isgIface.UpdateTransparentRegion();
			if (isgIface.HasTransparentRegion)
				this.Invalidate(isgIface.TransparentRegion);
			
			// While a rounded form is being resized, the area is painted at once instead of
			// waiting for a later WM_PAINT.
			if (this.formManager != null && this.formManager.IsInResize && this.formManager.IsFormRounded)
				this.Update();
		}

		#endregion //OnPaint

		#region SetBoundsCore

		/// <summary>
		/// Overridden. Performs the work of setting the specified bounds of this control.
		/// </summary>
		/// <param name="x">The new <see cref="Control.Left" /> property value of the control.</param>
		/// <param name="y">The new <see cref="Control.Top" /> property value of the control.</param>
		/// <param name="width">The new <see cref="Control.Width" /> property value of the control.</param>
		/// <param name="height">The new <see cref="Control.Height" /> property value of the control.</param>
		/// <param name="specified">A bitwise combination of the <see cref="BoundsSpecified"/> values.</param>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// SetBoundsCore can run again from inside RefreshDockAreaSize or the base call. The
			// outer value is saved here and restored in the finally block, so ClientAreaRect only
			// sees the pending bounds while this call is running.
			System.Drawing.Rectangle? prevNewBounds = this.newBounds;

			try
			{
				// cache the new bounds (if specified)
				this.newBounds = new System.Drawing.Rectangle(x,y,width,height);

				// BoundsSpecified.None is what a plain Size or Bounds assignment passes, so it is
				// treated as a size change too. A location-only change keeps whatever width and
				// height were passed in.
				if ((BoundsSpecified.Size & specified) != 0 ||
					specified == BoundsSpecified.None)
				{
					Size newSize = new Size(width, height);

					this.RefreshDockAreaSize(ref newSize);

					// when docked at bottom or right we need to adjust the
					// x and y if the width or height gets changed
					//
					if (this.DockedPosition == DockedPosition.Bottom)
						y -= (newSize.Height - height);
					else if (this.DockedPosition == DockedPosition.Right)
						x -= (newSize.Width - width);
					
					width = newSize.Width;
					height = newSize.Height;
				}

				base.SetBoundsCore(x,y,width,height,specified);
			}
			finally
			{
				this.newBounds = prevNewBounds;
			}
		}

		#endregion //SetBoundsCore

		#region TabIndex

		/// <summary>
		/// Indicates the tab order of the <see cref="UltraFormDockArea"/> with respect to other controls on the form.
		/// </summary>
		/// <seealso cref="TabStop"/>
		[ Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public new int TabIndex { get{ return base.TabIndex; } set{ throw new NotSupportedException( SR.GetString("LE_V2_Exception_90") ); } }
		
		/// <summary>
		/// This method is invoked by the Designer to see if the TabIndex should be serialized.
		/// </summary>
		/// <seealso cref="TabIndex"/>
		protected bool ShouldSerializeTabIndex() { return false; }

		#endregion //TabIndex

		#region TabStop

		/// <summary>
		/// Indicates whether a user can use the TAB key to give the focus to the control.  If false, user will not tab to the control, and if true, tabbing will include the control.
		/// </summary>
		[ Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public new bool TabStop { get{ return false; } set{ throw new NotSupportedException( SR.GetString("LE_V2_Exception_91") ); } }
		
		/// <summary>
		/// This method is invoked by the Designer to see if the TabStop should be serialized.
		/// </summary>
		/// <seealso cref="TabStop"/>
		protected bool ShouldSerializeTabStop() { return false; }

		#endregion //TabStop

		#region Properties

		#region ControlUIElement


		/// <summary>
		/// Gets the main element for the control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// The main element is created lazily and only once a form manager exists. Until
				// then this property returns null.
				if (this.mainElement == null && 
					this.formManager != null )
					this.mainElement = new UltraFormDockAreaUIElement(this, this.isPopupArea);

				return this.mainElement;
			}
		}

		#endregion //ControlUIElement

		#region FormManager



		/// <summary>
		/// Returns or sets the UltraFormManager for this form.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] 
		[ EditorBrowsable(EditorBrowsableState.Never), Browsable(false) ]
		public UltraFormManager FormManager 
		{
			get 
			{
				return this.formManager; 
			}
			set
			{
				// A dock area can belong to only one form manager. Setting a different non-null
				// manager throws, while setting null detaches the area and disposes its main
				// element.
				if (value != null && this.formManager != null && this.formManager != value)
					throw new NotSupportedException( SR.GetString("LE_V2_Exception_92") );
            
				this.formManager = value;

				if (this.formManager != null)
				{
					// Call internal initialization methods.
					this.SetDockAreaColorProps();
					this.formManager.DockAreaInitialized( this );
					this.RefreshDockAreaSize();
				}
				else
				{
					if (this.mainElement != null)
					{
						this.mainElement.Dispose();
						this.mainElement = null;
					}
				}
			}
		}

		/// <summary>
		/// This method is invoked by the Designer to see if the FormManager should be serialized.
		/// </summary>
		/// <seealso cref="UltraFormManager"/>
		protected bool ShouldSerializeFormManager() 
		{ 
			return this.formManager != null; 
		}

		#endregion // FormManager

		#region DockedPosition

		/// <summary>
		/// Returns or sets the value specifying where the UltraFormDockArea is docked within its parent form.
		/// </summary>
		/// <remarks>
		///	<para class="body">Note that the UltraFormDockArea must be placed as a Control on the form associated with the UltraFormManager. The layout is specified via a <see cref="DockedPosition"/> enumeration. The specified DockedPosition enumeration must be unique for each UltraFormDockArea that is associated with the same UltraFormManager.</para>
		///	</remarks>
		/// <seealso cref="UltraFormManager"/>
		/// <seealso cref="UltraFormDockArea"/>
		/// <seealso cref="UltraFormAreaPositions"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] 
		[ EditorBrowsable(EditorBrowsableState.Never), Browsable(false) ]
		public DockedPosition DockedPosition 
		{
			get 
			{ 
				return this.dockedPosition; 
			}
			set
			{
				this.dockedPosition = value; 
				
				this.Initialize(this.dockedPosition);
			}
		}

		/// <summary>
		/// This method is invoked by the Designer to see if the DockedLocation should be serialized.
		/// </summary>
		/// <seealso cref="UltraFormDockArea"/>
		protected bool ShouldSerializeDockedLocation() 
		{ 
			return true; 
		}

		#endregion //DockedPosition

		#region InitialResizeAreaExtent

		/// <summary>
		/// Gets/sets the width of the initial AREA that users see in between the form's border and this dock area.
		/// </summary>
		/// <seealso cref="UltraFormDockArea"/>
		/// <seealso cref="UltraFormManager.DockAreas"/>
		/// <seealso cref="UltraFormManager.BorderStyle"/>
		[ Browsable(false) ]

		[ DefaultValue(0) ]
		public int InitialResizeAreaExtent
		{
			get { return this.initialResizeAreaExtent; }
			set { this.initialResizeAreaExtent = value; }
		}

		#endregion //InitialResizeAreaExtent

		#region IsVertical

		/// <summary>
		/// Returns true if the dock area is vertical i.e. it is docked to
		/// the right or left
		/// </summary>
		public bool IsVertical { get { return this.DockedPosition == DockedPosition.Left || this.DockedPosition == DockedPosition.Right; } }
		#endregion //IsVertical

		#region UIRole

		/// <summary>
		/// Returns the <see cref="UIRole"/> that is associated with this element.
		/// </summary>
		/// <remarks>
		/// The element will be styled according to the <b>UIRole</b> it is associated with.
		/// </remarks>
		[Browsable(false), 
		
		
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{ 
				UltraFormManager formManager = this.formManager;

				if (formManager == null)
					return null;

				UltraFormStyleUtils.Role uiRole;
        
				switch (this.dockedPosition)
				{
					case DockedPosition.Top:
						uiRole = UltraFormStyleUtils.Role.UltraFormDockAreaTop;
						break;
					case DockedPosition.Bottom:
						uiRole = UltraFormStyleUtils.Role.UltraFormDockAreaBottom;
						break;
					case DockedPosition.Left:
						uiRole = UltraFormStyleUtils.Role.UltraFormDockAreaLeft;
						break;
					case DockedPosition.Right:
						uiRole = UltraFormStyleUtils.Role.UltraFormDockAreaRight;
						break;
					case DockedPosition.None:
					default:
						uiRole = UltraFormStyleUtils.Role.UltraFormDockArea;
						break;
				}

				return UltraFormStyleUtils.GetRole(formManager, uiRole);
			}
		}

		#endregion // UIRole

		#region Internal Properties

		#region ClientAreaRect

		internal System.Drawing.Rectangle ClientAreaRect
		{
			get
			{
				Rectangle bounds, client;
				
				if (!this.newBounds.HasValue)
				{
					// Use the ClientRectangle of the control instead of the ClientRect of the
					// UIElement because the form may not have its bounds set yet.
					//
					bounds = this.ClientRectangle;
				}
				else
				{
					// Use the new bounds since the new bounds have not been 
					// set yet on the window but since the setting hasn't been
					// processed yet the handle is not aware of the changes.
					// The sizes are the same but we need to also use the
					// native locations
					bounds = this.newBounds.Value;

				}

				client = new	Rectangle(Point.Empty, bounds.Size);

				// calculate the client rect
				this.AdjustClientRect(ref client);

				return client;
			}
		}

		/// <summary>
		/// Gets the value indicating whether the dock area contains the resizing area.
		/// </summary>
		internal bool ContainsResizingArea
		{
			get
			{
				if (this.formManager == null ||
					!this.formManager.IsFormRounded ||
					!this.formManager.ShouldIncludeResizeArea(this.DockedPosition))
					return false;

				switch (this.dockedPosition)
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

		#endregion //ClientAreaRect

		#region ControlElement

		internal ControlUIElementBase ControlElement
		{
			get
			{
				return this.ControlUIElement;
			}
		}

		#endregion //ControlElement

		#region IsDesignMode
		
		internal bool IsDesignMode
		{
			get
			{ 
				return this.DesignMode;
			}
		}

		#endregion //IsDesignMode

		#region IsMdiParentMenuBarInDockArea

		internal bool IsMdiParentMenuBarInDockArea
		{
			get
			{
				return this.formManager != null &&
						this.dockedPosition == DockedPosition.Top &&
						this.formManager.IsFormRounded &&
						this.formManager.ActiveMdiChildForm != null &&
						!this.formManager.ActiveMdiChildForm.IsDisposed &&
						!this.formManager.ActiveMdiChildForm.Disposing &&
						this.formManager.ActiveMdiChildForm.WindowState == FormWindowState.Maximized &&
						!Utilities.HasVisibleMenuStrip(this.formManager.Form);
			}
		}

		#endregion //IsMdiParentMenuBarInDockArea

		#region IsOutermostDockArea

		internal bool IsOutermostDockArea
		{
			get
			{
				// The result is cached in isOutermostDockArea until a location change or a size
				// refresh resets it to Default.
				if (this.isOutermostDockArea == DefaultableBoolean.Default)
				{
					if (this.dockedPosition == DockedPosition.None)
						return false;

					UltraFormManager ultraFormManager = this.formManager;

					if (ultraFormManager == null || !ultraFormManager.Initialized)
						return false;

					Control form = ultraFormManager.Form;

					if (form == null || form.IsDisposed || this.IsDisposed)
						return false;

					// Top and bottom areas have a priority of 560 and left and right areas 530.
					// Those values decide how this area is ranked against sibling docking areas on
					// the same edge.
					int priorityLevel = ((IDockingArea)this).PriorityLevel;
					DockStyle dockStyle = this.Dock;

					bool isOutermost = true;
					
					// Compare the minimum dock padding against a value of just 2. This is to
					// account for the support for resizable docked forms (WinForms supports the
					// notion of customized Form borders which is put to good use by UFM).
					//
					if (form is ScrollableControl)
					{
						ScrollableControl sc = (ScrollableControl)form;

						switch (dockStyle)
						{
							case DockStyle.Top:
								isOutermost = sc.DockPadding.Top <= 2;
								break;
							case DockStyle.Bottom:
								isOutermost = sc.DockPadding.Bottom <= 2;
								break;
							case DockStyle.Left:
								isOutermost = sc.DockPadding.Left <= 2;
								break;
							case DockStyle.Right:
								isOutermost = sc.DockPadding.Right <= 2;
								break;
						}
					}
					
					for (int i = 0, count = form.Controls.Count; i < count; i++)
					{
						Control ctl = form.Controls[i];

						if (ctl != null && ctl.Visible && ctl.Dock == dockStyle)
						{
							int childPriority = DockingAreaManager.GetPriorityLevel(ctl);
							// In Windows Forms docking, a visible sibling on the same edge with a
							// higher priority ends up further out, so this area is no longer the
							// outermost one.
							if (childPriority > priorityLevel)
							{
								isOutermost = false;
								break;
							}
						}
					}

					this.isOutermostDockArea = isOutermost ? 
						DefaultableBoolean.True 
						: DefaultableBoolean.False;

				}

				return this.isOutermostDockArea == DefaultableBoolean.True;
			}
		}

		#endregion //IsOutermostDockArea

		#region IsUltraFormAreaVisibleInDockArea

		internal bool IsUltraFormAreaVisibleInDockArea
		{
			get
			{
				return this.formManager != null && 
						this.DockedPosition == DockedPosition.Top && 
						this.formManager.IsFormRounded;
			}
		}

		#endregion //IsUltraFormAreaVisibleInDockArea

		#region MdiChildMenuBarHeight

		internal int MdiChildMenuBarHeight
		{
			get
			{
				if (this.FormManager != null)
					return this.FormManager.MdiChildMenuBarHeight;

				// When no form manager is assigned, a default menu bar height of 14 is used.
				return 14;
			}
		}

		#endregion //MdiChildMenuBarHeight
		
		#endregion // Internal Properties

		#endregion //Properties

		#region Methods

		#region Private/Internal Methods
		#region ClearCachedPaint

		private void ClearCachedPaint()
		{
			if (this.cachedPaint != null)
			{
				this.cachedPaint.Dispose();
				this.cachedPaint = null;
			}
		}

		#endregion //ClearCachedPaint

		#region ClearTransparentRegion

		private void ClearTransparentRegion()
		{
			if (this.transparentRegion != null)
			{
				this.transparentRegion.Dispose();
				this.transparentRegion = null;
			}
		}

		#endregion //ClearTransparentRegion

		#region CreateSubclasser

		private void CreateSubclasser()
		{
			if (this.subclasser != null)
				return;

			// Subclassing needs a live handle, and it is never set up in the designer.
			if (this.IsDisposed || this.Disposing || !this.IsHandleCreated || this.DesignMode)
				return;
            
			try
			{
				// The subclasser needs unmanaged-code and window permissions. Any failure is
				// swallowed, and the area then works without the hit-test and activation handling.
				System.Security.PermissionSet permissionSet = new System.Security.PermissionSet(null);
				permissionSet.AddPermission(new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode));
				permissionSet.AddPermission(new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.SafeTopLevelWindows));

				if ( Utilities.CanAssert )
					permissionSet.Assert();

				this.CreateSubClasserHelper();

				System.Security.PermissionSet.RevertAssert();
                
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

		#region InitControlStyles

		private void InitControlStyles()
		{
			// set the font from the Formanager
			if ( this.formManager != null )
				base.Font = this.formManager.MenuFont;

			this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			this.SetStyle( ControlStyles.Selectable, false );
			this.SetStyle( ControlStyles.ContainerControl, true );
			// Double buffering is turned off, and FixedHeight and FixedWidth are set because the
			// dock area sets its own size from the form metrics.
			this.SetStyle( ControlStyles.OptimizedDoubleBuffer, false );
			this.SetStyle( ControlStyles.ResizeRedraw, true );
			this.SetStyle( ControlStyles.UserMouse, true );
			this.SetStyle( ControlStyles.StandardClick, true );
			this.SetStyle( ControlStyles.StandardDoubleClick, true );
			this.SetStyle( ControlStyles.FixedHeight, true );
			this.SetStyle( ControlStyles.FixedWidth, true );
			
			// don't allow TAB keys to focus the dock area and don't show in designer
			base.TabStop = false;

			this.SetDockAreaColorProps();

			// If accessibility isn't supported then the following statement must be changed.
			if ( ! this.DesignMode )
			{
				if ( this.isPopupArea )
					this.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuPopup;
				else
					this.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			}
		}

		#endregion //InitControlStyles

		#region GetParentForHiddenContainedControls

		/// <summary>
		/// Return a parent to use for contained controls when container is hidden.
		/// </summary>
		internal Control GetParentForHiddenContainedControls(bool shouldCreate)
		{
			// The non-short-circuit & has no effect here, because both operands are plain bool
			// values with no side effects.
			if (null == parentForHiddenContainedControls & shouldCreate)
			{
				// Create a phantom parent.  
				// Position the phantom off screen to make sure that it won't 
				// be visible if it is somehow made visible.
				parentForHiddenContainedControls = new Control();
				// The holder parent sits off screen and hidden, so controls moved into it stay out
				// of sight even if it is shown.
				parentForHiddenContainedControls.Location = new System.Drawing.Point(-10000, -10000);
				parentForHiddenContainedControls.Visible = false;

				// Parent the parent to us.
				// This will not make it visible since we're still not 
				// visible ourselves.
				parentForHiddenContainedControls.Parent = this;
			}

			return parentForHiddenContainedControls;
		}

		#endregion // GetParentForHiddenContainedControls

		#region AccessibilityNotifyClientsInternal

		internal void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID)
		{
			if ( this.IsDisposed || this.Disposing || !this.IsHandleCreated)
				return;

			this.AccessibilityNotifyClientsDelayed(accEvent, childID);			
				

		}

		#endregion //AccessibilityNotifyClientsInternal

		#region AccessibilityNotifyClientsDelayed

		private void AccessibilityNotifyClientsDelayed(AccessibleEvents accEvent, int childID)
		{
			if ( this.IsDisposed || this.Disposing || !this.IsHandleCreated)
				return;

			// If the accessibility event pending is this one then switch to
			// the default HelpChange event
			//
            if ( accEvent == this.accessiblePendingEventId && childID == this.accessiblePendingChildId )
			{
				// Set the default back
				//
				this.accessiblePendingEventId = AccessibleEvents.HelpChange;
				this.accessiblePendingChildId = -2;
			}
		
			// Do not fire a consequetive Focus event if the last F event was of the same object
            if ( accEvent == AccessibleEvents.Focus )
			{
				AccessibleObject ao = null;
				if ( this.accessibleObject != null )
					ao = this.accessibleObject.GetFocused();

				if ( this.lastFocusedAccessibleObject != null && this.lastFocusedAccessibleObject == ao )
					return;
				this.lastFocusedAccessibleObject = ao;
			}

			this.AccessibilityNotifyClients(accEvent, childID);
		}

		#endregion // AccessibilityNotifyClientsDelayed

		#region AdjustClientRect

		internal void AdjustClientRect(ref Rectangle clientBounds)
		{
			UltraFormManager ultraFormManager = this.FormManager;

			if (ultraFormManager == null)
				return;

			switch (this.DockedPosition)
			{
				case DockedPosition.Top:
				case DockedPosition.Bottom:
					RemoveResizeBordersFromRect(ref clientBounds, ultraFormManager, true, true);
					break;
				case DockedPosition.Left:
					RemoveResizeBordersFromRect(ref clientBounds, ultraFormManager, true, false);
					break;
				case DockedPosition.Right:
					RemoveResizeBordersFromRect(ref clientBounds, ultraFormManager, false, true);
					break;
			}
		}

		#endregion //AdjustClientRect

		#region CachePaint

		internal void CachePaint()
		{
			// bail if there is no handle; this would be the case where only
			// some parts of an element is visible but we have a close button
			// positioned offscreen and there for we shouldn't paint the element

			if (!this.IsHandleCreated)
				return;

			System.Windows.Forms.Form form = this.FormManager.Form;

			// Trying to cache the transparent parts of a dwm window resulted in the repaint problems.
			// It works fine for any other operation because they have clipping enabled.
			// However, since we're doing everything by hand in order to handle alpha channel
			// we should explicitly test for the interanal window.
			//
			if ( form != null && form.IsHandleCreated )
			{
				try
				{
					Int32 windowStyleEx = (Int32)NativeWindowMethods.GetWindowLong(form.Handle, NativeWindowMethods.GWL_EXSTYLE).ToInt64();

					// Caching is skipped when the form uses WS_EX_COMPOSITED. A SecurityException
					// raised while reading the style is ignored, and caching goes ahead in that
					// case.
					if( (windowStyleEx & NativeWindowMethods.WS_EX_COMPOSITED) == NativeWindowMethods.WS_EX_COMPOSITED )					
						return;
				}
				catch (System.Security.SecurityException)
				{
				}
			}

			// A bitmap is only created when both dimensions are positive, because a Bitmap cannot
			// have a zero size.
			if (this.Size.Width > 0 && this.Size.Height > 0)
				this.cachedPaint = new Bitmap(this.Size.Width, this.Size.Height);
			else
				return;
	
			Utilities.DrawControlToBitmap(this, this.cachedPaint, this.ClientRectangle);
		}

		#endregion //CachePaint

		#region ClearParentForHiddenContainedControls

		internal void ClearParentForHiddenContainedControls()
		{
			this.parentForHiddenContainedControls = null;
		}

		#endregion // ClearParentForHiddenContainedControls

		#region DirtyChildElements

		internal void DirtyChildElements()
		{
			if (this.IsDisposed || this.Disposing) return;

			this.ClearCachedPaint();

			// This is required for the resizing of the winform to update the statics of the control to represent its new 
			// dockarea rect and resize the dockarea (especially if the form is expanding from small to large)
			this.RefreshDockAreaSize();
			this.SetDockAreaColorProps();

			this.ControlUIElement.DirtyChildElements();
		}

		#endregion //DirtyChildElements

		#region Initialize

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
				default:
					// Only Top, Bottom, Left or Right are accepted. None or any other value
					// throws, so the DockedPosition setter and the constructor that takes a
					// position both reject None.
					throw new ArgumentOutOfRangeException( SR.GetString("LE_V2_Exception_93"), SR.GetString("LE_V2_Exception_94") );
			}
		}

		#endregion //Initialize

		#region InvalidateNonClientAreas

		internal void InvalidateNonClientAreas()
		{
			if (this.mainElement != null)
				this.mainElement.InvalidateResizeAreas();

			if (this.IsUltraFormAreaVisibleInDockArea)
			{
				// remove from the n/c dirty list to prevent the last area from having a forced n/c paint. For some reason
				// this was occurring after the caption and its buttons were visibile via the usual means
				this.formManager.FormStyleSettings.DirtyUltraFormCaptionAreaElement();
			}
		}

		#endregion //InvalidateNonClientAreas

		#region RefreshDockAreaSize

		internal void RefreshDockAreaSize()
		{
			Size newsize = this.Size;

			this.RefreshDockAreaSize(ref newsize);

			// The previous flag value is restored rather than cleared, which keeps nested refresh
			// calls correct.
			bool prevIsUpdatingDockAreaSize = this.isUpdatingDockAreaSize;

			try
			{
				this.isUpdatingDockAreaSize = true;

				this.Size = newsize;
			}
			finally
			{
				this.isUpdatingDockAreaSize = prevIsUpdatingDockAreaSize;
			}
		}

		internal void RefreshDockAreaSize(ref Size currentSize)
		{
			int resizeRoundedAreaWidth = 0;

			if (this.IsDisposed || this.Disposing)
				return;

			UltraFormManager ultraFormManager = this.FormManager;

			if (ultraFormManager != null)
			{
				// Dont' try to calculate sizes at this time - we'll
				// do it later when sizes are actually used
				if (ultraFormManager.Initializing)
					return;

				// A minimized form is not measured, so the current size stays unchanged.
				if (ultraFormManager.FormWindowState == FormWindowState.Minimized)
					return;
			}

			// Don't resize if designing. Delay the calculation until the form surface has fully
			// been populated.
			System.ComponentModel.Design.IDesignerHost host = this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;

			if (null != host && host.Loading)
				return;

			// RefreshDockAreaSize() sets this flag while it assigns Size, and that assignment
			// comes back here through SetBoundsCore. When the size equals the one just computed,
			// the second calculation is skipped.
			if (this.isUpdatingDockAreaSize && currentSize == this.requestedDockAreaSize)
				return;

			//Ensure the font is correct
			if (this.formManager != null)
				base.Font = this.formManager.MenuFont;

			bool	isLeftOrRight		=	this.DockedPosition == DockedPosition.Left ||
				this.DockedPosition == DockedPosition.Right;

			try
			{
				// The outermost state is reset so it is worked out again from the current dock
				// padding and sibling controls. A position or padding change can leave the cached
				// value stale.
				this.isOutermostDockArea = DefaultableBoolean.Default;
				// Every call to BeginGraphicsCaching is paired with EndGraphicsCaching in the
				// finally block, even if a size calculation throws.
				DrawUtility.BeginGraphicsCaching();
				
				if (this.IsUltraFormAreaVisibleInDockArea)
				{
					this.formManager.FormStyleSettings.OnCaptionContainerResized();
				}

				// The thickness adds up as caption height, plus the menu bar of a maximized child
				// window, plus the resize border. For example 30 + 14 + 4 = 48, which becomes the
				// height of a top or bottom area or the width of a left or right area.
				int desiredHeightOrWidth	= 0;

				if (this.IsUltraFormAreaVisibleInDockArea)
				{
					desiredHeightOrWidth +=	this.formManager.FormStyleSettings.Metrics.UltraFormAreaAreaHeight;
				}

				if (this.IsMdiParentMenuBarInDockArea)
				{
					desiredHeightOrWidth +=	this.MdiChildMenuBarHeight;
				}

				if (this.ContainsResizingArea)
				{
					// Top areas never add the border width here. Left, right and bottom areas do.
					// The Bottom check of ShouldIncludeResizeArea repeats the test already made
					// inside ContainsResizingArea.
					if (isLeftOrRight)
						resizeRoundedAreaWidth = this.formManager.RoundedFormBorderWidth;
					else if (DockedPosition.Bottom == this.DockedPosition && 
						this.formManager.ShouldIncludeResizeArea(this.DockedPosition))
						resizeRoundedAreaWidth = this.formManager.RoundedFormBorderWidth;
				}
				else if (null == this.formManager ||
							(null != this.formManager &&
							this.initialResizeAreaExtent != 0 &&
							this.formManager.IsFormRounded &&
							this.formManager.ShouldIncludeResizeArea(this.DockedPosition) &&
							this.IsOutermostDockArea))
					resizeRoundedAreaWidth = this.InitialResizeAreaExtent;

				// Whatever border width was chosen above is saved back into the extent. The next
				// calculation therefore starts from the last value used.
				this.initialResizeAreaExtent = resizeRoundedAreaWidth;

				// The desiredHeight has to include the constant for the icon bar and the
				// resizeWidth. It doesn't need to take into account the clientArea or the shadow.  
				desiredHeightOrWidth +=	resizeRoundedAreaWidth;

				// The requested size is recorded so that a matching Size assignment made during an
				// update can be recognised and skipped (see the check above).
				this.requestedDockAreaSize = isLeftOrRight ? 
					new System.Drawing.Size(desiredHeightOrWidth, currentSize.Height) : 
					new System.Drawing.Size(currentSize.Width, desiredHeightOrWidth);

				if ( isLeftOrRight )
					currentSize.Width		=	desiredHeightOrWidth;
				else
					currentSize.Height	=	desiredHeightOrWidth;
			}
			finally
			{
				DrawUtility.EndGraphicsCaching();
			}
		}

		#endregion //RefreshDockAreaSize

		#region RemoveResizeBordersFromRect

		private static void RemoveResizeBordersFromRect(ref Rectangle clientBounds, 
			UltraFormManager formManager, bool checkLeft, bool checkRight)
		{
			if (checkLeft)
			{
				UltraFormDockArea dockArea = formManager.GetValidDockArea(DockedPosition.Left);

				if (dockArea != null && dockArea.ContainsResizingArea)
				{
					// A left border moves the client rectangle in as well as narrowing it. A right
					// border only narrows it.
					clientBounds.X += formManager.RoundedFormBorderWidth;
					clientBounds.Width -= formManager.RoundedFormBorderWidth;
				}
			}

			if (checkRight)
			{
				UltraFormDockArea dockArea = formManager.GetValidDockArea(DockedPosition.Right);

				if (dockArea != null && dockArea.ContainsResizingArea)
				{
					clientBounds.Width -= formManager.RoundedFormBorderWidth;
				}
			}
		}

		#endregion //RemoveResizeBordersFromRect

		#region SetDockAreaColorProps

		internal void SetDockAreaColorProps()
		{
			if (this.formManager == null)
				return;

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.BackColor|AppearancePropFlags.ForeColor;
								
			this.formManager.ResolveDockAreaAppearance(this, ref appearance, ref flags);

			Color backColor = appearance.BackColor;

			// Force RGB to be opaque, since if we use this color as background color for the 
			// Form during custom draw, it will cause problems. Opacity should be controlled
			// via Alpha blend mode.
			if (backColor.A < 255 && ((ISupportGlass)this).HasTransparentRegion)
				backColor = Color.FromArgb(backColor.R, backColor.G, backColor.B);

			this.BackColor = backColor;
			this.ForeColor = appearance.ForeColor;

			// Glass Support
			this.AlphaBlendMode = this.formManager.AlphaBlendMode;
		}

		#endregion //SetDockAreaColorProps

		#endregion //Private/Internal Methods

		#endregion //Methods

		#region IDockingArea implementation

		#region PriorityLevel

		int IDockingArea.PriorityLevel
		{
			get
			{
				switch (this.dockedPosition)
				{
					case DockedPosition.Top:
					case DockedPosition.Bottom:
						return 560;
				}

				return 530;
			}
		}
		
		#endregion // PriorityLevel

		#endregion // IDockingArea implementation

		#region ISupportGlass Members

		bool ISupportGlass.HasTransparentRegion
		{
			get
			{
				return (this.transparentRegion != null);
			}
		}

		Region ISupportGlass.TransparentRegion
		{
			get
			{
				return this.transparentRegion;
			}
		}

		void ISupportGlass.UpdateTransparentRegion()
		{
			UltraFormManager fm = this.FormManager;
			FormStyleSettings settings = fm == null ? null : fm.FormStyleSettings;

			// Any missing requirement clears the region. When this happens, HasTransparentRegion
			// reports false and paint and color handling behave as they would without glass.
			if (this.DesignMode ||
				!NativeWindowMethods.IsDWMCompositionEnabled ||
				fm == null ||
				settings.IsGlassSupportedResolved == false ||
				fm.Form == null ||
				this.ControlElement == null ||
				fm.Form == null)
			{
				this.ClearTransparentRegion();
				return;
			}

			Rectangle rcTransparent = Rectangle.Empty;
			Rectangle rcDockArea = this.ControlElement.Control.Bounds;
			FormDisplayStyle formDisplayStyle = settings.FormDisplayStyleResolved;
			
			// This should only be set for the top dock area if the form manager should render glass for that area
			if (FormManagerUtilities.ShouldFormManagerRenderCustomGlassArea(formDisplayStyle) &&
				this.Dock == DockStyle.Top)
			{
				int captionHeight = settings.Metrics.CaptionAreaHeight;

				rcTransparent = new Rectangle(rcDockArea.X, rcDockArea.Y, rcDockArea.Width, captionHeight);
			}

			if (rcTransparent != Rectangle.Empty)
			{
				this.ClearTransparentRegion();
				transparentRegion = new Region(rcTransparent);
			}
			else
				this.ClearTransparentRegion();
		}

		#endregion

		#region DockAreaSubClasser nested class

		[System.Security.SuppressUnmanagedCodeSecurity()]
		[SecurityCritical()]
		[ComVisible(false)]
		private class DockAreaSubClasser : ControlNativeWindow
		{
			private const int HTCAPTION = 2;
			private const int HTSYSMENU = 3;

			private UltraFormDockArea dockArea;
			private bool active;

			internal DockAreaSubClasser(UltraFormDockArea dockArea) : base(dockArea)
			{
				this.dockArea = dockArea;
			}

			public override void Activate()
			{
				this.active = true;
				base.Activate();
			}

			public override void Deactivate()
			{
				this.active = false;
				base.Deactivate();
			}

			[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode=true)]
			protected override void WndProc(ref Message m)
			{
				// Messages are only intercepted between Activate and Deactivate. At any other time
				// every message goes straight to the default window procedure.
				if (this.active)
				{
					switch (m.Msg)
					{
						case NativeWindowMethods.WM_MOUSEACTIVATE:
						{
							UltraFormManager ultraFormManager = this.dockArea.formManager;

							// Always return MA_NOACTIVATE if the form manager is active.
							//
							if (ultraFormManager != null && ultraFormManager.IsFormActiveInternal)
							{
								// If the form is active, don't activate the window since the form and 
								// the dock areas don't accept focus.
								m.Result = new System.IntPtr((int)NativeWindowMethods.MouseActivate.NOACTIVATE);
								
								// Return here so we dont' actually activate the window.
								return;
							}
						}	
							break;

						case NativeWindowMethods.WM_NCHITTEST:
						{
							// The default window procedure runs first so m.Result already holds a
							// hit-test code; it is replaced with HTTRANSPARENT only for non-client
							// parts of a rounded form, which hands the hit-test to the window
							// underneath. This case always returns, so the base call further down
							// never runs a second time for WM_NCHITTEST.
							base.WndProc(ref m);

							if ( this.dockArea.formManager != null && 
								this.dockArea.dockedPosition != DockedPosition.None &&  
								this.dockArea.formManager.IsFormRounded )
							{
								Point pt = dockArea.PointToClient(FormManagerUtilities.PointFromLParam(m.LParam));
								UIElement elem = ((IUltraControlElement)this.dockArea).MainUIElement.ElementFromPoint(pt, true);

								if (elem != null)
								{
									int code = elem.GetNonClientHitTestCode(pt);

									if (code != NativeWindowMethods.HTCLIENT)
									{
										Form form = this.dockArea.formManager.Form;

										// Caption and system-menu hits always pass through.
										// Resize-border codes pass through only while the form is
										// in the Normal state, so a maximized or minimized form
										// cannot be resized from the dock area.
										if (code == HTCAPTION || code == HTSYSMENU || (form != null && form.WindowState == FormWindowState.Normal))
										{
											// The form manager keeps the last code so it can act
											// on it after the hit-test has been handed to the
											// frame.
											this.dockArea.formManager.LastNCHitTestCode = code;

											m.Result = new System.IntPtr((int)NativeWindowMethods.HitTest.Transparent);
										}
									}
								}
							}								
						}	
						return;
					}
				}

				base.WndProc(ref m);
			}
		}

		#endregion // DockAreaSubClasser nested class

		#region AccessibilityNotifyClientsDelegate

		private delegate void AccessibilityNotifyClientsDelegate(AccessibleEvents accEvent, int childID);

		#endregion //AccessibilityNotifyClientsDelegate
	}
}
