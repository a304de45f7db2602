/*
 * Runs the internal layout, focus, validation and appearance plumbing of the tab control, called
 * from elsewhere in the partial class. Page layout starts from TabPageRect and GetTabPageRegion,
 * and PositionTabPages pushes the rectangle and clip region to the shared controls page and to the
 * tab pages through ResizeTabPage. ReparentSharedControlsToTab moves the shared controls back onto
 * the shared page and then onto the chosen tab's page. Appearance resolution runs from most
 * specific state to least: ResolveDefaultStateAppearance, then ResolveMainAppearanceHelper, then
 * ResolveDefaultTabAppearance. Each step fills only the properties still flagged in requestedProps
 * and clears each flag it satisfies. The initializing and delayedInitializePending flags make
 * positioning and selection wait until initialization ends.
 */
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
    public abstract partial class UltraTabControlBase : UltraControlBase, IImageListProvider, System.ComponentModel.ISupportInitialize, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        /// <summary>
        /// Builds a clip region, in page-relative coordinates, that cuts the ear mark, page number
        /// and wizard navigation elements out of the page rectangle. It returns null when the
        /// handle is not created, the control is disposing, the client area is empty, the page
        /// rectangle is empty, or no such element overlaps the page. Example: a page at (10,30)
        /// sized 200x100 and an ear mark at (180,110,30,20) become (0,0,200,100) and
        /// (170,80,30,20), and that overlap is excluded from the region.
        /// </summary>
        internal System.Drawing.Region GetTabPageRegion()
        {
            if (!this.Created || this.IsDisposed || this.Disposing || this.ClientRectangle.IsEmpty)
            {
                return null;
            }

            // Only NotePage and NotePageFlat always get a region; Wizard gets one only in design
            // mode; every other style returns null so pages stay unclipped.
            switch (this.StyleResolved)
            {
                case UltraTabControlStyle.Wizard:
                    if (!this.DesignMode)
                    {
                        return null;
                    }
                    break;
                case UltraTabControlStyle.NotePage:
                case UltraTabControlStyle.NotePageFlat:
                    break;
                default:
                    return null;
            }

            // Stays null until the first overlap, so a caller can tell "no clipping" from an empty
            // region.
            System.Drawing.Region region = null;
            // Brings child element rectangles up to date before they are read, so the overlap test
            // uses current layout.
            this.mainElement.VerifyChildElements(false);

            System.Drawing.Rectangle pageRect = this.TabPageRect;
            if (pageRect.IsEmpty)
            {
                return null;
            }

            System.Drawing.Point origin = pageRect.Location;
            // The region is applied to the page control itself, whose own coordinates start at
            // zero, so the page and element rectangles are both shifted by the page origin.
            pageRect.Offset(-origin.X, -origin.Y);

            foreach (Infragistics.Win.UIElement element in this.mainElement.ChildElements)
            {
                if (element is NotePageEarMarkUIElement || element is TabPageNumberUIElement || element is WizardNavigationUIElement)
                {
                    System.Drawing.Rectangle elementRect = element.Rect;
                    elementRect.Offset(-origin.X, -origin.Y);
                    System.Drawing.Rectangle overlap = System.Drawing.Rectangle.Intersect(elementRect, pageRect);
                    if (!overlap.IsEmpty)
                    {
                        if (region == null)
                        {
                            region = new System.Drawing.Region(pageRect);
                        }
                        region.Exclude(overlap);
                    }
                }
            }

            return region;
        }

        /// <summary>
        /// Returns true in design mode, or when a SecurityException is thrown, so callers treat
        /// either case as success rather than a focus failure.
        /// </summary>
        internal bool InternalSetFocus()
        {
            if (!this.DesignMode)
            {
                try
                {
                    // When this check on the control's runtime type passes, focus goes through
                    // Utilities.FocusControl; otherwise the standard Control.Focus result is
                    // returned.
                    if (Infragistics.Shared.DisposableObject.HasSamePublicKey(this.GetType()))
                    {
                        return Utilities.FocusControl(this);
                    }
                    return this.Focus();
                }
                catch (System.Security.SecurityException)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Validates the containing ContainerControl and returns false only when that validation
        /// fails. It always returns true before initialization, without a handle, while disposing,
        /// in design mode, when CausesValidation is off, or when a SecurityException is thrown.
        /// </summary>
        internal bool InternalValidateContainer()
        {
            if (this.Initialized && this.IsHandleCreated && !this.Disposing && !this.IsDisposed && !this.DesignMode && this.CausesValidation)
            {
                try
                {
                    System.Windows.Forms.ContainerControl container = this.GetContainerControl() as System.Windows.Forms.ContainerControl;
                    if (container != null && !container.Validate())
                    {
                        // Runs before returning false, after the container has reported failed
                        // validation.
                        this.ResetValidationCancelled();
                        return false;
                    }
                }
                catch (System.Security.SecurityException)
                {
                }
            }
            return true;
        }

        /// <summary>
        /// Repaints only the active tab's item through the tab manager and leaves its page alone;
        /// with no active tab it does nothing.
        /// </summary>
        internal void InvalidateActiveTab()
        {
            UltraTab tab = this.ActiveTab;
            if (tab != null)
            {
                this.TabManager.InvalidateTabItem(tab);
            }
        }

        /// <summary>
        /// Reapplies the application style in a fixed order: back color, then tab manager metrics
        /// and font, then the element tree, then page layout, then a repaint. Positioning comes
        /// after the elements are dirtied because GetTabPageRegion reads their rectangles.
        /// </summary>
        internal void OnAppStyleChanged()
        {
            if (this.Disposing || this.IsDisposed)
            {
                return;
            }

            this.SyncBackColor();

            if (this.TabManager != null)
            {
                this.TabManager.Dirty(true, false, true);
                this.TabManager.DirtyFont();
            }

            if (this.mainElement != null)
            {
                this.mainElement.DirtyChildElements();
            }

            // Repositions every tab's page, not just the selected one; old regions are cleared
            // only once the control is initialized.
            this.PositionTabPages(false, this.Initialized);

            // Before the first draw, no page is invalidated. After it, the selected tab's page is
            // repainted, or the shared controls page when no selected tab has a page.
            if (!this.firstDraw)
            {
                UltraTab selectedTab = this.SelectedTab;
                if (selectedTab != null && selectedTab.TabPage != null)
                {
                    selectedTab.TabPage.Invalidate();
                    return;
                }
                if (this.sharedControlsPage != null)
                {
                    this.sharedControlsPage.Invalidate();
                }
            }
        }

        /// <summary>
        /// Clears the initializing flag only when SharedControlsPage yields a page; while the flag
        /// stays set, PositionTabPages and SetSelectedTab keep deferring.
        /// </summary>
        internal void OnFirstCreated()
        {
            UltraTabPageControl sharedPage = this.SharedControlsPage;
            if (sharedPage != null)
            {
                this.initializing = false;
            }
        }

        internal void OnPropertiesChanged()
        {
            this.NotifyDesignEnvironmentOfChange();
        }

        /// <summary>
        /// The no-argument form repositions only the shared page and the selected tab's page and
        /// leaves existing regions in place unless a new one exists.
        /// </summary>
        internal void PositionTabPages()
        {
            this.PositionTabPages(true, false);
        }

        internal void PositionTabPages(bool sharedAndSelectedTabsOnly)
        {
            this.PositionTabPages(sharedAndSelectedTabsOnly, false);
        }

        /// <summary>
        /// Sizes pages to TabPageRect and applies the clip region from GetTabPageRegion. With
        /// sharedAndSelectedTabsOnly, only the shared page and the selected page are touched;
        /// otherwise every tab's page is resized. clearOldRegions allows a null region to be pushed
        /// so a clip left from an earlier style is removed.
        /// </summary>
        internal void PositionTabPages(bool sharedAndSelectedTabsOnly, bool clearOldRegions)
        {
            // Nothing is laid out while updating or during initialization, so later calls must run
            // after those flags are reset for pages to get their size.
            if (this.IsUpdating || this.initializing || this.delayedInitializePending)
            {
                return;
            }

            System.Drawing.Rectangle pageRect = this.TabPageRect;
            System.Drawing.Region region = this.GetTabPageRegion();

            if (this.sharedControlsPage != null)
            {
                this.ResizeTabPage(this.sharedControlsPage, pageRect);
                // A null region is pushed only when clearOldRegions asks for it; otherwise the
                // page keeps whatever region it already has.
                if (region != null || clearOldRegions)
                {
                    this.sharedControlsPage.SetRegion(region);
                }
            }

            // Tab strip controls stop here and only manage the shared page; the per-tab pages
            // below belong to UltraTabControl.
            if (!(this is UltraTabControl))
            {
                return;
            }

            UltraTab selectedTab = this.SelectedTab;

            if (sharedAndSelectedTabsOnly)
            {
                // The shared page is skipped because it was already sized and clipped above.
                if (selectedTab != null && selectedTab.TabPage != null && selectedTab.TabPage != this.sharedControlsPage)
                {
                    this.ResizeTabPage(selectedTab.TabPage, pageRect);
                    if (region != null || clearOldRegions)
                    {
                        selectedTab.TabPage.SetRegion(region);
                    }
                }
                return;
            }

            // ResizeTabPage returns at once for a null page, so tabs without a page pass through
            // the resize. The region lines touch TabPage directly: the selected tab's page gets
            // the region, null included, while the others are cleared only when clearOldRegions is
            // set and no region exists.
            foreach (UltraTab tab in this.Tabs)
            {
                this.ResizeTabPage(tab.TabPage, pageRect);
                if (selectedTab == tab && selectedTab.TabPage != null && selectedTab.TabPage != this.sharedControlsPage)
                {
                    tab.TabPage.SetRegion(region);
                }
                else if (clearOldRegions && region == null)
                {
                    tab.TabPage.SetRegion(null);
                }
            }
        }

        internal void ReparentSharedControls()
        {
            this.ReparentSharedControlsToTab(this.SelectedTab);
        }

        internal void ReparentSharedControlsToTab(UltraTab tab)
        {
            this.ReparentSharedControlsToTab(tab, null);
        }

        /// <summary>
        /// Moves every shared control onto the shared controls page, restores their saved z-order
        /// there, and then moves the ones that tab does not exclude onto the tab's own page.
        /// Positions are corrected for the scroll offsets of both pages. With a null tab, or a tab
        /// without a page, the controls end on the shared page. Nothing happens when there are no
        /// shared controls.
        /// </summary>
        internal void ReparentSharedControlsToTab(UltraTab tab, UltraTab prevTab)
        {
            if (this.sharedControls == null || this.sharedControls.Count == 0)
            {
                return;
            }

            try
            {
                // Captures the current z-order of the shared controls before any of them move,
                // because the reorder step below relies on this list.
                this.sharedControls.RefreshZorder();

                UltraTabPageControl tabPage = null;
                if (tab != null)
                {
                    tabPage = tab.TabPage;
                }

                // The form's AcceptButton and CancelButton are saved before any control moves. If
                // reparenting leaves either of them null, the saved button is put back at the end.
                System.Windows.Forms.IButtonControl acceptButton = null;
                System.Windows.Forms.IButtonControl cancelButton = null;
                System.Windows.Forms.Form form = null;
                try
                {
                    form = this.FindForm();
                    if (form != null)
                    {
                        acceptButton = form.AcceptButton;
                        cancelButton = form.CancelButton;
                    }
                }
                catch (System.Security.SecurityException)
                {
                }

                System.Windows.Forms.Control.ControlCollection sharedPageControls = this.SharedControlsPage.Controls;
                // AutoScrollPosition is negative when a page is scrolled, so subtracting it below
                // turns a control's on-screen location back into an unscrolled one. Example: page
                // scrolled down 50 gives (0,-50), and a control at y 20 moves to y 70.
                System.Drawing.Point prevScrollPosition = (prevTab == null || !prevTab.HasTabPage)
                    ? System.Drawing.Point.Empty
                    : prevTab.TabPage.AutoScrollPosition;

                foreach (System.Windows.Forms.Control control in this.sharedControls)
                {
                    // Holds the control currently being moved; it is cleared after each move, and
                    // again in the finally block, so an exception cannot leave it set.
                    this.sharedControlBeingReparented = control;
                    if (!sharedPageControls.Contains(control))
                    {
                        if (!prevScrollPosition.IsEmpty)
                        {
                            System.Drawing.Point location = control.Location;
                            location.Offset(-prevScrollPosition.X, -prevScrollPosition.Y);
                            control.Location = location;
                        }
                        sharedPageControls.Add(control);
                    }
                    this.sharedControlBeingReparented = null;
                }

                // Puts the shared page's children in the captured order. A control absent from the
                // page raises missingCount, and later ones move down by that many. Example: with
                // [A,B,C] and B absent, C gets child index 1 rather than 2.
                System.Collections.ArrayList orderedControls = this.sharedControls.CloneList();
                if (orderedControls != null)
                {
                    int missingCount = 0;
                    for (int index = 0; index < orderedControls.Count; index++)
                    {
                        System.Windows.Forms.Control control = orderedControls[index] as System.Windows.Forms.Control;
                        int currentIndex = sharedPageControls.IndexOf(control);
                        if (currentIndex < 0)
                        {
                            missingCount++;
                        }
                        else if (currentIndex != index)
                        {
                            sharedPageControls.SetChildIndex(control, System.Math.Max(0, index - missingCount));
                        }
                    }
                }

                if (tabPage != null && tab != null)
                {
                    // The new page's negative scroll offset is added so controls keep their
                    // on-screen place on a scrolled page. Example: y 70 on a page scrolled to
                    // (0,-30) becomes y 40.
                    System.Drawing.Point scrollPosition = tabPage.AutoScrollPosition;
                    foreach (System.Windows.Forms.Control control in this.sharedControls)
                    {
                        this.sharedControlBeingReparented = control;
                        // Controls in the tab's excluded list stay on the shared page, which is
                        // hidden behind the tab's own page.
                        if (!tab.HasExcludedSharedControls || !tab.ExcludedSharedControls.Contains(control))
                        {
                            if (!tabPage.Controls.Contains(control))
                            {
                                System.Drawing.Point location = control.Location;
                                location.Offset(scrollPosition);
                                control.Location = location;
                                // Marks the page before the control is added, so the page records
                                // that it holds shared controls.
                                tabPage.HasReparentedSharedControls = true;
                                tabPage.Controls.Add(control);
                            }
                        }
                        this.sharedControlBeingReparented = null;
                    }
                }

                if (form != null)
                {
                    try
                    {
                        if (acceptButton != null && form.AcceptButton == null)
                        {
                            form.AcceptButton = acceptButton;
                        }
                        if (cancelButton != null && form.CancelButton == null)
                        {
                            form.CancelButton = cancelButton;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                this.sharedControlBeingReparented = null;
            }
        }

        /// <summary>
        /// Resolves a tab's appearance for a combined state, from most specific to least: hot and
        /// selected, hot, active, selected, then the control's normal appearance, and last the
        /// built-in defaults. The flags passed by ref carry what is still wanted, and the default
        /// pass runs only while some remain.
        /// </summary>
        internal void ResolveDefaultStateAppearance(TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraTabControlStyle style;

            // Both bits must be set for this step. The hot tracking steps are skipped for Wizard
            // and NotePage styles, so those tabs get no hot tracking appearance.
            if ((state & (TabState.Selected | TabState.Hot)) == (TabState.Selected | TabState.Hot))
            {
                style = this.StyleResolved;
                if (style != UltraTabControlStyle.Wizard && style != UltraTabControlStyle.NotePage && style != UltraTabControlStyle.NotePageFlat)
                {
                    StyleUtils.ResolveAppearance(this, this.HasHotTrackSelectedAppearance ? this.HotTrackSelectedAppearance : null, StyleUtils.GetTabItemRole(this), Infragistics.Win.AppStyling.RoleState.HotTrackSelected, ref appearance, ref requestedProps);
                }
            }

            if ((state & TabState.Hot) == TabState.Hot)
            {
                style = this.StyleResolved;
                if (style != UltraTabControlStyle.Wizard && style != UltraTabControlStyle.NotePage && style != UltraTabControlStyle.NotePageFlat)
                {
                    StyleUtils.ResolveAppearance(this, this.HasHotTrackAppearance ? this.HotTrackAppearance : null, StyleUtils.GetTabItemRole(this), Infragistics.Win.AppStyling.RoleState.HotTracked, ref appearance, ref requestedProps);
                }
            }

            if ((state & TabState.Active) == TabState.Active)
            {
                StyleUtils.ResolveAppearance(this, this.HasActiveTabAppearance ? this.ActiveTabAppearance : null, StyleUtils.GetTabItemRole(this), Infragistics.Win.AppStyling.RoleState.Active, ref appearance, ref requestedProps);
            }

            if ((state & TabState.Selected) == TabState.Selected)
            {
                StyleUtils.ResolveAppearance(this, this.HasSelectedTabAppearance ? this.SelectedTabAppearance : null, StyleUtils.GetTabItemRole(this), Infragistics.Win.AppStyling.RoleState.Selected, ref appearance, ref requestedProps);
            }

            this.ResolveMainAppearanceHelper(ref appearance, ref requestedProps, true);

            if (requestedProps != 0)
            {
                this.ResolveDefaultTabAppearance(null, state, ref appearance, ref requestedProps);
            }
        }

        /// <summary>
        /// For tab items the tab item role's normal state comes first; the control's own Appearance
        /// under the main role comes after and fills only what is still requested. Page areas pass
        /// false and skip the tab item role.
        /// </summary>
        internal void ResolveMainAppearanceHelper(ref AppearanceData appData, ref AppearancePropFlags flags, bool isTabItem)
        {
            if (isTabItem)
            {
                StyleUtils.ResolveAppearance(this, null, StyleUtils.GetTabItemRole(this), Infragistics.Win.AppStyling.RoleState.Normal, ref appData, ref flags);
            }

            StyleUtils.ResolveAppearance(this, this.HasAppearance ? this.Appearance : null, StyleUtils.GetMainRoleEnum(this), Infragistics.Win.AppStyling.RoleState.Normal, ref appData, ref flags);
        }

        internal void ResolveDefaultTabAppearance(UltraTab tab, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolveDefaultTabAppearance(tab, ref appearance, ref requestedProps, false);
        }

        /// <summary>
        /// Takes the tab's state from the tab provider; with a null tab, meaning the page area or
        /// no particular tab, the state is Normal.
        /// </summary>
        internal void ResolveDefaultTabAppearance(UltraTab tab, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolvingPageArea)
        {
            TabState state = tab != null ? this.TabProvider.GetTabItemState(tab) : TabState.Normal;
            this.ResolveDefaultTabAppearance(tab, state, ref appearance, ref requestedProps, resolvingPageArea);
        }

        internal void ResolveDefaultTabAppearance(UltraTab tab, TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            this.ResolveDefaultTabAppearance(tab, state, ref appearance, ref requestedProps, false);
        }

        /// <summary>
        /// Fills built-in defaults for each requested property that is not yet set, and clears its
        /// flag so later branches leave it alone. The view style picks the colors: Office2003 or
        /// VisualStudio2005 use toolbar gradients, Office2007 uses its color table, and any other
        /// view style uses the control's BackColor. Alignment, trimming and image defaults follow
        /// for all view styles.
        /// </summary>
        internal void ResolveDefaultTabAppearance(UltraTab tab, TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool resolvingPageArea)
        {
            // Passing !resolvingPageArea makes page areas resolve only the main role, without the
            // tab item role.
            this.ResolveMainAppearanceHelper(ref appearance, ref requestedProps, !resolvingPageArea);

            if (this.ViewStyleResolved == ViewStyle.Office2003 || this.ViewStyleResolved == ViewStyle.VisualStudio2005)
            {
                this.AdjustAppearancePropertiesForTabOrientation(this.MSColors.ToolbarGradientLight, this.MSColors.ToolbarGradientDark, ref appearance, ref requestedProps);

                if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    appearance.BorderColor = this.MSColors.ToolBorder;
                    requestedProps &= ~AppearancePropFlags.BorderColor;
                }

                if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) == AppearancePropFlags.ThemedElementAlpha && !appearance.HasPropertyBeenSet(AppearancePropFlags.ThemedElementAlpha))
                {
                    appearance.ThemedElementAlpha = Alpha.Transparent;
                    requestedProps &= ~AppearancePropFlags.ThemedElementAlpha;
                }

                if (this.ViewStyleResolved == ViewStyle.VisualStudio2005)
                {
                    // With VisualStudio2005 as both view style and style,
                    // AdjustAppearancePropertiesForTabOrientation leaves BackColor unset, so it is
                    // filled here with the system control color.
                    if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && this.StyleResolved == UltraTabControlStyle.VisualStudio2005)
                    {
                        appearance.BackColor = System.Drawing.SystemColors.Control;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientAlignment) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientAlignment))
                    {
                        bool isSelected = tab != null ? tab.Selected : false;
                        // A selected tab's gradient is aligned to the form, while other tabs keep
                        // the default alignment.
                        appearance.BackGradientAlignment = isSelected ? GradientAlignment.Form : GradientAlignment.Default;
                        requestedProps &= ~AppearancePropFlags.BackGradientAlignment;
                    }

                    if ((requestedProps & AppearancePropFlags.FontBold) == AppearancePropFlags.FontBold && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold))
                    {
                        FontData fontData = appearance.FontData;
                        // Selected tabs are bold except under the VisualStudio2005 style, where no
                        // tab is bold.
                        if ((state & TabState.Selected) != TabState.Selected || this.StyleResolved == UltraTabControlStyle.VisualStudio2005)
                        {
                            fontData.Bold = DefaultableBoolean.False;
                        }
                        else
                        {
                            fontData.Bold = DefaultableBoolean.True;
                        }
                        requestedProps &= ~AppearancePropFlags.FontBold;
                    }

                    if ((requestedProps & AppearancePropFlags.FontName) == AppearancePropFlags.FontName && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
                    {
                        appearance.FontData.Name = "Tahoma";
                        requestedProps &= ~AppearancePropFlags.FontName;
                    }
                }
            }
            else if (this.ViewStyleResolved == ViewStyle.Office2007)
            {
                // A Ribbon-style tab that is active but not selected, outside the page area, gets
                // a gradient built from the contextual tab group color.
                if (this.StyleResolved == UltraTabControlStyle.Office2007Ribbon && tab != null && tab.Active && !tab.Selected && !resolvingPageArea)
                {
                    System.Drawing.Color contextualColor = DrawUtility.Light(Office2007ColorTable.Colors.ContextualTabGroupBackColorFirstDefault);
                    // Each channel is blended one third toward its own value and two thirds toward
                    // 255. Example: R 90 gives (90 + 510) / 3 = 200, a paler shade with the same
                    // alpha.
                    System.Drawing.Color lighterColor = System.Drawing.Color.FromArgb(contextualColor.A, (contextualColor.R + 510) / 3, (contextualColor.G + 510) / 3, (contextualColor.B + 510) / 3);
                    this.AdjustAppearancePropertiesForTabOrientation(contextualColor, lighterColor, ref appearance, ref requestedProps);
                }
                else if (tab == null || (this.StyleResolved == UltraTabControlStyle.Office2007Ribbon && tab.Selected) || this.StyleResolved != UltraTabControlStyle.Office2007Ribbon)
                {
                    this.AdjustAppearancePropertiesForTabOrientation(Office2007ColorTable.Colors.TabSelectedGradientLight, Office2007ColorTable.Colors.TabSelectedGradientDark, ref appearance, ref requestedProps);
                }

                if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                {
                    appearance.BackColor = System.Drawing.Color.Transparent;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                {
                    // Border color by case: active but unselected tabs use a light contextual
                    // color, hot unselected tabs use the hot tracked border color, and all others
                    // use the standard tab border color. With a null tab the selected bit of state
                    // stands in for tab.Selected.
                    if ((state & TabState.Active) != 0 && (tab != null ? !tab.Selected : (state & TabState.Selected) == 0))
                    {
                        appearance.BorderColor = DrawUtility.LightLight(Office2007ColorTable.Colors.ContextualTabGroupBackColorFirstDefault);
                    }
                    else if ((state & TabState.Selected) == 0 && (state & TabState.Hot) != 0)
                    {
                        appearance.BorderColor = Office2007ColorTable.Colors.TabNonSelectedHotTrackedBorderColor;
                    }
                    else
                    {
                        appearance.BorderColor = Office2007ColorTable.Colors.TabBorderColor;
                    }
                    requestedProps &= ~AppearancePropFlags.BorderColor;
                }

                // The inner border color is set only for a selected state; otherwise BorderColor2
                // stays requested for the common defaults below, none of which fill it.
                if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) && (state & TabState.Selected) != 0)
                {
                    appearance.BorderColor2 = Office2007ColorTable.Colors.TabSelectedInnerBorderColor;
                    requestedProps &= ~AppearancePropFlags.BorderColor2;
                }

                if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                {
                    bool isActive = (this.TabProvider.GetTabItemState(tab) & TabState.Active) != 0;
                    // Non-Ribbon styles always use the selected fore color; Ribbon tabs use it
                    // only when selected or active.
                    if ((tab != null && (tab.Selected || isActive)) || this.StyleResolved != UltraTabControlStyle.Office2007Ribbon)
                    {
                        appearance.ForeColor = Office2007ColorTable.Colors.TabSelectedForeColor;
                    }
                    else
                    {
                        appearance.ForeColor = Office2007ColorTable.Colors.TabNonSelectedForeColor;
                    }
                    requestedProps &= ~AppearancePropFlags.ForeColor;
                }
            }
            else if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = this.BackColor;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            // These defaults apply to every view style for whatever is still requested. A
            // VisualStudio2005-style tab that is not the tab manager's selected item gets a dark
            // gray fore color; everything else uses the control's ForeColor.
            if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                if (this.tabManager != null && tab != this.tabManager.SelectedTabItem && this.StyleResolved == UltraTabControlStyle.VisualStudio2005)
                {
                    appearance.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
                }
                else
                {
                    appearance.ForeColor = this.ForeColor;
                }
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
            {
                // Derived from the back color resolved so far, so it only follows the tab's real
                // color if BackColor was filled earlier in this method or by a caller.
                appearance.BorderColor = DrawUtility.Dark(appearance.BackColor);
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase) && (requestedProps & AppearancePropFlags.BorderColor3DBase) == AppearancePropFlags.BorderColor3DBase)
            {
                System.Drawing.Color backColor = appearance.BackColor;
                // A fully transparent back color (alpha 0), such as the Office2007 default, would
                // give an invisible 3D border, so the system control color is used as the base
                // instead.
                if (backColor.A == 0)
                {
                    appearance.BorderColor3DBase = System.Drawing.SystemColors.Control;
                }
                else
                {
                    appearance.BorderColor3DBase = appearance.BackColor;
                }
                requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
            }

            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.TextTrimming) && (requestedProps & AppearancePropFlags.TextTrimming) != 0)
            {
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;
                requestedProps &= ~AppearancePropFlags.TextTrimming;
            }

            if ((requestedProps & AppearancePropFlags.ImageBackgroundStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageBackgroundStyle))
            {
                appearance.ImageBackgroundStyle = ImageBackgroundStyle.Tiled;
                requestedProps &= ~AppearancePropFlags.ImageBackgroundStyle;
            }

            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
            {
                appearance.TextHAlign = HAlign.Center;
                requestedProps &= ~AppearancePropFlags.TextHAlign;
            }

            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.TextVAlign;
            }

            if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
            {
                appearance.ImageHAlign = HAlign.Left;
                requestedProps &= ~AppearancePropFlags.ImageHAlign;
            }

            if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
            {
                appearance.ImageVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.ImageVAlign;
            }
        }

        /// <summary>
        /// Moves and sizes a page to the given rectangle and raises TabPageResized only at run time
        /// and only when the bounds actually change. It ignores null pages, pages owned by another
        /// control, and calls made while updating.
        /// </summary>
        internal void ResizeTabPage(UltraTabPageControl tabPage, System.Drawing.Rectangle tabPageRect)
        {
            if (this.IsUpdating)
            {
                return;
            }

            if (tabPage == null)
            {
                return;
            }

            if (tabPage.TabControl != this)
            {
                return;
            }

            // In design mode on a tab control, pages other than the selected one are parked off
            // screen so that only the selected page shows on the design surface. Example: width
            // 300 gives X -10000, and width 12000 gives X -12000, so the page always lies fully
            // left of the origin.
            if (!(this is UltraTabStripControl) && this.DesignMode && tabPage.Tab != this.SelectedTab)
            {
                tabPageRect.X = System.Math.Min(-10000, -tabPageRect.Width);
                tabPageRect.Y = System.Math.Min(-10000, -tabPageRect.Height);
            }

            if (tabPage.Bounds != tabPageRect)
            {
                tabPage.Bounds = tabPageRect;
                if (!this.DesignMode)
                {
                    this.RaiseEvent(UltraTabControlEventId.TabPageResized, new TabPageResizedEventArgs(tabPage));
                }
            }
        }

        /// <summary>
        /// Selects a tab, treating an invisible tab as null so the shared controls page shows
        /// instead. A tab from another control is ignored, and reselecting the current tab does
        /// nothing.
        /// </summary>
        internal void SetSelectedTab(UltraTab tab)
        {
            if (this.ConvertingInboxTab)
            {
                return;
            }

            if (tab != null && !tab.VisibleResolved)
            {
                tab = null;
            }

            if (tab != null && tab.TabControl != this)
            {
                return;
            }

            if (this.SelectedTab == tab)
            {
                return;
            }

            // During initialization the choice is only stored, as both persisted selection and
            // active tab, and the tab manager is not told yet.
            if (this.initializing || this.delayedInitializePending)
            {
                this.persistedSelectedTab = tab;
                this.activeTab = tab;
                return;
            }

            this.TabManager.SelectedTabItem = tab;
        }

        /// <summary>
        /// Applies the current clip region to the selected tab's page, or to the shared controls
        /// page when no selected tab has a page. A null region returns early, so any region already
        /// on a page stays in place.
        /// </summary>
        private void SetTabPageRegion()
        {
            System.Drawing.Region region = this.GetTabPageRegion();
            if (region == null)
            {
                return;
            }

            UltraTab selectedTab = this.SelectedTab;
            if (selectedTab != null && selectedTab.TabPage != null)
            {
                selectedTab.TabPage.SetRegion(region);
                return;
            }

            if (this.SharedControlsPage != null)
            {
                this.SharedControlsPage.SetRegion(region);
            }
        }

        /// <summary>
        /// Clearing the selection routes through SelectedTab, so the shared controls page is what
        /// remains visible.
        /// </summary>
        internal void ShowSharedControlsPage()
        {
            this.SelectedTab = null;
        }

        /// <summary>
        /// Resolves the back color from the application style role, its resolution order, the
        /// control's Appearance and backColorInternal. It assigns the result through base, so
        /// backColorInternal keeps the value it was resolved from.
        /// </summary>
        internal void SyncBackColor()
        {
            Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetMainRole(this);
            Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);
            AppearanceBase appearance = this.HasAppearance ? this.Appearance : null;
            base.BackColor = Utilities.ResolveControlBackColor(role, resolutionOrder, appearance, this.backColorInternal);
        }

        internal void VerifyCanCloseTabs()
        {
        }

        /// <summary>
        /// Maps a top and bottom color pair onto the tab orientation. Tabs on top get a vertical
        /// top-to-bottom gradient and tabs on the bottom get it reversed; left tabs get a
        /// horizontal gradient and right tabs get it reversed. An orientation not listed keeps
        /// GradientStyle.None with the colors unswapped. Each property is filled only when
        /// requested and not yet set.
        /// </summary>
        internal void AdjustAppearancePropertiesForTabOrientation(System.Drawing.Color topColor, System.Drawing.Color bottomColor, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            GradientStyle gradientStyle = GradientStyle.None;
            System.Drawing.Color startColor = topColor;
            System.Drawing.Color endColor = bottomColor;

            switch (this.TabOrientation)
            {
                case TabOrientation.Default:
                case TabOrientation.TopLeft:
                case TabOrientation.TopRight:
                    gradientStyle = GradientStyle.Vertical;
                    startColor = topColor;
                    endColor = bottomColor;
                    break;
                case TabOrientation.BottomLeft:
                case TabOrientation.BottomRight:
                    gradientStyle = GradientStyle.Vertical;
                    startColor = bottomColor;
                    endColor = topColor;
                    break;
                case TabOrientation.LeftTop:
                case TabOrientation.LeftBottom:
                    gradientStyle = GradientStyle.Horizontal;
                    startColor = topColor;
                    endColor = bottomColor;
                    break;
                case TabOrientation.RightTop:
                case TabOrientation.RightBottom:
                    gradientStyle = GradientStyle.Horizontal;
                    startColor = bottomColor;
                    endColor = topColor;
                    break;
            }

            if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                // BackColor is left requested when both style and view style are VisualStudio2005,
                // so the caller can fill it with the system control color.
                if (this.StyleResolved != UltraTabControlStyle.VisualStudio2005 || this.ViewStyleResolved != ViewStyle.VisualStudio2005)
                {
                    appearance.BackColor = startColor;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }
            }

            if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
            {
                appearance.BackColor2 = endColor;
                requestedProps &= ~AppearancePropFlags.BackColor2;
            }

            // The VisualStudio2005 style never gets a gradient style from here, although
            // BackColor2 may still be set.
            if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && this.StyleResolved != UltraTabControlStyle.VisualStudio2005)
            {
                appearance.BackGradientStyle = gradientStyle;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }
        }

        /// <summary>
        /// The base class throws NotSupportedException, so a derived control that supports adding
        /// tabs must override this method.
        /// </summary>
        internal virtual UltraTab AddNewTab()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns the active control found within the containing control, or null when that lookup
        /// throws a SecurityException.
        /// </summary>
        private System.Windows.Forms.Control GetActiveControl()
        {
            try
            {
                return this.GetActiveControl(this.GetContainerControl());
            }
            catch (System.Security.SecurityException)
            {
            }
            return null;
        }
    }
}
