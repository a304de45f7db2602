/*
 * Resolves the appearance of popup menus, their items and the menu side strip by walking a chain
 * of sources into one AppearanceData. Each resolver reads the resolution order once, then consults
 * the UI role before and/or after the control's own appearance settings, going from the most
 * specific owner (the popup tool) out to the manager, and finally fills stock defaults that depend
 * on the resolved toolbar style. The requestedProps flags travel by reference through every step
 * and mark what is still needed; each stock default is written only while its flag is set, and the
 * flag is then cleared. Item resolution calls popup resolution for its remaining non-background
 * properties, so popup-level sources and defaults also reach items.
 */
using System.Configuration;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars;


namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, Infragistics.Win.UltraWinToolbars.IToolsCollectionOwner, System.ComponentModel.IExtenderProvider, System.Windows.Forms.IMessageFilter, Infragistics.Win.IImageListProvider, Infragistics.Win.UltraWinToolbars.IPopupItemProvider, Infragistics.Win.UltraWinToolbars.IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, System.Configuration.IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        #region Methods

        #region Public Methods

        /// <summary>
        /// Public entry point for popup resolution. It passes a null role, so the role is later
        /// taken from the popup tool's current UI role. It also treats the popup as an ordinary
        /// menu, neither a navigation toolbar menu nor a bumped toolbar.
        /// </summary>
        public void ResolvePopupAppearance(ToolBase popupTool, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolvePopupAppearance(popupTool, null, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Keeps the given role but sets both the navigation-menu and the bumped-toolbar switches
        /// to false.
        /// </summary>
        internal void ResolvePopupAppearance(ToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolvePopupAppearance(popupTool, role, ref appearance, ref requestedProps, false);
        }

        /// <summary>
        /// Adds only the bumped-toolbar default of false before reaching the full resolver.
        /// </summary>
        internal void ResolvePopupAppearance(ToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isNavigationToolbarMenu)
        {
            this.ResolvePopupAppearance(popupTool, role, ref appearance, ref requestedProps, isNavigationToolbarMenu, false);
        }

        // Resolves appearances for popup tools, navigation toolbar menus and bumped toolbars.
        internal void ResolvePopupAppearance(ToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isNavigationToolbarMenu, bool isBumpedToolbar)
        {
            // The resolution order decides whether the role's style values are consulted before
            // the control's own appearance settings, after them, both or neither, since the three
            // flags are independent. The same three flags gate every source below.
            ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder(this);

            // An explicit role wins. Only when none is given and a popup tool exists is the tool's
            // current role used. With both null, no role-based step runs at all.
            if (role == null && popupTool != null)
                role = popupTool.CurrentUIRole;

            // Popup chrome is resolved in the Normal role state only. Hot-tracked and selected
            // states are handled per item in ResolvePopupItemAppearance.
            if (resOrder.UseStyleBefore && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (resOrder.UseControlInfo)
            {
                if (null != popupTool)
                {
                    // The underlying tool is checked first. A popup control container supplies its
                    // PopupAppearance. Only when the tool is not a container is the tool itself
                    // tested as a PopupMenuTool, which supplies its menu settings appearance. Any
                    // other popup kind contributes nothing at this level.
                    PopupControlContainerToolBase popup = popupTool.UnderlyingTool as PopupControlContainerToolBase;

                    if (popup != null)
                    {
                        if (popup.HasPopupAppearance)
                            popup.PopupAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                    else
                    {
                        PopupMenuTool popupMenu = popupTool as PopupMenuTool;

                        if (popupMenu != null &&
                            popupMenu.Settings.HasAppearance)
                        {
                            popupMenu.Settings.Appearance.MergeData(ref appearance, ref requestedProps);
                        }
                    }
                }

                // For navigation toolbar menus, the navigation toolbar's menu settings are
                // consulted after the tool's own appearance and before the manager-wide menu
                // settings. This only happens when the manager actually has a navigation toolbar.
                if (isNavigationToolbarMenu && this.HasNavigationToolbar && this.NavigationToolbar.MenuSettings.HasAppearance)
                    this.NavigationToolbar.MenuSettings.Appearance.MergeData(ref appearance, ref requestedProps);

                // When isBumpedToolbar is true, the manager's ToolbarSettings appearance replaces
                // its MenuSettings appearance as the source at this level. The two are never both
                // consulted in one call.
                if (isBumpedToolbar == false)
                {
                    if (this.MenuSettings.HasAppearance)
                        this.MenuSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                }
                else
                {
                    if (this.ToolbarSettings.HasAppearance)
                        this.ToolbarSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                }

                // The manager's general Appearance is the last control-level source for every
                // popup kind.
                if (this.HasAppearance)
                    this.Appearance.MergeData(ref appearance, ref requestedProps);
            }

            if (resOrder.UseStyleAfter && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Stock defaults start here and apply only to properties still requested and not yet
            // set by any source. For example, with style OfficeXP the XP menu color is used. Any
            // other style uses the MS color table when one exists, and otherwise
            // SystemColors.Control.
            if (0 != (requestedProps & AppearancePropFlags.BackColor) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                if (this.StyleResolved == ToolbarStyle.OfficeXP)
                {
                    appearance.BackColor = XPItemColor.MenuDroppedBackColor;
                }
                else if (null != this.MSColors)
                {
                    appearance.BackColor = this.MSColors.MenuDroppedBackColor;
                }
                else
                {
                    appearance.BackColor = SystemColors.Control;
                }

                // Clearing the flag tells callers such as ResolvePopupItemAppearance that the back
                // color is settled.
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            // Fore color defaults come from the ScenicRibbon, Office2010 or Office2013 color
            // table. Every other style, including OfficeXP, gets SystemColors.MenuText.
            if (0 != (requestedProps & AppearancePropFlags.ForeColor) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                if (this.StyleResolved == ToolbarStyle.ScenicRibbon)
                    appearance.ForeColor = ScenicRibbonColorTable.Colors.MenuItemForeColor;
                else if (this.StyleResolved == ToolbarStyle.Office2010)
                    appearance.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
                else if (this.StyleResolved == ToolbarStyle.Office2013)
                    appearance.ForeColor = Office2013ColorTable.Colors.MenuItemForeColor;
                else
                    appearance.ForeColor = SystemColors.MenuText;

                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            // Border defaults mirror the back color chain, except that the last fallback is the
            // manager's DefaultForeColor.
            if (0 != (requestedProps & AppearancePropFlags.BorderColor) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                if (this.StyleResolved == ToolbarStyle.OfficeXP)
                {
                    appearance.BorderColor = XPItemColor.MenuDroppedBorder;
                }
                else if (null != this.MSColors)
                {
                    appearance.BorderColor = this.MSColors.PopupMenuBorder;
                }
                else
                {
                    appearance.BorderColor = this.DefaultForeColor;
                }

                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            // Alignment defaults center images both ways; text is left-aligned and vertically
            // middle, as the following blocks set.
            if (0 != (requestedProps & AppearancePropFlags.ImageHAlign) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
            {
                appearance.ImageHAlign = HAlign.Center;
                requestedProps &= ~AppearancePropFlags.ImageHAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.ImageVAlign) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
            {
                appearance.ImageVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.ImageVAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.TextHAlign) && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                appearance.TextHAlign = HAlign.Left;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.TextVAlign) && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }
        }

        /// <summary>
        /// Public item entry point. The item role comes from the tool's UIRoleOnMenus, or is null
        /// when no tool is given. The trailing null binds to the MenuItemBase overload, so the item
        /// is not a label header. The popup role then falls back to the tool's current role, or to
        /// the manager's menu role.
        /// </summary>
        public void ResolvePopupItemAppearance( PopupToolBase popupTool, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive )
        {
            UIRole role = null != popupTool ? popupTool.UIRoleOnMenus : null;

            this.ResolvePopupItemAppearance( popupTool, role, ref appearance, ref requestedProps, drawAsActive, null );
        }

        internal void ResolvePopupItemAppearance( PopupToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive, bool isLabelHeader, UIRole popupRole )
        {
            // Packs the two booleans into PopupItemInfo bits. Selected and NavigationMenuItem are
            // never set on this path, so from here only the active and label-header branches of
            // the full resolver can run.
            PopupItemInfo popupInfo = PopupItemInfo.Normal;

            if ( drawAsActive )
                popupInfo |= PopupItemInfo.Active;

            if ( isLabelHeader )
                popupInfo |= PopupItemInfo.LabelHeader;

            this.ResolvePopupItemAppearance( popupTool, role, ref appearance, ref requestedProps, popupRole, popupInfo );
        }

        internal void ResolvePopupItemAppearance( PopupToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive, MenuItemBase menuItem )
        {
            // A null menu item counts as not being a label header.
            bool isLabelHeader = null != menuItem && menuItem.IsLabelHeader;

            // Use the role of the menu when resolving colors.
            UIRole popupRole;

            // Popup role precedence is the menu item's menu agent role, then the popup tool's
            // current role, then the manager's generic Menu role obtained from StyleUtils.
            if ( null != menuItem && null != menuItem.MenuAgent )
                popupRole = menuItem.MenuAgent.UIRole;
            else if ( null != popupTool )
                popupRole = popupTool.CurrentUIRole;
            else
                popupRole = StyleUtils.GetRole( this, StyleUtils.Role.Menu );

            this.ResolvePopupItemAppearance( popupTool, role, ref appearance, ref requestedProps, drawAsActive, isLabelHeader, popupRole );
        }

        // The popupRole is the one used when resolving borders and backcolors of the menu.
        internal void ResolvePopupItemAppearance( PopupToolBase popupTool, UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole popupRole, PopupItemInfo popupInfo )
        {
            // Each bit of popupInfo is decoded once. Active drives hot-track resolution and
            // LabelHeader drives the header defaults. Selected matters only when
            // NavigationMenuItem is also set.
            bool drawAsActive = 0 != ( popupInfo & PopupItemInfo.Active );
            bool isLabelHeader = 0 != ( popupInfo & PopupItemInfo.LabelHeader );
            bool isSelected = 0 != ( popupInfo & PopupItemInfo.Selected );
            bool isNavigationMenuItem = 0 != ( popupInfo & PopupItemInfo.NavigationMenuItem );

            ResolutionOrderInfo resOrder = StyleUtils.GetResolutionOrder(this);

            // Only a PopupMenuTool carries Settings with hot-track and tool appearances. Any other
            // popup tool leaves popupMenu null, and those sources are skipped.
            PopupMenuTool popupMenu = null;
            if (null != popupTool)
                popupMenu = popupTool as PopupMenuTool;

            // Active items are resolved first, so hot-track values enter the appearance ahead of
            // the Normal-state sources further down. Those later sources only fill what is still
            // requested.
            if (drawAsActive)
            {
                if (role != null && resOrder.UseStyleBefore)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

                if (resOrder.UseControlInfo)
                {
                    if (popupMenu != null &&
                        popupMenu.Settings.HasHotTrackAppearance)
                    {
                        popupMenu.Settings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                    }

                    // Navigation recent-history items consult the navigation toolbar between the
                    // popup menu's hot-track appearance and the manager's.
                    if (isNavigationMenuItem)
                        this.NavigationToolbar.ResolveRecentHistoryMenuItemAppearance(ref appearance, ref requestedProps, popupInfo);

                    if ( this.MenuSettings.HasHotTrackAppearance )
                        this.MenuSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if (role != null && resOrder.UseStyleAfter)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.HotTracked);

                // The navigation toolbar is consulted again after the style-after role, regardless
                // of the resolution order, for whatever is still requested.
                if (isNavigationMenuItem)
                {
                    this.NavigationToolbar.ResolveRecentHistoryMenuItemAppearance(ref appearance, ref requestedProps, popupInfo);
                }

                // Style-specific defaults for the active item. Office2007, ScenicRibbon,
                // Office2010 and Office2013 call their button resolvers with the same argument
                // pattern. WindowsVista uses its own menu item defaults, and any other style falls
                // through.
                switch ( this.StyleResolved )
                {
                    case ToolbarStyle.Office2007:
                        ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
                        break;
                    case ToolbarStyle.WindowsVista:
                        ToolbarsManagerUtilities.ResolveVistaMenuItemAppearanceDefaults(ref appearance, ref requestedProps, popupInfo);
                        break;
                    
                    case ToolbarStyle.ScenicRibbon:
                        ButtonUIElementBase.ResolveScenicRibbonButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
                        break;

                    case ToolbarStyle.Office2010:
                        ButtonUIElementBase.ResolveOffice2010ButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
                        break;

                    case ToolbarStyle.Office2013:
                        ButtonUIElementBase.ResolveOffice2013ButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
                        break;
                }


                // The remaining active-item colors are written here with no HasPropertyBeenSet
                // check; only the requested flag matters. Non-Office2000 styles take the highlight
                // back color from XP colors for OfficeXP and from the MS color table otherwise.
                // The border prefers the MS color table and falls back to the XP highlight border.
                if ( this.IsNonOffice2000Style )
                {
                    if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
                    {
                        if ( this.StyleResolved == ToolbarStyle.OfficeXP )
                        {
                            appearance.BackColor = XPItemColor.HighlightMouseOver;
                        }
                        else
                        {
                            appearance.BackColor = this.MSColors.HighlightPopupMenuItem;
                        }

                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    // Popup menu items use no gradient.
                    if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
                    {
                        if ( null != this.MSColors )
                        {
                            appearance.BorderColor = this.MSColors.ToolBorderHighlight;
                        }
                        else
                        {
                            appearance.BorderColor = XPItemColor.HighlightBorder;
                        }

                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                }
                else
                {
                    // Office2000 style uses the system Highlight and HighlightText pair for the
                    // active item. The border color is left for the later sources.
                    if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
                    {
                        appearance.BackColor = SystemColors.Highlight;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) )
                    {
                        appearance.ForeColor = SystemColors.HighlightText;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }

                    // Popup menu items use no gradient.
                    if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }
                }
            }

            // Selected navigation items consult the role in the Selected state whenever a role
            // exists, without regard to the style-before and style-after flags. They then consult
            // the navigation toolbar and, for WindowsVista, the Vista item defaults.
            if (isSelected && isNavigationMenuItem)
            {
                if (role != null)
                    role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Selected);

                if (resOrder.UseControlInfo)
                {
                    if (HasNavigationToolbar)
                    {
                        this.NavigationToolbar.ResolveRecentHistoryMenuItemAppearance(ref appearance, ref requestedProps, popupInfo);
                    }

                    if (this.StyleResolved == ToolbarStyle.WindowsVista)
                    {
                        ToolbarsManagerUtilities.ResolveVistaMenuItemAppearanceDefaults(ref appearance, ref requestedProps, popupInfo);
                    }
                }
            }

            // Other appearances set above take precedence if they are set.
            if ( role != null && resOrder.UseStyleBefore )
                role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // Normal-state control sources are consulted in this order: the popup menu's
            // ToolAppearance, then the manager's MenuSettings.ToolAppearance.
            if ( resOrder.UseControlInfo )
            {
                if ( null != popupMenu && popupMenu.Settings.HasToolAppearance )
                    popupMenu.Settings.ToolAppearance.MergeData( ref appearance, ref requestedProps );

                if ( this.MenuSettings.HasToolAppearance )
                    this.MenuSettings.ToolAppearance.MergeData( ref appearance, ref requestedProps );
            }

            // Once every requested property has been filled, nothing further is consulted,
            // including the style-after role and the popup-level sources.
            if(0 == requestedProps)
                return;

            if ( role != null && resOrder.UseStyleAfter )
                role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // Label headers default to bold text. In non-Office2000 styles they also get the
            // Office2007 header back color and color-box border, with white as the second border
            // color.
            if ( isLabelHeader )
            {
                if (0 != (requestedProps & AppearancePropFlags.FontBold))
                {
                    requestedProps &= ~AppearancePropFlags.FontBold;
                    appearance.FontData.Bold = DefaultableBoolean.True;
                }

                if ( this.IsNonOffice2000Style )
                {
                    if( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
                    {
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                        appearance.BorderColor = Office2007ColorTable.Colors.ColorBoxBorder;
                    }

                    if ( 0 != (requestedProps & AppearancePropFlags.BorderColor2))
                    {
                        requestedProps &= ~AppearancePropFlags.BorderColor2;
                        appearance.BorderColor2 = Color.White;
                    }

                    if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
                    {
                        requestedProps &= ~AppearancePropFlags.BackColor;
                        appearance.BackColor = Office2007ColorTable.Colors.MenuHeaderBackColor;
                    }
                }
            }


            // Navigation items get one more pass from the navigation toolbar for properties still
            // open, guarded here by HasNavigationToolbar.
            if (isNavigationMenuItem && this.HasNavigationToolbar)
            {
                this.NavigationToolbar.ResolveRecentHistoryMenuItemAppearance(ref appearance, ref requestedProps, popupInfo);
            }

            // Final style pass for the item, whether active or not. In high contrast mode,
            // Office2007, ScenicRibbon, Office2010 and Office2013 first take the fore color from
            // their own color table. The XOR clears the flag because it was just checked to be
            // set. WindowsVista adds nothing at this stage.
            switch ( this.StyleResolved )
            {
                case ToolbarStyle.Office2007:
                    if (Utilities.IsHighContrast)
                    {
                        if ( (requestedProps & AppearancePropFlags.ForeColor) != 0 )
                        {
                            appearance.ForeColor = Office2007ColorTable.Colors.MenuItemForeColor;
                            requestedProps ^= AppearancePropFlags.ForeColor;
                        }
                    }

                    ButtonUIElementBase.ResolveOffice2007RibbonButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
                    break;

                case ToolbarStyle.WindowsVista:
                    break;
                    
                case ToolbarStyle.ScenicRibbon:
                    if (Utilities.IsHighContrast)
                    {
                        if ( (requestedProps & AppearancePropFlags.ForeColor) != 0 )
                        {
                            appearance.ForeColor = ScenicRibbonColorTable.Colors.MenuItemForeColor;
                            requestedProps ^= AppearancePropFlags.ForeColor;
                        }
                    }

                    ButtonUIElementBase.ResolveScenicRibbonButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
                    break;
                case ToolbarStyle.Office2010:
                    if (Utilities.IsHighContrast)
                    {
                        if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                        {
                            appearance.ForeColor = Office2010ColorTable.Colors.MenuItemForeColor;
                            requestedProps ^= AppearancePropFlags.ForeColor;
                        }
                    }

                    ButtonUIElementBase.ResolveOffice2010ButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
                    break;
                case ToolbarStyle.Office2013:
                    if (Utilities.IsHighContrast)
                    {
                        if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                        {
                            appearance.ForeColor = Office2013ColorTable.Colors.MenuItemForeColor;
                            requestedProps ^= AppearancePropFlags.ForeColor;
                        }
                    }

                    ButtonUIElementBase.ResolveOffice2013ButtonAppearance(ref appearance, ref requestedProps, true, false, false, false, drawAsActive);
                    break;
            }

            // at this point we should have a complete appearance, except for some properties
            // at the popup or manager level, so retrieve those properties now
            AppearancePropFlags backColor = AppearancePropFlags.BackColor | AppearancePropFlags.ImageBackgroundOrigin |
                AppearancePropFlags.ImageBackgroundStyle | AppearancePropFlags.ImageBackground |
                AppearancePropFlags.ImageBackgroundAlpha | AppearancePropFlags.BackColorAlpha |
                AppearancePropFlags.BackColorDisabled | AppearancePropFlags.BackColor2 |
                AppearancePropFlags.BackColorDisabled2 | AppearancePropFlags.BackGradientStyle |
                AppearancePropFlags.BackHatchStyle | AppearancePropFlags.BackGradientAlignment |
                AppearancePropFlags.ImageBackgroundStretchMargins | AppearancePropFlags.ImageBackgroundDisabled;

            // Background flags are pulled out before popup resolution, so the popup's or manager's
            // back color, gradient and background image are not copied onto each item. For
            // example, if requestedProps holds BackColor and ForeColor, value keeps BackColor and
            // only ForeColor goes on to ResolvePopupAppearance.
            AppearancePropFlags value = ( requestedProps & backColor );
            requestedProps = ( requestedProps &~backColor );

            // resolve the popup tool appearances into the appropriate location in case they haven't
            // already been resolved above, but preserve the values of the background image and the background color

            ResolvePopupAppearance( popupTool, popupRole, ref appearance, ref requestedProps );

            // put back what we determined the background was
            requestedProps |= value;

            // requestedProps now holds the background flags put back above, plus anything popup
            // resolution left open. If nothing at all remains, the method stops here.
            if(0 == requestedProps)
                return;

            // If still some propeties are not set, then set them to defaults here.
            if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
            {
                // Same back color chain as the popup defaults: the XP color for OfficeXP, then the
                // MS color table, then SystemColors.Control.
                if ( this.StyleResolved == ToolbarStyle.OfficeXP )
                {
                    appearance.BackColor = XPItemColor.MenuDroppedBackColor;
                }
                else if ( null != this.MSColors )
                {
                    appearance.BackColor = this.MSColors.MenuDroppedBackColor;
                }
                else
                {
                    appearance.BackColor = SystemColors.Control;
                }

                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            // Fore color falls back to SystemColors.MenuText for every style here, unlike the
            // style-specific popup default.
            if ( ( requestedProps & AppearancePropFlags.ForeColor ) != 0 &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
            {
                appearance.ForeColor = SystemColors.MenuText;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            // The border default chain matches the popup one, ending at DefaultForeColor.
            if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) )
            {
                if ( this.StyleResolved == ToolbarStyle.OfficeXP )
                {
                    appearance.BorderColor = XPItemColor.MenuDroppedBorder;
                }
                else if ( null != this.MSColors )
                {
                    appearance.BorderColor = this.MSColors.PopupMenuBorder;
                }
                else
                {
                    appearance.BorderColor = this.DefaultForeColor;
                }

                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            // Alignment defaults match the popup resolver's: images centered, text left-aligned,
            // and both vertically middle.
            if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
            {
                appearance.ImageHAlign = HAlign.Center;
                requestedProps &= ~AppearancePropFlags.ImageHAlign;
            }

            if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0 &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
            {
                appearance.ImageVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.ImageVAlign;
            }

            if ( ( requestedProps & AppearancePropFlags.TextHAlign ) != 0 &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
            {
                appearance.TextHAlign = HAlign.Left;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }

            if ( ( requestedProps & AppearancePropFlags.TextVAlign ) != 0 &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }
        }

        /// <summary>
        /// Resolves appearances of the sideStrip.
        /// </summary>
        /// <param name="popupMenu"></param>
        /// <param name="appearance"></param>
        /// <param name="requestedProps"></param>
        public void ResolveSideStripAppearance( PopupMenuTool popupMenu, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // The role is the manager's MenuSideStrip role rather than one taken from the popup
            // menu, so every side strip resolves against the same role.
            ResolutionOrderInfo resOrder  = StyleUtils.GetResolutionOrder( this );
            UIRole              role	  = StyleUtils.GetRole(this, StyleUtils.Role.MenuSideStrip);

            if ( resOrder.UseStyleBefore )
                role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            if ( resOrder.UseControlInfo )
            {
                // The popup menu's own side strip appearance is consulted before the manager-wide
                // one.
                if ( null != popupMenu && popupMenu.Settings.HasSideStripAppearance )
                    popupMenu.Settings.SideStripAppearance.MergeData( ref appearance, ref requestedProps );

                if ( this.MenuSettings.HasSideStripAppearance )
                    this.MenuSettings.SideStripAppearance.MergeData( ref appearance, ref requestedProps );
            }

            if ( resOrder.UseStyleAfter )
                role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

            // Side strip defaults use the system Highlight and HighlightText pair with no
            // gradient. Image and text are both placed centered horizontally and bottom-aligned
            // vertically.
            if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
                !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
            {
                appearance.BackColor = SystemColors.Highlight;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) &&
                false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
            {
                appearance.BackGradientStyle = GradientStyle.None;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }

            if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) &&
                 false == appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
            {
                appearance.ForeColor = SystemColors.HighlightText;
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            // Set image/text placement related properties.
            //
            if ( 0 != ( requestedProps & AppearancePropFlags.ImageHAlign ) &&
                 false == appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
            {
                appearance.ImageHAlign = HAlign.Center;
                requestedProps &= ~AppearancePropFlags.ImageHAlign;
            }

            if ( 0 != ( requestedProps & AppearancePropFlags.ImageVAlign ) &&
                 false == appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
            {
                // Bottom alignment here differs from the item defaults, which center vertically.
                appearance.ImageVAlign = VAlign.Bottom;
                requestedProps &= ~AppearancePropFlags.ImageVAlign;
            }

            if ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign ) &&
                 false == appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
            {
                appearance.TextHAlign = HAlign.Center;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }

            if ( 0 != ( requestedProps & AppearancePropFlags.TextVAlign ) &&
                 false == appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
            {
                appearance.TextVAlign = VAlign.Bottom;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }

            // If still some propeties are not set, then set them to defaults here.
            if ( 0 != requestedProps )
            {
                // Try to get the defaults from the popup menu if popup menu is 
                // marked to get them from the manager.
                //
                if ( null != popupMenu &&
                     ( popupMenu.OwnerIsMenuInternal ||
                       popupMenu.OwnerIsToolbarInternal ||
                       popupMenu.OwnerIsApplicationMenuArea ) )
                {
                    // Only menus owned by a menu, a toolbar or the application menu area hand
                    // their remaining properties to the popup menu's own resolver. For any other
                    // owner, or a null popupMenu, those properties stay requested for the caller.
                    popupMenu.ResolveAppearance( ref appearance, ref requestedProps, false, false );
                }
            }
        }

        #endregion // Public Methods

        #endregion // Methods
    }
}
