/*
 * Gives each tool its appearance-resolution helpers, notification badge placement, a link to an
 * underlying tool, and its event plumbing. Appearance is layered: instance props first, then
 * shared props, each with the tool's menu or ribbon context and then without it, and finally
 * large-image settings fall back to small-image ones. Backstage helpers fill only properties that
 * are still requested and not yet set. A tool linked to an underlying tool records the owner's
 * type, an owner key and the tool's occurrence number in that owner, so GetUnderlyingTool can find
 * the matching tool again. Events are stored in and raised from the SharedProps event list under
 * per-event keys.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.Notifications;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base level for a tool class
	/// </summary>
	public abstract partial class ToolBase : KeyedSubObjectBase, IComparable, IKeyTipProvider, IProcessMnemonic,
		Infragistics.Win.Notifications.INotificationBadgeProvider, INotificationBadgeSettingsOwner
	{
		/// <summary>
		/// Only the Default and Text editor areas are resolved here. Both go through the tool's own
		/// ResolveAppearance, with the first argument true only for Text and the active state taken
		/// from IsActiveTool. The return value tells the caller whether this tool handled the area.
		/// </summary>
		protected internal virtual bool ResolveEditorAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea )
		{
			if ( EmbeddableEditorArea.Default == area || EmbeddableEditorArea.Text == area )
			{
				this.ResolveAppearance( EmbeddableEditorArea.Text == area, ref appearance, ref requestedProps, this.IsActiveTool, false );
				return true;
			}

			// For any other area, the appearance and requested flags are left untouched, and false
			// tells the caller to resolve them elsewhere.
			return false;
		}

		/// <summary>
		/// Sets the extra shared props.
		/// </summary>
		/// <param name="extraSharedProps">New props</param>
		/// <param name="extraSharedPropsIndex">New props index</param>
        protected void SetExtraSharedProps(object extraSharedProps, int extraSharedPropsIndex)
        {
            // Forwards the value together with this tool's ExtraSharedPropsCount, so SharedProps
            // receives the count this tool reports along with the index being set.
            this.SharedProps.SetExtraSharedProps(extraSharedProps, extraSharedPropsIndex, this.ExtraSharedPropsCount);
        }

        #region NotificationBadge Related

        /// <summary>
        /// Returns the area in which the tool renders some text.
        /// </summary>
        /// <returns>Returns a rectanlgle few elements that contain text.</returns>
        internal protected virtual Rectangle GetTextArea()
        {
            // Empty means the tool has no separate text area. NotificationBadgeBounds compares the
            // result against Rectangle.Empty and then uses the whole element rect instead.
            return Rectangle.Empty;
        }

        /// <summary>
        /// Returns the area in which the tool renders its image (icon or preview).
        /// </summary>
        /// <returns>Returns the rectangle of the elements that display the image.</returns>
        internal protected virtual Rectangle GetImageArea()
        {
            // Empty means no image area. In the Default and IconArea cases,
            // NotificationBadgeBounds then tries the text area next.
            return Rectangle.Empty;
        }

        #region INotificationBadgeProvider Members
        /// <summary>
        /// Retrieve the Bounds of the Control, relative to the display, used for Positioning NotificationBadge 
        /// </summary>
        /// <returns>The area in which the NotificationBadge will be displayed.</returns>
        protected virtual Rectangle NotificationBadgeBounds()
        {
            // The badge is placed against the element of ToolBeingDisplayed, not necessarily this
            // instance. With no element there is nothing to anchor to, so an empty rectangle is
            // returned.
            UIElement uiElement = this.ToolBeingDisplayed.UIElement;
            if (uiElement == null)
                return Rectangle.Empty;

            // The whole element rect is the default result. It is kept when the preferred area
            // yields Empty, or when the display area is a value the switch does not handle.
            Rectangle screenSize = uiElement.Rect;

            // Child elements are verified before GetImageArea or GetTextArea run, so overrides
            // that read child element rects see them laid out for the current state.
            uiElement.VerifyChildElements();

            // Example: with PreferredDisplayArea set to TextArea and a GetTextArea that returns
            // Empty, the switch leaves screenSize as the element rect.
            switch (((INotificationBadgeProvider)this).NotificationBadgeSettingsResolved.PreferredDisplayArea)
            {
                case DisplayArea.Default:
                case DisplayArea.IconArea:
                    {
                        // If neither the image area nor the text area is available, the tool's own rect is used.
                        Rectangle rect = this.GetImageArea();
                        // An image area wins over the text area even when both are available.
                        if (rect != Rectangle.Empty)
                        {
                            screenSize = rect;
                        }
                        else
                        {
                            rect = this.GetTextArea();
                            if (rect != Rectangle.Empty)
                            {
                                screenSize = rect;
                            }
                        }
                    }
                    break;

                // TextArea never falls back to the image area, only to the whole element rect.
                case DisplayArea.TextArea:
                    {
                        Rectangle rect = this.GetTextArea();
                        if (rect != Rectangle.Empty)
                            screenSize = rect;
                    }
                    break;
            }

            return screenSize;
        }
        #endregion NotificationBadgeProvider Members

        #endregion //NotificationBadge Related

        /// <summary>
        /// Records how to find the underlying tool later. It stores the owner's type in
        /// underlyingToolOwnerType, an owner key for owners that are looked up by key, and the
        /// tool's occurrence number within the owner's tools.
        /// </summary>
        private void CacheInstanceIDInfo()
        {
            ToolOwnerType toolOwnerType = this.underlyingToolOwnerType;

            // Only an unknown owner type or the ToolbarsManager type is recomputed. Any other
            // cached type means the info has already been recorded, so the method keeps it and
            // returns.
            if (toolOwnerType != ToolOwnerType.UNKNOWN && toolOwnerType != ToolOwnerType.ToolbarsManager)
                return;

            ToolBase underlyingTool = this.underlyingTool;

            // Root tools and tools without InstanceProps keep the unknown owner type, so
            // GetUnderlyingTool finds them by key in the root Tools collection.
            if (null == underlyingTool || underlyingTool.IsRootTool || null == underlyingTool.InstanceProps)
                return;

            object parentCollectionOwner = underlyingTool.ParentCollectionOwner;
            toolOwnerType = ToolbarsManagerUtilities.GetToolOwnerType(parentCollectionOwner);
            // The owner type is stored before the switch, so it stays cached even for the
            // QuickAccessToolbarMenu and default branches, which return without an occurrence
            // number.
            this.underlyingToolOwnerType = toolOwnerType;

            ToolsCollection parentToolsColl;

            switch ( toolOwnerType )
            {
                case ToolOwnerType.ApplicationMenu:
                    parentToolsColl = ((ApplicationMenuFooterToolbar)parentCollectionOwner).Tools;
                    break;
                case ToolOwnerType.ApplicationMenuLeft:
                case ToolOwnerType.ApplicationMenuRight:
                    parentToolsColl = ((ApplicationMenuArea)parentCollectionOwner).Tools;
                    break;
                case ToolOwnerType.MiniToolbar:
                case ToolOwnerType.NavigationToolbar:
                case ToolOwnerType.QuickAccessToolbar:
                case ToolOwnerType.TabItemToolbar: 
                    parentToolsColl = ((UltraToolbarBase)parentCollectionOwner).Tools;
                    break;
                case ToolOwnerType.PopupMenuTool:
					// Only the popup menu, ribbon group and toolbar cases store a key.
					// GetUnderlyingTool locates those owners by key, while it reaches the other
					// owners through fixed properties of the manager.
					underlyingToolOwnerKey = ((IKeyedSubObjectEx)parentCollectionOwner).KeyLowercaseInterned;					
					
                    parentToolsColl = ((PopupMenuTool)parentCollectionOwner).Tools;
                    break;

                case ToolOwnerType.RibbonGroup:
                    {
                        RibbonGroup group = (RibbonGroup)parentCollectionOwner;
						
						// Joins the tab key and group key with a backspace character;
						// GetUnderlyingTool splits on the same character and needs exactly two
						// parts. Example: tab key "home" and group key "clipboard" give
						// "home\x08clipboard", which splits back into those two keys. A key that
						// itself contained that character would split into more parts, and the
						// lookup would return null.
						underlyingToolOwnerKey = ((IKeyedSubObjectEx)group.Tab).KeyLowercaseInterned + "\x08" + ((IKeyedSubObjectEx)group).KeyLowercaseInterned;						

                        parentToolsColl = group.Tools;
                    }
                    break;

                case ToolOwnerType.Toolbar:
					underlyingToolOwnerKey = ((IKeyedSubObjectEx)parentCollectionOwner).KeyLowercaseInterned;					
					
                    parentToolsColl = ((UltraToolbar)parentCollectionOwner).Tools;
                    break;

                case ToolOwnerType.QuickAccessToolbarMenu:
                    // No occurrence is recorded for this owner type, and GetUnderlyingTool has no
                    // case for it, so its lookup falls to the default and returns null.
                    return;

                case ToolOwnerType.NavigationMenu:
                    parentToolsColl = ((NavigationMenu)parentCollectionOwner).Tools;
                    break;

                default: 
                    // In debug builds, an owner type without a case is reported here, and the
                    // occurrence number is left unchanged.
                    Debug.Fail("Invalid owner type: " + toolOwnerType.ToString());
                    return;
            }

            // The occurrence number tells apart several tools with the same key in one collection;
            // GetUnderlyingTool passes it back to GetOccurrenceOfTool with the lowercased key.
            // Example: if a toolbar holds the same key twice and the underlying tool is the second
            // one, the cached number selects the second again, not the first.
            this.underlyingToolOwnerOccurrence = parentToolsColl.GetOccurrenceNumber(underlyingTool);
        }

        /// <summary>
        /// Calls to this method are compiled only into builds that define DEBUG.
        /// </summary>
        [System.Diagnostics.Conditional( "DEBUG" )]
        private void EnsureInstancePropsIsUniqueInParent()
        {               
            if ( null == this.parentCollection )
                return;

            foreach ( ToolBase tool in this.parentCollection )
            {
                if ( !object.ReferenceEquals( tool, this ) )
                {
                    bool hasInstanceProps = tool.HasInstanceProps; 
                }
            }	
        }

		/// <summary>
		/// Finds the UI element of the container that shows this tool: a toolbar, a popup menu item
		/// area, a ribbon group or an application menu area. Each is asked of the manager by
		/// element type and owner. Returns null when there is no manager or for any other kind of
		/// owner.
		/// </summary>
		private UIElement GetOwnerElement()
		{
			UltraToolbarsManager tbm = this.ToolbarsManager;

			if ( null == tbm )
				return null;

			UltraToolbarBase owningToolbar = this.OwningToolbarInternal;
			if ( this.OwnerIsToolbarInternal )
			{
				// We don't display anything in owning ultratoolbar in this case. Rather have to display the floating 
				// ultratoolbar.
				//
				if ( this.IsSpecialTool && owningToolbar.IsFloating )
				{
					// A special tool on a floating toolbar uses the floating window's element, or
					// null when the manager returns no floating window for that toolbar.
					FloatingToolbarWindowBase floating = tbm.GetFloatingWindow( owningToolbar as UltraToolbar );
					return null != floating ? floating.UIElement : null;
				}
				else
					return tbm.GetUIElement( owningToolbar.UIElementType, this.OwnerInternal );
			}
			else if ( this.OwnerIsMenuInternal )
			{
				return tbm.GetUIElement( typeof( PopupMenuItemAreaUIElement ), this.OwnerInternal );
			}
			else if ( this.OwnerIsRibbonGroup )
			{
				return tbm.GetUIElement( typeof( RibbonGroupUIElement ), this.OwnerInternal );
			}
			else if ( this.OwnerIsApplicationMenuArea )
			{
				return tbm.GetUIElement( typeof( MenuItemAreaUIElement ), this.OwnerInternal );
			}

			return null;
		}




		/// <summary>
		/// Turns the owner info cached by CacheInstanceIDInfo into an actual tool, searching the
		/// manager returned by ActiveMdiChildManager. Each key lookup that finds nothing, and each
		/// owner type without a case, returns null instead of throwing.
		/// </summary>
		private ToolBase GetUnderlyingTool( )
		{
			UltraToolbarsManager tbm = this.ToolbarsManager.ActiveMdiChildManager;

			int index;

            ToolOwnerType underlyingToolOwnerType = this.underlyingToolOwnerType;

			// With no owner info cached, the tool is looked up by its own key in the manager's
			// root Tools collection; an index of -1 gives null.
			if ( ToolOwnerType.UNKNOWN == underlyingToolOwnerType || ToolOwnerType.ToolbarsManager == underlyingToolOwnerType )
			{
				index = tbm.Tools.IndexOf( this.Key );
				return 0 <= index ? tbm.Tools[ index ] : null;
			}

			ToolsCollection parentToolsColl;

			switch ( underlyingToolOwnerType )
			{
				// This owner and the others reached through fixed properties of the manager's
				// ribbon or toolbars need no stored key.
				case ToolOwnerType.ApplicationMenu:
					parentToolsColl = tbm.Ribbon.ApplicationMenu.FooterToolbar.Tools;
					break;
				case ToolOwnerType.ApplicationMenuLeft:
					parentToolsColl = tbm.Ribbon.ApplicationMenu.ToolAreaLeft.Tools;
					break;
				case ToolOwnerType.ApplicationMenuRight:
					parentToolsColl = tbm.Ribbon.ApplicationMenu.ToolAreaRight.Tools;
					break;
				case ToolOwnerType.MiniToolbar:
					parentToolsColl = tbm.MiniToolbar.Tools;
					break;
				case ToolOwnerType.NavigationToolbar:
					parentToolsColl = tbm.NavigationToolbar.Tools;
					break;
				case ToolOwnerType.PopupMenuTool:
					// The popup is looked up in the root Tools collection by the stored owner key.
					// A tool under that key that is not a PopupMenuTool gives null.
					index = tbm.Tools.IndexOf( this.underlyingToolOwnerKey );
					if ( index < 0 )
						return null;
					PopupMenuTool popupTool = tbm.Tools[ index ] as PopupMenuTool;
					if ( null == popupTool )
						return null;
					parentToolsColl = popupTool.Tools;
					break;
				case ToolOwnerType.QuickAccessToolbar:
					parentToolsColl = tbm.Ribbon.QuickAccessToolbar.Tools;
					break;
				case ToolOwnerType.RibbonGroup:
					{
						// Splits apart the tab and group keys joined in CacheInstanceIDInfo.
						// Anything other than exactly two parts gives null.
						string[] ss = this.underlyingToolOwnerKey.Split( '\x08' );
						if ( 2 != ss.Length )
							return null;

						string tabKey = ss[ 0 ];
						string groupKey = ss[ 1 ];
						
						// The tab is matched first, then the group within that tab, so a group key
						// only matches inside its own tab.
						index = tbm.Ribbon.Tabs.IndexOf( tabKey );
						if ( index < 0 )
							return null;
						RibbonTab tab = tbm.Ribbon.Tabs[ index ];

						index = tab.Groups.IndexOf( groupKey );
						if ( index < 0 )
							return null;
						RibbonGroup group = tab.Groups[ index ];

						parentToolsColl = group.Tools;
					}
					break;
				case ToolOwnerType.TabItemToolbar:
					parentToolsColl = tbm.Ribbon.TabItemToolbar.Tools;
					break;
				case ToolOwnerType.Toolbar:
					// Toolbars are matched by the stored toolbar key in the manager's Toolbars
					// collection.
					index = tbm.Toolbars.IndexOf( this.underlyingToolOwnerKey );
					if ( index < 0 )
						return null;

					parentToolsColl = tbm.Toolbars[ index ].Tools;
					break;
				case ToolOwnerType.NavigationMenu:
					parentToolsColl = tbm.Ribbon.ApplicationMenu2010.NavigationMenu.Tools;
					break;
				default:
					return null;
			}

			// Picks the occurrence of this tool's lowercased key that has the same number as the
			// one cached from the underlying tool's collection.
			return parentToolsColl.GetOccurrenceOfTool( ((IKeyedSubObjectEx)this).KeyLowercaseInterned, this.underlyingToolOwnerOccurrence );
		}

        /// <summary>
        /// Subscribes to the underlying tool's property changes and then caches its identity.
        /// CacheInstanceIDInfo reads this.underlyingTool, so the field must be set before this
        /// call; when the field is null, the method does nothing.
        /// </summary>
        private void HookUnderlyingTool()
        {
            if ( null == this.underlyingTool )
                return;

            this.underlyingTool.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            this.CacheInstanceIDInfo();
        }

		/// <summary>
		/// Merges appearance from most specific to least: instance props in the tool's menu or
		/// ribbon context, then shared props in that context, then instance and shared props with
		/// all context flags false. Each merge receives requestedProps by reference, and each later
		/// step runs only while flags remain. When largeImages is true and flags are left, the
		/// whole sequence runs again for small images; that call passes false, so recursion goes
		/// one level deep at most.
		/// </summary>
		private void ResolveToolLevelAppearanceHelper( AppearanceResolutionPhase phase, 
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool largeImages,
            bool onMenu, bool onRibbonGroup, bool drawAsPressed = false )
		{
			// Example: onMenu false and onRibbonGroup false give isMenuItem true; if either is
			// true, isMenuItem is false.
			bool isMenuItem = !onMenu && !onRibbonGroup;

			if ( null != this.InstanceProps && AppearancePropFlags.None != requestedProps )
			{
				this.InstanceProps.MergeAppearance( phase, ref appearance, ref requestedProps, largeImages, onMenu, isMenuItem, onRibbonGroup, drawAsPressed );
			}

			if ( AppearancePropFlags.None != requestedProps )
			{
				this.SharedProps.MergeAppearance( phase, ref appearance, ref requestedProps, largeImages, onMenu, isMenuItem, onRibbonGroup, drawAsPressed );
			}

			if ( null != this.InstanceProps && AppearancePropFlags.None != requestedProps )
			{
				this.InstanceProps.MergeAppearance( phase, ref appearance, ref requestedProps, largeImages, false, false, false, drawAsPressed );
			}

			if ( AppearancePropFlags.None != requestedProps )
			{
				this.SharedProps.MergeAppearance( phase, ref appearance, ref requestedProps, largeImages, false, false, false, drawAsPressed );
			}

			// Whatever the large-image settings left unresolved is taken from the small-image
			// settings, with the same context flags and pressed state.
			if ( largeImages && AppearancePropFlags.None != requestedProps )
				ResolveToolLevelAppearanceHelper( phase, ref appearance, ref requestedProps, false, onMenu, onRibbonGroup,
					drawAsPressed );
		}




		/// <summary>
		/// Detaches from the underlying tool, undoing HookUnderlyingTool. The merge order is read
		/// first, while the underlying tool is still reachable, and kept in cachedMergeOrder.
		/// </summary>
		private void UnhookUnderlyingTool()
		{
			if ( null == this.underlyingTool )
				return;

			this.cachedMergeOrder = this.underlyingTool.MergeOrderResolved;

			// A contained control is released here only when it is shared; an unshared control is
			// left as it is.
			if ( underlyingTool.IsControlContainer && underlyingTool.IsContainedControlShared )
				this.SetToolWithContainedControl( false, null );

			// Removes the handler added in HookUnderlyingTool, so the underlying tool's property
			// changes stop reaching this tool.
			this.underlyingTool.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			// Instance props are cleared only when this tool holds the very same object as the
			// underlying tool; separate instance props of its own are kept.
			if ( this.underlyingTool.instanceProps == this.instanceProps )
				this.InternalSetInstanceProps( null );
				
			// The field is cleared last, so a second call returns at the null check.
			this.underlyingTool = null;
		}

        // Office2010 BackStage stuff
        private void ResolveBackStageNavigationMenuItemsAppearance(
            ToolBase.ResolveAppearancePhaseInfo phaseInfo,
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Resolves colors for items of the application menu's navigation menu in its
            // Office2010 and Office2013 display styles. Ownership and popup state are read from
            // ToolBeingDisplayed, not from this instance, and tools outside that navigation menu
            // are left alone.
            ToolBase tool = this.ToolBeingDisplayed;
            PopupToolBase popupTool = tool.PopupTool;

            // isOpen is true only when the tool has a popup and that popup is open; it selects the
            // selected-item colors below.
            bool isOpen = popupTool != null && popupTool.IsOpen;
            if (tool.OwnerIsApplicationMenu2010NavigationMenu == false)
                return;

            AppearanceResolutionPhase phase = phaseInfo.Phase;
            // Each property is set only if it is requested and not already set on the appearance,
            // and its flag is then removed from requestedProps so callers see it as resolved.
            switch (this.ToolbarsManagerInControl.Ribbon.ApplicationMenu2010.DisplayStyleResolved)
            {
                case ApplicationMenu2010DisplayStyle.Office2010:
                    {
                        // In the Office2010 style, nothing is resolved outside the HotTrack and
                        // Pressed phases.
                        if (
                            phase != AppearanceResolutionPhase.HotTrack &&
                            phase != AppearanceResolutionPhase.Pressed)
                            break;

                        if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                            appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
                        {
                            // Example: an open popup gives the selected fore color regardless of
                            // the pressed state. A closed one gives the active-pressed color only
                            // when both DrawAsActive and DrawAsPressed are set, and the plain item
                            // color otherwise.
                            if (isOpen)
                                appearance.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaItemSelectedForeColor;
                            else if (phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed)
                                appearance.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaItemSelectedActiveForeColor;
                            else
                                appearance.ForeColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaItemForeColor;

                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
                            appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
                        {
                            // The pressed border color is used only for tools with no popup; a
                            // tool with a popup always gets the hot-track border color.
                            if (popupTool == null && phaseInfo.DrawAsPressed)
                                appearance.BorderColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaItemPressedBorderColor;
                            else
                                appearance.BorderColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaItemHotTrackBorderColor;

                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        // BorderColor2 is removed from the request without a value, so it stays
                        // unset.
                        if ((requestedProps & AppearancePropFlags.BorderColor2) != 0 &&
                            appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) == false)
                            requestedProps &= ~AppearancePropFlags.BorderColor2;

                        if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                            appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
                        {
                            // The back color follows the same order as the fore color: open popup
                            // first, then active and pressed together, then the hot-track color.
                            if (isOpen)
                                appearance.BackColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaSelectedItemGradientDark;
                            else if (phaseInfo.DrawAsActive && phaseInfo.DrawAsPressed)
                                appearance.BackColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaItemPressedBackgroundColor;
                            else
                                appearance.BackColor = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaItemHotTrackColor;

                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        // BackColor2 gets the light selected color only while the popup is open.
                        // When the popup is closed, the flag is still removed and the value stays
                        // unset.
                        if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                            appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) == false)
                        {
                            if (isOpen)
                                appearance.BackColor2 = Office2010ColorTable.Colors.ApplicationMenu2010NavigationAreaSelectedItemGradientLight;

                            requestedProps &= ~AppearancePropFlags.BackColor2;
                        }

                        // The HorizontalBump gradient is also applied only while the popup is
                        // open, pairing the dark back color with the light BackColor2.
                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                            appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
                        {
                            if (isOpen)
                                appearance.BackGradientStyle = GradientStyle.HorizontalBump;

                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                    }
                    break;

                // The Office2013 style applies in every phase; when unset, the fore color and a
                // gradient style of None are always filled in.
                case ApplicationMenu2010DisplayStyle.Office2013:
                    {
                        if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                            appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) == false)
                        {
                            appearance.ForeColor = Office2013ColorTable.Colors.ApplicationMenu2010NavigationAreaItemForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }

                        // The border colors are removed from the request without a value, leaving
                        // them unset.
                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
                           appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
                        {
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor2) != 0 &&
                            appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) == false)
                            requestedProps &= ~AppearancePropFlags.BorderColor2;

                        if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                            appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) == false)
                        {
                            // Only HotTrack and Pressed get a back color. In any other phase the
                            // flag is still removed and the back color stays unset.
                            switch (phase)
                            {
                                case AppearanceResolutionPhase.HotTrack:
                                    appearance.BackColor = Office2013ColorTable.Colors.ApplicationMenu2010NavigationAreaItemHotTrackColor;
                                    break;
                                case AppearanceResolutionPhase.Pressed:
                                    appearance.BackColor = Office2013ColorTable.Colors.ApplicationMenu2010NavigationAreaItemPressedBackgroundColor;
                                    break;
                            }

                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                            appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) == false)
                        {
                            appearance.BackGradientStyle = GradientStyle.None;
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Resolves backstage button appearance by handing the request to the ButtonUIElementBase
        /// helper that matches this tool's ButtonStyle. The open state comes from IsPressed and is
        /// passed for three of the helper's state arguments.
        /// </summary>
        private void ResolveBackStageItemsAppearance(
            ToolBase.AppearanceResolutionPhase phase,
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
            bool enabledResolved)
        {
            // only do backstage items - ie buttons with a popup's
            if (this.IsOnBackStage == false)
                return;

            bool isDropDownOpen = this.IsPressed; // the sub-popup is open
            // Example: phase HotTrack with IsPressed false gives showAsSelected true. With
            // IsPressed true it is false, and the three open-state arguments are true instead.
            bool showAsSelected = phase == AppearanceResolutionPhase.HotTrack && isDropDownOpen == false;

            switch (this.ButtonStyle)
            {
                case UIElementButtonStyle.ScenicRibbonButton:
                    ButtonUIElementBase.ResolveScenicRibbonButtonAppearance(
                            ref appearance, ref requestedProps, enabledResolved, isDropDownOpen,
                            isDropDownOpen, isDropDownOpen, showAsSelected);
                    break;
                case UIElementButtonStyle.Office2010Button:
                    ButtonUIElementBase.ResolveOffice2010ButtonAppearance(
                            ref appearance, ref requestedProps, enabledResolved, isDropDownOpen,
                            isDropDownOpen, isDropDownOpen, showAsSelected);
                    break;
                case UIElementButtonStyle.Office2013Button:
                    ButtonUIElementBase.ResolveOffice2013ButtonAppearance(
                        ref appearance, 
                        ref requestedProps, 
                        enabledResolved, 
                        isDropDownOpen,
                        isDropDownOpen, 
                        isDropDownOpen, 
                        showAsSelected);
                    break;
                // Any style not listed above, not only Office2007Button, uses the Office 2007
                // ribbon helper.
                default: // Office2007Button
                    ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(
                            ref appearance, ref requestedProps, enabledResolved, isDropDownOpen,
                            isDropDownOpen, isDropDownOpen, showAsSelected);
                    break;
            }
        }

        #region Events
        #region OnAfterToolActivate

        /// <summary>
        /// Called after tool gets activated (when the user moves the mouse over the tool).
        /// </summary>
        protected internal virtual void OnAfterToolActivate(ToolEventArgs e)
        {
            // A null argument is rejected before any handler runs.
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            // Handlers are raised only when SharedProps exists and reports HasEvents; otherwise no
            // lookup is done and nothing is raised.
            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // The entry stored under the key is cast to this event's handler type, which
                // matches because the AfterToolActivate accessor stores handlers under the same
                // key. Copying it to a local before the null check means the delegate invoked is
                // the one that was checked.
                ToolEventHandler eDelegate = (ToolEventHandler) this.SharedProps.Events[TOOLEVENT_AFTERTOOLACTIVATE];
                // Handlers get this tool as sender and the same e instance, so anything they set
                // on e is visible to the caller after this method returns.
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion OnAfterToolActivate
        #region OnAfterToolCloseup

        /// <summary>
        /// Called after the tool's dropdown popup gets closed.
        /// </summary>
        protected internal virtual void OnAfterToolCloseup(ToolDropdownEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Same pattern, reading the handler stored under the after-closeup key with the
                // drop-down argument type.
                ToolDropdownEventHandler eDelegate = (ToolDropdownEventHandler) this.SharedProps.Events[TOOLEVENT_AFTERTOOLCLOSEUP];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion OnAfterToolCloseup
        #region OnAfterToolDeactivate

        /// <summary>
        /// Called after the mouse moves out of the tool.
        /// </summary>
        protected internal virtual void OnAfterToolDeactivate(ToolEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Reads the handler that the AfterToolDeactivate accessor stored under the
                // deactivate key.
                ToolEventHandler eDelegate = (ToolEventHandler) this.SharedProps.Events[TOOLEVENT_AFTERTOOLDEACTIVATE];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion OnAfterToolDeactivate
        #region OnAfterToolDropdown

        /// <summary>
        /// Called after the tool's dropdown popup opens.
        /// </summary>
        protected internal virtual void OnAfterToolDropdown(ToolDropdownEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Reads the handler stored under the after-dropdown key; it shares its handler
                // type with the closeup event.
                ToolDropdownEventHandler eDelegate = (ToolDropdownEventHandler) this.SharedProps.Events[TOOLEVENT_AFTERTOOLDROPDOWN];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion OnAfterToolDropdown
        #region OnAfterToolEnterEditMode

        /// <summary>
        /// Called after a tool's inplace control gets activated (as a result of ToolbarsManager's inplace tool editing).
        /// </summary>
        protected internal virtual void OnAfterToolEnterEditMode(AfterToolEnterEditModeEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Reads the handler stored under the after-enter-edit-mode key.
                AfterToolEnterEditModeEventHandler eDelegate = (AfterToolEnterEditModeEventHandler) this.SharedProps.Events[TOOLEVENT_AFTERTOOLENTEREDITMODE];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion  // OnAfterToolEnterEditMode
        #region OnAfterToolExitEditMode

        /// <summary>
        /// Called after a tool's inplace control gets closed (as a result of ToolbarsManager's inplace tool editing).
        /// </summary>
        protected internal virtual void OnAfterToolExitEditMode(AfterToolExitEditModeEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Reads the handler stored under the after-exit-edit-mode key.
                AfterToolExitEditModeEventHandler eDelegate = (AfterToolExitEditModeEventHandler) this.SharedProps.Events[TOOLEVENT_AFTERTOOLEXITEDITMODE];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion  // OnAfterToolExitEditMode
        #region OnBeforeToolActivate

        /// <summary>
        /// Called before tool gets activated (when the user moves the mouse over the tool).
        /// </summary>
        protected internal virtual void OnBeforeToolActivate(CancelableToolEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Handlers receive the cancelable argument object itself, so the caller can read
                // what they set on it once this returns.
                CancelableToolEventHandler eDelegate = (CancelableToolEventHandler) this.SharedProps.Events[TOOLEVENT_BEFORETOOLACTIVATE];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion // OnBeforeToolActivate
        #region OnBeforeToolDropdown

        /// <summary>
        /// Called before the tool's dropdown popup opens.
        /// </summary>
        protected internal virtual void OnBeforeToolDropdown(BeforeToolDropdownEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // As with activation, handlers work on the caller's own
                // BeforeToolDropdownEventArgs instance, and the caller can inspect it afterwards.
                BeforeToolDropdownEventHandler eDelegate = (BeforeToolDropdownEventHandler)this.SharedProps.Events[TOOLEVENT_BEFORETOOLDROPDOWN];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion OnBeforeToolDropdown
        #region OnBeforeToolEnterEditMode

        /// <summary>
        /// Called before a tool's inplace control gets activated (as a result of ToolbarsManager's inplace tool editing).
        /// </summary>
        protected internal virtual void OnBeforeToolEnterEditMode(BeforeToolEnterEditModeEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Handlers of the before-enter-edit-mode event receive the caller's argument
                // object, which the caller can inspect after they return.
                BeforeToolEnterEditModeEventHandler eDelegate = (BeforeToolEnterEditModeEventHandler) this.SharedProps.Events[TOOLEVENT_BEFORETOOLENTEREDITMODE];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion  // OnBeforeToolEnterEditMode
        #region OnBeforeToolExitEditMode

        /// <summary>
        /// Called before a tool's inplace control gets closed (as a result of ToolbarsManager's inplace tool editing).
        /// </summary>
        protected internal virtual void OnBeforeToolExitEditMode(BeforeToolExitEditModeEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Handlers of the before-exit-edit-mode event likewise receive the caller's
                // argument object.
                BeforeToolExitEditModeEventHandler eDelegate = (BeforeToolExitEditModeEventHandler) this.SharedProps.Events[TOOLEVENT_BEFORETOOLEXITEDITMODE];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion  // BeforeToolExitEditMode
        #region OnToolClick

        /// <summary>
        /// Called when the tool is clicked.
        /// </summary>
        protected internal virtual void OnToolClick(ToolClickEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Reads the click handler stored under the tool-click key.
                ToolClickEventHandler eDelegate = (ToolClickEventHandler) this.SharedProps.Events[TOOLEVENT_TOOLCLICK];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion  // OnToolClick
        #region OnToolDoubleClick

        /// <summary>
        /// Called when the tool is double clicked.
        /// </summary>
        protected internal virtual void OnToolDoubleClick(ToolEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // The double-click event uses the plain tool event handler type, stored under its
                // own key.
                ToolEventHandler eDelegate = (ToolEventHandler) this.SharedProps.Events[TOOLEVENT_TOOLDOUBLECLICK];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion  // OnToolDoubleClick
        #region OnToolEditError


        /// <summary>
        /// Called when an error occurs in the ToolbarsManagerDesigner.
        /// </summary>
        protected internal virtual void OnToolEditError(ToolEditErrorEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Reads the edit-error handler; as with the other raisers, nothing runs when
                // SharedProps has no events.
                ToolEditErrorEventHandler eDelegate = (ToolEditErrorEventHandler) this.SharedProps.Events[TOOLEVENT_TOOLEDITERROR];
                if (eDelegate != null)
                    eDelegate(this, e);

            }
        }
        #endregion OnToolEditError
        #region OnToolKeyDown

        /// <summary>
        /// Called when a tool that has the focus receives a key down event.
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnToolKeyDown(ToolKeyEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Key down and key up share the ToolKeyEventHandler type but are stored under
                // separate keys.
                ToolKeyEventHandler eDelegate = (ToolKeyEventHandler)this.SharedProps.Events[TOOLEVENT_TOOLKEYDOWN];
                if (eDelegate != null)
                    eDelegate(this, e);

            }
        }
        #endregion OnToolKeyDown
        #region OnToolKeyPress

        /// <summary>
        /// Called when a tool that has the focus receives a key press event.
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnToolKeyPress(ToolKeyPressEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Key press uses its own handler and argument types, stored under the key-press
                // key.
                ToolKeyPressEventHandler eDelegate = (ToolKeyPressEventHandler)this.SharedProps.Events[TOOLEVENT_TOOLKEYPRESS];
                if (eDelegate != null)
                    eDelegate(this, e);
            }
        }
        #endregion OnToolKeyPress
        #region OnToolKeyUp

        /// <summary>
        /// Called when a tool that has the focus receives a key up event.
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnToolKeyUp(ToolKeyEventArgs e)
        {
            if (e == null)
                throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

            if (this.SharedProps != null && this.SharedProps.HasEvents)
            {
                // Reads the key-up handler, separate from the key-down one despite the shared
                // type.
                ToolKeyEventHandler eDelegate = (ToolKeyEventHandler)this.SharedProps.Events[TOOLEVENT_TOOLKEYUP];
                if (eDelegate != null)
                    eDelegate(this, e);

            }
        }
		#endregion OnToolKeyUp
			#region OnToolValueChanged

		/// <summary>
		/// Called when a tool's value is changed. This method won't get called until an instance of the ToolbarsManager is created.
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual void OnToolValueChanged(ToolEventArgs e)
		{
			if (e == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_95"));

			if (this.SharedProps != null && this.SharedProps.HasEvents)
			{
				// Reads the value-changed handler, which uses the plain tool event handler type.
				ToolEventHandler eDelegate = (ToolEventHandler)this.SharedProps.Events[TOOLEVENT_TOOLVALUECHANGED];
				if (eDelegate != null)
					eDelegate(this, e);

			}
		}
		#endregion TOOL OnToolValueChanged
		#endregion // Events
		#region AfterToolActivate

		/// <summary>
		/// Called after tool gets activated (when the user moves the mouse over the tool).
		/// </summary>
		[ LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolActivate" ) ]
		public event ToolEventHandler AfterToolActivate
		{
			// Handlers are stored in the SharedProps event list under the key that
			// OnAfterToolActivate reads. With no SharedProps, the handler is dropped without
			// error.
			add
			{
				if ( this.SharedProps != null )
				{
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLACTIVATE, value );
				}
			}
			// Removal uses the same key; without SharedProps it does nothing.
			remove
			{
				if ( this.SharedProps != null )
				{
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLACTIVATE, value );
				}
			}
		}
		#endregion  // AfterToolActivate

		#region AfterToolCloseup

		/// <summary>
		/// Called after the tool's dropdown popup gets closed.
		/// </summary>
		[ LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolCloseup" ) ]
		public event ToolDropdownEventHandler AfterToolCloseup
		{
			// Stored under the key that OnAfterToolCloseup reads; dropped when SharedProps is
			// null.
			add
			{
				if ( this.SharedProps != null )
				{
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLCLOSEUP, value );
				}
			}
			// Removes from the same closeup key; without SharedProps it does nothing.
			remove
			{
				if ( this.SharedProps != null )
				{
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLCLOSEUP, value );
				}
			}
		}
		#endregion  // AfterToolCloseup

		#region AfterToolDeactivate

		/// <summary>
		/// Called after the mouse moves out of the tool.
		/// </summary>
		[ LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolDeactivate" ) ]
		public event ToolEventHandler AfterToolDeactivate
		{
			// Stored under the key that OnAfterToolDeactivate reads; dropped when SharedProps is
			// null.
			add
			{
				if ( this.SharedProps != null )
				{
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLDEACTIVATE, value );
				}
			}
			// Removes from the same deactivate key; without SharedProps it does nothing.
			remove
			{
				if ( this.SharedProps != null )
				{
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLDEACTIVATE, value );
				}
			}
		}
		#endregion AfterToolDeactivate
		#region AfterToolDropdown

		/// <summary>
		/// Called after the tool's dropdown popup opens.
		/// </summary>
		[ LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolDropdown" ) ]
		public event ToolDropdownEventHandler AfterToolDropdown
		{
			// Stored under the key that OnAfterToolDropdown reads; dropped when SharedProps is
			// null.
			add
			{
				if ( this.SharedProps != null )
				{
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLDROPDOWN, value );
				}
			}
			// Removes from the same dropdown key; without SharedProps it does nothing.
			remove
			{
				if ( this.SharedProps != null )
				{
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLDROPDOWN, value );
				}
			}
		}
		#endregion  // AfterToolDropdown
		#region AfterToolEnterEditMode

		/// <summary>
		/// Called after a tool's inplace control gets activated (as a result of ToolbarsManager's inplace tool editing).
		/// </summary>
		[ LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolEnterEditMode" ) ]
		public event AfterToolEnterEditModeEventHandler AfterToolEnterEditMode
		{
			// Stored under the key that OnAfterToolEnterEditMode reads; dropped when SharedProps
			// is null.
			add
			{
				if ( this.SharedProps != null )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLENTEREDITMODE, value );
			}
			// Removes from the same enter-edit-mode key; without SharedProps it does nothing.
			remove
			{
				if ( this.SharedProps != null )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLENTEREDITMODE, value );
			}
		}
		#endregion  // AfterToolEnterEditMode

		#region AfterToolExitEditMode

		/// <summary>
		/// Called after a tool's inplace control gets closed (as a result of ToolbarsManager's inplace tool editing). 
		/// </summary>
		[ LocalizedDescription( "LD_UltraToolbarsManager_E_AfterToolExitEditMode" ) ]
		public event AfterToolExitEditModeEventHandler AfterToolExitEditMode
		{
			// Stored under the key that OnAfterToolExitEditMode reads; dropped when SharedProps is
			// null.
			add
			{
				if ( this.SharedProps != null )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLEXITEDITMODE, value );
			}
			// Removes from the same exit-edit-mode key; without SharedProps it does nothing.
			remove
			{
				if ( this.SharedProps != null )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLEXITEDITMODE, value );
			}
		}
		#endregion  // AfterToolExitEditMode

		#region BeforeToolActivate

		/// <summary>
		/// Called before tool gets activated (when the user moves the mouse over the tool).
		/// </summary>
		[ LocalizedDescription( "LD_UltraToolbarsManager_E_BeforeToolActivate" ) ]
		public event CancelableToolEventHandler BeforeToolActivate
		{
			// Stored under the key that OnBeforeToolActivate reads; dropped when SharedProps is
			// null.
			add
			{
				if ( this.SharedProps != null )
				{
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_BEFORETOOLACTIVATE, value );
				}
			}
			// Removes from the same before-activate key; without SharedProps it does nothing.
			remove
			{
				if ( this.SharedProps != null )
				{
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_BEFORETOOLACTIVATE, value );
				}
			}
		}
		#endregion  // BeforeToolActivate
	}
}
