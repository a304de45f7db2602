using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinToolbars 
{
	/// <summary>
	/// Menu agent for a PopupMenuTool: it sizes, fills and closes the popup, and in Toolbar popup
	/// style it hosts the tool's PopupToolbar inside a dock area instead of a list of menu items.
	/// </summary>
	internal class PopupMenuAgent : PopupToolAgentBase
	{
		#region Private Members

		private PopupMenuTool popupMenuTool;

		/// <summary>
		/// Width in pixels handed to GetMetrics when a Toolbar-style popup is measured; the height
		/// passed with it is zero.
		/// </summary>
		internal const int POPUP_TOOLBAR_DEFAULT_WIDTH = 150;

		#endregion Private Members

		#region Constructor

		public PopupMenuAgent( PopupMenuTool popupMenuTool ) : base( popupMenuTool ) 
		{
			this.popupMenuTool = popupMenuTool;
		}

		#endregion Constructor

		#region AfterDropDown

		protected internal override void AfterDropDown() 
		{
            // The host's child elements are verified only after the popup is shown, so elements
            // for embedded controls line up with the final popup layout before AfterToolDropdown
            // is raised.
            if (this.PopupControl != null && this.popupMenuTool != null && this.popupMenuTool.ControlContainerHost != null)
            {
                ControlUIElementBase element = this.PopupControl.ControlElement;
                if (element != null)
                    element.VerifyChildElements();
            }

			// AfterToolDropdown is raised before the base handler runs, so handlers see the menu
			// already dropped down.
			this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolDropdown, new ToolDropdownEventArgs( this.PopupMenuTool, this.SourceControl ) );
                        
			base.AfterDropDown();
		}

		#endregion AfterDropDown
		
		#region AllowResize

		protected internal override bool AllowResize
		{
			get 
			{
				// Any control container item makes the popup resizable so the embedded control can
				// be given more room; otherwise the base rule decides.
				using ( MenuItemsCollection.MenuItemEnumerator items = this.MenuItems.GetEnumerator() )
				{
					while ( items.MoveNext() )
						if ( items.Current is ControlContainerToolMenuItem )
							return true;
				}

				return base.AllowResize;
			}
		}

		#endregion AllowResize

		#region AllowTearaway
		protected internal override bool AllowTearaway
		{
			get 
			{
				// Menus on the backstage can never be torn away, whatever the tool's own setting
				// is.
				if (this.IsOnBackStage)
					return false;

				if ( this.PopupMenuTool.AllowTearawayResolved == false )
					return false;

				return this.TearawayTool != null;
			}
		}

		#endregion AllowTearaway
		
		#region BeforeDropDown

		protected internal override void BeforeDropDown( ref bool cancel )
		{
			BeforeToolDropdownEventArgs args	= new BeforeToolDropdownEventArgs( this.PopupTool, this.SourceControl );

			this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeToolDropdown, args );

			// For an application menu area under enforced Office 2007 resolution, the handler's
			// Cancel is ignored and the menu always opens.
			if ( !( this.PopupTool.OwnerIsApplicationMenuArea && this.ToolbarsManager.EnforceOffice2007Resolution ) )
				cancel					= args.Cancel;

			// Tools are refreshed only when the drop-down will really happen, so a cancelled
			// drop-down leaves the tool's contents untouched.
			if ( !cancel )
				this.PopupMenuTool.RefreshDropDownIfToolsWereChanged();
			
			base.BeforeDropDown( ref cancel );
		}

		#endregion BeforeDropDown

		#region CalculateRequiredDropDownSize

		internal override void CalculateRequiredDropDownSize( out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize )
		{
			// A Toolbar-style popup has a fixed size: all four bounds equal the control's current
			// size, so it can neither grow nor shrink.
			if ( this.PopupMenuTool.PopupStyleResolved == PopupStyle.Toolbar &&
				this.PopupControl != null )
			{
				maxSize = minSize = preferredMinSize = preferredSize = this.PopupControl.Size;
				return;
			}
			base.CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out preferredSize, out maxSize);
		}
		#endregion //CalculateRequiredDropDownSize						

		#region CanResize

		protected internal override bool CanResize
		{
			get
			{
				return !( this.PopupMenuTool.PopupStyleResolved == PopupStyle.Toolbar );
			}
		}

		#endregion CanResize

		#region GetImageBaseSize
        /// <summary>
        /// The system menu always uses a 10x12 image size; other menus pick the small or large
        /// image size from their settings.
        /// </summary>
        protected internal override System.Drawing.Size GetImageBaseSize(object context)
        {
            //If this is a SystemMenuTool, return the constant of 10x12.
            //
            if (this.PopupTool is SystemMenuTool)
                return new Size(10, 12);

            if (this.ShouldShowImages(context) && this.PopupMenuTool != null)
			{
				// In the left pane of the application menu a Default UseLargeImages setting takes
				// the image size of the application menu itself, so the items stay aligned with
				// it.
				if ( this.IsParentLeftApplicationMenu && this.PopupMenuTool.Settings.UseLargeImages == DefaultableBoolean.Default )
					return this.PopupMenuTool.OwningApplicationMenuArea.ApplicationMenu.MenuAgent.GetImageBaseSize( this.PopupTool );

				// On the backstage a Default setting takes its value from the backstage content
				// area instead of the tool.
				bool useLargeImages = IsOnBackStage && this.PopupMenuTool.Settings.UseLargeImages == DefaultableBoolean.Default
					? this.ToolbarsManager.Ribbon.ApplicationMenu2010.ContentArea.SettingsResolved.UseLargeImagesResolved
					: this.PopupMenuTool.SettingsResolved.UseLargeImagesResolved;

				if (!useLargeImages)
					return ToolbarsManager.ImageSizeSmallResolved;
				else
					return ToolbarsManager.ImageSizeLargeResolved;
			}

			return base.GetImageBaseSize(context);
		}		   

		#endregion GetImageBaseSize		 

		#region GetPopupControl

		protected internal override PopupControlBase GetPopupControl()
		{
			PopupMenuControl popupMenuControl = null;

			if ( this.PopupMenuTool.PopupStyleResolved == PopupStyle.Toolbar )
			{
                // Use GetMetrics instead. GetMetrics takes dock width and height into account.
                // docSize didnt include that and we are not docking the toolbar. docSize has been
                // calculated based off the preferred size which got calculated to be too much.
                // 
                Size docSize = this.PopupMenuTool.PopupToolbar.GetMetrics( new Size( POPUP_TOOLBAR_DEFAULT_WIDTH, 0 ), Size.Empty ).Size;

				// to hold the toolbar, we'll set it inside a toolbar dock
				UltraToolbarsDockArea toolbarDock = new UltraToolbarsDockArea( DockStyle.None );
				toolbarDock.Size				  = docSize;
				toolbarDock.ToolbarsManager		  = this.ToolbarsManager;
				
				// The toolbar sits at 0,0 in the dock; its offset from the border and tearaway
				// strip comes from SetControlSizeForPopupStyleToolbar.
				toolbarDock.AddToolbar( this.PopupMenuTool.PopupToolbar, 0, 0 );
                toolbarDock.Name = "DockArea";

				// we now calc the min width in GetMetrics
				this.PopupMenuTool.PopupToolbar.InternalSetFloatingSize( docSize );

				// let the control get created and show supplemental shadows if necessary
				//
				popupMenuControl = PopupMenuControl.Create(this, toolbarDock);

				// This must run before the dock is added, because it sets the popup size and the
				// dock location from the dock size set above.
				this.SetControlSizeForPopupStyleToolbar( popupMenuControl, toolbarDock );

				// add the toolbar dock to the control
				//
				popupMenuControl.Controls.Add( toolbarDock );
			}
			else
			{
				// let the control get created and show supplemental shadows if necessary
				//
				popupMenuControl = PopupMenuControl.Create(this);

				// set the control's size
				// 
				popupMenuControl.Size = this.CalculateRequiredDropDownSize();

                // Creates the opaque control container host, or removes an old one, for the
                // menu-style popup.
                this.SyncControlContainerHost(popupMenuControl);
            }

			return popupMenuControl;
		}
		#endregion //GetPopupControl

		#region IsSideStripVisible

		protected internal override bool IsSideStripVisible
		{
			get { return this.PopupMenuTool.SettingsResolved.IsSideStripVisibleResolved; }
		}

		#endregion IsSideStripVisible

		#region OkToDropDown

		protected internal override bool OkToDropDown
		{
			get
			{
				// A Toolbar-style popup can only drop down when it has a toolbar to show.
				if ( this.PopupMenuTool.PopupStyleResolved == PopupStyle.Menu )
					return base.OkToDropDown;

				return this.PopupMenuTool.PopupToolbar != null;
			}
		}

		#endregion OkToDropDown

		#region OnPopupClosed

		protected internal override void OnPopupClosed( object sender, EventArgs e )
		{
			// The popup toolbar is taken out of its temporary dock area on close so it can be
			// docked again the next time the popup opens.
			if ( this.PopupMenuTool != null &&
				this.PopupMenuTool.HasPopupToolbar &&
                this.PopupControl != null &&
				this.PopupControl.Controls.Count > 0 )
			{
				UltraToolbarsDockArea toolbarDockArea = this.PopupControl.Controls[0] as UltraToolbarsDockArea;

				if ( toolbarDockArea != null )
					toolbarDockArea.RemoveToolbar( this.PopupMenuTool.PopupToolbar );
			}

            // Since the only way to get an UltraToolbarsManager to contain a ContainerControl
            // Is to do so through a ControlContainerTool in a PopupMenu, we have to reset
            // the internal cached values for the next time the containing PopupMenu
            // is re-opened.
            using( MenuItemsCollection.MenuItemEnumerator items = this.MenuItems.GetEnumerator() )
            {
                while( items.MoveNext() )
                {
                    MenuItemBase item = items.Current;

                    ControlContainerToolMenuItem controlContainerToolMenuItem = item as ControlContainerToolMenuItem;

                    if ( controlContainerToolMenuItem != null )
                        controlContainerToolMenuItem.ResetCache();

                    ControlContainerTool controlContainerTool = item.Tool as ControlContainerTool;

                    if ( controlContainerTool != null )
                        controlContainerTool.SetToolWithContainedControl( false, null );
                }
            }           


			// If the Popup Menu is one on the application menu and that's when we want
			// to deactivate the item and reset its status.
			//
			if ( this.IsOnBackStage && this.ActiveMenuItem != null && this.ToolbarsManager != null && !this.ToolbarsManager.Ribbon.ApplicationMenu2010.IsOpen )
				this.ActiveMenuItem.Deactivate( );

			// The host is only dropped from the tool here, not disposed; SyncControlContainerHost
			// disposes an existing host when it is no longer needed.
			this.popupMenuTool.ControlContainerHost = null;
            this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolCloseup, new ToolDropdownEventArgs( this.PopupMenuTool, this.SourceControl ) );
						
			base.OnPopupClosed( sender, e );
		}

		#endregion OnPopupClosed						
		
		#region OnPopupWidthChanged
		internal override void OnPopupWidthChanged( int newWidth )
		{
			// The base handler gets the width minus the padding on both sides. For example, a
			// width of 200 with 4 pixels of padding passes 192.
			base.OnPopupWidthChanged( newWidth - 2 * Metrics.PaddingAroundMenuitem );
		}

		#endregion OnPopupWidthChanged

		#region PopupStyle

		protected internal override PopupStyle  PopupStyle
		{
			get{ return this.PopupMenuTool.PopupStyleResolved; }
		}

		#endregion PopupStyle

		#region ProcessLeftArrowKey

		/// <summary>
		/// Left arrow closes this submenu and moves activation back to the item that opened it, in
		/// either the parent menu or the application menu. It returns true so the key counts as
		/// handled even when no item can be activated.
		/// </summary>
		protected internal override bool ProcessLeftArrowKey()
		{
			PopupMenuTool popupMenu = this.PopupMenuTool;

			if ( popupMenu != null )
			{
				if ( popupMenu.OwnerIsMenuInternal )
				{
					this.CloseDropDown( false );
					PopupMenuTool owningMenu = popupMenu.OwningMenuInternal;

					// The parent menu is searched for the first item that owns this menu and can
					// be activated.
					if ( owningMenu.IsOpen &&
						owningMenu.MenuAgent != null )
					{
						using ( MenuItemsCollection.MenuItemEnumerator enumerator = owningMenu.MenuAgent.MenuItems.GetEnumerator() )
						{
							while( enumerator.MoveNext() )
							{
								MenuItemBase item = enumerator.Current;

								if ( item.Tool == popupMenu && item.CanActivate )
								{
									item.Activate();
									break;
								}
							}
						}
					}

					return true;
				}
				else if ( popupMenu.OwnerIsApplicationMenuArea )
				{
					this.CloseDropDown( false );
					ApplicationMenu appMenu = popupMenu.OwningApplicationMenuArea.ApplicationMenu;

					if ( appMenu.IsOpen )
					{
						MenuItemBase item = appMenu.MenuAgent.GetMenuItemFromTool( popupMenu );

						if ( item != null )
							item.Activate();
					}

					return true;
				}
			}

			return base.ProcessLeftArrowKey();
		}

		#endregion ProcessLeftArrowKey								
   
		#region ResolveSideStripAppearance

		protected internal override void ResolveSideStripAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ToolbarsManager.ResolveSideStripAppearance( this.PopupMenuTool, ref appearance, ref requestedProps );
		}

		#endregion ResolveSideStripAppearance

		#region ShowDropShadows

		// Override this property in order to defer the drawing of the drop shadows to the native alpha blended
		// drop shadows of the menu itself.
		//
		protected override bool ShowSupplementalDropShadows
		{
			get
			{
				if (this.PopupTool is SystemMenuTool)
					return false;
				else
					return base.ShowDropShadows;
			}
		}

		#endregion //ShowDropShadows

        #region ShowToolbarList

        /// <summary>
        /// Displays a popup list of the available toolbars.
        /// </summary>
        /// <param name="screenPt">The point in screen coordinates the popup should appear at</param>
        internal override bool ShowToolbarList(Point screenPt, ToolBase tool)
		{
            // With a tool given, the toolbar list opens over this popup; otherwise the base
            // behaviour is used.
            if (tool != null)
            {
                this.ToolbarsManager.ShowToolbarListPopup(screenPt, tool, this.PopupControl);
                return true;
            }

            return base.ShowToolbarList(screenPt, tool);
		}

		#endregion ShowToolbarList

		#region SideStripImagePadding

		protected internal override int  SideStripImagePadding
		{
			get{ return this.PopupMenuTool.SettingsResolved.SideStripImagePaddingResolved; }
		}

		#endregion SideStripImagePadding

		#region SideStripWidth

		protected internal override int SideStripWidth
		{
			get { return this.PopupMenuTool.SettingsResolved.SideStripWidthResolved; }
		}

		#endregion SideStripWidth

		#region SideStripText

		protected internal override string SideStripText
		{
			get{ return this.PopupMenuTool.SettingsResolved.SideStripTextResolved; }
		}

		#endregion SideStripText

		#region TearawayTool

		protected internal override TearawayToolBase TearawayTool
		{
			get { return this.PopupMenuTool; }
		}

		#endregion TearawayTool

		#region UIRole
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		internal override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// The tool's own menu role wins; otherwise the generic popup menu role is used, or
				// null when there is no manager.
				if (this.popupMenuTool != null)
					return this.popupMenuTool.MenuUIRole;
				
				UltraToolbarsManager tm = this.ToolbarsManager;
				if (tm != null)
				{
					return StyleUtils.GetRole(tm, StyleUtils.Role.PopupMenu);
				}

				return null;
			}
		}
		#endregion //UIRole

		#region IncludePaddingAroundMenuItems

		internal override bool IncludePaddingAroundMenuItems
		{
			get
			{
				// Items in the left pane of the application menu get no padding around them.
				if (this.IsParentLeftApplicationMenu)
					return false;

				return base.IncludePaddingAroundMenuItems;
			}
		}	
		
		#endregion //IncludePaddingAroundMenuItems	
	
		#region PopupMenuTool

		internal PopupMenuTool PopupMenuTool
		{
			get { return this.popupMenuTool; }
		}

		#endregion //PopupMenuTool

		#region ResolveIconAreaAppearance

		protected internal override void ResolveIconAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isExpanded)
		{
			// Only apply office style to icon areas
			if (!this.ToolbarsManager.IsNonOffice2000Style)
				return;

			if (isExpanded)
			{
				if (this.popupMenuTool.Settings.HasIconAreaExpandedAppearance)
					this.popupMenuTool.Settings.IconAreaExpandedAppearance.MergeData(ref appearance, ref requestedProps);
			}
			else
			{
				if (this.popupMenuTool.Settings.HasIconAreaAppearance)
					this.popupMenuTool.Settings.IconAreaAppearance.MergeData(ref appearance, ref requestedProps);
			}

			base.ResolveIconAreaAppearance(ref appearance, ref requestedProps, isExpanded);
		}

		#endregion //ResolveIconAreaAppearance

		#region RefreshContentsForPopupStyleToolbar

		internal void RefreshContentsForPopupStyleToolbar()
		{
			// This applies only to an open Toolbar-style popup whose first child control is the
			// dock area made in GetPopupControl.
			if ( this.PopupMenuTool.PopupStyleResolved != PopupStyle.Toolbar )
				return;

			if ( !this.IsOpen || this.PopupControl == null )
				return;

			UltraToolbarsDockArea toolbarDockArea = this.PopupControl.Controls[0] as UltraToolbarsDockArea;

			// If no dock area exists then return.
			// 
			if ( null == toolbarDockArea )
				return;

            // Use GetMetrics instead. GetMetrics takes dock width and height into account.
            // docSize didnt include that and we are not docking the toolbar. docSize has been
            // calculated based off the preferred size which got calculated to be too much.
            // 
            Size docSize = this.PopupMenuTool.PopupToolbar.GetMetrics( new Size( POPUP_TOOLBAR_DEFAULT_WIDTH, 0 ), Size.Empty ).Size;
            
			// we now calc the min width in GetMetrics
			this.PopupMenuTool.PopupToolbar.InternalSetFloatingSize( docSize );

			toolbarDockArea.Size = docSize;

			// The returned size includes the border and tearaway strip, and it is what the
			// drop-down is resized to.
			docSize = this.SetControlSizeForPopupStyleToolbar( this.PopupControl, toolbarDockArea );

			this.ResizeDropDown( docSize );

			// The dirty elements and the forced Update repaint the new layout at once instead of
			// waiting for the next paint.
			this.PopupControl.ControlElement.DirtyChildElements( true );
			toolbarDockArea.ControlElement.DirtyChildElements( true );
			this.PopupControl.Update( );
		}

		#endregion // RefreshContentsForPopupStyleToolbar

		#region SyncControlContainerHost

		/// <summary>
		/// Makes the tool's control container host match the current items. A new host is created
		/// on every call that finds a container item, and it replaces any host held before.
		/// </summary>
		internal void SyncControlContainerHost( Control menuControl )
		{
			bool containsControlContainerMenuItemWithPopupStyleMenu = false;

			using ( MenuItemsCollection.MenuItemEnumerator enumerator = this.MenuItems.GetEnumerator() )
			{
				while ( enumerator.MoveNext() )
				{
					MenuItemBase item = enumerator.Current;
					if ( item is ControlContainerToolMenuItem )
					{
						containsControlContainerMenuItemWithPopupStyleMenu = true;
						break;
					}
				}
			}

			// If any of the menu items in the popup menu is a control container menu item instance,
			// create a control container host that spans the document area of the popup menu control
			// and is opaque. This ensures that we do not paint over any of the child controls in
			// the menu item control container instances. Because the control container host is opaque,
			// it will double buffer its client area and thus prevents the menu control from painting
			// over its contained child controls.
			//
			if ( containsControlContainerMenuItemWithPopupStyleMenu )
			{
				UltraToolbarsDockArea controlContainerHost = new UltraToolbarsDockArea( DockStyle.Fill, true );
                controlContainerHost.Name = "DockArea";
				this.popupMenuTool.ControlContainerHost = controlContainerHost;
				controlContainerHost.ToolbarsManager = this.ToolbarsManager;
				// A placeholder toolbar of type ControlContainerHostForPopupMenu lets the dock
				// area host the embedded controls of the menu items.
				controlContainerHost.AddToolbar( new UltraToolbar( string.Empty, this.popupMenuTool, ToolbarType.ControlContainerHostForPopupMenu ), 0, 0 );
				controlContainerHost.Parent = menuControl;
			}
			// Otherwise simply get rid of the control container host if we already created it.
			//
			else if ( this.popupMenuTool.ControlContainerHost != null )
			{
				this.popupMenuTool.ControlContainerHost.Parent = null;
				this.popupMenuTool.ControlContainerHost.Dispose();
				this.popupMenuTool.ControlContainerHost = null;
			}
		}

		#endregion // SyncControlContainerHost

		#region SetControlSizeForPopupStyleToolbar

		/// <summary>
		/// Sizes the popup to the dock size plus the border on each side, plus the tearaway strip
		/// and padding when tearaway is allowed, and places the dock inside it. For example, a dock
		/// of 150x80 with a 1 pixel border gives 152x82 before any tearaway height. The final popup
		/// size is returned.
		/// </summary>
		internal Size SetControlSizeForPopupStyleToolbar( PopupControlBase popupMenuControl, UltraToolbarsDockArea dockArea )
		{			
			Size docSize = dockArea.Size;

			// get the required size and set the menu control to that
			docSize.Height	+= 2 * this.ToolbarsManager.Metrics.MenuBorderThickness;
			docSize.Width	+= 2 * this.ToolbarsManager.Metrics.MenuBorderThickness;

			// if this popup has a tearaway set the size accordingly
			//
			if ( this.AllowTearaway )
			{
				int tearawayStripHeight		= this.ToolbarsManager.Metrics.TearawayStripHeight;

				// increase the overall height of the popup control to accomodate the tearaway bar
				// and padding around menu items
				docSize.Height				+= tearawayStripHeight + this.ToolbarsManager.Metrics.PaddingAroundMenuitem;
				popupMenuControl.Size		= docSize;

				// push the location of the toolbar down below the tearaway bar and the pading between the tearaway bar and the top
				// menu item
				dockArea.Location			= new Point( this.ToolbarsManager.Metrics.MenuBorderThickness,
															tearawayStripHeight + this.ToolbarsManager.Metrics.PaddingAroundMenuitem + this.ToolbarsManager.Metrics.MenuBorderThickness );
			}
			else
			{
				popupMenuControl.Size		= docSize;
				dockArea.Location			= new Point( this.ToolbarsManager.Metrics.MenuBorderThickness, this.ToolbarsManager.Metrics.MenuBorderThickness );
			}

			return docSize;
		}

		#endregion // SetControlSizeForPopupStyleToolbar
	}
}
