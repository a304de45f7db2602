using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Menu agent for the 'Add or Remove Buttons' menu of a quick customize tool.
	/// </summary>
	internal class AddRemoveButtonsAgent : MenuItemMenuAgentBase
	{
		private QuickCustomizeTool popupMenuTool;

		public AddRemoveButtonsAgent( QuickCustomizeTool popupMenuTool ) : base( popupMenuTool.ToolbarsManager )
		{
			this.popupMenuTool = popupMenuTool;
		}

        #region EnforceIsVisibleOnMenus

        // Added support for hiding menu tools whose ShowInQuickCustomize is false.
        //
        protected internal override bool EnforceIsVisibleOnMenus
        {
            get
            {
                // With this false, menu visibility is not enforced for this menu, so it can list
                // tools that are hidden elsewhere.
                return false;
            }
        }

        #endregion // EnforceIsVisibleOnMenus

        #region GetImageBaseSize

        /// <summary>
		/// Determines the appropriate size of image to use based on the context object defined for the 
		/// tool.
		/// </summary>
		/// <param name="context">The context object that is being used to paint the current ui element.</param>
		/// <returns>The base size of image that the found image list should be.</returns>
		protected internal override Size GetImageBaseSize( object context )
		{
			return this.ToolbarsManager.ImageSizeSmallResolved;
		}

        #endregion // GetImageBaseSize

        #region GetImageList

        /// <summary>
		///  Indicate where the images used by the various tools shall come from.
		/// </summary>
		/// <param name="context">The context instance that is associated with the tool.</param>
		/// <returns>An ImageList interface to the list that will contain the images</returns>
		protected internal override ImageList GetImageList( object context )
		{
			return this.QuickCustomizeTool.ImageList;
		}

        #endregion // GetImageList

        #region GetPopupControl

        /// <summary>
		/// Called when the popup control is created.
		/// </summary>
		/// <returns>Returns a instance of a DropDownControlBase</returns>
		protected internal override PopupControlBase GetPopupControl( )
		{
			PopupControlBase popupControl = new AddRemoveButtonsPopupControl( this );

            // The popup is sized up front from the menu's required drop-down size.
            Size size = this.CalculateRequiredDropDownSize();

            popupControl.Size = size;

            return popupControl;
		}

        #endregion // GetPopupControl

        #region HideNonRecentlyUsedItems

        /// <summary>
		/// Determines if the menu should not show items which have not been used recently.  This 
		/// property is checked after the appropriate event is fired (such as BeforeMenuOpened), 
		/// allowing you to add, remvoe, or hide tools and have this property be respected.
		/// </summary>
		protected internal override bool HideNonRecentlyUsedItems
		{
			get { return false; }
		}

        #endregion // HideNonRecentlyUsedItems
        
        #region IsMenuAnimationActive

        /// <summary>
		/// Determins if animation is active for this agent
		/// </summary>
		protected internal override bool IsMenuAnimationActive
		{
			get
			{
				// The Office2000 style always animates; otherwise the setting of whatever owns the
				// quick customize tool is used.
				if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
					return true;

				if ( this.QuickCustomizeTool.OwnerIsToolbarInternal )
					return this.QuickCustomizeTool.OwningToolbarInternal.IsMenuAnimationActive;
				else if ( this.QuickCustomizeTool.OwnerIsMenuInternal )
					return this.QuickCustomizeTool.OwningMenuInternal.IsSubMenuAnimationActive;

				return true;
			}
			// With neither a toolbar nor a menu as owner, the value is discarded.
			set
			{
				if ( this.QuickCustomizeTool.OwnerIsToolbarInternal )
					this.QuickCustomizeTool.OwningToolbarInternal.IsMenuAnimationActive = value;
				else if ( this.QuickCustomizeTool.OwnerIsMenuInternal )
					this.QuickCustomizeTool.OwningMenuInternal.IsSubMenuAnimationActive = value;
			}
		}

        #endregion // IsMenuAnimationActive
        
        #region OkToDropDown

        /// <summary>
		/// Determines if the dropdown should be dropped
		/// </summary>
		protected internal override bool OkToDropDown { get { return 0 != this.VisibleMenuItemCount; } }

        #endregion // OkToDropDown

        #region OnPendingDropDownCancelled

        /// <summary>
		/// Called when the PopupItemBase.CheckDropDownOpenState seques it has become invalid to open
		/// the dropdown
		/// </summary>
		protected internal override void OnPendingDropDownCancelled( )
		{
			this.QuickCustomizeTool.CloseAddRemoveButtonsMenu( );
		}

        #endregion // OnPendingDropDownCancelled
        
        #region OnPopupClosed

        /// <summary>
		/// Overrides the base class so we can close the menus.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected internal override void OnPopupClosed( object sender, System.EventArgs e )
		{
			// Re-enables sub-menu animation on the quick customize tool before the base close
			// handling runs. The add/remove menu is closed on the tool only afterwards.
			this.QuickCustomizeTool.IsSubMenuAnimationActive = true;

			base.OnPopupClosed( sender, e );
            
            this.QuickCustomizeTool.CloseAddRemoveButtonsMenu( );
		}

        #endregion // OnPopupClosed
        
        #region ProcessLeftArrowKey

        /// <summary>
		/// Process the left arrow key.
		/// </summary>
		/// <returns>Returns true if we have closed the popup control so the caller 
		/// doesn't need to process the arrow key.</returns>
		protected internal override bool ProcessLeftArrowKey( )
		{
			// Left arrow only closes this sub-menu and reports the key as handled.
			this.CloseDropDown( false );				

			return true;
		}

        #endregion // ProcessLeftArrowKey
        
        #region ResolveMenuAppearance

        /// <summary>
		/// Resolves the appearance of the menu.
		/// </summary>
		/// <param name="appearance">The appearance that is to be Resolved</param>
		/// <param name="requestedProps">The requested appearance properties</param>
		/// <param name="context">The context</param>
		protected internal override void ResolveMenuAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context )
		{
			this.ToolbarsManager.ResolvePopupAppearance( this.QuickCustomizeTool, this.UIRole, ref appearance, ref requestedProps );
		}

        #endregion // ResolveMenuAppearance
        
        #region ShouldShowAddRemoveCheckColumn

        /// <summary>
		/// Indicates whether the 'add-remove' style check area should show
		/// </summary>
		/// <param name="context">A context instance that is known to the agent, either through an associated UIElement, or by the context passed in to the agent's AddUIElements method.</param>
		/// <returns>true of the check column should be shown, false otherwise</returns>
		protected internal override bool ShouldShowAddRemoveCheckColumn( object context )
		{
			// Always shows the check column, which is how items are added or removed.
			return true;
		}

        #endregion // ShouldShowAddRemoveCheckColumn

		#region ShowSupplementalDropShadows

		/// <summary>
		/// Indicates wether drop shadows should be drawn if enabled.
		/// </summary>
		protected override bool ShowSupplementalDropShadows
		{
			get
			{
				return false;
			}
		}

        #endregion // ShowSupplementalDropShadows 
        
        #region UIRole

		internal override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				// Without a manager there is no role, so app styling leaves this menu unstyled.
				Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null != manager )
					return StyleUtils.GetRole( manager, StyleUtils.Role.AddRemoveToolsMenu );

				return null;
			}
		}

		#endregion //UIRole
        
        #region QuickCustomizeTool

        internal QuickCustomizeTool QuickCustomizeTool
        {
            get
            {
                return this.popupMenuTool;
            }
        }

        #endregion // QuickCustomizeTool

    }
}
