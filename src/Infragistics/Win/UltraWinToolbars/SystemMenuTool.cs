namespace Infragistics.Win.UltraWinToolbars
{
	#region Using Directives


	using System;
	
	using System.Drawing;
	using System.Drawing.Design;
	using System.Runtime.InteropServices;
	using WFC = System.Windows.Forms;

	using Infragistics.Shared;
	using Infragistics.Win;
	using NativeWindowMethods = Infragistics.Win.NativeWindowMethods;
	using Infragistics.Win.Design;

	#endregion

	/// <summary>
	/// SystemMenuTool
	/// </summary>
	internal sealed class SystemMenuTool : PopupMenuTool
	{

		#region SystemMenuTool Member Variables

		/// <summary>
		/// owner is the parent SystemMenuTool for submenus. hMenu is the native menu that this tool
		/// enumerates.
		/// </summary>
		private object owner;
		private IntPtr hMenu;
		private SystemMenuSource menuSource;

		// size of the buffers used to read the menu items
		private const int TextBufferSize = 2048;

		// window message sent before enumerating the items, and its system menu flag
		private const int WM_INITMENUPOPUP = 0x0117;
		/// <summary>
		/// The high word of WM_INITMENUPOPUP's lParam is set to mark the menu as the window
		/// (system) menu.
		/// </summary>
		private const int InitMenuPopupSystemMenu = 0x10000;

		// menu item type indicating a bitmap item
		private const uint MFT_BITMAP = 0x00000004;

		// system command identifier for moving the window
		private const int SC_MOVE = 0xF010;

		#endregion

		/// <summary>
		/// Padding on each side. The width and height each gain twice this value.
		/// </summary>
		internal const int CaptionSystemMenuPaddingX = 2;
		internal const int CaptionSystemMenuPaddingY = 2;


		#region Constructor


		internal SystemMenuTool( object owner, IntPtr hMenu, SystemMenuSource menuSource ) 
			: base( string.Empty )
		{
			this.owner		= owner;
			this.hMenu		= hMenu;
			this.menuSource = menuSource;

			this.SharedProps.InternalSetRootTool( this );
		}
		#endregion //Constructor
		
		#region ButtonStyle

		internal override UIElementButtonStyle ButtonStyle
		{
			get
			{

				return UIElementButtonStyle.Borderless;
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

			// if the menu source is the mdi container, size it to 
			// the small icon size plus padding
			//
			if ( this.menuSource == SystemMenuSource.DockWithinContainerForm  )
			{
				Size iconSize = WFC.SystemInformation.SmallIconSize;
				// The shift doubles the padding. A 16x16 small icon becomes 20x20.
				iconSize.Width += CaptionSystemMenuPaddingX << 1;
				iconSize.Height += CaptionSystemMenuPaddingY << 1;
				return iconSize;
			}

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
			SystemMenuTool clone;

			// create a new instance of the system menu tool
			//
			clone = new SystemMenuTool( owner, this.hMenu, menuSource );

			// initialize the clone's properties from the source instance
			//
			clone.InitializeFrom( this, cloneNewInstance );

			return clone;
		}

		#endregion	// Clone

		#region DefaultInstanceDisplaysTextOnToolbars

		/// <summary>
		/// Returns a boolean indicating if the tool instance is by default displayed with
		/// text
		/// </summary>
		protected internal override bool DefaultInstanceDisplaysTextOnToolbars
		{
			get
			{
				// On toolbars the system menu shows only its image by default, with no caption
				// text.
				return false;
			}
		}

		#endregion //DefaultInstanceDisplaysTextOnToolbars

		#region DefaultInstanceDisplaysImageOnToolbars

		/// <summary>
		/// Returns a boolean indicating if the tool instance is by default displayed with
		/// an image.
		/// </summary>
		protected internal override bool DefaultInstanceDisplaysImageOnToolbars
		{
			get
			{
				return true;
			}
		}

		#endregion //DefaultInstanceDisplaysImageOnToolbars

		#region DefaultToolTipText

		internal override string DefaultToolTipText
		{
			get
			{
				return string.Empty;
			}
		}

		#endregion //DefaultToolTipText	

		#region DisplayDropdownArrow

		internal override bool DisplayDropDownArrow
		{
			get
			{
				return false;
			}
		}

		#endregion //DisplayDropdownArrow

		#region DrawAsActive

		protected internal override bool DrawAsActive
		{
			get
			{
				// don't draw the item active when it's on a toolbar
				//
				if ( this.OwnerIsToolbarInternal )
					return false;

				// otherwise let the base to whatever it does
				//
				return base.DrawAsActive;
			}
		}

		#endregion // DrawAsActive

		#region IsVisibleOnRibbonGroup

		/// <summary>
		/// Returns a boolean indicating if the tool instance can be displayed on
		/// a RibbonGroup.
		/// </summary>
		protected internal override bool IsVisibleOnRibbonGroup
		{
			get
			{
				return false;
			}
		}

		#endregion // IsVisibleOnRibbonGroup

		#region MenuUIRole

		/// <summary>
		/// Returns the <see cref="AppearanceBase.UIRole"/> to use for the menu areas associated with this tool.
		/// </summary>
		internal override Infragistics.Win.AppStyling.UIRole MenuUIRole
		{
			get 
			{
				return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.SystemMenu);
			}
		}

		#endregion //MenuUIRole

		#region OnPopulate

		protected override void OnPopulate()
		{
			// The menu is rebuilt from the native menu every time it is populated, so it reflects
			// the form's current state.
			this.PopuplateMenu( true );
		}

		#endregion //OnPopulate

		#region OverlapMenuBorders

		internal override bool OverlapMenuBorders
		{
			get
			{
				// don't allow overlap of menu borders since the controlbox doesn't need top/bottom borders
				// 
				return false;
			}
		}

		#endregion //OverlapMenuBorders

		#region ResolveAppearancePhase
        protected override void ResolveAppearancePhase( ref ResolveAppearancePhaseInfo phaseInfo, 
													    ref AppearanceData appearance,
													    ref AppearancePropFlags requestedProps )
		{

			// ignore mouse states for the controlbox
			if ( phaseInfo.Phase == AppearanceResolutionPhase.HotTrack || 
				phaseInfo.Phase == AppearanceResolutionPhase.Pressed )
				return;

			base.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );
		}

		internal override void ResolveAppearancePhaseDefaults( ref ResolveAppearancePhaseInfo phaseInfo, 
															   ref AppearanceData appearance,
															   ref AppearancePropFlags requestedProps )
		{

			if ( phaseInfo.Phase == AppearanceResolutionPhase.HotTrack || 
				phaseInfo.Phase == AppearanceResolutionPhase.Pressed ) 
				return;

			// on a toolbar the system menu has a transparent background
			//
			if ( phaseInfo.Phase == AppearanceResolutionPhase.Tool &&
				this.OwnerIsToolbarInternal )
			{
				// Each flag is known to be set when its branch runs, so the XOR clears it. This
				// stops the base from filling the background again.
				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
				{
					appearance.BackColor = System.Drawing.Color.Transparent;
					requestedProps ^= AppearancePropFlags.BackColor;
				}
				if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
				{
					appearance.BackColor2 = System.Drawing.Color.Transparent;
					requestedProps ^= AppearancePropFlags.BackColor2;
				}
				if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
				{
					appearance.BackGradientStyle = GradientStyle.None;
					requestedProps ^= AppearancePropFlags.BackGradientStyle;
				}
			}

            base.ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
		}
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
                return null;
            }
        }

        #endregion //UIRoleOnMenus

        #region UIRoleOnToolbars

        /// <summary>
        /// Identifies the <see cref="Infragistics.Win.AppStyling.UIRole"/> for the tool when it is on a toolbar.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars
        {
            get 
            {
                return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.ToolbarItemSystemMenu);
            }
        }

        #endregion //UIRoleOnToolbars

        #endregion //ToolRolesAndAssociations

        #region Private/Internal methods

        #region Handle

        internal IntPtr Handle
		{
			get
			{
				return this.hMenu;
			}
		}

		#endregion //Handle

		#region MenuSource

		internal SystemMenuSource MenuSource
		{
			get
			{
				return this.menuSource;
			}
		}

		#endregion //MenuSource

		#region ActualOwner

		internal object ActualOwner
		{
			get
			{
				return this.owner;
			}
		}

		#endregion //ActualOwner

		#region AddItemHelper

		// Separators are skipped by the caller; they carry no text.
		//
		private void AddItemHelper( ref NativeWindowMethods.MENUITEMINFO mii, int position, 
			IntPtr textbuff, bool separatorFound )
		{
			string tempText = string.Empty;
			string shortcutText = string.Empty;

			// A non-zero cch means the item has text. Items without text keep an empty caption and
			// no shortcut.
			if ( mii.cch != 0 )
			{
				// read the item text into the supplied buffer
				//
				NativeWindowMethods.GetMenuStringApi( this.Handle, ( uint )position, textbuff, TextBufferSize, NativeWindowMethods.MF_BYPOSITION );
				// The text is read into the caller's buffer of TextBufferSize bytes. A tab
				// separates the caption from the shortcut text, so "Close\tAlt+F4" splits into
				// "Close" and "Alt+F4".
				tempText = Marshal.PtrToStringAuto( textbuff );
				
				int shortcutIndex = tempText.IndexOf( '\t' );
				if ( shortcutIndex >= 0 )
				{
					shortcutText = tempText.Substring( shortcutIndex + 1 );
					tempText = tempText.Substring( 0, shortcutIndex );
				}
			}

			ToolBase newTool;

			// Items with a submenu become nested SystemMenuTools that share this menu's source.
			// All other items become action tools keyed by their position.
			if ( mii.hSubMenu != IntPtr.Zero )
			{
				// create a popup menu tool
				//
				newTool = new SystemMenuTool( this, mii.hSubMenu, this.menuSource );
				newTool.SharedProps.Caption = tempText;
			}
			else
			{
				newTool = new SystemActionTool( position.ToString(),
					this, ( int )mii.wID, ( mii.fState & NativeWindowMethods.MFS_CHECKED ) == NativeWindowMethods.MFS_CHECKED, tempText );
			}
			
			this.Tools.AddHelper( newTool, false, -1 );

			if ( shortcutText.Length > 0 )
			{
				newTool.SharedProps.Shortcut = Utilities.ParseShortcutString( shortcutText );

				// if we our shortcut is not set use the found shortcut text
				// because the controlbox sometimes doesn't have the ALT-F4 shortcut.
				if ( newTool.SharedProps.Shortcut == System.Windows.Forms.Shortcut.None &&
					newTool is SystemActionTool )
				{
					switch ( ( int )mii.wID )
					{
						case NativeWindowMethods.SC_NEXTWINDOW:
							newTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlF6;
							break;
						case NativeWindowMethods.SC_CLOSE:
							newTool.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlF4;
							break;
					}
				}

				// update shortcut interpretation
				if ( newTool.SharedProps.Shortcut != WFC.Shortcut.None )
					newTool.SharedProps.InitializeShortcutString( shortcutText );
			}

			// if the menu item is disabled, disable the tool
			//
			newTool.SharedProps.Enabled = !( ( mii.fState &
				NativeWindowMethods.MFS_DISABLED ) == NativeWindowMethods.MFS_DISABLED );

			// A separator before this item starts a new group, so several separators in a row
			// produce a single group break.
			newTool.InstanceProps.IsFirstInGroup = separatorFound;

			// determine the item's image
			//
			GetItemImageHelper( newTool, ref mii );
		}

		#endregion //AddItemHelper
		
		#region GetItemImageHelper

		private static void GetItemImageHelper( ToolBase menuItemTool, 
			ref NativeWindowMethods.MENUITEMINFO mii )
		{
			// the predefined caption button bitmaps are not used as images
			//
			int offset = (int)mii.hbmpItem;
			if ((offset == NativeWindowMethods.HBMMENU_POPUP_CLOSE ||
				offset == NativeWindowMethods.HBMMENU_POPUP_RESTORE ||
				offset == NativeWindowMethods.HBMMENU_POPUP_MINIMIZE ||
				offset  == NativeWindowMethods.HBMMENU_POPUP_MAXIMIZE))
				return;

			Bitmap bitmap = null;
			SystemActionTool saTool = menuItemTool as SystemActionTool;
			// Checked items use hbmpChecked and unchecked items use hbmpUnchecked. When that
			// bitmap is missing, the bitmap-type data and then hbmpItem are tried.
			if ( saTool != null && saTool.IsChecked )
			{
				if ( mii.hbmpChecked != IntPtr.Zero )
					bitmap = Bitmap.FromHbitmap( mii.hbmpChecked );
			}
			else if ( mii.hbmpUnchecked != IntPtr.Zero )
				bitmap = Bitmap.FromHbitmap( mii.hbmpUnchecked );


			// at this point, if it is a bitmap item the dwTypeData
			// member holds the bitmap. otherwise, it's text
			//
			if ( bitmap == null && ( mii.fType & MFT_BITMAP ) == 
				MFT_BITMAP )
			{
				bitmap = Bitmap.FromHbitmap( mii.dwTypeData );
			}

			// if no image was found yet, attempt to use the hbmpItem member
			//
			if ( bitmap == null 
				&& mii.hbmpItem != IntPtr.Zero )
				bitmap = Bitmap.FromHbitmap( mii.hbmpItem );

			// set the image of the tool
			//
			if ( bitmap != null )
				menuItemTool.SharedProps.AppearancesSmall.Appearance.Image = bitmap;
		}

		#endregion //GetItemImageHelper

		#region GetSystemMenuItemEnabledState

		// since we are enumerating what is returned by GetSystemMenu
		// we should do the same thing WFC does to determine enabled state.
		//
		private bool GetSystemMenuItemEnabledState( NativeWindowMethods.MENUITEMINFO info, 
			WFC.Form form )
		{
			// Starts from the native disabled flag. The form's state then decides this for
			// maximize, minimize, restore, move and size, as WinForms does. With no form, only the
			// native flag counts.
			bool returnValue = !( ( info.fState &
				NativeWindowMethods.MFS_DISABLED ) == NativeWindowMethods.MFS_DISABLED );

			if ( form == null )
				return returnValue;
			
			switch ( ( int )info.wID )
			{
				case NativeWindowMethods.SC_MAXIMIZE:
					return form.MaximizeBox && 
						form.WindowState != WFC.FormWindowState.Maximized;
				case NativeWindowMethods.SC_MINIMIZE:
					return form.MinimizeBox && 
						form.WindowState != WFC.FormWindowState.Minimized;
				case NativeWindowMethods.SC_RESTORE:
					return form.WindowState != WFC.FormWindowState.Normal;
				case NativeWindowMethods.SC_NEXTWINDOW:
					return returnValue;
				case SC_MOVE:
					return form.WindowState == WFC.FormWindowState.Normal;
				case NativeWindowMethods.SC_SIZE:
					// Fixed border styles cannot be sized. Sizable forms can be sized only in the
					// Normal state.
					switch ( form.FormBorderStyle )
					{
						case WFC.FormBorderStyle.Fixed3D:
						case WFC.FormBorderStyle.FixedDialog:
						case WFC.FormBorderStyle.FixedSingle:
							return false; 
					}
					return form.WindowState == WFC.FormWindowState.Normal;
				default:
					break;
			}

			return returnValue;
		}
		#endregion //GetSystemMenuItemEnabledState
		
		#region PopuplateMenu

		/// <summary>
		/// When forceReload is false, an already populated menu is kept unchanged.
		/// </summary>
		internal void PopuplateMenu( bool forceReload )
		{
			// clear the existing tools when reloading
			//
			if ( forceReload )
				this.Tools.ClearInternal();
			else if ( this.Tools.Count > 0 )
				return;

			try
			{
				int itemCount = NativeWindowMethods.GetMenuItemCountApi( this.hMenu );

				if ( itemCount > 0 )
				{
					// textbuff receives dwTypeData from GetMenuItemInfo. imageBuff is handed to
					// AddItemHelper, which reads the item text into it.
					IntPtr textbuff = Marshal.AllocCoTaskMem( TextBufferSize );
					IntPtr imageBuff = Marshal.AllocCoTaskMem( TextBufferSize );

					WFC.Form containerForm = this.ToolbarsManagerInControl.FindForm();

					// for each item in the menu update the disabled state
					// before we actually start enumerating the items
					//
					if ( null != containerForm )
					{
						// First pass: the native enabled state is rewritten from the form before
						// any items are read, so the second pass copies up-to-date disabled flags.
						for ( int i = 0; i < itemCount; i++ )
						{
							NativeWindowMethods.MENUITEMINFO mii = new NativeWindowMethods.MENUITEMINFO();
							
							mii.cch			= TextBufferSize;
							mii.dwTypeData	= textbuff;
							mii.fState		= 0;
							mii.fMask		= NativeWindowMethods.MIIM_STATE 
											  | NativeWindowMethods.MIIM_ID;

							mii.cbSize = ( uint )Marshal.SizeOf( typeof( NativeWindowMethods.MENUITEMINFO ) );

							// get the information on a menu item
							//
							NativeWindowMethods.GetMenuItemInfoApi( this.hMenu, 
								( uint )i, true, ref mii );

							// Disabled and grayed are always set or cleared together.
							const uint MENUITEM_STATE = NativeWindowMethods.MFS_DISABLED | NativeWindowMethods.MFS_GRAYED;

							// items without an identifier, such as separators, are skipped
							//
							if ( 0 != mii.wID ) 
							{
								// determine initial enabled state for the item
								//
								if ( this.GetSystemMenuItemEnabledState( mii, containerForm ) )
								{
									// toggle state
									//
									mii.fState &= ~( MENUITEM_STATE );
								
								}
								else
								{
									// toggle state
									//
									mii.fState |= MENUITEM_STATE;
								}

								// tell the menu to modify the state of this item
								//
								NativeWindowMethods.SetMenuItemInfoApi( this.hMenu,	
									( uint )i, true, ref mii );
							}
						}
					}

					// let the dockWithinContainer have a chance to modify the menu BEFORE
					// we begin enumerating items
					//
					NativeWindowMethods.SendMessageApi( this.ToolbarsManagerInControl.DockWithinContainer.Handle,
						WM_INITMENUPOPUP, this.hMenu, new IntPtr( InitMenuPopupSystemMenu ) );

					bool separatorFound = false;

					// enumerate all the menu items inside hMenu
					//
					for ( int i = 0; i < itemCount; i++ )
					{
						NativeWindowMethods.MENUITEMINFO mii = new NativeWindowMethods.MENUITEMINFO();
 
						mii.cch			= TextBufferSize;
						mii.dwTypeData	= textbuff;
						mii.fState		= 0;
						mii.fMask       = NativeWindowMethods.MIIM_ID 
										  | NativeWindowMethods.MIIM_TYPE	
										  | NativeWindowMethods.MIIM_STATE
										  | NativeWindowMethods.MIIM_SUBMENU
										  | NativeWindowMethods.MIIM_CHECKMARKS
										  | NativeWindowMethods.MIIM_DATA;

						mii.cbSize		= ( uint )Marshal.SizeOf( typeof( NativeWindowMethods.MENUITEMINFO ) );

						NativeWindowMethods.GetMenuItemInfoApi(	this.hMenu,
							( uint )i, true, ref mii );

						// indicates a seperator
						//
						if ( ( mii.fType & NativeWindowMethods.MFT_SEPARATOR ) == NativeWindowMethods.MFT_SEPARATOR )
						{
							separatorFound = true;
							continue;
						}
						
						// Separators never reach AddItemHelper. Only the flag they leave behind is
						// passed on.
						this.AddItemHelper( ref mii, i, imageBuff, separatorFound );
						separatorFound = false;
					}

					Marshal.FreeCoTaskMem( textbuff );
					Marshal.FreeCoTaskMem( imageBuff );
				}
			}
			catch ( Exception )
			{
				// ignore failures while reading the menu
			}
		}
		#endregion //PopulateMenu
		
		#endregion // Private/Internal methods
	}
}
