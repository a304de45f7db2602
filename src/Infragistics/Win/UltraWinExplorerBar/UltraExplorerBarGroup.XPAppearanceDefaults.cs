/*
 * Works out the scroll-button, navigation-overflow-button, item-area and header appearances for an
 * explorer-bar group by filling an AppearanceData in a fixed order of sources until no requested
 * property is left. Each helper runs a series of phases, and a phase method handles one step: it
 * may merge in the application style for a role, then the group-level or control-level
 * appearances, and at the Final step the hard-coded defaults for the current view style. All steps
 * share the same appearance and requestedProps by reference, and requestedProps is the bit mask of
 * properties still open, so each later step can only fill what earlier steps left. When large
 * images are in use, each step retries with the small-image appearances as a fallback. The
 * ResolveRemaining methods at the end supply those last-resort values for each view style.
 */
using Infragistics.Win.AppStyling;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public partial class UltraExplorerBarGroup
    {
        /// <summary>
        /// Flag bit that is cleared from the request after the group's own hot-track and
        /// scroll-button phases, so the Control, Header and Final phases never supply it.
        /// </summary>
        private const AppearancePropFlags ScrollButtonControlExcludedProps = (AppearancePropFlags)0x1000;

        /// <summary>
        /// Runs the scroll-button phases in order: HotTrack (only while hot tracking),
        /// ScrollButton, Control, Header (toolbox style only), then Final. Every phase after the
        /// first runs only while requestedProps is non-zero, so once all properties are resolved
        /// the remaining sources are skipped.
        /// </summary>
        internal void ResolveScrollButtonAppearanceHelper(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isHotTracking, bool largeImages)
        {
            // With no owning control there is nothing to resolve against, and the appearance is
            // returned untouched.
            if (ExplorerBar == null)
                return;

            // When the current style reports scrollable-group support, this helper returns at once
            // and leaves every requested property unresolved.
            if (ExplorerBar.CurrentStyleSupportsScrollableGroups)
                return;

            // The resolution order says whether application-style data merges before or after the
            // control's own appearances, and whether control info is used at all; it is read once
            // and passed to every phase.
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(ExplorerBar);

            // Hot-track values come first so that they win over the normal scroll-button values
            // for any property both define.
            if (requestedProps != 0 && isHotTracking)
                ResolveScrollButtonAppearancePhase(ScrollButtonAppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps, Settings, isHotTracking, largeImages, roi);

            if (requestedProps != 0)
                ResolveScrollButtonAppearancePhase(ScrollButtonAppearanceResolutionPhase.ScrollButton, ref appearance, ref requestedProps, Settings, isHotTracking, largeImages, roi);

            // Applied after the group-level phases and before the control-level ones, so only this
            // group's own appearances can supply the excluded flag.
            requestedProps &= ~ScrollButtonControlExcludedProps;

            if (requestedProps != 0 && ExplorerBar != null)
                ResolveScrollButtonAppearancePhase(ScrollButtonAppearanceResolutionPhase.Control, ref appearance, ref requestedProps, ExplorerBar.GroupSettings, isHotTracking, largeImages, roi);

            // In toolbox style, scroll buttons take what is still open from the group's header
            // appearance before falling back to the view-style defaults.
            if (requestedProps != 0 && ExplorerBar != null && ExplorerBar.IsToolboxStyle)
                ResolveScrollButtonAppearancePhase(ScrollButtonAppearanceResolutionPhase.Header, ref appearance, ref requestedProps, Settings, isHotTracking, largeImages, roi);

            // Final passes null settings because it draws only on the application style and the
            // built-in defaults, not on any appearances collection.
            if (requestedProps != 0)
                ResolveScrollButtonAppearancePhase(ScrollButtonAppearanceResolutionPhase.Final, ref appearance, ref requestedProps, null, isHotTracking, largeImages, roi);
        }

        /// <summary>
        /// Resolves one phase of the scroll-button chain. It picks the large- or small-image
        /// appearances from the given settings. Button phases are wrapped by application-style
        /// merges before and after, depending on the resolution order. Phases other than Control
        /// and Final then repeat with small images when large images left properties open.
        /// </summary>
        internal void ResolveScrollButtonAppearancePhase(ScrollButtonAppearanceResolutionPhase phase, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UltraExplorerBarGroupSettings settings, bool isHotTracking, bool largeImages, ResolutionOrderInfo roi)
        {
            UltraExplorerBarGroupAppearances appearances = null;
            if (settings != null)
                appearances = largeImages ? settings.AppearancesLarge : settings.AppearancesSmall;

            // Only the HotTrack and ScrollButton phases take the ItemScrollButton role from the
            // application style; Control, Header and Final do not get the before/after wrapping.
            bool isButtonPhase = phase == ScrollButtonAppearanceResolutionPhase.HotTrack
                || phase == ScrollButtonAppearanceResolutionPhase.ScrollButton;

            // HotTrack asks the style for the hot-tracked state, and every other phase asks for
            // the normal state.
            RoleState roleState = phase == ScrollButtonAppearanceResolutionPhase.HotTrack
                ? RoleState.HotTracked
                : RoleState.Normal;

            // With style-before ordering, the application style fills properties ahead of the
            // control's own appearances, so the style wins on any overlap.
            if (roi.UseStyleBefore && isButtonPhase)
                StyleUtils.MergeAppearanceFromApplication(ExplorerBar, ref appearance, ref requestedProps, StyleUtils.Role.ItemScrollButton, roleState);

            switch (phase)
            {
                case ScrollButtonAppearanceResolutionPhase.HotTrack:
                    // Merges the group's hot-track scroll-button appearance only when control info
                    // is in use, the button is hot tracked, and such an appearance has been set.
                    if (roi.UseControlInfo && isHotTracking && appearances.HasScrollButtonHotTrackAppearance && requestedProps != 0)
                        appearances.ScrollButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);

                    // In Office 2003 view style a hot-tracked scroll button gets the Office 2003
                    // highlight gradient and popup-menu border after any style-after values. The
                    // style-after merge runs first here so it takes priority over these built-in
                    // colors.
                    if (ExplorerBar.IsViewStyleOffice2003)
                    {
                        if (roi.UseStyleAfter)
                            StyleUtils.MergeAppearanceFromApplication(ExplorerBar, ref appearance, ref requestedProps, StyleUtils.Role.ItemScrollButton, RoleState.HotTracked);

                        // Pressed and not-pressed states swap gradient ends: pressed uses dark
                        // then light, not-pressed uses light then dark.
                        bool mouseDown = ExplorerBar.IsLeftMouseButtonDown;
                        Color backColor = mouseDown
                            ? Office2003Colors.HighlightMouseDownGradientDark
                            : Office2003Colors.HighlightNotPressedGradientLight;
                        Color backColor2 = mouseDown
                            ? Office2003Colors.HighlightMouseDownGradientLight
                            : Office2003Colors.HighlightNotPressedGradientDark;

                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, backColor);
                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, backColor2);
                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor, Office2003Colors.PopupMenuBorder);
                    }
                    break;

                case ScrollButtonAppearanceResolutionPhase.ScrollButton:
                    // The group's plain scroll-button appearance, used after any hot-track values.
                    if (roi.UseControlInfo && requestedProps != 0 && appearances.HasScrollButtonAppearance)
                        appearances.ScrollButtonAppearance.MergeData(ref appearance, ref requestedProps);
                    break;

                case ScrollButtonAppearanceResolutionPhase.Header:
                    // Delegates to the header resolution with the group's current edit, hot-track,
                    // active, selected and large-image state, so toolbox scroll buttons match the
                    // header they sit in.
                    if (roi.UseControlInfo)
                    {
                        // Returning here, instead of breaking, also skips the small-image retry
                        // and the style-after merge below.
                        if (ExplorerBar == null)
                            return;

                        if (requestedProps != 0 && ExplorerBar.IsToolboxStyle)
                            ResolveHeaderAppearanceHelper(ref appearance, ref requestedProps, IsInEditMode, IsHeaderHotTracking, Active, Selected, IsDisplayingLargeHeaderImages);
                    }
                    break;

                case ScrollButtonAppearanceResolutionPhase.Control:
                    // Control-level sources run in order: hot-track scroll button, plain scroll
                    // button, then header appearance. After each one with large images, the whole
                    // Control phase is re-run with small images. For example, if the large
                    // hot-track appearance sets only BackColor and ForeColor is still requested,
                    // the nested call looks for ForeColor in the small hot-track, scroll-button
                    // and header appearances before the large scroll-button appearance is tried.
                    if (roi.UseControlInfo)
                    {
                        if (ExplorerBar == null)
                            return;

                        // The control's hot-track scroll-button appearance counts only while this
                        // button is hot tracked.
                        if (isHotTracking)
                        {
                            if (appearances.HasScrollButtonHotTrackAppearance && requestedProps != 0)
                                appearances.ScrollButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);

                            // The nested call has largeImages false, so it cannot recurse again.
                            if (largeImages && requestedProps != 0)
                                ResolveScrollButtonAppearancePhase(phase, ref appearance, ref requestedProps, ExplorerBar.GroupSettings, isHotTracking, false, roi);
                        }

                        if (appearances.HasScrollButtonAppearance && requestedProps != 0)
                            appearances.ScrollButtonAppearance.MergeData(ref appearance, ref requestedProps);

                        if (largeImages && requestedProps != 0)
                            ResolveScrollButtonAppearancePhase(phase, ref appearance, ref requestedProps, ExplorerBar.GroupSettings, isHotTracking, false, roi);

                        // The control's header appearance is the last control-level source, so
                        // scroll buttons inherit header properties that no scroll-button
                        // appearance set.
                        if (appearances.HasHeaderAppearance && requestedProps != 0)
                            appearances.HeaderAppearance.MergeData(ref appearance, ref requestedProps);

                        if (largeImages && requestedProps != 0)
                            ResolveScrollButtonAppearancePhase(phase, ref appearance, ref requestedProps, ExplorerBar.GroupSettings, isHotTracking, false, roi);
                    }
                    break;

                case ScrollButtonAppearanceResolutionPhase.Final:
                    // Final merges the normal-state style role when the resolution order puts
                    // style after control data, then fills any remaining properties from
                    // view-style defaults.
                    if (roi.UseStyleAfter)
                        StyleUtils.MergeAppearanceFromApplication(ExplorerBar, ref appearance, ref requestedProps, StyleUtils.Role.ItemScrollButton, RoleState.Normal);

                    if (requestedProps != 0)
                    {
                        // A missing control falls into the explorer-bar defaults branch. If no
                        // listed view style matches, no defaults are applied and the remaining
                        // properties stay requested.
                        if (ExplorerBar == null || ExplorerBar.IsViewStyleExplorerBar)
                            ResolveRemainingScrollButtonAppearanceDefaults_XPExplorerBar(ref appearance, ref requestedProps);
                        else if (ExplorerBar.IsViewStyleXP)
                            ResolveRemainingScrollButtonAppearanceDefaults_XP(ref appearance, ref requestedProps);
                        else if (ExplorerBar.IsViewStyleOffice2000)
                            ResolveRemainingScrollButtonAppearanceDefaults_Office2000(ref appearance, ref requestedProps);
                        else if (ExplorerBar.IsViewStyleOffice2003)
                            ResolveRemainingScrollButtonAppearanceDefaults_Office2003(ref appearance, ref requestedProps);
                    }
                    break;
            }

            // Small-image fallback for the group-level phases. Control does its own retries inside
            // the switch, and Final has no appearances to retry with.
            if (roi.UseControlInfo
                && phase != ScrollButtonAppearanceResolutionPhase.Control
                && phase != ScrollButtonAppearanceResolutionPhase.Final
                && largeImages
                && requestedProps != 0)
            {
                ResolveScrollButtonAppearancePhase(phase, ref appearance, ref requestedProps, settings, isHotTracking, false, roi);
            }

            // With style-after ordering, the application style only fills what the control's
            // appearances left open.
            if (roi.UseStyleAfter && isButtonPhase)
                StyleUtils.MergeAppearanceFromApplication(ExplorerBar, ref appearance, ref requestedProps, StyleUtils.Role.ItemScrollButton, roleState);
        }

        /// <summary>
        /// Static variant for navigation-overflow buttons, given the control, group and settings
        /// explicitly. Phases run as HotTrack, Active, Selected (each only in that state), Button,
        /// Control, then Final, and each stops early once nothing is requested.
        /// </summary>
        internal static void ResolveNavigationOverflowButtonAppearanceHelper(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UltraExplorerBarGroupSettings settings, bool isHotTracking, bool isActive, bool isSelected, bool largeImages, UltraExplorerBar explorerBar, UltraExplorerBarGroup group, bool resolveAsQuickCustomizeButton)
        {
            ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(explorerBar);

            if (isHotTracking && requestedProps != 0)
                ResolveNavigationOverflowButtonAppearancePhase(NavigationOverflowButtonAppearanceResolutionPhase.HotTrack, ref appearance, ref requestedProps, settings, isHotTracking, isActive, isSelected, largeImages, explorerBar, group, roi, resolveAsQuickCustomizeButton);

            if (isActive && requestedProps != 0)
                ResolveNavigationOverflowButtonAppearancePhase(NavigationOverflowButtonAppearanceResolutionPhase.Active, ref appearance, ref requestedProps, settings, isHotTracking, isActive, isSelected, largeImages, explorerBar, group, roi, resolveAsQuickCustomizeButton);

            if (isSelected && requestedProps != 0)
                ResolveNavigationOverflowButtonAppearancePhase(NavigationOverflowButtonAppearanceResolutionPhase.Selected, ref appearance, ref requestedProps, settings, isHotTracking, isActive, isSelected, largeImages, explorerBar, group, roi, resolveAsQuickCustomizeButton);

            if (requestedProps != 0)
                ResolveNavigationOverflowButtonAppearancePhase(NavigationOverflowButtonAppearanceResolutionPhase.Button, ref appearance, ref requestedProps, settings, isHotTracking, isActive, isSelected, largeImages, explorerBar, group, roi, resolveAsQuickCustomizeButton);

            if (requestedProps != 0 && explorerBar != null)
            {
                // The control-level settings are used only when the caller supplied settings; a
                // null settings argument keeps the Control phase without any appearances
                // collection.
                UltraExplorerBarGroupSettings controlSettings = settings == null ? null : explorerBar.GroupSettings;
                ResolveNavigationOverflowButtonAppearancePhase(NavigationOverflowButtonAppearanceResolutionPhase.Control, ref appearance, ref requestedProps, controlSettings, isHotTracking, isActive, isSelected, largeImages, explorerBar, group, roi, resolveAsQuickCustomizeButton);
            }

            // Final receives null settings because it resolves from style and defaults only.
            if (requestedProps != 0)
                ResolveNavigationOverflowButtonAppearancePhase(NavigationOverflowButtonAppearanceResolutionPhase.Final, ref appearance, ref requestedProps, null, isHotTracking, isActive, isSelected, largeImages, explorerBar, group, roi, resolveAsQuickCustomizeButton);
        }

        /// <summary>
        /// Resolves one navigation-overflow phase. It maps the phase to a style role state and
        /// picks the quick-customize or plain overflow role. It merges style data around button
        /// phases according to the resolution order, and retries group-level phases with small
        /// images when large images left properties open.
        /// </summary>
        internal static void ResolveNavigationOverflowButtonAppearancePhase(NavigationOverflowButtonAppearanceResolutionPhase phase, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UltraExplorerBarGroupSettings settings, bool isHotTracking, bool isActive, bool isSelected, bool largeImages, UltraExplorerBar explorerBar, UltraExplorerBarGroup group, ResolutionOrderInfo roi, bool resolveAsQuickCustomizeButton)
        {
            UltraExplorerBarGroupAppearances appearances = null;
            if (settings != null)
                appearances = largeImages ? settings.AppearancesLarge : settings.AppearancesSmall;

            // Active, HotTrack, Selected and Button all count as button phases, so each gets the
            // style-before and style-after merges for its own role state.
            bool isButtonPhase = phase == NavigationOverflowButtonAppearanceResolutionPhase.Active
                || phase == NavigationOverflowButtonAppearanceResolutionPhase.HotTrack
                || phase == NavigationOverflowButtonAppearanceResolutionPhase.Selected
                || phase == NavigationOverflowButtonAppearanceResolutionPhase.Button;

            RoleState roleState;
            switch (phase)
            {
                case NavigationOverflowButtonAppearanceResolutionPhase.Active:
                    roleState = RoleState.Active;
                    break;
                case NavigationOverflowButtonAppearanceResolutionPhase.HotTrack:
                    roleState = RoleState.HotTracked;
                    break;
                case NavigationOverflowButtonAppearanceResolutionPhase.Selected:
                    roleState = RoleState.Selected;
                    break;
                default:
                    roleState = RoleState.Normal;
                    break;
            }

            // The same resolution serves both the overflow button and the quick-customize button,
            // and only the style role differs.
            StyleUtils.Role role = resolveAsQuickCustomizeButton
                ? StyleUtils.Role.NavigationOverflowQuickCustomizeButton
                : StyleUtils.Role.NavigationOverflowButton;

            // Style-before merging lets application-style values take priority over the control's
            // own appearances for this state.
            if (roi.UseStyleBefore && isButtonPhase)
                StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps, role, roleState);

            switch (phase)
            {
                case NavigationOverflowButtonAppearanceResolutionPhase.HotTrack:
                    if (roi.UseControlInfo && isHotTracking && appearances != null && appearances.HasNavigationOverflowButtonHotTrackAppearance && requestedProps != 0)
                        appearances.NavigationOverflowButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                    break;

                // Active has no appearance of its own in the control data. Only the style merges
                // around this switch and the small-image retry apply to it.
                case NavigationOverflowButtonAppearanceResolutionPhase.Active:
                    break;

                case NavigationOverflowButtonAppearanceResolutionPhase.Selected:
                    if (roi.UseControlInfo && isSelected && appearances != null && appearances.HasNavigationOverflowButtonSelectedAppearance && requestedProps != 0)
                        appearances.NavigationOverflowButtonSelectedAppearance.MergeData(ref appearance, ref requestedProps);
                    break;

                case NavigationOverflowButtonAppearanceResolutionPhase.Button:
                    // Unlike the other branches, this one does not check a Has flag before merging
                    // the plain overflow-button appearance.
                    if (roi.UseControlInfo && requestedProps != 0 && appearances != null)
                        appearances.NavigationOverflowButtonAppearance.MergeData(ref appearance, ref requestedProps);
                    break;

                // Control-level sources run in order: hot-track (if hot tracked), selected (if
                // selected), then plain overflow button. After each one with large images, the
                // phase is re-run with small images. Finally only the Image, ImageBackground and
                // ImageBackgroundDisabled properties may come from the control's own Appearance.
                case NavigationOverflowButtonAppearanceResolutionPhase.Control:
                    if (roi.UseControlInfo)
                    {
                        // Retries use the control's group settings, or null when this phase was
                        // itself called with null settings.
                        UltraExplorerBarGroupSettings controlSettings = settings == null ? null : explorerBar.GroupSettings;

                        if (settings != null)
                            appearances = largeImages ? settings.AppearancesLarge : settings.AppearancesSmall;

                        if (isHotTracking)
                        {
                            if (appearances != null && appearances.HasNavigationOverflowButtonHotTrackAppearance && requestedProps != 0)
                                appearances.NavigationOverflowButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);

                            if (largeImages && requestedProps != 0)
                                ResolveNavigationOverflowButtonAppearancePhase(phase, ref appearance, ref requestedProps, controlSettings, isHotTracking, isActive, isSelected, false, explorerBar, group, roi, resolveAsQuickCustomizeButton);
                        }

                        if (isSelected)
                        {
                            if (appearances != null && appearances.HasNavigationOverflowButtonSelectedAppearance && requestedProps != 0)
                                appearances.NavigationOverflowButtonSelectedAppearance.MergeData(ref appearance, ref requestedProps);

                            if (largeImages && requestedProps != 0)
                                ResolveNavigationOverflowButtonAppearancePhase(phase, ref appearance, ref requestedProps, controlSettings, isHotTracking, isActive, isSelected, false, explorerBar, group, roi, resolveAsQuickCustomizeButton);
                        }

                        if (appearances != null && appearances.HasNavigationOverflowButtonAppearance && requestedProps != 0)
                            appearances.NavigationOverflowButtonAppearance.MergeData(ref appearance, ref requestedProps);

                        if (largeImages && requestedProps != 0)
                            ResolveNavigationOverflowButtonAppearancePhase(phase, ref appearance, ref requestedProps, controlSettings, isHotTracking, isActive, isSelected, false, explorerBar, group, roi, resolveAsQuickCustomizeButton);

                        // Restricting the mask keeps colors, fonts and other properties of the
                        // control's overall appearance from leaking into the button; only
                        // image-related properties can be inherited.
                        if (explorerBar != null)
                            UltraExplorerBarUtility.MergeAppearance(explorerBar.Appearance, ref appearance, ref requestedProps, AppearancePropFlags.Image | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);
                    }
                    break;

                case NavigationOverflowButtonAppearanceResolutionPhase.Final:
                    // Style-after data comes first in Final, so application-style values beat the
                    // built-in defaults.
                    if (roi.UseStyleAfter)
                        StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps, role, RoleState.Normal);

                    if (requestedProps != 0)
                    {
                        // The shared defaults run before the view-style ones for every style, with
                        // the group passed in, and the style-specific method then fills whatever
                        // is still requested.
                        ResolveRemainingNavigationOverflowButtonAppearanceDefaults_All(ref appearance, ref requestedProps, group);

                        // A missing control falls into the explorer-bar branch. An unmatched view
                        // style leaves the remaining properties unresolved.
                        if (explorerBar == null || explorerBar.IsViewStyleExplorerBar)
                            ResolveRemainingNavigationOverflowButtonAppearanceDefaults_XPExplorerBar(ref appearance, ref requestedProps, isHotTracking, isSelected);
                        else if (explorerBar.IsViewStyleXP)
                            ResolveRemainingNavigationOverflowButtonAppearanceDefaults_XP(ref appearance, ref requestedProps);
                        else if (explorerBar.IsViewStyleOffice2000)
                            ResolveRemainingNavigationOverflowButtonAppearanceDefaults_Office2000(ref appearance, ref requestedProps);
                        else if (explorerBar.IsViewStyleOffice2003)
                            ResolveRemainingNavigationOverflowButtonAppearanceDefaults_Office2003(ref appearance, ref requestedProps, isHotTracking, isSelected);
                        else if (explorerBar.IsViewStyleVisualStudio2005)
                            ResolveRemainingNavigationOverflowButtonAppearanceDefaults_VisualStudio2005(ref appearance, ref requestedProps, isHotTracking, isSelected);
                        else if (explorerBar.IsViewStyleOffice2007)
                            ResolveRemainingNavigationOverflowButtonAppearanceDefaults_Office2007(ref appearance, ref requestedProps, isHotTracking, isSelected);
                    }
                    break;
            }

            // Small-image fallback for the group-level phases; Control retries within its own
            // branch and Final has nothing to retry.
            if (roi.UseControlInfo
                && phase != NavigationOverflowButtonAppearanceResolutionPhase.Control
                && phase != NavigationOverflowButtonAppearanceResolutionPhase.Final
                && largeImages
                && requestedProps != 0)
            {
                ResolveNavigationOverflowButtonAppearancePhase(phase, ref appearance, ref requestedProps, settings, isHotTracking, isActive, isSelected, false, explorerBar, group, roi, resolveAsQuickCustomizeButton);
            }

            // Merges the application style for this phase's role state after the control data.
            if (roi.UseStyleAfter && isButtonPhase)
                StyleUtils.MergeAppearanceFromApplication(explorerBar, ref appearance, ref requestedProps, role, roleState);
        }

        /// <summary>
        /// Explorer-bar view-style defaults for the item area. Only the outer area gets a value
        /// here, and the inner area is left for other sources.
        /// </summary>
        internal void ResolveRemainingItemAreaAppearanceDefaults_XPExplorerBar(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool innerArea)
        {
            if (requestedProps == 0)
                return;

            // The outer area's back color comes from the themed group border color, so the area
            // around the items reads as the group's border.
            if (!innerArea)
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, UltraExplorerBarUtility.GetThemedGroupBorderColor(ExplorerBar));
        }

        /// <summary>
        /// Explorer-bar view-style defaults for a group header. It applies the hot-track fore
        /// color, the theme-dependent back color or alpha, and then fallback fore color, back
        /// color, font name, size, bold and cursor for anything still requested and not already
        /// set.
        /// </summary>
        internal void ResolveRemainingHeaderAppearanceDefaults_XPExplorerBar(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (requestedProps == 0)
                return;

            UltraExplorerBar explorerBar = ExplorerBar;
            if (explorerBar == null)
                return;

            // The hot-track fore color is applied before the general fore-color fallback below, so
            // a hot-tracked header uses it instead of the normal header color.
            if (IsHeaderHotTracking)
            {
                Color hotTrackColor = explorerBar.ThemesActive
                    ? UltraExplorerBarUtility.GetThemedActiveGroupHeaderColor(explorerBar)
                    : SystemColors.HotTrack;
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, hotTrackColor);
            }

            if (explorerBar.ThemesActive)
            {
                // While the header is being edited, a themed header gets the window background so
                // the edit area is readable.
                if (IsInEditMode)
                {
                    UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.Window);
                }
                else
                {
                    // Otherwise the themed header stays transparent so the theme's header art
                    // shows, unless an earlier source set a BackColor. For example, an
                    // application-set red BackColor makes the alpha Opaque so the red is actually
                    // drawn.
                    Alpha backColorAlpha = Alpha.Transparent;
                    if (appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        backColorAlpha = Alpha.Opaque;
                    UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps, AppearancePropFlags.BackColorAlpha, backColorAlpha);
                }
            }

            // Each fallback below fills a property only when it is requested and not yet set, then
            // clears its request bit so later steps skip it.
            if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                appearance.ForeColor = UltraExplorerBarUtility.GetThemedGroupHeaderColor(explorerBar);
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = SystemColors.Control;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            // The font name, the scaled point size and bold all default independently, so a caller
            // that set only the size still gets the default name and weight.
            if ((requestedProps & AppearancePropFlags.FontName) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
            {
                appearance.FontData.Name = "Tahoma";
                requestedProps &= ~AppearancePropFlags.FontName;
            }

            // The 8-point size is scaled through the DPI helper for the control, so the header
            // text grows on high-DPI displays.
            if ((requestedProps & AppearancePropFlags.FontSize) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
            {
                appearance.FontData.SizeInPoints = DpiUtilities.ConvertToScaledDpi(explorerBar, 8);
                requestedProps &= ~AppearancePropFlags.FontSize;
            }

            if ((requestedProps & AppearancePropFlags.FontBold) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
            {
                appearance.FontData.Bold = DefaultableBoolean.True;
                requestedProps &= ~AppearancePropFlags.FontBold;
            }

            // The hand cursor shows the header is clickable, and it is kept at design time. A
            // disabled group at run time gets the default cursor.
            if ((requestedProps & AppearancePropFlags.Cursor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor))
            {
                if (explorerBar.IsDesignMode || EnabledResolved)
                    appearance.Cursor = Cursors.Hand;
                else
                    appearance.Cursor = Cursors.Default;
                requestedProps &= ~AppearancePropFlags.Cursor;
            }
        }

        internal void ResolveRemainingScrollButtonAppearanceDefaults_XPExplorerBar(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
        }

        /// <summary>
        /// Explorer-bar view-style defaults for the navigation-overflow button, using the Office
        /// 2003 navigation-pane palette. The state-specific gradients are set before the plain back
        /// color, and the gradient direction defaults to vertical.
        /// </summary>
        internal static void ResolveRemainingNavigationOverflowButtonAppearanceDefaults_XPExplorerBar(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isHotTracking, bool isSelected)
        {
            if (requestedProps == 0)
                return;

            if (isHotTracking)
            {
                // Control.MouseButtons reads the live mouse state, so a hot-tracked button shows
                // the pressed gradient while the left button is held, even if it is not selected.
                // The pressed gradient runs dark to light, and the hot gradient runs light to
                // dark.
                if (isSelected || (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
                {
                    UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPanePressedOverflowButtonGradientDark);
                    UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPanePressedOverflowButtonGradientLight);
                }
                else
                {
                    UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneHotOverflowButtonGradientLight);
                    UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneHotOverflowButtonGradientDark);
                }
            }

            // Selected colors follow the hot-track ones, so for a button that is both, the
            // hot-track branch is reached first.
            if (isSelected)
            {
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneSelectedOverflowButtonGradientLight);
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneSelectedOverflowButtonGradientDark);
            }

            // Plain back color and disabled back color used when no state-specific color applies.
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneOverflowButtonBackcolor);
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled, SystemColors.Control);

            // A vertical gradient is the default, so the BackColor/BackColor2 pairs above are
            // drawn top to bottom.
            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
            {
                appearance.BackGradientStyle = GradientStyle.Vertical;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }
        }

        /// <summary>
        /// XP view-style item-area defaults: a ControlLightLight to Control gradient for both the
        /// enabled and disabled states, drawn horizontally. The innerArea flag does not change the
        /// result here.
        /// </summary>
        internal void ResolveRemainingItemAreaAppearanceDefaults_XP(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool innerArea)
        {
            if (requestedProps == 0)
                return;

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.ControlLightLight);
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, SystemColors.Control);
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled, SystemColors.ControlLightLight);
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled2, SystemColors.Control);

            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
            {
                appearance.BackGradientStyle = GradientStyle.Horizontal;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }
        }

        /// <summary>
        /// XP view-style header defaults: a ControlLightLight to Control gradient, normal and
        /// disabled text colors, a 3D border base color, and a gradient style that depends on edit
        /// mode.
        /// </summary>
        internal void ResolveRemainingHeaderAppearanceDefaults_XP(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (requestedProps == 0)
                return;

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.ControlLightLight);
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor2, SystemColors.Control);
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled, SystemColors.ControlLightLight);
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColorDisabled2, SystemColors.Control);
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColor, SystemColors.ControlText);
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.ForeColorDisabled, SystemColors.GrayText);

            // The border base is chosen before this method fills BackGradientStyle, so the check
            // only sees a style set by an earlier source. With no gradient style set and a control
            // present, the border is based on BackColor2 as it stands at this point; otherwise it
            // uses BackColor.
            Color borderBaseColor = ExplorerBar != null && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle)
                ? appearance.BackColor2
                : appearance.BackColor;
            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor3DBase, borderBaseColor);

            // A header in edit mode gets no gradient so the edit area is flat. Otherwise the
            // gradient runs vertically.
            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
            {
                if (IsInEditMode)
                    appearance.BackGradientStyle = GradientStyle.None;
                else
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }
        }
    }
}
