namespace Infragistics.Win.UltraWinToolbars
{
	#region Using Directives


	using System;
	
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	using Infragistics.Shared;
	using Infragistics.Win;
	using Infragistics.Win.Design;
	using Infragistics.Win.AppStyling;
	using WFC=System.Windows.Forms;
	using NativeWindowMethods = Infragistics.Win.NativeWindowMethods;

	#endregion

	/// <summary>
	/// SystemActionTool
	/// </summary>
	internal sealed class SystemActionTool : ButtonTool
	{
		#region SystemActionTool Member Variables

		// the owner - a SystemMenuTool - for style resolution
		private object owner;

		// custom button identifier
		private int menuID;

		// custom button checked state
		private bool isChecked;

		// indexes into the caption cache
		private const int CLOSE_WINDOW = 0;
		/// <summary>
		/// Indexes into s_cachedWindowCaptions, so they must stay within 0..3 to match its length
		/// of 4.
		/// </summary>
		private const int RESTORE_WINDOW = 1;
		private const int MINIMIZE_WINDOW = 2;
		private const int MAXIMIZE_WINDOW = 3;

		// window message and redraw flags used after a system command
		private const int WM_SETREDRAW = 0x000B;
		private const uint RDW_INVALIDATE = 0x0001;
		private const uint RDW_INTERNALPAINT = 0x0002;
		private const uint RDW_ERASE = 0x0004;
		private const uint RDW_ALLCHILDREN = 0x0080;
		private const uint RDW_ERASENOW = 0x0200;
		private const uint RDW_FRAME = 0x0400;

		// caption cache shared by all system action tools
		private static string[] s_cachedWindowCaptions = new string[4];
		/// <summary>
		/// Holds the close tool's resolved tooltip from when a close caption was last cached. It is
		/// read through CachedCloseWindowTooltip under the same type lock.
		/// </summary>
		private static string s_cachedCloseWindowTooltip = null;

		#endregion //SystemActionTool Member Variables
		
		#region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemActionTool"/> class.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="owner"></param>
        /// <param name="menuID"></param>
        /// <param name="isChecked"></param>
        /// <param name="caption"></param>
		internal SystemActionTool( string key, object owner, int menuID, 
			bool isChecked, string caption ) : base( key )
		{
			// The owner is kept only as an object. The Owner property used elsewhere is a separate
			// member and is not this field.
			this.owner		= owner;
			this.menuID		= menuID;
			this.isChecked	= isChecked;

			// set the tool's caption
			if ( caption != null && caption.Length > 0 )
				this.SharedProps.Caption = caption;
			
			// cache the caption for this tool if there isnt one already
			// cached, and set it if there is one that is cached already.
			switch ( this.menuID )
			{
				// A non-empty caption is stored in the shared cache. An empty or null caption is
				// filled from the cache, so a later clone created with a null caption still gets a
				// caption.
				case NativeWindowMethods.SC_MINIMIZE:
					this.MaintainCaptionCache( MINIMIZE_WINDOW, caption );
					break;
				case NativeWindowMethods.SC_CLOSE:
					this.MaintainCaptionCache( CLOSE_WINDOW, caption );
					break;
				case NativeWindowMethods.SC_RESTORE:
					this.MaintainCaptionCache( RESTORE_WINDOW, caption );
					break;
				case NativeWindowMethods.SC_MAXIMIZE:
					this.MaintainCaptionCache( MAXIMIZE_WINDOW, caption );
					break;
			}

			// Makes this instance the root tool of its own SharedProps.
			this.SharedProps.InternalSetRootTool( this );
		}
		#endregion //Constructor
		
		#region ButtonStyle

		/// <summary>
		/// The style follows the manager's toolbar style only while the tool sits on a toolbar. On
		/// menus, or with no manager, the base style is used.
		/// </summary>
		internal override UIElementButtonStyle ButtonStyle
		{
			get
			{
				UltraToolbarsManager	tbm = this.ToolbarsManager;

				if ( null != tbm && this.OwnerIsToolbarInternal )
				{
					ToolbarStyle style = tbm.StyleResolved;

					if (style == ToolbarStyle.OfficeXP ||
						style == ToolbarStyle.Office2003)
						return UIElementButtonStyle.FlatBorderless;
					else if (style == ToolbarStyle.WindowsVista)
						return UIElementButtonStyle.WindowsVistaButton;
					else if (style == ToolbarStyle.Office2007)
						return UIElementButtonStyle.Office2007RibbonButton;
					else if (style == ToolbarStyle.VisualStudio2005)
						return UIElementButtonStyle.VisualStudio2005Button;
					else if (style == ToolbarStyle.ScenicRibbon)
						return UIElementButtonStyle.ScenicRibbonButton;
					else if (style == ToolbarStyle.Office2010)
						return UIElementButtonStyle.Office2010Button;
                    else if (style == ToolbarStyle.Office2013)
                        return UIElementButtonStyle.Office2013Button;
					else
						return UIElementButtonStyle.Button3DOldStyle;
				}
				else 
					return base.ButtonStyle;
			}
		}

		#endregion //ButtonStyle

		#region CalculateLogicalSizeOfToolInstance

		/// <summary>
		/// Determines the size of the tool instance in logical pixels when laid out on a horizontal area, such as a toolbar
		/// or a horizontal menu. The return value is based on such factors as style, the setting of the <see cref="Appearance.Image"/> or 
		/// <see cref="Appearance.ImageTransparent"/> properties, font size, etc.
		/// </summary>
		/// <returns>Returns a Size value indicating the size of the tool in logical pixels (unmodified by DPI).</returns>
		protected internal override Size CalculateLogicalSizeOfToolInstance()
		{
			// if the tool is on a menu we let the base class determine the size
			//
			if ( this.OwnerIsMenuInternal || this.OwnerIsApplicationMenuArea  )
				return base.CalculateLogicalSizeOfToolInstance();

			// caption buttons on a ribbon tab item toolbar are larger
			//
			if ( this.Owner is RibbonTabItemToolbar  )
				return new System.Drawing.Size( 22, 22 );

			// Office2000 caption buttons are 2 pixels shorter (16x14). Every other toolbar style
			// uses 16x16.
			UltraToolbarsManager tbm = this.ToolbarsManager;
			if ( null != tbm && tbm.StyleResolved == ToolbarStyle.Office2000 )
				return new Size( 16, 14 );

			return new Size( 16, 16 );
		}

		#endregion
		
		#region Clone

		/// <summary>
		/// Called to get a copy of the object.
		/// </summary>
		/// <param name="cloneNewInstance">If false, will only
		/// copy the object and the tool wide properties and share the instance props
		/// with the original tool. Otherwise a complete
		/// copy of the instance and shared props are cloned.</param>
		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			// The caption is passed as null, so the constructor refills it from the static cache.
			// InitializeFrom then copies the source's properties over it.
			SystemActionTool clone;

			// create a new instance of the specific tool class
			//
			clone = new SystemActionTool( this.Key, this.owner, 
				this.menuID, this.isChecked, null );

			// initialize the clone's properties from the source instance
			//
			clone.InitializeFrom( this, cloneNewInstance );

			return clone;
		}

		#endregion //Clone
		
		#region GetColorRemappedImage

		/// <summary>
		/// Called to get a collection of mapped colors used when the image is displayed.
		/// </summary>
		/// <param name="image">The image being displayed.</param>
		/// <param name="isOnToolbar">True if the tool the image is being displayed on is
		/// on a toolbar.</param>
		/// <param name="isHotTracked">True if the tool the image is being displayed for is being
		/// hottracked</param>
		/// <returns>An array of color mappings indicating the color mapping for the specified image.</returns>
		protected internal override ColorMap[] GetColorRemapTable( object image, bool isOnToolbar, bool isHotTracked )
		{
			// Only the four caption-button commands get the recolouring. Other system menu items
			// use the base mapping.
			if ( this.MenuID == NativeWindowMethods.SC_CLOSE ||
				this.MenuID == NativeWindowMethods.SC_MINIMIZE ||
				this.MenuID == NativeWindowMethods.SC_MAXIMIZE ||
				this.MenuID == NativeWindowMethods.SC_RESTORE )
			{
				// Magenta pixels in the caption glyph are replaced with the resolved mapping
				// colour, which defaults to ControlText. This lets the glyph follow hot-track and
				// toolbar colours.
				ColorMap[] colorMap = new ColorMap[1];
				colorMap[0] = new ColorMap();
				
				// compute the image color mapping
				colorMap[0].NewColor	= this.GetImageMappingColor( isOnToolbar, false, isHotTracked, SystemColors.ControlText );
				colorMap[0].OldColor	= Color.Magenta;
				
				return colorMap;
			}

			return base.GetColorRemapTable( image, isOnToolbar, isHotTracked );
		}

		#endregion //GetColorRemappedImage
		
		#region IsVisibleOnRibbonGroup

		/// <summary>
		/// Returns a boolean indicating if the tool instance can be displayed on
		/// a RibbonGroup.
		/// </summary>
		protected internal override bool IsVisibleOnRibbonGroup
		{
			get
			{
				// System action tools never appear on a RibbonGroup.
				return false;
			}
		}

		#endregion // IsVisibleOnRibbonGroup

		#region OnShortcutKeyPressed

		/// <summary>
		/// Called when the shortcut key associated with this tool has been pressed.
		/// </summary>
		protected internal override void OnShortcutKeyPressed()
		{
			// perform the action right away rather than deferring it
			this.OnClickPosted( true );
		}

		#endregion // OnShortcutKeyPressed

		#region OnToolClick

		/// <summary>
		/// Called when the tool has been clicked through the UI but after the click
		/// action has been performed. Overriden to post a message back to the tool's
		/// owner form to handle the action.
		/// </summary>
		protected internal override void OnToolClick()
		{
			// BeginInvoke lets the click handling unwind before the window command runs. Closing
			// or resizing the form from inside the click would run while the toolbar is still
			// processing it. With no form, the click is dropped.
			WFC.Form form = this.ToolbarsManager.FindForm();
			if ( form == null ) 
				return;

			// return control to the caller before generating
			// the actual command, so post a call back to 
			// self that will trigger the action.
			//
			// pass a value indicating that the action was triggered
			// via a click rather than a shortcut key.
			//
			form.BeginInvoke( new DeferredToolClickHandler( this.OnClickPosted ), new object[]{ false } );
		}

		#endregion //OnToolClick

        #region ResolveAppearancePhase
        protected override void ResolveAppearancePhase(ref ResolveAppearancePhaseInfo phaseInfo, 
													   ref AppearanceData appearance,
													   ref AppearancePropFlags requestedProps)
		{
			// The tool's MenuID is cast to SystemButtonId, so caption-button appearance is looked
			// up by the system command value.
			ResolveCaptionButtonAppearancePhaseInfo info = ResolveCaptionButtonAppearancePhaseInfo.FromResolveAppearancePhaseInfo(phaseInfo, true, (SystemButtonId)this.MenuID, this.ButtonStyle);

			// A hot-tracked button that is drawn pressed resolves the pressed values first. The
			// phase is then put back to HotTrack for the normal pass below.
			if (phaseInfo.Phase == AppearanceResolutionPhase.HotTrack && phaseInfo.DrawAsPressed)
			{
				info.SetPhase(CaptionButtonAppearanceResolutionPhase.Pressed);
				ToolbarsManager.Ribbon.ResolveCaptionButtonAppearancePhase(ref info, ref appearance, ref requestedProps, false);
				info.SetPhase(CaptionButtonAppearanceResolutionPhase.HotTrack);
			}

			ToolbarsManager.Ribbon.ResolveCaptionButtonAppearancePhase(ref info, ref appearance, ref requestedProps, false);

            base.ResolveAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
		}

		internal override void ResolveAppearancePhaseDefaults(ref ResolveAppearancePhaseInfo phaseInfo, 
															   ref AppearanceData appearance,
															   ref AppearancePropFlags requestedProps)
		{
			// The base would not look at the ButtonStyle when resolving the appearance.
			//
			if (phaseInfo.Phase == AppearanceResolutionPhase.Final && !appearance.HasPropertyBeenSet(AppearancePropFlags.Image) &&
				(requestedProps & AppearancePropFlags.Image) != 0)
			{
				Image image = null;

				switch (this.menuID)
				{
					case NativeWindowMethods.SC_CLOSE:
					case NativeWindowMethods.SC_RESTORE:
					case NativeWindowMethods.SC_MINIMIZE:
					case NativeWindowMethods.SC_MAXIMIZE:
					case SC_CONTEXTHELP:
						// The ribbon-tab flag requests the larger glyph, matching the 22x22 size
						// used on RibbonTabItemToolbar.
						image = this.ToolbarsManager.GetCaptionButtonImage((SystemButtonId)this.menuID, true, this.Owner is RibbonTabItemToolbar);
						break;
				}

				if (image != null)
				{
					appearance.Image = image;
					// Clearing the Image flag stops later defaults from replacing the caption
					// glyph.
					requestedProps = requestedProps & ~AppearancePropFlags.Image;
				}
			}

			// With the Vista style, the ToolOwner phase uses the Vista button appearance instead
			// of the base defaults.
			if (this.ButtonStyle == UIElementButtonStyle.WindowsVistaButton &&
				phaseInfo.Phase == AppearanceResolutionPhase.ToolOwner )
			{
				ButtonUIElementBase.ResolveWindowsVistaButtonAppearance(ref appearance,
					ref requestedProps,
					this.Enabled,
					phaseInfo.DrawAsPressed,
					false,
					false,
					phaseInfo.DrawAsActive);
			}
			else
				base.ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
		}

		// system command identifier of the context help caption button
		private const int SC_CONTEXTHELP = 0xF180;
        #endregion //ResolveAppearancePhase

        #region ToolRolesAndAssociations

        #region UIRoleOnMenus

        /// <summary>
        /// Identifies the <see cref="Infragistics.Win.AppStyling.UIRole"/> for the tool when it is on a menu.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnMenus
        {
            get
            {
                // The same role is used for every system action on a menu, whatever the command.
                return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemSystemAction);
            }
        }

        #endregion UIRoleOnMenus

        #region UIRoleOnToolbars

        /// <summary>
        /// Identifies the <see cref="Infragistics.Win.AppStyling.UIRole"/> for the tool when it is on a toolbar.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars
        {
            get
            {
                StyleUtils.Role roleOnToolbars;

                // Only minimize, close and restore have toolbar roles. Maximize and any other
                // command get null.
                switch (this.MenuID)
                {
                    case NativeWindowMethods.SC_MINIMIZE:
                        roleOnToolbars = StyleUtils.Role.ToolbarItemSystemActionMinimize;
                        break;
                    case NativeWindowMethods.SC_CLOSE:
                        roleOnToolbars = StyleUtils.Role.ToolbarItemSystemActionClose;
                        break;
                    case NativeWindowMethods.SC_RESTORE:
                        roleOnToolbars = StyleUtils.Role.ToolbarItemSystemActionRestore;
                        break;
                    default:
                        return null;
                }

                return StyleUtils.GetRole(this.ToolbarsManagerInControl, roleOnToolbars);
            }
        }

        #endregion //UIRoleOnToolbars

        #endregion //ToolRolesAndAssociations

        #region Private/Internal methods

        #region CachedCloseWindowTooltip

        internal static string CachedCloseWindowTooltip
		{
			get 
			{
				// Reads under the same type lock used by MaintainCaptionCache, because the cache
				// is static and shared by all instances.
				lock (typeof(SystemActionTool))
				{
					return SystemActionTool.s_cachedCloseWindowTooltip;
				}
			}
		}

		#endregion //CachedCloseWindowTooltip

		#region Enabled

		internal bool Enabled
		{
			get
			{
				// Inside a system menu, the enabled state comes from SharedProps, which
				// AddItemHelper sets from the native menu item state.
				if ( this.Owner is SystemMenuTool )
					return this.SharedProps.Enabled;

				WFC.Form form = this.Form;

				// With no target form, caption buttons are always disabled.
				if ( form == null )
					return false;

				switch ( this.menuID )
				{

					case NativeWindowMethods.SC_MINIMIZE:
						return form.MinimizeBox && 
							form.WindowState != WFC.FormWindowState.Minimized;
					case NativeWindowMethods.SC_MAXIMIZE:
						return form.MaximizeBox && 
							form.WindowState != WFC.FormWindowState.Maximized;
					case NativeWindowMethods.SC_CLOSE:
						return form.ControlBox;
					case NativeWindowMethods.SC_RESTORE:
						// Restore is disabled when the form is already Normal. It is also disabled
						// for a maximized top-level form without a maximize box, because that form
						// cannot be restored from a caption button.
						return !(!form.IsMdiChild && 
							form.WindowState == WFC.FormWindowState.Maximized &&
							!form.MaximizeBox ) &&
							form.WindowState != WFC.FormWindowState.Normal;
					default:
						break;
				};

				return this.SharedProps.Enabled;
			}
		}

		#endregion //Enabled

		#region Form

		// returns the DockWithinContainer form when the owning system menu
		// belongs to it, otherwise the active mdi child.
		private WFC.Form Form
		{
			get
			{
				// get form from SystemMenuTool if it has one
				UltraToolbarsManager tbm	= this.ToolbarsManager;
				// The form is the DockWithinContainer only when the owning system menu was built
				// from that form. In every other case the active MDI child is the target, and it
				// may be null.
				SystemMenuTool		 owner	= this.Owner as SystemMenuTool;

				if ( owner != null && 
					 owner.MenuSource == SystemMenuSource.DockWithinContainerForm )
				{
					return tbm.DockWithinContainer as WFC.Form;
				}

				return tbm.ActiveMdiChildForm;
			}
		}
		#endregion //Form

		#region IsChecked

		internal bool IsChecked
		{
			get
			{
				return this.isChecked;
			}
		}

		#endregion //IsChecked

		#region MenuID

		internal int MenuID
		{
			get
			{
				return this.menuID;
			}
		}

		#endregion //MenuID

		#region ActualOwner

		internal object ActualOwner
		{
			get
			{
				return this.owner;
			}
		}

		#endregion //ActualOwner

		#region MaintainCaptionCache

		private void MaintainCaptionCache( int index, string caption )
		{
			// The type lock guards the static caption and tooltip cache against concurrent
			// constructors. A later non-empty caption overwrites the earlier one for the same
			// index.
			lock (typeof(SystemActionTool))
			{
				if (caption == null || caption.Length < 1)
				{
					// if there is no caption, try and set it with
					// the cached value if there is one.
					if (SystemActionTool.s_cachedWindowCaptions[index] != null)
						this.SharedProps.Caption = SystemActionTool.s_cachedWindowCaptions[index];
				}
				else
				{
					// if there is a caption, then cache it
					SystemActionTool.s_cachedWindowCaptions[index] = caption;

					// also cache the close tooltip
					if (index == CLOSE_WINDOW)
						SystemActionTool.s_cachedCloseWindowTooltip = this.ToolTipTextResolved;
				}
			}
		}

		#endregion //MaintainCaptionCache

		#region OnClickPosted

		/// <summary>
		/// Runs the system command on the target form, not on the form hosting the toolbars. Both
		/// forms must exist, or nothing happens.
		/// </summary>
		private void OnClickPosted( bool shortcutKeyPressed )
		{
			// all of the activity here should be happening on 
			// the target form, not the currently active form.
			WFC.Form form = this.Form;
			if ( form == null )
				return;

			WFC.Form hostingForm = this.ToolbarsManager.FindForm();
			if ( hostingForm == null )
				return;

			// This is read before the command runs, because closing the form can change its MDI
			// state.
			bool isMdiChild = form.IsMdiChild;

			try
			{
				// Commands other than next-window and close are sent straight to the form as
				// WM_SYSCOMMAND, and then get the same MDI follow-up below.
				if ( this.menuID != NativeWindowMethods.SC_NEXTWINDOW && this.menuID != NativeWindowMethods.SC_CLOSE )
				{
					NativeWindowMethods.SendMessageApi(form.Handle, NativeWindowMethods.WM_SYSCOMMAND, 
						(IntPtr)this.menuID, IntPtr.Zero );
				}

				if ( this.menuID == NativeWindowMethods.SC_NEXTWINDOW )
				{
					// advancing to the next document only applies to mdi children
					if ( !isMdiChild )
						return;

					// Only children with Visible set are counted. Next-window is skipped unless at
					// least two visible children exist, for example one visible child and one
					// hidden child.
					WFC.Form mdiParent = form.MdiParent;
							
					// get the multi-document count
					int multiDocCount = 0;
					foreach ( WFC.Form child in mdiParent.MdiChildren )
					{
						if ( child.Visible )
							multiDocCount++;
					}

					// there is no next document to advance to
					if ( multiDocCount < 2 )
						return;
				}
					
				// lParam is -1 when the command comes from a shortcut key and 0 when it comes from
				// a click.
				if ( this.menuID == NativeWindowMethods.SC_NEXTWINDOW || this.menuID == NativeWindowMethods.SC_CLOSE )
					NativeWindowMethods.SendMessageApi(form.Handle, NativeWindowMethods.WM_SYSCOMMAND, 
						(IntPtr)this.menuID, shortcutKeyPressed ? (IntPtr)(-1) : IntPtr.Zero );

				if (isMdiChild)
				{
					// After a system command on an MDI child, the manager re-checks the
					// active child. The hosting form is then redrawn, including its frame and all
					// child windows, so the merged menus and caption buttons refresh.
					this.ToolbarsManager.VerifyActiveMdiChildHasChanged(form);

					// redraw the hosting form
					NativeWindowMethods.SendMessageApi(hostingForm.Handle, WM_SETREDRAW, 
						NativeWindowMethods.TRUE,
						IntPtr.Zero );
					NativeWindowMethods.RedrawWindowApi( hostingForm.Handle, IntPtr.Zero, IntPtr.Zero,
						RDW_INVALIDATE | 
						RDW_INTERNALPAINT | 
						RDW_ERASE | 
						RDW_ALLCHILDREN | 
						RDW_ERASENOW | 
						RDW_FRAME );
				}
			}
			catch ( Exception )
			{
				// the message could not be processed, so perform
				// the action directly on the form.
				//
				switch ( this.menuID )
				{
					case NativeWindowMethods.SC_MINIMIZE:
						form.WindowState = WFC.FormWindowState.Minimized;
						break;
					case NativeWindowMethods.SC_MAXIMIZE:
						form.WindowState = WFC.FormWindowState.Maximized;
						break;
					case NativeWindowMethods.SC_CLOSE:
					{
						if ( isMdiChild )
						{
							// Menus are restored before an MDI child is closed, and the active
							// child is checked again afterwards.
							this.ToolbarsManager.RestoreMenus();
							form.Close();
							this.ToolbarsManager.VerifyActiveMdiChildHasChanged( form );
						}
						else
						{
							form.Close();
						}
						break;
					}
					case NativeWindowMethods.SC_RESTORE:
						form.WindowState = WFC.FormWindowState.Normal;
						break;
				}
			}
			
			// Reached after the command paths and after the fallback, except where next-window
			// has nothing to advance to.
			this.ToolbarsManager.ProcessingSysCommand = false;
		}

		#endregion //OnClickPosted

		#endregion // Private/Internal methods

		#region DeferredToolClickHandler

		/// <summary>
		/// Signature used with BeginInvoke. The bool tells OnClickPosted whether a shortcut key
		/// triggered the action.
		/// </summary>
		private delegate void DeferredToolClickHandler( bool shortcutKeyPressed );

		#endregion //DeferredToolClickHandler
	}
}
