using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;

using Infragistics.Win.Notifications;


namespace Infragistics.Win.UltraWinToolbars
{
    public abstract partial class ToolBase : KeyedSubObjectBase, IComparable, IKeyTipProvider, IProcessMnemonic, INotificationBadgeProvider, INotificationBadgeSettingsOwner
	{
		#region Methods

		#region Internal Methods

		#region OnMergeDisconnect

		/// <summary>
		/// A merge tool only drops its underlying tool. A regular tool stays hidden after the
		/// disconnect only if it was created to host a child tool. Its underlying tool is cleared
		/// only when one is set.
		/// </summary>
		internal virtual void OnMergeDisconnect()
		{
			if ( this.IsMdiMergeTool )
			{
				this.InternalSetUnderlyingTool( null );
				return;
			}

			this.IsHiddenByMdiMerge = this.WasInstanceCreatedToHostChildTool;

			if ( this.UnderlyingToolRaw != null )
				this.InternalSetUnderlyingTool( null );
		}

		#endregion //OnMergeDisconnect

		#region OnMnemonicPressed

		/// <summary>
		/// Called when the mnemonic of the tool is pressed. Returns true if the mnemonic was processed.
		/// </summary>
		/// <returns>True if the mnemonic was processed.</returns>
		protected internal virtual bool OnMnemonicPressed()
		{
			PopupMenuTool popupMenu = this as PopupMenuTool;
			UltraToolbarsManager manager = this.ToolbarsManager;

			// Only a popup menu without a segmented drop-down arrow, and not already active, is
			// activated first. Every other tool goes straight to the click below.
			if ( popupMenu != null && !popupMenu.DisplayDropDownArrowSegmented && manager.ActiveTool != this )
			{
				// Activation can be refused, so ActiveTool is checked again below before capture
				// is handed to the owner.
				manager.InternalSetActiveTool( this, true, true );

				// the tool could not be activated
				if ( manager.ActiveTool != this )
					return false;

				// Capture goes to whichever owner holds the tool. A tool with none of these three
				// owners activates but no capture owner is set.
				if ( this.OwnerIsToolbarInternal )
					manager.ToolOwnerWithCapture = this.OwningToolbarInternal;
				else if ( this.OwnerIsRibbonGroup )
					manager.ToolOwnerWithCapture = this.OwningRibbonGroup;
				else if ( this.OwnerIsApplicationMenuArea )
					manager.ToolOwnerWithCapture = this.OwningApplicationMenuArea;
			}

			// Reached both for tools that skip activation and for popup menus that did activate.
			// In both cases the mnemonic is reported as processed.
			this.OnToolClick();
			return true;
		}

		#endregion //OnMnemonicPressed

		#region OnReAddedToCollection

		internal void OnReAddedToCollection( KeyedSubObjectsCollectionBase collection )
		{
			// Runs the add logic only when the tool has no parent collection, so a tool that is
			// already parented is not added twice.
			if ( this.parentCollection == null )
				this.OnAddedToCollection( collection );
		}

		#endregion //OnReAddedToCollection

		#region OnSelectionChanged

		/// <summary>
		/// Called when the selection of the tool changes.
		/// </summary>
		protected internal virtual void OnSelectionChanged()
		{
		}

		#endregion //OnSelectionChanged

		#region OnShortcutKeyPressed

		/// <summary>
		/// Called when the shortcut key of the tool is pressed.
		/// </summary>
		protected internal virtual void OnShortcutKeyPressed()
		{
			// A merge tool passes the shortcut on to the tool it stands for and fires no event of
			// its own. It is attached first so the underlying tool acts in the merged context.
			if ( this.IsMdiMergeTool && this.UnderlyingToolRaw != null )
			{
				this.AttachToUnderlyingTool();
				this.UnderlyingToolRaw.OnShortcutKeyPressed();
				return;
			}

			this.ToolbarsManagerInControl.FireEvent( ToolbarEventIds.ToolClick, new ToolClickEventArgs( this, null ) );
		}

		#endregion //OnShortcutKeyPressed

		#region OnToolbarManagerDisposing

		internal virtual void OnToolbarManagerDisposing()
		{
		}

		#endregion //OnToolbarManagerDisposing

		#region OnToolClick

		/// <summary>
		/// Called when the tool is clicked. Fires the ToolClick event.
		/// </summary>
		protected internal virtual void OnToolClick()
		{
			// As with shortcuts, a merge tool with an underlying tool passes the click on instead
			// of firing ToolClick itself.
			if ( this.IsMdiMergeTool && this.UnderlyingToolRaw != null )
			{
				this.AttachToUnderlyingTool();
				this.UnderlyingToolRaw.OnToolClick();
				return;
			}

			this.ToolbarsManager.FireEvent( ToolbarEventIds.ToolClick, new ToolClickEventArgs( this, null ) );
		}

		#endregion //OnToolClick

		#region OnValueChanged

		/// <summary>
		/// Called when the value of the tool's editor changes.
		/// </summary>
		protected internal virtual void OnValueChanged()
		{
			// Only the tool whose element is currently being edited takes the editor's value.
			// Changes from another tool's edit are ignored.
			if ( this.Editor != null && this.Editor.IsInEditMode )
			{
				ToolBase editedTool = this.Editor.ElementBeingEdited.GetContext( typeof( ToolBase ) ) as ToolBase;

				if ( editedTool == this )
				{
					ComboBoxTool comboTool = this.UnderlyingTool as ComboBoxTool;

					if ( comboTool != null )
					{
						// For a combo, the text is set through the TextBoxTool type before Value
						// is assigned. The combo then returns without the validity check that
						// applies to other tools.
						TextBoxTool textBoxTool = comboTool;
						textBoxTool.InternalSetText( this.Editor.CurrentEditText );

						comboTool.Value = this.Editor.Value;
						return;
					}

					// An invalid editor value is never pushed into EditValue, so the last valid
					// value stays in place.
					if ( this.Editor.IsValid )
						this.EditValue = this.Editor.Value;
				}
			}
		}

		#endregion //OnValueChanged

		#region ResetCachePositionInOwner

		// If the owner changes from a toolbar to some other object, the toolbar needs to know about that
		// so it can cache the row/column info to use when the tool gets re-added to that toolbar.
		//
		internal void ResetCachePositionInOwner( )
		{
			// An index of -1 marks that no position is cached. The occurrence count starts again
			// from 0.
			this.cachedOwnerIndex = -1;
			this.cachedOwnerOccurrence = 0;
		}

		#endregion // ResetCachePositionInOwner

		#region ResetClickCount

		internal void ResetClickCount()
		{
			this.clickCount = 0;
		}

		#endregion //ResetClickCount

		#region ResetParentMergeState

		internal virtual void ResetParentMergeState()
		{
			this.IsHiddenByMdiMerge = false;
		}

		#endregion //ResetParentMergeState

		#region ResolveAppearanceHelper

		/// <summary>
		/// Picks the role from the context flags in this order: menu, toolbar, then ribbon group.
		/// Anything else uses the menu role. No menu item is passed on.
		/// </summary>
		internal void ResolveAppearanceHelper( bool resolveAsMenu, bool resolveAsToolbar, bool editArea, 
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
			bool drawAsActive, bool drawAsPressed, bool largeImages, object context )
		{
			Infragistics.Win.AppStyling.UIRole role = null;

			if ( resolveAsMenu )
				role = this.UIRoleOnMenus;
			else if ( resolveAsToolbar )
				role = this.UIRoleOnToolbars;
			else if ( this.OwnerIsRibbonGroup )
				role = this.UIRoleOnRibbonGroups;
			else
				role = this.UIRoleOnMenus;

			this.ResolveAppearanceHelper( resolveAsMenu, resolveAsToolbar, editArea, ref appearance, ref requestedProps, 
				drawAsActive, drawAsPressed, largeImages, context, role, null );
		}

		/// <summary>
		/// Resolves the appearance in fixed phases: Initial, HotTrack, Pressed, Tool, ToolOwner and
		/// Final. Each phase clears the flags it fills in, so a phase runs only while some
		/// requested property is still unresolved. An earlier phase therefore wins over a later
		/// one.
		/// </summary>
		internal void ResolveAppearanceHelper( bool resolveAsMenu, bool resolveAsToolbar, bool editArea, 
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
			bool drawAsActive, bool drawAsPressed, bool largeImages, object context, 
			Infragistics.Win.AppStyling.UIRole role, MenuItemBase menuItem )
		{
			ToolbarSettingsBase toolbarSettings = null;
			SettingsBase menuSettings = null;
			RibbonGroupSettings ribbonGroupSettings = null;

			if ( resolveAsMenu )
			{
				menuSettings = this.OwnerSettings as MenuSettings;

				if ( menuSettings == null )
					menuSettings = this.OwnerSettings as ApplicationMenuAreaSettings;
			}
			else if ( resolveAsToolbar )
			{
				if ( this.OwnerIsToolbarInternal )
					toolbarSettings = this.OwningToolbarInternal.SettingsInternal;
			}
			else if ( this.OwnerIsRibbonGroup )
			{
				ribbonGroupSettings = this.OwnerSettings as RibbonGroupSettings;
			}

			UltraToolbarsManager manager = this.ToolbarsManagerInControl;

			// the edit area may have a role of its own
			if ( editArea )
			{
				Infragistics.Win.AppStyling.UIRole editAreaRole = this.UIRoleForEditArea;

				if ( editAreaRole != null )
					role = editAreaRole;
			}

			// When no role was supplied, the default role is picked by context. Anything that is
			// not a menu, a toolbar or a ribbon group falls back to the menu item role.
			if ( role == null )
			{
				if ( resolveAsMenu )
					role = StyleUtils.GetRole( manager, StyleUtils.Role.MenuItem );
				else if ( resolveAsToolbar )
					role = StyleUtils.GetRole( manager, StyleUtils.Role.ToolbarItem );
				else if ( this.OwnerIsRibbonGroup )
					role = StyleUtils.GetRole( manager, StyleUtils.Role.RibbonGroupItem );
				else
					role = StyleUtils.GetRole( manager, StyleUtils.Role.MenuItem );
			}

			// A menu resolve without MenuSettings or ApplicationMenuAreaSettings falls back to the
			// generic popup item appearance with no popup tool. The per-tool phases are never
			// reached in that case.
			if ( resolveAsMenu && menuSettings == null )
			{
				manager.ResolvePopupItemAppearance( null, role, ref appearance, ref requestedProps, drawAsActive, menuItem );
				return;
			}

			ToolBase resolvingTool = this.UnderlyingTool;

			// With no underlying tool there is nothing to run the phases on. A toolbar-owned tool
			// takes the toolbar's appearance instead, a menu resolve takes the generic popup item
			// appearance, and any other case leaves the appearance untouched.
			if ( resolvingTool == null )
			{
				if ( this.OwnerIsToolbarInternal && !resolveAsMenu )
				{
					manager.ResolveToolbarAppearance( this.OwningToolbarInternal, ref appearance, ref requestedProps );
					return;
				}

				if ( resolveAsMenu )
					manager.ResolvePopupItemAppearance( null, role, ref appearance, ref requestedProps, drawAsActive, menuItem );

				return;
			}

			// while resolving, a merged tool is attached to its underlying tool
			ToolBase toolToReattach = null;

			// A merge tool is attached to its underlying tool for the length of the resolution.
			// The tool returned here is attached again in the finally block, so the previous
			// attachment comes back even if a phase throws.
			if ( this.IsMdiMergeTool )
				toolToReattach = this.AttachToUnderlyingTool();

			Infragistics.Win.AppStyling.UIRole ownerRole = null;

			// A menu item with its own menu agent supplies the owner role. Otherwise the tool's
			// own owner role is used.
			if ( menuItem != null && menuItem.MenuAgent != null )
				ownerRole = menuItem.MenuAgent.UIRole;
			else
				ownerRole = this.OwnerUIRoleInternal;

			UltraToolbarBase owningToolbar = this.OwningToolbarInternal;
			SettingsBase ownerSettings;

			// Order of precedence for the owner settings: menu settings, then a tearaway popup
			// menu's settings, then the toolbar's, then the ribbon group's. A tool owned directly
			// by the manager gets none. Otherwise the OwnerSettings value is used.
			if ( menuSettings != null )
			{
				ownerSettings = menuSettings;
			}
			else if ( !resolveAsMenu && owningToolbar != null && owningToolbar.TearawayToolOwnerInternal is PopupMenuTool )
			{
				PopupMenuTool tearawayMenu = owningToolbar.TearawayToolOwnerInternal as PopupMenuTool;
				ownerSettings = tearawayMenu.Settings;
			}
			else if ( toolbarSettings != null )
			{
				ownerSettings = toolbarSettings;
			}
			else if ( ribbonGroupSettings != null )
			{
				ownerSettings = ribbonGroupSettings;
			}
			else if ( this.OwnerIsToolbarsManager )
			{
				ownerSettings = null;
			}
			else
			{
				ownerSettings = this.OwnerSettings;
			}

			ToolBase.ResolveAppearancePhaseInfo phaseInfo = new ToolBase.ResolveAppearancePhaseInfo( role, ownerRole, manager, 
				ownerSettings, StyleUtils.GetResolutionOrder( manager ), editArea, drawAsActive, drawAsPressed, 
				largeImages, this, context );

			try
			{
				// the font size is not resolved before the tool owner phase
				AppearancePropFlags fontSizeFlag = requestedProps & AppearancePropFlags.FontSize;
				requestedProps &= ~AppearancePropFlags.FontSize;

				if ( requestedProps != 0 )
				{
					phaseInfo.SetPhase( ToolBase.AppearanceResolutionPhase.Initial );
					resolvingTool.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );
				}

				if ( drawAsActive && requestedProps != 0 )
				{
					phaseInfo.SetPhase( ToolBase.AppearanceResolutionPhase.HotTrack );
					resolvingTool.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );
				}

				if ( drawAsPressed && requestedProps != 0 )
				{
					phaseInfo.SetPhase( ToolBase.AppearanceResolutionPhase.Pressed );
					resolvingTool.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );
				}

				if ( requestedProps != 0 )
				{
					phaseInfo.SetPhase( ToolBase.AppearanceResolutionPhase.Tool );
					resolvingTool.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );
				}

				// The FontSize flag is restored only if the caller asked for it. A caller that did
				// not request FontSize still gets no font size.
				requestedProps |= fontSizeFlag;

				if ( requestedProps != 0 )
				{
					phaseInfo.SetPhase( ToolBase.AppearanceResolutionPhase.ToolOwner );
					resolvingTool.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );
				}

				if ( requestedProps != 0 )
				{
					phaseInfo.SetPhase( ToolBase.AppearanceResolutionPhase.Final );
					resolvingTool.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );
				}
			}
			finally
			{
				if ( toolToReattach != null )
					toolToReattach.AttachToUnderlyingTool();
			}
		}

		#endregion //ResolveAppearanceHelper

		#region SetCurrentToolSize

		internal void SetCurrentToolSize( ToolBase.ToolSizeInfo toolSize )
		{
			this.currentToolSizeInfo = toolSize;
		}

		#endregion //SetCurrentToolSize

		#region SyncControlAfterLoad

		internal virtual void SyncControlAfterLoad()
		{
		}

		#endregion //SyncControlAfterLoad

		#region VerifyCanBeModified

		/// <summary>
		/// Throws a NotSupportedException if the tool can not be modified.
		/// </summary>
		protected internal void VerifyCanBeModified()
		{
			// Every modifying path is expected to call this first. The exception is thrown before
			// any state changes.
			if ( !this.CanBeModified )
				throw new NotSupportedException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_113" ) );
		}

		#endregion //VerifyCanBeModified

		#region VerifyOwnerElements

		internal void VerifyOwnerElements()
		{
			UIElement ownerElement = this.GetOwnerElement();

			// Child elements are verified at the control element level, not on the tool's own
			// element. Nothing happens when the tool has no owner element.
			if ( ownerElement != null )
				ownerElement = ownerElement.ControlElement;

			if ( ownerElement != null )
				ownerElement.VerifyChildElements();
		}

		#endregion //VerifyOwnerElements

		#region VerifyUnderlyingToolOnMerge

		/// <summary>
		/// Returns false when there is no manager or no active MDI child manager. Returns true at
		/// once for tools that are not merge tools.
		/// </summary>
		internal bool VerifyUnderlyingToolOnMerge()
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( manager == null || manager.ActiveMdiChildManager == null )
				return false;

			if ( !this.IsMdiMergeTool )
				return true;

			// A popup menu replaced by a child menu takes its own type as the expected underlying
			// type the first time through.
			if ( this.underlyingToolTypeID == null )
			{
				PopupMenuTool popupMenu = this as PopupMenuTool;

				if ( popupMenu != null && popupMenu.IsReplacedByMdiChildMenu )
				{
					this.underlyingToolTypeID = ToolTypeID.GetToolTypeIDFromType( this.GetType() );
					this.CacheInstanceIDInfo();
				}
			}

			// already attached to a tool of the active child manager
			if ( this.underlyingTool != null && this.underlyingTool.ToolbarsManager == manager.ActiveMdiChildManager )
				return true;

			ToolBase newUnderlyingTool = this.GetUnderlyingTool();

			// No candidate, or a candidate of a different tool type, leaves the current underlying
			// tool unchanged and returns false.
			if ( newUnderlyingTool == null )
				return false;

			ToolTypeID typeID = ToolTypeID.GetToolTypeIDFromType( newUnderlyingTool.GetType() );

			if ( typeID != this.underlyingToolTypeID )
				return false;

			// The notification is made before the field is replaced, so it still sees the old
			// underlying tool.
			this.OnBeforeSetUnderlyingTool( newUnderlyingTool );
			this.underlyingTool = newUnderlyingTool;

			// Instance props are copied only from a non-root tool that has them, and never into a
			// cloned tool.
			if ( !this.underlyingTool.IsRootTool && this.underlyingTool.HasInstanceProps && !this.isClonedTool )
				this.InternalSetInstanceProps( this.underlyingTool.instanceProps );

			this.HookUnderlyingTool();
			return true;
		}

		#endregion //VerifyUnderlyingToolOnMerge

		#endregion //Internal Methods

		#region Internal/Private Methods

		#region AdjustMenuItemSize

		/// <summary>
		/// Allows derived classes to adjust the size of the menu item before it is added to the popup menu. For example, if a split button tool with arrow on the side only has an image set, but the tool is added to a popup menu as a menu item, then it's size will be adjusted a bit to make room for text and the arrow on the split button.
		/// </summary>
		/// <param name="size">Size to adjust.</param>
        protected internal virtual void AdjustMenuItemSize(ref Size size)
        {
        }
        #endregion //AdjustMenuItemSize

		#region CreateAccessibilityInstance

		/// <summary>
		/// Allows derived classes to replace the default delegates for the IAccessible implementation.
		/// </summary>
		/// <returns>The AccessibleObject representing this tool.</returns>
        protected internal virtual AccessibleObject CreateAccessibilityInstance()
        {
            // Hands out the AccessibleObject of a wrapper that is created anew on each call.
            return new ToolBase.ToolAccessibleObject(this).AccessibleObject;
        }
        #endregion //CreateAccessibilityInstance

		#region DoDefaultAction

		/// <summary>
		/// Called when the this tool accessibility object's DoDefaultAction is called.
		/// </summary>
		/// <seealso cref="AccessibleObject.DoDefaultAction"/>
		protected virtual void DoDefaultAction()
		{
		}

		/// <summary>
		/// Internal method used to execute the DoDefaultAction of tool's accessibility object.
		/// </summary>
		/// <remarks>
		/// <para class="body">This method is used internally because DoDefaultAction is a protected method and can not be called from outside of the class.</para>
		/// </remarks>
		/// <seealso cref="AccessibleObject.DoDefaultAction"/>
		internal void DoDefaultActionInternal()
		{
			this.DoDefaultAction();
		}
        #endregion //DoDefaultAction

		#region GetAccessibleChild

		/// <summary>
		/// If a tool has children tools, they should implement this method and return the AccessibleObject of that child tool.
		/// </summary>
		/// <param name="index">Index of the child AccessibleObject</param>
		/// <returns>If a tool has children tools, the method should return the AccessibleObject of that child or null if this tools does not have children tools.</returns>
        protected internal virtual AccessibleObject GetAccessibleChild(int index)
        {
            return null;
        }
        #endregion //GetAccessibleChild

		#region GetAccessibleChildInternal
        internal AccessibleObject GetAccessibleChildInternal(int index)
        {
            return this.GetAccessibleChild(index);
        }
		#endregion //GetAccessibleChildInternal

		#region GetExtraSharedProps

		/// <summary>
		/// Returns an existing or a new extra shared props object if the tool can have extra
		/// shared props objects.
		/// </summary>
		/// <param name="extraSharedPropsIndex">
		/// Index of the extra shared props object. Should be between 0 and <see cref="ExtraSharedPropsCount"/>.
		/// </param>
		/// <returns></returns>
		protected object GetExtraSharedProps( int extraSharedPropsIndex )
		{
			// The checks that the index is within the valid range is done in the 
			// SharedProps.GetExtraSharedProps.
			//
			return this.SharedProps.GetExtraSharedProps( extraSharedPropsIndex, this.ExtraSharedPropsCount );
		}

		#endregion // GetExtraSharedProps

		#region GetImageRect

		/// <summary>
		/// Returns the screen coordinates of the image element rectangle if the tools is currently visible on the popup menu.
		/// </summary>
		/// <returns>Returns screen coordinates of the image element rectangle if the tools is currently visible on the popup menu.</returns>
        protected internal virtual Rectangle GetImageRect()
        {
            // The element of the displayed tool is used. Any element that is not a popup menu item
            // yields an empty rectangle.
            PopupMenuItemUIElement element = this.ToolBeingDisplayed.UIElement as PopupMenuItemUIElement;

            if (element == null)
                return Rectangle.Empty;

            // An empty rectangle is returned as it is, not mapped to screen coordinates, so an
            // empty result stays Rectangle.Empty.
            Rectangle r = element.GetImageRect();
            if (r.IsEmpty)
                return r;

            return element.Control.RectangleToScreen(r);
        }
        #endregion //GetImageRect

		#region GetLargerToolSizeInfo

		/// <summary>
		/// Steps one size up the ribbon scale: ImageOnly to Normal, Normal to Large. The result is
		/// null when the current size already equals the resolved preferred size, when it is Large,
		/// or when the info is not ribbon size info. For example, with the preferred size Large,
		/// Normal gives Large and Large gives null.
		/// </summary>
		internal protected virtual ToolBase.ToolSizeInfo GetLargerToolSizeInfo( ToolBase.ToolSizeInfo toolSizeInfo  )
		{
			ToolBase.RibbonToolSizeInfo ribbonToolSizeInfo = toolSizeInfo as ToolBase.RibbonToolSizeInfo;
			ToolBase.ToolSizeInfo retValue = null;

			if ( null != ribbonToolSizeInfo && this.PreferredSizeOnRibbonResolved != ribbonToolSizeInfo.ToolSize )
			{
				switch ( ribbonToolSizeInfo.ToolSize )
				{
					case RibbonToolSize.ImageOnly:
						retValue = ToolBase.RibbonToolSizeInfo.Normal;
						break;
					case RibbonToolSize.Normal:
						retValue = ToolBase.RibbonToolSizeInfo.Large;
						break;
				}
			}

			return retValue;
		}

		#endregion // GetLargerToolSizeInfo

		#region GetMenuUIElement

		/// <summary>
		/// Called by the popup menu to get the ui element for the tool on the popup menu. This is done so that derived classes can return custom ui elements, that do not derive from PopupMenuItemUIElement.
		/// </summary>
		/// <param name="tool">The tool for which to get a ui element.</param>
		/// <param name="parentElement">Parent element.</param>
		/// <param name="menuItemContext">Context of the menu item. This will be an instance of SettingsBase class.</param>
		/// <returns>The PopupMenuItemUIElement representing the menu item for this tool.</returns>
		/// <seealso cref="GetMenuUIElementType"/>
        protected internal virtual UIElement GetMenuUIElement(ToolBase tool, UIElement parentElement, object menuItemContext)
        {
            return new PopupMenuItemUIElement(parentElement, menuItemContext as MenuItemBase);
        }
        #endregion //GetMenuUIElement

		#region GetMenuUIElementType

		/// <summary>
		/// Called by the popup menu to get the type of ui element the tool has. This is done so that derived classes can return custom ui elements, that do not derive from PopupMenuItemUIElement.
		/// </summary>
		/// <returns>Type of the associated ui element.</returns>
		/// <seealso cref="GetMenuUIElement"/>
		protected internal virtual Type GetMenuUIElementType()
		{
			return typeof(PopupMenuItemUIElement);
		}
        #endregion //GetMenuUIElementType

		#region GetSmallerToolSizeInfo

		/// <summary>
		/// Steps one size down: Large to Normal, Normal to ImageOnly. The result is null at the
		/// resolved minimum size, at ImageOnly, or for non-ribbon size info. For example, with the
		/// minimum Normal, Large gives Normal and Normal gives null.
		/// </summary>
		internal protected virtual ToolBase.ToolSizeInfo GetSmallerToolSizeInfo( ToolBase.ToolSizeInfo toolSizeInfo  )
		{
			ToolBase.RibbonToolSizeInfo ribbonToolSizeInfo = toolSizeInfo as ToolBase.RibbonToolSizeInfo;
			ToolBase.ToolSizeInfo retValue = null;

			if ( null != ribbonToolSizeInfo && this.MinimumSizeOnRibbonResolved != ribbonToolSizeInfo.ToolSize )
			{
				switch ( ribbonToolSizeInfo.ToolSize )
				{
					case RibbonToolSize.Normal:
						retValue = ToolBase.RibbonToolSizeInfo.ImageOnly;
						break;
					case RibbonToolSize.Large:
						retValue = ToolBase.RibbonToolSizeInfo.Normal;
						break;
				}
			}

			return retValue;
		}

		#endregion // GetSmallerToolSizeInfo

		#region GetRibbonToolUIElement

		/// <summary>
		/// Called by the ribbon group to get the ui element for the tool on the ribbon group. This is done so that derived classes can return custom ui elements.
		/// </summary>
		/// <param name="tool">The tool for which to get a ui element.</param>
		/// <param name="parentElement">Parent element.</param>
		/// <param name="previousElement">Previous element that was created. Can be null.</param>
		/// <param name="drawAsActive">True if the tool should be drawn in hot track appearance.</param>
		/// <param name="drawAsPressed">True if the tool is pressed and that affects how it should be drawn.</param>
		/// <returns>The ribbon tool ui element.</returns>
		protected internal virtual UIElement GetRibbonToolUIElement( ToolBase tool, 
			UIElement parentElement, UIElement previousElement, 
			bool drawAsActive, bool drawAsPressed )
		{
			return null;
		}



		/// <summary>
		/// Gets the ui element for this tool on a ribbon group by calling GetRibbonToolUIElement(ToolBase, UIElement, UIElement, bool, bool) with this tool.
		/// </summary>
		/// <param name="parentElement">Parent element.</param>
		/// <param name="previousElement">Previous element that was created. Can be null.</param>
		/// <param name="drawAsActive">True if the tool should be drawn in hot track appearance.</param>
		/// <param name="drawAsPressed">True if the tool is pressed and that affects how it should be drawn.</param>
		/// <returns>The ribbon tool ui element.</returns>
		internal protected UIElement GetRibbonToolUIElement( UIElement parentElement, 
			UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
			return this.GetRibbonToolUIElement( this, parentElement, previousElement, drawAsActive, drawAsPressed );
		}



		/// <summary>
		/// Returns the type of UIElement that this instance creates for display when the tool is on a ribbon toolbar.
		/// </summary>
		/// <returns>The ribbon tool ui element type.</returns>
		protected internal virtual Type GetRibbonToolUIElementType()
		{
			return null;
		}

		#endregion //GetRibbonToolUIElement

		#region GetToolbarUIElement

		/// <summary>
		/// Called by the toolbar to get the ui element for the tool on the toolbar. This is done so that derived classes can return custom ui elements.
		/// </summary>
		/// <param name="tool">The tool for which to get a ui element.</param>
		/// <param name="parentElement">Parent element.</param>
		/// <param name="previousElement">Previous element that was created. Can be null.</param>
		/// <param name="drawAsActive">True if the tool should be drawn in hot track appearance.</param>
		/// <param name="drawAsPressed">True if the tool is pressed and that affects how it should be drawn.</param>
		/// <returns>The toolbar tool ui element.</returns>
		protected internal virtual UIElement GetToolbarUIElement( ToolBase tool, 
			UIElement parentElement, UIElement previousElement, 
			bool drawAsActive, bool drawAsPressed )
		{
			return null;
		}



		/// <summary>
		/// Gets the ui element for this tool on a toolbar by calling GetToolbarUIElement(ToolBase, UIElement, UIElement, bool, bool) with this tool.
		/// </summary>
		/// <param name="parentElement">Parent element.</param>
		/// <param name="previousElement">Previous element that was created. Can be null.</param>
		/// <param name="drawAsActive">True if the tool should be drawn in hot track appearance.</param>
		/// <param name="drawAsPressed">True if the tool is pressed and that affects how it should be drawn.</param>
		/// <returns>The toolbar tool ui element.</returns>
		internal protected UIElement GetToolbarUIElement( UIElement parentElement, 
			UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
			return this.GetToolbarUIElement( this, parentElement, previousElement, drawAsActive, drawAsPressed );
		}


		
		/// <summary>
		/// Gets the ui element for this tool on a popup toolbar by calling GetVerticalToolbarUIElement(ToolBase, UIElement, UIElement, bool, bool) with this tool.
		/// </summary>
		/// <param name="parentElement">Parent element.</param>
		/// <param name="previousElement">Previous element that was created. Can be null.</param>
		/// <param name="drawAsActive">True if the tool should be drawn in hot track appearance.</param>
		/// <param name="drawAsPressed">True if the tool is pressed and that affects how it should be drawn.</param>
		/// <returns>The popup toolbar tool ui element.</returns>
		internal protected UIElement GetVerticalToolbarUIElement( UIElement parentElement, 
			UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
			return this.GetVerticalToolbarUIElement( this, parentElement, previousElement, drawAsActive, drawAsPressed );
		}
		
		

		/// <summary>
		/// Called by the popup toolbar to get the ui element for the tool on the popup toolbar. This is done so that derived classes can return custom ui elements.
		/// </summary>
		/// <param name="tool">The tool for which to get a ui element.</param>
		/// <param name="parentElement">Parent element.</param>
		/// <param name="previousElement">Previous element that was created. Can be null.</param>
		/// <param name="drawAsActive">True if the tool should be drawn in hot track appearance.</param>
		/// <param name="drawAsPressed">True if the tool is pressed and that affects how it should be drawn.</param>
		/// <returns>The popup toolbar tool ui element.</returns>
		protected internal virtual UIElement GetVerticalToolbarUIElement( ToolBase tool, 
			UIElement parentElement, UIElement previousElement, 
			bool drawAsActive, bool drawAsPressed )
		{
			// Default to the GetToolbarUIElement.
			// 
			return this.GetToolbarUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );
		}


		/// <summary>
		/// Returns the type of UIElement that this instance creates for display when the tool is on a popup toolbar.
		/// </summary>
		/// <returns>The popup toolbar tool ui element type.</returns>
        protected internal virtual Type GetVerticalToolbarUIElementType()
        {
            // Default to returning the GetToolbarUIElementType for it to work with the tools being displayed
            // on vertically arranged toolbars such as in case of application menus.
            // 
			return this.GetToolbarUIElementType();
        }
		#endregion //GetVerticalToolbarUIElement

		#region Navigate

		/// <summary>
		/// Called when the tool's accessibility object navigate method is invoked. You can override this method to handle navigations.
		/// </summary>
		/// <returns>AccessibleObject to set active or null.
		/// </returns>
		/// <seealso cref="AccessibleObject.Navigate"/>
		protected virtual AccessibleObject Navigate( AccessibleNavigation navdir )
		{
			// Navigation works on the tool actually being displayed, which may differ from this
			// instance.
			ToolBase actualTool = this.ToolBeingDisplayed;
            RibbonGroup ribbonGroup = actualTool.Owner as RibbonGroup;

            if (ribbonGroup != null)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:

                        // The value -1 is only a placeholder. Every arrow case below assigns a
                        // real direction before it is used.
                        RibbonLayoutItemDirection direction = (RibbonLayoutItemDirection)(- 1);
                        switch (navdir)
                        {
                            case AccessibleNavigation.Down:
                                direction = RibbonLayoutItemDirection.Below;
                                break;
                            case AccessibleNavigation.Up:
                                direction = RibbonLayoutItemDirection.Above;
                                break;
                            case AccessibleNavigation.Left:
                                direction = RibbonLayoutItemDirection.Left;
                                break;
                            case AccessibleNavigation.Right:
                                direction = RibbonLayoutItemDirection.Right;
                                break;
                        }

                        RibbonGroupLayoutItem layoutItem = ribbonGroup.GetCurrentToolLayout(true);

                        RibbonItem ribbonItem = new RibbonItem(RibbonItemType.RibbonTool, actualTool);
                        
                        // get an item related to this item in the specified direction
                        RibbonItem relatedItem = RibbonGroupMenuAgent.GetRelatedRibbonItem(ribbonGroup, layoutItem, ribbonItem, direction, false, false);

                        // On a ribbon group, arrow navigation either returns a related item or
                        // nothing. It never falls through to the generic handling below.
                        if (relatedItem == null)
                            return null;

                        // A related item that is not a tool is taken to be the group's dialog box
                        // launcher.
                        if (relatedItem.ItemType == RibbonItemType.RibbonTool)
                        {
                            ToolBase relatedTool = relatedItem.Context as ToolBase;
                            return relatedTool.AccessibilityObject;
                        }
                        else
                            return ribbonGroup.DialogBoxLauncherAccessiblilityObject;

                        
                }
            }
	        
	        ApplicationMenuAreaBase appAreaBase = actualTool.Owner as ApplicationMenuAreaBase;
            if (appAreaBase != null)
			{
				// The value -1 stays out of range for Left, Right and any other direction, so
				// those end up at the generic handling below.
				int relatedToolIndex = -1;
				switch ( navdir )
				{
					// Down is handled like Next because an application menu does not expand if the Down direction is pressed
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
						relatedToolIndex = this.Index + 1;
						break;

					// Up is handled like Previous because an application menu does not expand if the Up direction is pressed
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Previous:
						relatedToolIndex = this.Index - 1;
						break;

					case AccessibleNavigation.Left:
					case AccessibleNavigation.Right:
						return null;
				}

				// Out-of-range steps fall through to the generic handling. Previous from index 0
				// gives -1, and Next from the last tool gives Count; neither is returned here.
				if ( relatedToolIndex >= 0 && relatedToolIndex < appAreaBase.Tools.Count )
					return appAreaBase.Tools[relatedToolIndex].AccessibilityObject;
			}

            NavigationToolbar navToolbar = actualTool.Owner as NavigationToolbar;
            if (navToolbar != null)
            {
                // Navigate from the first navigation tool on the toolbar to the recent
                // history button.
                // 
                if (navdir == AccessibleNavigation.Left || navdir == AccessibleNavigation.Previous)
                {
                    // Only the first tool on a navigation toolbar leads to the recent history
                    // button. Other tools navigate normally.
                    if (actualTool.Index == 0)
                        return navToolbar.RecentHistoryButtonAccessibleObject;
                }
            }

			// The tools that are orientation specific can only be navigated by next and previous navigation directions.
			//
			switch ( navdir )
			{
				// In vertical layouts, menus and application menu areas, Up and Down become
				// Previous and Next. In horizontal layouts, Left and Right do. The remaining arrow
				// directions find no target below.
				case AccessibleNavigation.Down:
					if ( actualTool.IsArrangedVertically || actualTool.OwnerIsMenuInternal || actualTool.OwnerIsApplicationMenuArea )
						navdir = AccessibleNavigation.Next;
					break;
				case AccessibleNavigation.Up:
					if ( actualTool.IsArrangedVertically || actualTool.OwnerIsMenuInternal || actualTool.OwnerIsApplicationMenuArea )
						navdir = AccessibleNavigation.Previous;
					break;
				case AccessibleNavigation.Left:
					if ( ! ( actualTool.IsArrangedVertically || actualTool.OwnerIsMenuInternal || actualTool.OwnerIsApplicationMenuArea ) )
						navdir = AccessibleNavigation.Previous;
					break;
				case AccessibleNavigation.Right:
					if ( ! ( actualTool.IsArrangedVertically || actualTool.OwnerIsMenuInternal || actualTool.OwnerIsApplicationMenuArea ) )
						navdir = AccessibleNavigation.Next;
					break;
				case AccessibleNavigation.FirstChild:
					if ( actualTool.AccessibleChildCount > 0 )
						return actualTool.GetAccessibleChild( 0 );
					else
						return null;
				case AccessibleNavigation.LastChild:
					// The last child is at Count - 1. For example, 3 children give index 2, and 0
					// children give null.
					int lastChildIndex = actualTool.AccessibleChildCount;
					if ( lastChildIndex > 0 )
						return actualTool.GetAccessibleChild( lastChildIndex - 1 );
					else
						return null;
			}

            bool isQuickCustomizeTool = this is QuickCustomizeToolBase;

			switch ( navdir )
			{
				case AccessibleNavigation.Next:
					// The quick customize tool is the last item, so nothing follows it.
					if ( isQuickCustomizeTool )
						return null;

					int index = actualTool.Index;
					for ( int i = index + 1; i < actualTool.parentCollection.Count; i++ )
					{
						ToolBase tool = actualTool.parentCollection[i];
						
						// Bump context needs to match.
						//
						if ( tool.bumpedFromToolbar == actualTool.bumpedFromToolbar )
						{
                            UIElement toolElement = tool.UIElement;
                            if (toolElement != null)
                            {
                                Rectangle rect = toolElement.Rect;
                                if (!rect.IsEmpty)
                                    return tool.AccessibilityObject;
                            }
						}
					}

					// Next navigation of the last item on the toolbar returns the
					// quick customize tool.
					// 
					if ( ! actualTool.bumpedFromToolbar && actualTool.OwnerIsToolbarInternal 
						&& actualTool.OwningToolbarInternal.ShowQuickCustomizeTool 
						&& ! actualTool.OwningToolbarInternal.IsFloating )
					{
						return actualTool.OwningToolbarInternal.QuickCustomizeTool.AccessibilityObject;
					}

					break;

				case AccessibleNavigation.Previous:
					
					// Quick customize tool is always the last item of a toolbar that's not floating.
					//
					int previousCount = isQuickCustomizeTool ? actualTool.parentCollection.Count : actualTool.Index;

					ToolsCollectionBase toolsCollection = actualTool.parentCollection;
					for ( int i = previousCount - 1; i >= 0; i-- )
					{
						ToolBase tool = toolsCollection[i];
						if ( tool.bumpedFromToolbar == actualTool.bumpedFromToolbar )
						{
                            UIElement toolElement = tool.UIElement;
                            if (toolElement != null)
                            {
                                Rectangle rect = toolElement.Rect;
                                if (!rect.IsEmpty)
                                    return tool.AccessibilityObject;
                            }
						}
					}

					break;
			}

			return null;
		}

        internal AccessibleObject NavigateInternal(AccessibleNavigation navdir)
        {
            return this.Navigate(navdir);
        }

		#endregion //Navigate

        #region OnCreateSharedProps

        /// <summary>
        /// Called when the SharedProps is created and initialized.
        /// </summary>
        protected internal virtual void OnCreateSharedProps()
        {
        }

        #endregion //OnCreateSharedProps

        #region OnSubObjectPropChanged

        /// <summary>
        /// Overridden. Overriden to intercept notifications such as PropChanged on instance and shared tools. Derived tools need to override this method to intercept notification about their InstanceProps and SharedProps.
        /// </summary>
        /// <param name="propChange">Property change information.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Metrics are dirtied from the originating trigger, but the active tool checks below
            // use this notification's own PropId.
            PropChangeInfo trigger = propChange.FindTrigger(null);

            // Call DirtyMetrics if the size related properties are changed.
            //
            if (trigger.PropId is PropertyIds)
            {
                switch ((PropertyIds)trigger.PropId)
                {
                    case PropertyIds.MinimumSizeOnRibbon:
                    case PropertyIds.PreferredSizeOnRibbon:
                    case PropertyIds.MinWidth:
                    case PropertyIds.AppearancesLarge:
                    case PropertyIds.AppearancesSmall:
                    case PropertyIds.CustomizedCaption:
                    case PropertyIds.CustomizedDisplayStyle:
                    case PropertyIds.MaxWidth:
                    case PropertyIds.DisplayStyle:
                    case PropertyIds.Caption:
                    case PropertyIds.ButtonGroup:
                    case PropertyIds.DescriptionOnMenu:
                        this.DirtyMetrics();
                        break;
                }
            }


            // If the tool is hidden or disabled while it is the active tool, then clear the 
            // active tool.
            // 
            UltraToolbarsManager manager = ToolbarsManager;

            // Hiding or disabling the shared props clears the manager's active tool when it is any
            // instance of the same logical root tool. Showing or enabling it clears nothing.
            if ( propChange.Source == sharedProps )
            {
                if ( null != manager && propChange.PropId is PropertyIds )
                {
                    PropertyIds propId = ( PropertyIds )propChange.PropId;
                    if ( PropertyIds.Visible == propId )
                    {
                        if ( !this.sharedProps.Visible )
                        {
                            ToolBase activeTool = manager.ActiveTool;
                            if ( null != activeTool && null != activeTool.UnderlyingTool
                                && activeTool.UnderlyingTool.IsSameLogicalTool( sharedProps.RootTool ) )
                            {
                                manager.ActiveTool = null;
                            }
                        }
                    }
                    else if ( PropertyIds.Enabled == propId )
                    {
                        if ( !this.sharedProps.Enabled )
                        {
                            ToolBase activeTool = manager.ActiveTool;
                            if ( null != activeTool && null != activeTool.UnderlyingTool
                                && activeTool.UnderlyingTool.IsSameLogicalTool( sharedProps.RootTool ) )
                            {
                                manager.ActiveTool = null;
                            }
                        }
                    }
                }
                

                // The notification is forwarded under SharedProps whether or not the active tool
                // changed.
                this.NotifyPropChange(PropertyIds.SharedProps, propChange);                
            }                
            else if ( propChange.Source == instanceProps )
            {
                if ( null != manager && propChange.PropId is PropertyIds )
                {
                    // If the toolbars manager has the instance tool whose visible was modified then
                    // clear out the active tool on it.
                    // 
                    bool clearActiveTool = false;

                    PropertyIds propertyId = (PropertyIds)propChange.PropId;
                    if ( PropertyIds.Visible == propertyId )
                    {
                        // The resolved visibility is checked, so the active tool is cleared only
                        // when this instance really ends up hidden.
                        if ( ! this.VisibleResolved )
                            clearActiveTool = true;

                        // If the tools's instance property Visible was changed we need to bump the
                        // versions on the child popups that might be using it as the root tool.
                        // 
                        if ( OwnerIsMenu )
                        {
                            PopupMenuTool ownerMenu = null != this.AttachedParentTool ?
                                this.AttachedParentTool.OwningMenu :
                                this.OwningMenu.AttachedParentTool as PopupMenuTool;

                            if ( null != ownerMenu && null != ownerMenu.SharedProps 
                                && ownerMenu.SharedProps.RootTool is PopupMenuTool )
                            {
                                ( (PopupMenuTool)ownerMenu.SharedProps.RootTool ).Tools.BumpVersion( );
                            }
                        }
                    }

                    if ( clearActiveTool )
                    {
                        ToolBase activeTool = manager.ActiveTool;
                        // Clears the active tool only when it shares this tool's underlying tool.
                        if ( null != activeTool && activeTool.UnderlyingTool == this.UnderlyingTool )
                            manager.ActiveTool = null;
                    }
                }

                // The notification is forwarded under InstanceProps even when the manager is null.
                this.NotifyPropChange(PropertyIds.InstanceProps, propChange);
            }
        }

        #endregion //OnSubObjectPropChanged

		#region OnVisibleChanged

		/// <summary>
		/// Called when the InstanceProps.Visible property is changed on the tool instance.
		/// </summary>
		protected internal virtual void OnVisibleChanged()
		{
		}

		#endregion //OnVisibleChanged

		#region PostProcessNavigationKey

		/// <summary>
		/// Processes key press that can be used to navigate within the tool like arrow keys in combo box or scroll bar buttons.
		/// </summary>
		/// <remarks>
		/// <para class="body">This method is called to process arrow key presses and other keys that the tool might need to handle for navigations after the focus has been moved to that tool. It also gets called for <b>Enter</b> key press.</para>
		/// </remarks>
		/// <param name="keyCode">The Keys value indicating the key that was pressed.</param>
		protected internal virtual void PostProcessNavigationKey( Keys keyCode )
		{
		}

		#endregion //PostProcessNavigationKey

		#region PreProcessNavigationKey

		/// <summary>
		/// Processes keyboard navigation keys such as arrow or tab keys before the focus is moved to the tool. Returns true if the handled the key in which case the focus will not be moved.
		/// </summary>
		/// <remarks>
		/// <para class="body">This method is called to process arrow key presses and other keys that the tool might need to handle for navigations before the focus has moved. Return true from this method to let the toolbars manager know not to process the key. This gives you a chance to handle key navigation processing in the tool like spin button does for Up, Down, PageUp and PageDown keys.</para>
		/// </remarks>
		/// <param name="keyCode">The Keys value indicating the key that was pressed.</param>
		protected internal virtual bool PreProcessNavigationKey( Keys keyCode )
		{
			// False lets the manager process the key and move focus as usual.
			return false;
		}

		#endregion //PreProcessNavigationKey

		#endregion //Internal/Private Methods

		#endregion //Methods
    }

}
