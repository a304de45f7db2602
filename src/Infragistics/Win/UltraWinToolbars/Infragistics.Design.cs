/*
 * Resolves a toolbar tool's appearance one phase at a time: Initial, HotTrack, Pressed, Tool,
 * ToolOwner and Final. Each phase fills an AppearanceData from several sources in a fixed order:
 * the app-styling UI role, tool-level data, the owner's settings, the owner's parent and
 * grandparent settings, the manager's settings and the manager itself. A requestedProps bit mask
 * carried by reference tracks which properties are still wanted. Some phases strip bits from that
 * mask so certain sources cannot supply those properties, then put the bits back so later sources
 * still can. InitializeEditAreaAppearance supplies the edit-area layer that the Initial phase
 * places between the style lookups.
 */
namespace Infragistics.Win.UltraWinToolbars {
    
    public abstract partial class ToolBase : Infragistics.Shared.KeyedSubObjectBase, System.IComparable, IKeyTipProvider, IProcessMnemonic, Infragistics.Win.Notifications.INotificationBadgeProvider, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner {
        
        /// <summary>
        /// Handles the phase named by phaseInfo.Phase. It reads the shared settings chain,
        /// resolution order and UI role from phaseInfo and merges them into appearance. Each source
        /// only gets the properties still flagged in requestedProps, so whatever runs first within
        /// a phase takes precedence. ResolutionOrderInfo decides whether the UI role is consulted
        /// before control settings (UseStyleBefore), after them (UseStyleAfter), and whether
        /// control settings are used at all (UseControlInfo). Most phases end with
        /// ResolveAppearancePhaseDefaults, so defaults only fill what is still requested.
        /// </summary>
        protected virtual void ResolveAppearancePhase(ref Infragistics.Win.UltraWinToolbars.ToolBase.ResolveAppearancePhaseInfo phaseInfo, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps) {
            // A tool is treated as a menu item when menu settings are present or its owner is the
            // application menu area or the 2010 navigation menu.
            bool isMenu = phaseInfo.MenuSettings != null || OwnerIsApplicationMenuArea || OwnerIsApplicationMenu2010NavigationMenu;
            Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = phaseInfo.ResolutionOrder;
            Infragistics.Win.AppStyling.UIRole uiRole = phaseInfo.UIRole;
            Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager = phaseInfo.Manager;
            Infragistics.Win.UltraWinToolbars.SettingsBase ownerSettings = phaseInfo.OwnerSettings;
            Infragistics.Win.UltraWinToolbars.SettingsBase managerSettings = phaseInfo.ManagerSettings;
            Infragistics.Win.UltraWinToolbars.SettingsBase ownerParentSettings = phaseInfo.OwnerParentSettings;
            Infragistics.Win.UltraWinToolbars.SettingsBase ownerGrandparentSettings = phaseInfo.OwnerGrandparentSettings;
            // Being a menu item overrides the ribbon-group test: a tool owned by a ribbon group
            // but resolved as a menu passes false here to the tool-level helper.
            bool isRibbonGroup = !isMenu && OwnerIsRibbonGroup;
            
            switch (phaseInfo.Phase) {
                // Image comes first, from customized images, before any style or settings source.
                // Then the edit area is resolved if this is one, and defaults run last.
                case AppearanceResolutionPhase.Initial: {
                    // A customized image wins over every other image source, but only when the
                    // image is still requested and nothing has already set it. Clearing the Image
                    // bit afterwards stops every later step from overriding it.
                    if ((requestedProps & Infragistics.Win.AppearancePropFlags.Image) != 0 && !appearance.HasPropertyBeenSet(Infragistics.Win.AppearancePropFlags.Image) && ShouldSerializeCustomizedImage(true)) {
                        appearance.Image = CustomizedImage;
                        requestedProps &= ~Infragistics.Win.AppearancePropFlags.Image;
                    }
                    
                    // The ribbon-customized images are read from the tool actually being displayed
                    // rather than from this instance.
                    Infragistics.Win.UltraWinToolbars.ToolBase displayedTool = ToolBeingDisplayed;
                    // This block rechecks the Image bit, so it is skipped whenever the customized
                    // image above was taken. For large images the order is the ribbon customized
                    // large image, then the stock large one. Otherwise it is the customized small
                    // image, then the stock small one. If none of them is set, Image stays
                    // requested for later sources.
                    if ((requestedProps & Infragistics.Win.AppearancePropFlags.Image) != 0 && !appearance.HasPropertyBeenSet(Infragistics.Win.AppearancePropFlags.Image)) {
                        if (phaseInfo.UseLargeImages) {
                            if (displayedTool.ShouldSerializeRibbonCustomizedLargeImage()) {
                                appearance.Image = displayedTool.RibbonCustomizedLargeImage;
                                requestedProps &= ~Infragistics.Win.AppearancePropFlags.Image;
                            }
                            else if (displayedTool.ShouldSerializeRibbonCustomizedStockLargeImage()) {
                                appearance.Image = displayedTool.RibbonCustomizedStockLargeImage;
                                requestedProps &= ~Infragistics.Win.AppearancePropFlags.Image;
                            }
                        }
                        else if (displayedTool.ShouldSerializeRibbonCustomizedSmallImage()) {
                            appearance.Image = displayedTool.RibbonCustomizedSmallImage;
                            requestedProps &= ~Infragistics.Win.AppearancePropFlags.Image;
                        }
                        else if (displayedTool.ShouldSerializeRibbonCustomizedStockSmallImage()) {
                            appearance.Image = displayedTool.RibbonCustomizedStockSmallImage;
                            requestedProps &= ~Infragistics.Win.AppearancePropFlags.Image;
                        }
                    }
                    
                    // This stays 0 unless this is an edit area, so the restore after the defaults
                    // changes nothing for other tools.
                    Infragistics.Win.AppearancePropFlags heldBackProps = 0;
                    if (phaseInfo.EditArea) {
                        if (resolutionOrder.UseStyleBefore) {
                            // For the edit area the style role is consulted in its Normal state
                            // around the EditAppearance chain, on whichever side the resolution
                            // order selects.
                            phaseInfo.UIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
                        }
                        InitializeEditAreaAppearance(ref phaseInfo, ref appearance, ref requestedProps);
                        if (resolutionOrder.UseStyleAfter) {
                            phaseInfo.UIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
                        }
                        
                        // BackColor and BackGradientAlignment are withheld from the tool-level
                        // helper and from the defaults below, then restored after them. For
                        // example, if requestedProps is BackColor|ForeColor|Image here,
                        // heldBackProps becomes BackColor and requestedProps drops to
                        // ForeColor|Image. After the defaults, BackColor is requested again, so
                        // later phases can supply it.
                        heldBackProps = (Infragistics.Win.AppearancePropFlags.BackColor | Infragistics.Win.AppearancePropFlags.BackGradientAlignment) & requestedProps;
                        requestedProps &= ~heldBackProps;
                        
                        // Edit areas default their image to the left unless something already set
                        // ImageHAlign.
                        if ((requestedProps & Infragistics.Win.AppearancePropFlags.ImageHAlign) != 0 && !appearance.HasPropertyBeenSet(Infragistics.Win.AppearancePropFlags.ImageHAlign)) {
                            appearance.ImageHAlign = Infragistics.Win.HAlign.Left;
                            requestedProps &= ~Infragistics.Win.AppearancePropFlags.ImageHAlign;
                        }
                        
                        if (resolutionOrder.UseControlInfo) {
                            // The last argument is false here, as in every call except the pressed
                            // hot-track pass, which passes true.
                            ResolveToolLevelAppearanceHelper(AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenu, isRibbonGroup, false);
                        }
                    }
                    
                    ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    requestedProps |= heldBackProps;
                    break;
                }
                
                case AppearanceResolutionPhase.HotTrack: {
                    // A tool that is hot-tracked while drawn pressed first resolves the combined
                    // HotTrackedPressed layer: the tool-level helper with its last argument true,
                    // the role, then the HotTrackPressedAppearance chain. It then falls through to
                    // the plain hot-track layer below, which fills whatever the pressed layer left
                    // unset.
                    if (phaseInfo.DrawAsPressed) {
                        if (resolutionOrder.UseControlInfo) {
                            ResolveToolLevelAppearanceHelper(phaseInfo.Phase, ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenu, isRibbonGroup, true);
                        }
                        if (resolutionOrder.UseStyleBefore) {
                            uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTrackedPressed);
                        }
                        if (resolutionOrder.UseControlInfo) {
                            // Settings are checked from the narrowest scope to the widest: owner,
                            // owner's parent, owner's grandparent, then manager settings. Null
                            // levels and levels without this appearance are skipped.
                            if (ownerSettings != null && ownerSettings.HasHotTrackPressedAppearance) {
                                ownerSettings.HotTrackPressedAppearance.MergeData(ref appearance, ref requestedProps);
                            }
                            if (ownerParentSettings != null && ownerParentSettings.HasHotTrackPressedAppearance) {
                                ownerParentSettings.HotTrackPressedAppearance.MergeData(ref appearance, ref requestedProps);
                            }
                            if (ownerGrandparentSettings != null && ownerGrandparentSettings.HasHotTrackPressedAppearance) {
                                ownerGrandparentSettings.HotTrackPressedAppearance.MergeData(ref appearance, ref requestedProps);
                            }
                            if (managerSettings != null && managerSettings.HasHotTrackPressedAppearance) {
                                managerSettings.HotTrackPressedAppearance.MergeData(ref appearance, ref requestedProps);
                            }
                        }
                        if (resolutionOrder.UseStyleAfter) {
                            uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTrackedPressed);
                        }
                    }
                    
                    // The plain hot-track layer always runs, whether or not the tool is drawn
                    // pressed. It uses the same order: tool-level helper, role before, the
                    // HotTrackAppearance chain, then role after.
                    if (resolutionOrder.UseControlInfo) {
                        ResolveToolLevelAppearanceHelper(phaseInfo.Phase, ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenu, isRibbonGroup, false);
                    }
                    if (resolutionOrder.UseStyleBefore) {
                        uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked);
                    }
                    if (resolutionOrder.UseControlInfo) {
                        if (ownerSettings != null && ownerSettings.HasHotTrackAppearance) {
                            ownerSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                        if (ownerParentSettings != null && ownerParentSettings.HasHotTrackAppearance) {
                            ownerParentSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                        if (ownerGrandparentSettings != null && ownerGrandparentSettings.HasHotTrackAppearance) {
                            ownerGrandparentSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                        if (managerSettings != null && managerSettings.HasHotTrackAppearance) {
                            managerSettings.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                    }
                    if (resolutionOrder.UseStyleAfter) {
                        uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked);
                    }
                    
                    ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    break;
                }
                
                // Same pattern as hot tracking, using PressedAppearance and the Pressed role
                // state.
                case AppearanceResolutionPhase.Pressed: {
                    if (resolutionOrder.UseControlInfo) {
                        ResolveToolLevelAppearanceHelper(phaseInfo.Phase, ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenu, isRibbonGroup, false);
                    }
                    if (resolutionOrder.UseStyleBefore) {
                        uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Pressed);
                    }
                    if (resolutionOrder.UseControlInfo) {
                        if (ownerSettings != null && ownerSettings.HasPressedAppearance) {
                            ownerSettings.PressedAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                        if (ownerParentSettings != null && ownerParentSettings.HasPressedAppearance) {
                            ownerParentSettings.PressedAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                        if (ownerGrandparentSettings != null && ownerGrandparentSettings.HasPressedAppearance) {
                            ownerGrandparentSettings.PressedAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                        if (managerSettings != null && managerSettings.HasPressedAppearance) {
                            managerSettings.PressedAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                    }
                    if (resolutionOrder.UseStyleAfter) {
                        uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Pressed);
                    }
                    
                    ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    break;
                }
                
                case AppearanceResolutionPhase.Tool: {
                    // When the tool is drawn active, the Active role state is applied first
                    // whenever styling is enabled in either position, ahead of defaults and
                    // tool-level data.
                    if (phaseInfo.DrawAsActive && (resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter)) {
                        uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Active);
                    }
                    
                    // Here the defaults run before the tool-level helper and the Normal role.
                    // Whatever the defaults fill is therefore no longer available to those
                    // sources.
                    ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    
                    if (resolutionOrder.UseControlInfo) {
                        ResolveToolLevelAppearanceHelper(phaseInfo.Phase, ref appearance, ref requestedProps, phaseInfo.UseLargeImages, isMenu, isRibbonGroup, false);
                    }
                    if (resolutionOrder.UseStyleBefore) {
                        uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
                    }
                    break;
                }
                
                // Merges the ToolAppearance chain and the owner's own Appearance. The defaults may
                // run twice here, once for toolbars or ribbon groups and once for menus and the
                // application menu area, each time filling only what is still requested.
                case AppearanceResolutionPhase.ToolOwner: {
                    if (resolutionOrder.UseControlInfo) {
                        Infragistics.Win.AppearancePropFlags heldBackFontSize = 0;
                        // This tests OwnerIsRibbonGroup directly rather than isRibbonGroup, so it
                        // applies even when the tool is treated as a menu. FontSize is then
                        // withheld from the owner, parent and grandparent ToolAppearance and
                        // restored before the manager settings merge. As a result, only
                        // manager-level ToolAppearance, the role or later phases can set a ribbon
                        // tool's font size.
                        if (OwnerIsRibbonGroup) {
                            heldBackFontSize = requestedProps & Infragistics.Win.AppearancePropFlags.FontSize;
                            requestedProps &= ~Infragistics.Win.AppearancePropFlags.FontSize;
                        }
                        if (ownerSettings != null && ownerSettings.HasToolAppearance) {
                            ownerSettings.ToolAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                        if (ownerParentSettings != null && ownerParentSettings.HasToolAppearance) {
                            ownerParentSettings.ToolAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                        if (ownerGrandparentSettings != null && ownerGrandparentSettings.HasToolAppearance) {
                            ownerGrandparentSettings.ToolAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                        requestedProps |= heldBackFontSize;
                        if (managerSettings != null && managerSettings.HasToolAppearance) {
                            managerSettings.ToolAppearance.MergeData(ref appearance, ref requestedProps);
                        }
                    }
                    if (resolutionOrder.UseStyleAfter) {
                        uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
                    }
                    
                    // The defaults run at this point only for toolbar-owned tools
                    // (ToolbarSettingsBase set) or tools owned by a ribbon group.
                    if (phaseInfo.ToolbarSettingsBase != null || phaseInfo.OwnerSettings is Infragistics.Win.UltraWinToolbars.RibbonGroupSettings) {
                        ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    }
                    
                    // Background properties are masked out so the owner's UI role and the owner's
                    // Appearance can contribute foreground and font values but never the tool's
                    // background. For example, if requestedProps is BackColor|ForeColor,
                    // backgroundProps is BackColor and only ForeColor stays requested for the next
                    // three steps.
                    Infragistics.Win.AppearancePropFlags backgroundProps = requestedProps & (
                        Infragistics.Win.AppearancePropFlags.BackColor |
                        Infragistics.Win.AppearancePropFlags.ImageBackgroundOrigin |
                        Infragistics.Win.AppearancePropFlags.ImageBackgroundStyle |
                        Infragistics.Win.AppearancePropFlags.ImageBackground |
                        Infragistics.Win.AppearancePropFlags.ImageBackgroundAlpha |
                        Infragistics.Win.AppearancePropFlags.BackColorAlpha |
                        Infragistics.Win.AppearancePropFlags.BackColorDisabled |
                        Infragistics.Win.AppearancePropFlags.BackColor2 |
                        Infragistics.Win.AppearancePropFlags.BackColorDisabled2 |
                        Infragistics.Win.AppearancePropFlags.BackGradientStyle |
                        Infragistics.Win.AppearancePropFlags.BackHatchStyle |
                        Infragistics.Win.AppearancePropFlags.BackGradientAlignment |
                        Infragistics.Win.AppearancePropFlags.ImageBackgroundStretchMargins |
                        Infragistics.Win.AppearancePropFlags.ImageBackgroundDisabled);
                    requestedProps &= ~backgroundProps;
                    
                    // The owner's role is optional, so each use is guarded by a null check.
                    if (resolutionOrder.UseStyleBefore && phaseInfo.OwnerUIRole != null) {
                        phaseInfo.OwnerUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
                    }
                    if (resolutionOrder.UseControlInfo && ownerSettings != null && ownerSettings.HasAppearance) {
                        ownerSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                    }
                    if (resolutionOrder.UseStyleAfter && phaseInfo.OwnerUIRole != null) {
                        phaseInfo.OwnerUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
                    }
                    
                    // The background bits go back into the mask so the Final phase or defaults can
                    // still supply them.
                    requestedProps |= backgroundProps;
                    
                    // Menus and the application menu area get their defaults here, after the
                    // owner-level sources.
                    if (phaseInfo.MenuSettings != null || OwnerIsApplicationMenuArea) {
                        ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    }
                    break;
                }
                
                case AppearanceResolutionPhase.Final: {
                    // The owner's parent Appearance is merged first and can supply any property.
                    // Then, for tools on the backstage, background and font properties are
                    // withheld from the grandparent, manager-settings and manager Appearance.
                    // Those wider scopes therefore cannot restyle backstage tools.
                    if (resolutionOrder.UseControlInfo) {
                        if (ownerParentSettings != null && ownerParentSettings.HasAppearance) {
                            ownerParentSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                        }
                        
                        Infragistics.Win.AppearancePropFlags backStageProps = 0;
                        if (IsOnBackStage) {
                            // The mask covers background colors, gradients, hatch and
                            // background-image properties, plus font name, size and style flags.
                            // Only the bits still requested are captured, so restoring them later
                            // never re-requests a property already resolved.
                            backStageProps = requestedProps & (
                                Infragistics.Win.AppearancePropFlags.BackColor |
                                Infragistics.Win.AppearancePropFlags.FontName |
                                Infragistics.Win.AppearancePropFlags.ImageBackgroundOrigin |
                                Infragistics.Win.AppearancePropFlags.ImageBackgroundStyle |
                                Infragistics.Win.AppearancePropFlags.ImageBackground |
                                Infragistics.Win.AppearancePropFlags.ImageBackgroundAlpha |
                                Infragistics.Win.AppearancePropFlags.BackColorAlpha |
                                Infragistics.Win.AppearancePropFlags.BackColorDisabled |
                                Infragistics.Win.AppearancePropFlags.FontBold |
                                Infragistics.Win.AppearancePropFlags.FontItalic |
                                Infragistics.Win.AppearancePropFlags.FontUnderline |
                                Infragistics.Win.AppearancePropFlags.FontStrikeout |
                                Infragistics.Win.AppearancePropFlags.FontSize |
                                Infragistics.Win.AppearancePropFlags.BackColor2 |
                                Infragistics.Win.AppearancePropFlags.BackColorDisabled2 |
                                Infragistics.Win.AppearancePropFlags.BackGradientStyle |
                                Infragistics.Win.AppearancePropFlags.BackHatchStyle |
                                Infragistics.Win.AppearancePropFlags.BackGradientAlignment |
                                Infragistics.Win.AppearancePropFlags.ImageBackgroundStretchMargins |
                                Infragistics.Win.AppearancePropFlags.ImageBackgroundDisabled);
                            requestedProps &= ~backStageProps;
                        }
                        
                        if (ownerGrandparentSettings != null && ownerGrandparentSettings.HasAppearance) {
                            ownerGrandparentSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                        }
                        if (managerSettings != null && managerSettings.HasAppearance) {
                            managerSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                        }
                        // Unlike the settings levels, the manager is used without a null check, so
                        // phaseInfo.Manager must be set whenever UseControlInfo is true in this
                        // phase.
                        if (manager.HasAppearance) {
                            manager.Appearance.MergeData(ref appearance, ref requestedProps);
                        }
                        
                        // Restored before the defaults, so a backstage tool's withheld background
                        // and font properties fall through to ResolveAppearancePhaseDefaults.
                        requestedProps |= backStageProps;
                    }
                    
                    // The Final phase always ends with defaults, whatever the resolution order
                    // says.
                    ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Supplies the edit-area layer that the Initial phase calls between its before- and
        /// after-style lookups. It merges each EditAppearance from the owner settings outward to
        /// the manager settings, so the owner's value wins for any property it sets. Being virtual,
        /// a derived tool can replace this layer while the Initial phase keeps its ordering around
        /// it.
        /// </summary>
        internal virtual void InitializeEditAreaAppearance(ref Infragistics.Win.UltraWinToolbars.ToolBase.ResolveAppearancePhaseInfo phaseInfo, ref Infragistics.Win.AppearanceData appearance, ref Infragistics.Win.AppearancePropFlags requestedProps) {
            Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = phaseInfo.ResolutionOrder;
            // When control information is excluded from the resolution order, no settings level
            // contributes and appearance is left as it was.
            if (!resolutionOrder.UseControlInfo) {
                return;
            }
            
            Infragistics.Win.UltraWinToolbars.SettingsBase ownerSettings = phaseInfo.OwnerSettings;
            Infragistics.Win.UltraWinToolbars.SettingsBase managerSettings = phaseInfo.ManagerSettings;
            Infragistics.Win.UltraWinToolbars.SettingsBase ownerParentSettings = phaseInfo.OwnerParentSettings;
            Infragistics.Win.UltraWinToolbars.SettingsBase ownerGrandparentSettings = phaseInfo.OwnerGrandparentSettings;
            
            // Each level is skipped when it is null or has no EditAppearance, so a tool with no
            // settings at any level returns with requestedProps unchanged.
            if (ownerSettings != null && ownerSettings.HasEditAppearance) {
                ownerSettings.EditAppearance.MergeData(ref appearance, ref requestedProps);
            }
            if (ownerParentSettings != null && ownerParentSettings.HasEditAppearance) {
                ownerParentSettings.EditAppearance.MergeData(ref appearance, ref requestedProps);
            }
            if (ownerGrandparentSettings != null && ownerGrandparentSettings.HasEditAppearance) {
                ownerGrandparentSettings.EditAppearance.MergeData(ref appearance, ref requestedProps);
            }
            if (managerSettings != null && managerSettings.HasEditAppearance) {
                managerSettings.EditAppearance.MergeData(ref appearance, ref requestedProps);
            }
        }
    }
}
