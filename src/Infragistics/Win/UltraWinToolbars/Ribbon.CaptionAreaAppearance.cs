/*
 * Works out the appearance of two ribbon areas: the caption bar and the client area of the
 * selected tab page. Each resolve method fills the caller's AppearanceData and clears each bit of
 * the caller's AppearancePropFlags once that property has a value. The style role is applied
 * before and/or after the control's own appearance objects, as the resolution order says. Whatever
 * is still requested and unset afterward is filled with hard-coded defaults picked by the form
 * border style or toolbar style. Callers pass the same appearance and flags by reference, so
 * anything set before the call is never overwritten.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    #region Using directives

    using System;
    using System.Security.Permissions;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using Infragistics.Win.UltraWinToolbars;
    using System.Runtime.Serialization;
    using Infragistics.Shared.Serialization;
    using Infragistics.Shared;
    using Infragistics.Win.UltraWinTabs;
    using ImageList = System.Windows.Forms.ImageList;
    using System.Diagnostics.CodeAnalysis;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using Infragistics.Win.Notifications;

    #endregion //Using directives

    #region Ribbon

    /// <summary>
    /// Represents the area of the main form that hosts an <see cref="UltraToolbarsManager"/> that exposes its items via tabbed page surface.
    /// </summary> 
    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, INotificationBadgeSettingsOwner, Infragistics.Win.UIAutomation.IProvideUIAutomation
    {
        #region Methods

        #region Internal/Private Methods
        #region ResolveCaptionAreaAppearance
        /// <summary>
        /// Resolves the caption appearance in three tiers: style role and
        /// CaptionArea(Active)Appearance, then fixed text, alignment and caption font defaults,
        /// then colors for glass or for the current form border style. isActive adds a pass with
        /// the active role state and CaptionAreaActiveAppearance ahead of the normal sources.
        /// resolveAsGlass keeps back color and gradient away from those merges so the glass
        /// defaults can supply them. Each default is written only when its flag is still requested
        /// and HasPropertyBeenSet reports it unset, and its flag is then cleared.
        /// </summary>
        internal void ResolveCaptionAreaAppearance(bool isActive, bool resolveAsGlass, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraToolbarsManager tbsMgr = this.ToolbarsManager;
            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(tbsMgr);
            // These are the two properties the glass path withholds from the role and control
            // merges, so they can be forced transparent later.
            AppearancePropFlags sizedBorderProps = AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientStyle;

            // GetRole overwrites the resolution order from the previous line through its out
            // parameter, so this order is the one used. The role can come back null, and each use
            // below checks for that.
            UIRole captionArea = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonCaptionArea, out resolutionOrder);

            // Records which of the two withheld properties the caller actually asked for, so
            // exactly those can be requested again after the merges.
            AppearancePropFlags originalProps = requestedProps & sizedBorderProps;
            // On the glass path these bits are toggled out of the request before any merge, so for
            // a caller who asked for back color and gradient, neither the style role nor the
            // control appearances can set them.
            if (resolveAsGlass)
                requestedProps ^= sizedBorderProps;

            // The active sources come before the normal ones, so for an active caption they get
            // the first chance at each requested property. Normal-state sources then fill only
            // what is left.
            if (isActive)
            {
                if (resolutionOrder.UseStyleBefore && captionArea != null)
                    captionArea.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);

                if (resolutionOrder.UseControlInfo && this.HasCaptionAreaActiveAppearance)
                    this.CaptionAreaActiveAppearance.MergeData(ref appearance, ref requestedProps);

                if (resolutionOrder.UseStyleAfter && captionArea != null)
                    captionArea.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Active);
            }

            // Runs for both active and inactive captions and gives the base caption appearance. In
            // each state the role runs before or after the control appearance, as UseStyleBefore
            // and UseStyleAfter say.
            if (resolutionOrder.UseStyleBefore && captionArea != null)
                captionArea.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (resolutionOrder.UseControlInfo && this.HasCaptionAreaAppearance)
                this.CaptionAreaAppearance.MergeData(ref appearance, ref requestedProps);

            if (resolutionOrder.UseStyleAfter && captionArea != null)
                captionArea.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // Puts the withheld back color and gradient bits back into the request. They are still
            // unset in the appearance, so the glass block below can fill them.
            if (resolveAsGlass)
                requestedProps = requestedProps | originalProps;

            // The alignment, trimming and font defaults below ignore HasPropertyBeenSet. They act
            // only on flags that are still requested, and a merge above that already supplied the
            // value will have cleared that flag.
            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
            {
                // The caption text is centered when the ribbon is visible and either the Office
                // 2013 backstage is open or the style is not Scenic. Example: a visible Scenic
                // ribbon with no backstage open gets left-aligned text, and a visible Office2010
                // ribbon gets centered text.
                if ( this.VisibleResolved && 
                    ( this.IsOffice2013StyleBackStageOpen ||
                      this.Style != RibbonStyle.Scenic ) )
                    appearance.TextHAlign = HAlign.Center;
                else
                    appearance.TextHAlign = HAlign.Left;

                // XOR is used here only after the bit is known to be set, so it clears the bit.
                requestedProps ^= AppearancePropFlags.TextHAlign;
            }
            
            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps ^= AppearancePropFlags.TextVAlign;
            }
            
            if ((requestedProps & AppearancePropFlags.TextTrimming) != 0)
            {
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;
                requestedProps ^= AppearancePropFlags.TextTrimming;
            }
            
            // set caption font
            Font captionFont = this.Metrics.CaptionFont;

            // With no caption font from the metrics, no font default is applied, and any font
            // flags still requested are left for the caller.
            if (captionFont != null)
            {
                // Each font attribute is copied from the metrics caption font only if it is still
                // requested and no earlier source has set it. Example: a role that set only
                // FontBold keeps its bold value, while size and name still come from the caption
                // font.
                if (((Int64)requestedProps & (Int64)AppearancePropFlags.FontSize) > 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
                {
                    appearance.FontData.SizeInPoints = captionFont.SizeInPoints;
                    requestedProps &= ~(AppearancePropFlags.FontSize);
                }

                if (((Int64)requestedProps & (Int64)AppearancePropFlags.FontName) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
                {

                    appearance.FontData.Name = captionFont.Name;
                    requestedProps &= ~(AppearancePropFlags.FontName);
                }

                // Bold, italic, underline and strikeout map the font's boolean onto
                // DefaultableBoolean True or False, never Default. So once this runs, the
                // attribute is explicitly fixed.
                if (((Int64)requestedProps & (Int64)AppearancePropFlags.FontBold) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
                {
                    if (captionFont.Bold)
                        appearance.FontData.Bold = DefaultableBoolean.True;
                    else
                        appearance.FontData.Bold = DefaultableBoolean.False;

                    requestedProps &= ~(AppearancePropFlags.FontBold);
                }

                if (((Int64)requestedProps & (Int64)AppearancePropFlags.FontItalic) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontItalic))
                {
                    if (captionFont.Italic)
                        appearance.FontData.Italic = DefaultableBoolean.True;
                    else
                        appearance.FontData.Italic = DefaultableBoolean.False;

                    requestedProps &= ~(AppearancePropFlags.FontItalic);
                }

                if (((Int64)requestedProps & (Int64)AppearancePropFlags.FontUnderline) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline))
                {
                    if (captionFont.Underline)
                        appearance.FontData.Underline = DefaultableBoolean.True;
                    else
                        appearance.FontData.Underline = DefaultableBoolean.False;

                    requestedProps &= ~(AppearancePropFlags.FontUnderline);
                }

                if (((Int64)requestedProps & (Int64)AppearancePropFlags.FontStrikeout) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontStrikeout))
                {
                    if (captionFont.Strikeout)
                        appearance.FontData.Strikeout = DefaultableBoolean.True;
                    else
                        appearance.FontData.Strikeout = DefaultableBoolean.False;

                    requestedProps &= ~(AppearancePropFlags.FontStrikeout);
                }
            }

            // Glass defaults come before the border-style switch. Every property set here is
            // marked as set and its flag cleared, so the switch below cannot override it.
            if (resolveAsGlass)
            {
                // The caption becomes transparent on glass unless some source that had the chance
                // above already gave a back color.
                if (((Int64)requestedProps & (Int64)AppearancePropFlags.BackColor) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = Color.Transparent;
                    requestedProps &= ~(AppearancePropFlags.BackColor);
                }

                // The gradient is turned off only when desktop composition is enabled and the
                // resolved back color is transparent. With composition off, the request stays open
                // for the border-style defaults.
                if (((Int64)requestedProps & (Int64)AppearancePropFlags.BackGradientStyle) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) &&
                    Infragistics.Win.NativeWindowMethods.IsDWMCompositionEnabled && appearance.BackColor == Color.Transparent)
                {
                    appearance.BackGradientStyle = GradientStyle.None;
                    requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
                }

                // The glass foreground color depends on whether the hosting form is maximized, the
                // OS version and the ribbon style.
                if (((Int64)requestedProps & (Int64)AppearancePropFlags.ForeColor) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                {
                    bool isWin7 = ToolbarsManagerUtilities.IsWindows7OrLater;

                    // The form comes from DockWithinContainer. When that container is not a Form,
                    // or there is no toolbars manager, the non-maximized branch is taken.
                    Form f = this.ToolbarsManager == null ? null : this.ToolbarsManager.DockWithinContainer as Form;

                    // A maximized form gets black text on Windows 7 or later and white text on
                    // earlier systems.
                    if (f != null && f.WindowState == FormWindowState.Maximized)
                    {
                        if (isWin7)
                            appearance.ForeColor = Color.Black;
                        else
                            appearance.ForeColor = Color.White;
                    }
                    else
                    {
                        // Scenic, Office2013 and Office2010 styles use the system active caption
                        // text color. Every other style starts from black.
                        Color foreColor = Style == RibbonStyle.Scenic || Style == RibbonStyle.Office2013 || Style == RibbonStyle.Office2010 ? SystemColors.ActiveCaptionText : Color.Black;
                        // Dimming applies only to an inactive caption on an OS before Windows 7
                        // with a style other than the three above. It blends the start color with
                        // the Office 2007 inactive caption color, weighted 0.6 to 0.4.
                        if (!isActive && !isWin7 && Style != RibbonStyle.Scenic && Style != RibbonStyle.Office2013 && Style != RibbonStyle.Office2010 )
                            foreColor = DrawUtility.CombineRgbColors(foreColor, .6m, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, .4m);

                        appearance.ForeColor = foreColor;
                    }

                    requestedProps &= ~(AppearancePropFlags.ForeColor);
                }

                // BorderColor2 gets a fixed RGB color only when the ribbon is drawn on the glass
                // area. Otherwise it stays requested for the caller.
                if (((Int64)requestedProps & (Int64)AppearancePropFlags.BorderColor2) > 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) &&
                    this.IsOnGlassArea)
                {
                    appearance.BorderColor2 = Color.FromArgb(100, 112, 122);
                    requestedProps &= ~(AppearancePropFlags.BorderColor2);
                }
            }

            // The last tier fills whatever no earlier source or default supplied, using the
            // manager's current form border style. None adds nothing, so any remaining flags go
            // back to the caller.
            switch (tbsMgr.CurrentToolbarFormBorderStyle)
            {
                case ToolbarFormBorderStyle.None:
                    break;
                // Office2007 border style: a two-color caption gradient from the Office 2007 color
                // table, dimmed when the form is inactive.
                case ToolbarFormBorderStyle.Office2007:
                    if (((Int64)requestedProps & (Int64)AppearancePropFlags.BackColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        Color backColor1 = Office2007ColorTable.Colors.RibbonCaptionAreaBackColorGradientDark;

                        // An inactive caption in high-contrast mode uses the system inactive
                        // caption color. Otherwise it blends the dark gradient color with the
                        // inactive color, weighted 0.6 to 0.4.
                        if (!isActive)
                        {
                            if (Infragistics.Win.Utilities.IsHighContrast)
                                backColor1 = SystemColors.InactiveCaption;
                            else
                                backColor1 = DrawUtility.CombineRgbColors(backColor1, .6m, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, .4m);
                        }

                        appearance.BackColor = backColor1;
                        requestedProps &= ~(AppearancePropFlags.BackColor);
                    }

                    // Unlike BackColor and ForeColor, the second gradient color has no
                    // high-contrast branch. For an inactive caption it is always the 0.6/0.4
                    // blend.
                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        Color backColor2 = Office2007ColorTable.Colors.RibbonCaptionAreaBackColorGradientLight;

                        if (!isActive)
                            backColor2 = DrawUtility.CombineRgbColors(backColor2, .6m, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, .4m);
                                                
                        appearance.BackColor2 = backColor2;
                        requestedProps &= ~(AppearancePropFlags.BackColor2);
                    }

                    // In high-contrast mode the GlassTop20 gradient is not applied, and the
                    // gradient style stays requested for the caller.
                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) &&
                        !Infragistics.Win.Utilities.IsHighContrast)
                    {
                        appearance.BackGradientStyle = GradientStyle.GlassTop20;
                        requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
                    }

                    // The foreground follows the same rule as BackColor: the system inactive
                    // caption text color in high contrast, otherwise the 0.6/0.4 blend toward the
                    // inactive color.
                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        Color foreColor = Office2007ColorTable.Colors.RibbonCaptionAreaForeColor;

                        if (!isActive)
                        {
                            if (Infragistics.Win.Utilities.IsHighContrast)
                                foreColor = SystemColors.InactiveCaptionText;
                            else
                                foreColor = DrawUtility.CombineRgbColors(foreColor, .6m, Office2007ColorTable.Colors.RibbonCaptionAreaInactive, .4m);
                        }

                        appearance.ForeColor = foreColor;
                        requestedProps &= ~(AppearancePropFlags.ForeColor);
                    }
                    break;
                // Themed border style: the text color comes from the visual-style theme, and the
                // back colors come from the system caption colors. No gradient style is set here.
                case ToolbarFormBorderStyle.Themed:
                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = isActive ? Win.XPThemes.Window.GetThemeSystemColor(SystemColor.ActiveCaptionText) : Win.XPThemes.Window.GetThemeSystemColor(SystemColor.InactiveCaptionText);
                        requestedProps &= ~(AppearancePropFlags.ForeColor);
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        // Active and inactive captions use the matching system caption colors.
                        // BackColor2 uses the matching gradient caption colors, so the two ends of
                        // any gradient follow the window's activation state.
                        appearance.BackColor = isActive ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;
                        requestedProps &= ~(AppearancePropFlags.BackColor);
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = isActive ? SystemColors.GradientActiveCaption : SystemColors.GradientInactiveCaption;
                        requestedProps &= ~(AppearancePropFlags.BackColor2);
                    }
                    break;
                // Non-themed border style uses the same system caption colors as the themed case.
                // It also fixes a horizontal gradient and takes the text color from the system
                // colors instead of the theme.
                case ToolbarFormBorderStyle.NonThemed:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = isActive ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;
                        requestedProps &= ~(AppearancePropFlags.BackColor);
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = isActive ? SystemColors.GradientActiveCaption : SystemColors.GradientInactiveCaption;
                        requestedProps &= ~(AppearancePropFlags.BackColor2);
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.Horizontal;
                        requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = isActive ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
                        requestedProps &= ~(AppearancePropFlags.ForeColor);
                    }
                    break;
                // The Scenic border style uses one solid color from the Scenic color table with no
                // gradient. isActive does not change any of its values.
                case ToolbarFormBorderStyle.ScenicRibbon:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = ScenicRibbonColorTable.Colors.RibbonCaptionAreaBackColor;
                        requestedProps &= ~(AppearancePropFlags.BackColor);
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = ScenicRibbonColorTable.Colors.RibbonCaptionAreaForeColor;
                        requestedProps &= ~(AppearancePropFlags.ForeColor);
                    }
                    break;
                // Office2010 border style: a vertical gradient when active, and a single flat
                // color when inactive.
                case ToolbarFormBorderStyle.Office2010:
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        // In the active state, BackColor takes the table's ActiveBackColor2 entry
                        // and BackColor2 takes ActiveBackColor.
                        appearance.BackColor = isActive ? Office2010ColorTable.Colors.RibbonCaptionAreaActiveBackColor2 : Office2010ColorTable.Colors.RibbonCaptionAreaInactiveBackColor;
                        requestedProps &= ~(AppearancePropFlags.BackColor);
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        // For an inactive caption, BackColor2 copies whatever BackColor holds now,
                        // whether an earlier source set it or the line above did. The vertical
                        // gradient therefore draws as one flat color.
                        appearance.BackColor2 = isActive ? Office2010ColorTable.Colors.RibbonCaptionAreaActiveBackColor : appearance.BackColor;
                        requestedProps &= ~(AppearancePropFlags.BackColor2);
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = isActive ? Office2010ColorTable.Colors.RibbonCaptionAreaActiveForeColor : Office2010ColorTable.Colors.RibbonCaptionAreaInactiveForeColor;
                        requestedProps &= ~(AppearancePropFlags.ForeColor);
                    }
                    break;
                // The Office2013 border style supplies only the text color. Back colors and
                // gradient stay requested unless an earlier tier set them.
                case ToolbarFormBorderStyle.Office2013:
                    if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = isActive ? Office2013ColorTable.Colors.RibbonCaptionAreaActiveForeColor : Office2013ColorTable.Colors.RibbonCaptionAreaInactiveForeColor;
                        requestedProps &= ~(AppearancePropFlags.ForeColor);
                    }
                    break;
            }
        }
        #endregion //ResolveCaptionAreaAppearance

        #region ResolveTabClientAreaAppearance
        /// <summary>
        /// Resolves the client area of the tab whose page is showing. When no tab page is in view,
        /// a null tab is passed, so no tab-level or contextual-group settings are used.
        /// </summary>
        internal void ResolveTabClientAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            RibbonTab tab = this.IsTabPageInView ? this.SelectedTab : null;
            this.ResolveTabClientAreaAppearance(tab, ref appearance, ref requestedProps);
        }

        /// <summary>
        /// Merges appearances from three settings levels, in the order tab, then its contextual tab
        /// group, then the ribbon's TabSettings, so the most specific level wins. The
        /// selected-state appearances go first, then client-area appearances, then general
        /// appearances, with the style role before and/or after each state as the resolution order
        /// says. Anything still requested and unset is then filled from the resolved toolbar style.
        /// </summary>
        internal void ResolveTabClientAreaAppearance(RibbonTab tab, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Each level is null when it does not exist or has no settings object. The null checks
            // below skip that level without creating settings.
            RibbonTabSettings tabSettings = tab != null && tab.HasSettings ? tab.Settings : null;
            RibbonTabSettings groupSettings = tab != null && tab.ContextualTabGroup != null && tab.ContextualTabGroup.HasTabSettings ? tab.ContextualTabGroup.TabSettings : null;
            RibbonTabSettings mgrSettings = this.HasTabSettings ? this.TabSettings : null;

            // The selected state comes from the tab provider, not from SelectedTab. It decides
            // whether the SelectedAppearance pass runs and whether the contextual colors apply.
            bool isSelected = (this.TabProvider.GetTabItemState(tab) & TabState.Selected) == TabState.Selected;

            ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.ToolbarsManager);

            // A ribbon minimized in the legacy way shows its tab page as a drop-down, so it
            // resolves against the drop-down role instead of the tab page role. Both calls
            // overwrite the resolution order from the line above.
            UIRole tabPageRole = null;
            if (this.IsMinimized_Legacy)
                tabPageRole = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonTabPageDropDown, out resolutionOrder);
            else
                tabPageRole = StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonTabPage, out resolutionOrder);

            // For a selected tab, the Selected role state and every level's SelectedAppearance go
            // first, so they win over the client-area and general appearances below.
            if (isSelected)
            {
                if (resolutionOrder.UseStyleBefore && tabPageRole != null)
                    tabPageRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Selected);

                if (resolutionOrder.UseControlInfo)
                {
                    if (tabSettings != null && tabSettings.HasSelectedAppearance)
                        tabSettings.SelectedAppearance.MergeData(ref appearance, ref requestedProps);

                    if (groupSettings != null && groupSettings.HasSelectedAppearance)
                        groupSettings.SelectedAppearance.MergeData(ref appearance, ref requestedProps);

                    if (mgrSettings != null && mgrSettings.HasSelectedAppearance)
                        mgrSettings.SelectedAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if (resolutionOrder.UseStyleAfter && tabPageRole != null)
                    tabPageRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Selected);
            }

            if (resolutionOrder.UseStyleBefore && tabPageRole != null)
                tabPageRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // All ClientAreaAppearance objects merge before any general Appearance. So a
            // ribbon-level client-area setting beats a tab-level general Appearance for the same
            // property.
            if (resolutionOrder.UseControlInfo)
            {
                if (tabSettings != null && tabSettings.HasClientAreaAppearance)
                    tabSettings.ClientAreaAppearance.MergeData(ref appearance, ref requestedProps);
                if (groupSettings != null && groupSettings.HasClientAreaAppearance)
                    groupSettings.ClientAreaAppearance.MergeData(ref appearance, ref requestedProps);
                if (mgrSettings != null && mgrSettings.HasClientAreaAppearance)
                    mgrSettings.ClientAreaAppearance.MergeData(ref appearance, ref requestedProps);

                if (tabSettings != null && tabSettings.HasAppearance)
                    tabSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                if (groupSettings != null && groupSettings.HasAppearance)
                    groupSettings.Appearance.MergeData(ref appearance, ref requestedProps);
                if (mgrSettings != null && mgrSettings.HasAppearance)
                    mgrSettings.Appearance.MergeData(ref appearance, ref requestedProps);
            }

            if (resolutionOrder.UseStyleAfter && tabPageRole != null)
                tabPageRole.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // The themed element alpha is always forced to transparent when requested.
            // HasPropertyBeenSet is not checked, but a merge that already supplied it will have
            // cleared the flag.
            if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
            {
                appearance.ThemedElementAlpha = Alpha.Transparent;
                requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
            }

            // Contextual colors are used only for a selected tab that belongs to a contextual tab
            // group. Because a tab is required, the Office2010 branch can use
            // tab.ContextualTabGroup without a null check.
            bool isContextual = tab != null && tab.ContextualTabGroup != null && isSelected;

            // The style defaults are keyed to the toolbar style, not the form border style the
            // caption uses. Office2003Plus, and any style without a case, supplies no defaults.
            switch (this.ToolbarsManager.StyleResolved)
            {
                // Office 2007 uses a dark-to-light GlassTop20 gradient with a separate color pair
                // for contextual tabs. The border uses the system dark control color in high
                // contrast, then the contextual border color, then the plain tab border color.
                case ToolbarStyle.Office2007:
                    if (((Int64)requestedProps & (Int64)AppearancePropFlags.BackColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        if (isContextual)
                        {
                            appearance.BackColor = Office2007ColorTable.Colors.ContextualTabClientAreaGradientDark;
                        }
                        else
                        {
                            appearance.BackColor = Office2007ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
                        }

                        requestedProps &= ~(AppearancePropFlags.BackColor);
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        if (isContextual)
                        {
                            appearance.BackColor2 = Office2007ColorTable.Colors.ContextualTabClientAreaGradientLight;
                        }
                        else
                        {
                            appearance.BackColor2 = Office2007ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
                        }

                        requestedProps &= ~(AppearancePropFlags.BackColor2);
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.GlassTop20;
                        requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
                    }

                    // Testing with == against a single flag is the same as testing the bit for !=
                    // 0. Both forms appear in this method.
                    if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        if (Infragistics.Win.Utilities.IsHighContrast)
                        {
                            appearance.BorderColor = SystemColors.ControlDark;
                        }
                        else
                        {
                            if (isContextual)
                                appearance.BorderColor = Office2007ColorTable.Colors.ContextualTabSelectedBorderColor;
                            else
                                appearance.BorderColor = Office2007ColorTable.Colors.TabBorderColor;
                        }

                        requestedProps &= ~(AppearancePropFlags.BorderColor);
                    }

                    break;
                case ToolbarStyle.Office2003Plus:
                    break;
                // Office2003 and VisualStudio2005 use the light and dark toolbar gradient colors
                // from the manager's color set. AdjustAppearancePropertiesForTabOrientation
                // applies them, taking into account the resolved tab orientation.
                case ToolbarStyle.Office2003:
                case ToolbarStyle.VisualStudio2005:
                    Color start = this.MSColors.ToolbarGradientLight;
                    Color end = this.MSColors.ToolbarGradientDark;

                    RibbonTab.AdjustAppearancePropertiesForTabOrientation(this.TabManager.TabOrientationResolved, start, end, ref appearance, ref requestedProps);

                    if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        // Only the border color differs between these two styles: the popup menu
                        // border color for VisualStudio2005 and the tool border color for
                        // Office2003.
                        if (this.ToolbarsManager.StyleResolved == ToolbarStyle.VisualStudio2005)
                            appearance.BorderColor = this.MSColors.PopupMenuBorder;
                        else
                            appearance.BorderColor = this.MSColors.ToolBorder;

                        requestedProps &= ~(AppearancePropFlags.BorderColor);
                    }
                    break;
                // The Scenic style uses a vertical light-to-dark gradient with no contextual or
                // high-contrast variants, unlike the Office2007 and Office2010 branches.
                case ToolbarStyle.ScenicRibbon:
                    if (((Int64)requestedProps & (Int64)AppearancePropFlags.BackColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = ScenicRibbonColorTable.Colors.RibbonTabAreaBackColorGradientLight;
                        requestedProps &= ~(AppearancePropFlags.BackColor);
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = ScenicRibbonColorTable.Colors.RibbonTabAreaBackColorGradientDark;
                        requestedProps &= ~(AppearancePropFlags.BackColor2);
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
                    }
                    if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = ScenicRibbonColorTable.Colors.TabBorderColor;

                        requestedProps &= ~(AppearancePropFlags.BorderColor);
                    }
                    break;
                // Office 2010 uses the same vertical light-to-dark layout as Scenic, taking its
                // colors from the Office 2010 table.
                case ToolbarStyle.Office2010:
                    if (((Int64)requestedProps & (Int64)AppearancePropFlags.BackColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
                        requestedProps &= ~(AppearancePropFlags.BackColor);
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
                        requestedProps &= ~(AppearancePropFlags.BackColor2);
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        if (Infragistics.Win.Utilities.IsHighContrast)
                            appearance.BorderColor = SystemColors.ControlDark;
                        else if(isContextual)
                        {
                            // A selected contextual tab takes its border color from its contextual
                            // tab group. In high contrast, the system dark control color comes
                            // first.
                            appearance.BorderColor = tab.ContextualTabGroup.GetScenicTabPageBorderColor();
                        }
                        else
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.TabBorderColor;
                        }                        

                        requestedProps &= ~(AppearancePropFlags.BorderColor);
                    }

                    break;

                // Office 2013 has no contextual border variant. Only high contrast changes the
                // border, to the system dark control color.
                case ToolbarStyle.Office2013:
                    if (((Int64)requestedProps & (Int64)AppearancePropFlags.BackColor) > 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        appearance.BackColor = Office2013ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
                        requestedProps &= ~(AppearancePropFlags.BackColor);
                    }

                    if ((requestedProps & AppearancePropFlags.BackColor2) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                    {
                        appearance.BackColor2 = Office2013ColorTable.Colors.RibbonTabAreaBackColorGradientDark;
                        requestedProps &= ~(AppearancePropFlags.BackColor2);
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.Vertical;
                        requestedProps &= ~(AppearancePropFlags.BackGradientStyle);
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor &&
                        !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        if (Infragistics.Win.Utilities.IsHighContrast)
                            appearance.BorderColor = SystemColors.ControlDark;
                        else
                        {
                            appearance.BorderColor = Office2013ColorTable.Colors.TabBorderColor;
                        }

                        requestedProps &= ~(AppearancePropFlags.BorderColor);
                    }

                    break;

            }
        }

        #endregion //ResolveTabClientAreaAppearance
        #endregion //Internal/Private Methods

        #endregion //Methods
    }
    #endregion //Ribbon
}
