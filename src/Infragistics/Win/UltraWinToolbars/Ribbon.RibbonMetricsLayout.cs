/*
 * Measures, caches and invalidates the layout values of a ribbon: caption area height, group tool
 * heights, caption button sizes, and the rectangles of the quick access toolbar (QAT), tab items,
 * tab pages and the tab item toolbar. Cached fields are reset by Dirty to -1, empty or default
 * values according to which RibbonMetricsFlags bits are passed, and Dirty also forwards
 * invalidation to the tab manager, the tab item toolbar and glass rendering. Dirty can set
 * shouldAdjustQatToolbarWidth, which AdjustQatWidthIfNecessary later consumes to resize the QAT's
 * tools. Hit testing (GetTabItemFromOffset, GetGroupFromOffset) repeats the same left-to-right
 * layout walk that the rectangle methods use, so the two stay in agreement. Dispose drops the
 * ribbon reference and unhooks the system preference event.
 */
using Infragistics.Shared;
using Infragistics.Win.Layout;
using Infragistics.Win.Notifications;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UltraWinTabs;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    #region Ribbon

    /// <summary>
    /// Ribbon class.
    /// </summary>
    public partial class Ribbon : SubObjectBase,
        ISerializable,
        IDeserializationCallback,
        IKeyTipContainer,
        INotificationBadgeSettingsOwner,
        IProvideUIAutomation
    {
        #region Nested type: RibbonMetrics

        internal partial class RibbonMetrics
        {
            #region Methods

            /// <summary>
            /// Does work only when Dirty has scheduled an adjustment. It takes the available width
            /// for the QAT's current position, raises a style-dependent minimum above
            /// qat.MinimumWidth, and passes the larger of the two to AdjustToolWidths. Example:
            /// Standard style with an Orb button and MinimumWidth 100 gives a minimum of 100+9+5+2
            /// = 116, so an available width of 80 becomes 116. Scenic with Orb, available 200 and
            /// MinimumWidth 100 gives max(190, 105) = 190.
            /// </summary>
            internal void AdjustQatWidthIfNecessary()
            {
                if (this.shouldAdjustQatToolbarWidth)
                {
                    QuickAccessToolbar qat = this.ribbon.QuickAccessToolbar;
                    // The flag is cleared before AdjustToolWidths runs, so a nested call made
                    // during the adjustment returns at once instead of adjusting again.
                    this.shouldAdjustQatToolbarWidth = false;

                    // When the QAT is not above the ribbon, the bottom available width is used.
                    int newWidth = this.ribbon.IsQatAboveRibbon ? this.QatTopAreaToolWidthAvailable : this.QatBottomToolWidthAvailable;
                    int minWidth = qat.MinimumWidth;

                    // Standard style adds 9 here and another 2 below, 11 in all.
                    if (this.ribbon.Style == RibbonStyle.Standard)
                        minWidth += 9;

                    if (this.ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                        minWidth += 5;

                    RibbonStyle style = this.ribbon.Style;

                    if (style == RibbonStyle.Standard)
                        minWidth += 2;

                    // Scenic and Office2010 take 10 off the available width, not off the minimum.
                    // Other styles use the available width unchanged.
                    if (style == RibbonStyle.Scenic)
                        newWidth -= 10;
                    else if (style == RibbonStyle.Office2010)
                        newWidth -= 10;

                    // The minimum wins, so the QAT can be given more width than is actually
                    // available.
                    newWidth = Math.Max(newWidth, minWidth);

                    qat.AdjustToolWidths(newWidth);
                }
            }

            /// <summary>
            /// Invalidates cached metrics selected by the bits in flags. Several bits can reset the
            /// same field, and one call can carry many bits. Besides clearing fields, it can
            /// schedule a QAT width adjustment, dirty the tab item toolbar layout and the tab
            /// manager, refresh glass, and reset the cached scenic application menu button width.
            /// The -1 and Empty values are the markers for "not yet measured"; the glass check
            /// further down relies on captionAreaHeight being negative after a reset.
            /// </summary>
            internal void Dirty(RibbonMetricsFlags flags)
            {
                if ((flags & RibbonMetricsFlags.TabStyleChanged) != 0)
                    this.tabItemAreaHorizontalInsetExpanded = -1;

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                    this.advancedButtonSize = Size.Empty;

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                    this.advancedButtonStyle = UIElementButtonStyle.Default;

                if ((flags & RibbonMetricsFlags.TabStyleChanged) != 0)
                    this.tabPageVerticalOverlap = -1;

                if ((flags & RibbonMetricsFlags.GroupToolAreaHeight) != 0)
                {
                    // All three group tool heights are cleared together, so the small and large
                    // heights can't go stale against the overall group tool area height.
                    this.groupToolAreaHeight = -1;
                    this.smallGroupToolHeight = -1;
                    this.largeGroupToolHeight = -1;
                }

                if ((flags & RibbonMetricsFlags.CaptionAreaHeight) != 0)
                    this.captionAreaHeight = -1;

                if ((flags & RibbonMetricsFlags.TabPageHeight) != 0)
                    this.tabPageHeight = -1;

                if ((flags & RibbonMetricsFlags.MaxAvailableTabAreaSize) != 0)
                    this.maxAvailableTabAreaSize = Size.Empty;

                if ((flags & RibbonMetricsFlags.DefaultGroupCaptionSize) != 0)
                    this.defaultGroupCaptionHeight = -1;

                if ((flags & RibbonMetricsFlags.DefaultGroupCaptionHeightWithBorders) != 0)
                    this.defaultGroupCaptionHeightWithBorders = -1;

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                    this.tabStyle = Win.UltraWinTabs.TabStyle.Default;

                if ((flags & RibbonMetricsFlags.TabStyleChanged) != 0)
                    this.tabPageBorderStyle = UIElementBorderStyle.Default;

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                    this.minTabWidth = -1;

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                    this.formCaptionButtonStyle = UIElementButtonStyle.Default;

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                    this.collapsedRibbonGroupButtonStyle = UIElementButtonStyle.Default;

                // The parsed active and inactive captions are both dropped, so both are parsed
                // again from the current caption.
                if ((flags & RibbonMetricsFlags.RibbonCaptionChanged) != 0)
                {
                    this.parsedCaption = null;
                    this.parsedCaptionInactive = null;
                }

                if ((flags & RibbonMetricsFlags.QatSizeChanged) != 0)
                {
                    this.qatHeightForAllTools = -1;
                    this.qatWidthActual = -1;
                    this.qatWidthPreferred = -1;
                }

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                    this.qatBottomAreaBorder = UIElementBorderStyle.Default;

                if ((flags & RibbonMetricsFlags.QatBottomAreaHeight) != 0)
                    this.qatBottomAreaHeight = -1;

                // Moving the QAT always schedules a width adjustment, whichever side it moved to.
                if ((flags & RibbonMetricsFlags.QatLocationChanged) != 0)
                    this.shouldAdjustQatToolbarWidth = true;

                if ((flags & RibbonMetricsFlags.QatBottomAreaWidthAvailable) != 0)
                {
                    // The bottom available width is reset before the property is read in the test
                    // below, so that test reads a fresh value and not the old cached one.
                    this.qatBottomToolWidthAvailable = -1;

                    if (this.ribbon.IsQatBelowRibbon)
                    {
                        // A lone RibbonContainerResized flag skips the adjustment only when the
                        // cached actual and preferred widths are both known, the actual width is
                        // at least the preferred width, and the preferred width is at least the
                        // available width. Any other flag combination always adjusts. Example:
                        // actual 150, preferred 150, available 140 skips; with available 200 the
                        // last test is true and an adjustment is scheduled.
                        if (flags != RibbonMetricsFlags.RibbonContainerResized
                            || this.qatWidthActual < 0
                            || this.qatWidthPreferred < 0
                            || this.qatWidthActual < this.qatWidthPreferred
                            || this.qatWidthPreferred < this.QatBottomToolWidthAvailable)
                        {
                            this.shouldAdjustQatToolbarWidth = true;
                        }
                    }
                }

                if ((flags & RibbonMetricsFlags.QatTopAreaWidthAvailable) != 0)
                {
                    // Changing the top area width also invalidates the minimum caption area width,
                    // because the QAT above the ribbon shares the caption area.
                    this.minimumCaptionAreaWidth = -1;
                    this.qatTopAreaToolWidthAvailable = -1;

                    if (this.ribbon.IsQatAboveRibbon)
                    {
                        this.shouldAdjustQatToolbarWidth = true;

                        // For a QAT above the ribbon, the actual width is also reset so that it is
                        // measured again after the tool widths are adjusted.
                        this.qatWidthActual = -1;
                    }
                }

                if ((flags & RibbonMetricsFlags.MaxAvailableTabAreaSize) != 0)
                    this.showContextualTabGroupCaptions = DefaultableBoolean.Default;

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                    this.qatCustomizeButtonWidth = -1;

                if ((flags & RibbonMetricsFlags.MinimumTabItemExtent) != 0)
                    this.minimumTabItemExtent = -1;

                // A container resize re-opens the decision on whether the ribbon area should be
                // hidden (see ShouldHideRibbonArea).
                if ((flags & RibbonMetricsFlags.RibbonContainerResized) != 0)
                    this.hideRibbonArea = DefaultableBoolean.Default;

                if ((flags & RibbonMetricsFlags.TabItemToolbarAvailableWidth) != 0)
                {
                    if (this.ribbon.tabItemToolbar != null)
                        this.ribbon.tabItemToolbar.DirtyLayout();
                }

                // The tab manager is told to recompute all of its metrics whenever the available
                // tab area size changes.
                if ((flags & RibbonMetricsFlags.MaxAvailableTabAreaSize) != 0)
                    this.ribbon.DirtyTabManager(TabManagerChangeType.AllMetrics);

                // Runs for every call in which the caption height cache is invalid, whatever the
                // flags are. It is skipped while isCalculatingCaptionHeight is set, so a Dirty
                // call made during caption height measurement does not trigger a glass refresh.
                // The ribbon and manager null checks let this run after the ribbon has been
                // detached.
                if (this.captionAreaHeight < 0 && this.ribbon != null
                    && this.ribbon.toolbarsManager != null && !isCalculatingCaptionHeight)
                {
                    this.ribbon.toolbarsManager.RefreshGlass();
                }

                // Both a tab font change and a style change reset the cached scenic application
                // menu button width, since the button is sized alongside the tabs.
                if ((flags & RibbonMetricsFlags.TabFontChanged) != 0)
                    ResetCachedScenicApplicationMenuButtonWidth();

                if ((flags & RibbonMetricsFlags.StyleChanged) != 0)
                    ResetCachedScenicApplicationMenuButtonWidth();
            }

            /// <summary>
            /// The ribbon reference is cleared before the event is unhooked. Most other methods
            /// here dereference this.ribbon, so they are not expected to be called after this.
            /// </summary>
            internal void Dispose()
            {
                this.ribbon = null;

                UnhookUserPreferenceChanged();
            }

            /// <summary>
            /// The height is the largest of the caption button height, the QAT height adjusted for
            /// its overlap with the caption, and the active and inactive caption text heights.
            /// Padding is then added, and the result is raised to at least the system caption
            /// height plus the frame border. Returns 0 when the caption area is hidden.
            /// </summary>
            private int CalculateCaptionAreaHeight()
            {
                if (!this.ribbon.IsCaptionAreaVisible)
                    return 0;

                int height;
                Size captionButtonsSize = this.GetCaptionButtonsSize(false);

                height = captionButtonsSize.Height;

                // On glass, the padding is taken off the button height here because it is added
                // back to the maximum at the end; without this, the buttons' padding would be
                // counted twice.
                if (this.ribbon.IsOnGlassArea)
                    height -= (this.CaptionAreaPaddingTopResolved + this.CaptionAreaPaddingBottomResolved);

                if (this.ribbon.QuickAccessToolbar.VisibleResolved)
                {
                    int qatHeight = this.QatHeight;

                    if (this.ribbon.Style == RibbonStyle.Standard)
                    {
                        // Example: with QatHeight 22 and overlap 1, Standard gives 22+3-1 = 24.
                        // Another style with themes off gives 22-1-1 = 20.
                        qatHeight += 3 - this.QatCaptionAreaOverlapResolved;
                    }
                    else
                    {
                        qatHeight -= this.QatCaptionAreaOverlapResolved;

                        if (!this.ribbon.ToolbarsManager.ThemesActive)
                            qatHeight -= 1;

                    }
                    
                    height = Math.Max(height, qatHeight);
                }

                AppearanceData appData = new AppearanceData();
                AppearancePropFlags resolutionOrder = AppearancePropFlags.AllRender;
                this.ribbon.ResolveCaptionAreaAppearance(true, ref appData, ref resolutionOrder);

                Control ribbonContainer = this.ribbon.RibbonContainer;

                // The cached Graphics is returned in the finally block, so it is released even if
                // a measurement throws.
                Graphics graphics = DrawUtility.GetCachedGraphics(ribbonContainer);

                try
                {
                    GdiDrawStringFlags defaultDrawFlags = DrawUtility.GetGdiDrawStringFlags((UltraControlBase)ribbonContainer);
                    GdiDrawStringFlags flags = this.ribbon.GetGdiDrawStringFlagsForCaption(defaultDrawFlags);

                    // Both the active and inactive captions are measured, so the height does not
                    // change when the form's activation changes. With no container, both heights
                    // count as 0.
                    int activeCaptionHeight = (ribbonContainer != null) ? ParsedRibbonCaption.CalcSize(graphics, ribbonContainer.Font, ref appData, 0, DefaultableBoolean.False, flags).Height : 0;

                    appData = new AppearanceData();
                    resolutionOrder = AppearancePropFlags.AllRender;
                    this.ribbon.ResolveCaptionAreaAppearance(false, ref appData, ref resolutionOrder);

                    int inactiveCaptionHeight = (ribbonContainer != null) ? ParsedRibbonCaptionInactive.CalcSize(graphics, ribbonContainer.Font, ref appData, 0, DefaultableBoolean.False, flags).Height : 0;

                    height = Math.Max(height, Math.Max(activeCaptionHeight, inactiveCaptionHeight));
                }
                finally
                {
                    DrawUtility.ReleaseCachedGraphics(graphics);
                }

                height += this.CaptionAreaPaddingTopResolved + this.CaptionAreaPaddingBottomResolved;

                int paddedHeight = height;
                // Example: a system caption height of 23 plus a frame border of 4 gives 27, so a
                // padded height of 25 becomes 27, while 30 stays 30.
                int systemCaptionHeight = SystemInformation.CaptionHeight + XPThemes.FrameBorderSize.Height;

                height = Math.Max(paddedHeight, systemCaptionHeight);

                return height;
            }

            /// <summary>
            /// Only the resolved font of the default tool appearance is used. Large tools measure
            /// two lines of sample text placed below the large image; small tools measure one line
            /// placed right of the small image. The sample text pairs a capital with a descender so
            /// the full line height is covered. The returned height is the logical height of a
            /// button tool built from that image and text, with a starting overall size of 16x16.
            /// </summary>
            private int CalculateGroupToolHeight(bool largeTools)
            {
                UltraToolbarsManager manager = this.ribbon.ToolbarsManager;
                Size overallSize = new Size(16, 16);

                AppearanceData appData = new AppearanceData();
                AppearancePropFlags resolutionOrder = AppearancePropFlags.FontData;

                this.ribbon.ResolveDefaultToolAppearance(ref appData, ref resolutionOrder);

                if (largeTools)
                {
                    Size measuredString = manager.MeasureString(ref appData, null, "Wj\r\nWj", false, System.Drawing.Text.HotkeyPrefix.None);
                    Size size = ButtonTool.CalculateLogicalSizeOfToolInstanceHelper(manager.ImageSizeLargeResolved, measuredString, TextPlacement.BelowImage, overallSize, UIElementButtonStyle.PopupSoftBorderless, manager.ShouldToolImagesReserveShadowSpace);
                    return size.Height;
                }
                else
                {
                    Size measuredString = manager.MeasureString(ref appData, null, "Wj", false, System.Drawing.Text.HotkeyPrefix.None);
                    Size size = ButtonTool.CalculateLogicalSizeOfToolInstanceHelper(manager.ImageSizeSmallResolved, measuredString, TextPlacement.RightOfImage, overallSize, UIElementButtonStyle.PopupSoftBorderless, manager.ShouldToolImagesReserveShadowSpace);
                    return size.Height;
                }
            }

            /// <summary>
            /// Measures against the ribbon's own container.
            /// </summary>
            internal Rectangle CalculateQatRect()
            {
                return this.CalculateQatRect(this.ribbon.RibbonContainer);
            }

            /// <summary>
            /// Starts from the container's client area, or an empty rectangle when there is no
            /// container. Above the ribbon, the QAT is shifted past the Orb button or the system
            /// menu icon, moved by the caption padding, the overlap and a style-dependent offset,
            /// and sized to QatWidthActual. Below the ribbon, it sits inside the bottom area's
            /// borders, under the caption and tab areas. When the QAT is in neither place, the
            /// client area is returned as it is.
            /// </summary>
            internal Rectangle CalculateQatRect(UltraToolbarsDockArea ribbonContainer)
            {
                Rectangle qatRect = new Rectangle();

                if (ribbonContainer != null)
                    qatRect = ribbonContainer.ClientAreaRect;

                if (this.ribbon.IsQatAboveRibbon)
                {
                    if (this.ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                    {
                        qatRect.X += ApplicationMenuButtonSize.Width;
                        qatRect.X += 5;
                    }
                    else if (this.ribbon.IsSystemMenuVisibleInCaption(true))
                    {
                        qatRect.X += SystemMenuIconSize.Width;

                        // The extra 5 pixels apply only with glass on Windows 10 or later in a
                        // normal (not maximized or minimized) window.
                        if (ribbon.ToolbarsManager.IsGlassSupportedResolved && Utilities.IsWin10OrLater && ribbon.ToolbarsManager.FormWindowState == FormWindowState.Normal)
                            qatRect.X += 5;

                    }

                    qatRect.Y += this.CaptionAreaPaddingTopResolved;

                    if (this.ribbon.Style == RibbonStyle.Standard)
                    {
                        qatRect.X += 2;

                        qatRect.Y += 2;
                        qatRect.Y -= this.QatCaptionAreaOverlapResolved;
                    }
                    else
                    {
                        if (this.ribbon.Style == RibbonStyle.Scenic)
                        {
                            qatRect.X += 10;
                        }
                        else if (this.ribbon.Style == RibbonStyle.Office2010)
                        {
                            qatRect.X += 4;
                        }

                        qatRect.Y -= this.QatCaptionAreaOverlapResolved;

                        // In a normal window on glass, the QAT is raised another 3 pixels.
                        if (this.ribbon.IsOnGlassArea && this.ribbon.ToolbarsManager.FormWindowState == FormWindowState.Normal)
                            qatRect.Y -= 3;
                        
                    }

                    // The width comes from the measured actual QAT width, not from the available
                    // width used by AdjustQatWidthIfNecessary.
                    qatRect.Width = this.QatWidthActual;

                    switch (this.ribbon.Style)
                    {
                        case RibbonStyle.Fluent:
                        default:
                            // The height is at least QatHeight and otherwise fills the caption
                            // area less its padding terms. Example: CaptionAreaHeight 30, top
                            // padding 2, overlap 1 and bottom padding 2 give 30-(2-1+1+2+2) = 24
                            // here, against 30-(2-1+2) = 27 for the Scenic, Office2010 and
                            // Office2013 branch; each result is then compared with QatHeight.
                            qatRect.Height = Math.Max(this.QatHeight, this.CaptionAreaHeight - (this.CaptionAreaPaddingTopResolved - this.QatCaptionAreaOverlapResolved + 1 + 2 + this.CaptionAreaPaddingBottomResolved));
                            break;
                        case RibbonStyle.Scenic:
                        case RibbonStyle.Office2010:
                        case RibbonStyle.Office2013:
                            qatRect.Height = Math.Max(this.QatHeight, this.CaptionAreaHeight - (this.CaptionAreaPaddingTopResolved - this.QatCaptionAreaOverlapResolved + this.CaptionAreaPaddingBottomResolved));
                            break;
                    }
                }
                else if (this.ribbon.IsQatBelowRibbon)
                {
                    UIElementBorderWidths borders = this.ribbon.CalculateBorderWidths(this.QatBottomAreaBorderStyle, this.QatBottomAreaBorderSides);

                    qatRect.X += borders.Left;
                    // The bottom QAT starts below the caption area, the whole tab area, the
                    // spacing before the QAT area, and the area's top border.
                    qatRect.Y += this.CaptionAreaHeight + this.TabAreaHeight + this.PreQatBottomAreaSpacing + borders.Top;

                    qatRect.Width = this.QatBottomToolWidthAvailable;
                    qatRect.Height = this.QatHeight;
                }

                return qatRect;
            }

            /// <summary>
            /// Sizes a tab page layout. With a group menu agent, borders start at zero, so the
            /// rectangle begins at the client origin. The width is the preferred width, and the
            /// height is TabPageHeight less the page borders and 2 more. Otherwise the tab page
            /// borders inset the rectangle, and (unless the legacy minimized state applies) the
            /// width is capped by the container extent. Example: TabPageHeight 100 with 1-pixel
            /// borders gives a height of 98; with an agent it gives 100-2-2 = 96.
            /// </summary>
            internal Rectangle CalculateTabPageLayoutRect(RibbonTabPageLayoutItem tabLayout)
            {
                UIElementBorderWidths borders = tabLayout.GroupMenuAgent != null ? new UIElementBorderWidths() : this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);
                UltraToolbarsDockArea ribbonContainer = this.ribbon.RibbonContainer;

                Rectangle clientRect = Rectangle.Empty;

                if (ribbonContainer != null)
                    clientRect = ribbonContainer.ClientAreaRect;

                int x = borders.Left + clientRect.X;
                int y = borders.Top + clientRect.Y;

                ILayoutItem layoutItem = tabLayout;

                // The starting width is the layout's minimum width; only the branches below widen
                // it.
                Rectangle layoutRect = new Rectangle(x, y, layoutItem.MinimumSize.Width, this.TabPageHeight - (borders.Top + borders.Bottom));

                if (tabLayout.GroupMenuAgent != null)
                {
                    layoutRect.Width = layoutItem.PreferredSize.Width;

                    borders = this.ribbon.CalculateBorderWidths(this.TabPageBorderStyle);
                    layoutRect.Height -= borders.Top + borders.Bottom;

                    layoutRect.Height -= 2;
                }

                if (tabLayout.GroupMenuAgent == null && !this.ribbon.IsMinimized_Legacy)
                {
                    int extent = this.ribbon.RibbonContainerExtent;
                    extent -= borders.Left + borders.Right;
                    // Example: extent 800 with 1-pixel side borders leaves 798, so a preferred
                    // width of 900 is clipped to 798 and a preferred width of 600 is kept.
                    layoutRect.Width = Math.Min(extent, layoutItem.PreferredSize.Width);

                    // Subtracting TabPageVerticalOverlap pulls the page up so that it overlaps the
                    // tab item row by that many pixels. In the legacy minimized state this step is
                    // skipped and Y stays at the client top.
                    layoutRect.Y += (this.CaptionAreaHeight + this.TabItemAreaElementHeight + -(this.TabPageVerticalOverlap));
                }

                return layoutRect;
            }

            /// <summary>
            /// Left starts at the client X, the application menu button width and the space before
            /// tabs. It then adds the width and spacing of each resolved-visible tab before the
            /// target, and subtracts the scroll position. The top is one pixel below the caption
            /// area. Example: Orb width 40, space 2 and two earlier tabs of 60 with spacing 4 give
            /// 40+2+64+64 = 170, or 160 at scroll 10. If the tab is not in VisibleTabs, every
            /// visible tab is summed.
            /// </summary>
            internal Rectangle CalculateTabItemRect(RibbonTab tab)
            {
                UltraToolbarsDockArea ribbonContainer = this.ribbon.RibbonContainer;

                int left = 0;
                Rectangle clientRect;


                if (ribbonContainer != null)
                {
                    clientRect = ribbonContainer.ClientAreaRect;
                    left = clientRect.X;
                }

                FileMenuButtonStyle fileMenuButtonStyle = this.ribbon.FileMenuButtonStyleResolved;

                if (fileMenuButtonStyle == FileMenuButtonStyle.Orb)
                    left += ApplicationMenuButtonSize.Width;
                else if (fileMenuButtonStyle == FileMenuButtonStyle.TabShaped)
                    left += this.ScenicApplicationMenuButtonWidth;

                IList visibleTabs = this.ribbon.Tabs.VisibleTabs;

                TabManager tabManager = this.ribbon.TabManager;

                int interTabSpacing = tabManager.InterTabSpacingResolved;

                left += tabManager.SpaceBeforeTabsResolved;

                int j = 0;
                for (int c = visibleTabs.Count; j < c; j++)
                {
                    RibbonTab tabEntry = (RibbonTab)visibleTabs[j];

                    if (tabEntry == tab)
                        break;

                    if (tabEntry.VisibleResolved)
                    {
                        left += tabManager.GetTabItemSize(tabEntry).Width;
                        left += interTabSpacing;
                    }
                }

                int top = this.CaptionAreaHeight;
                top += 1;

                Size tabItemSize = tabManager.GetTabItemSize(tab);

                left -= this.ribbon.tabItemAreaScrollPos;

                return new Rectangle(left, top, tabItemSize.Width, tabItemSize.Height);
            }

            /// <summary>
            /// A tab-shaped file menu button always sits in the tab row. An Orb reaches into it
            /// when the caption area is shorter than the Orb height plus top padding; for example,
            /// an Orb of 40 with padding 2 intersects a caption area of 30.
            /// </summary>
            internal bool DoesApplicationMenuIntersectTabItemArea()
            {
                if (this.ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.TabShaped)
                    return true;

                return this.CaptionAreaHeight < ApplicationMenuButtonSize.Height + this.CaptionAreaPaddingTopResolved;
            }

            /// <summary>
            /// Any button style not listed maps to a solid border.
            /// </summary>
            internal static UIElementBorderStyle GetBorderStyleRegion(UIElementButtonStyle buttonStyle)
            {
                switch (buttonStyle)
                {
                    case UIElementButtonStyle.VisualStudio2005Button:
                    case UIElementButtonStyle.Office2003Button:
                    case UIElementButtonStyle.Office2007RibbonButton:
                        return UIElementBorderStyle.Rounded1;
                    case UIElementButtonStyle.BorderlessTool:
                        return UIElementBorderStyle.None;
                }
                return UIElementBorderStyle.Solid;
            }

            /// <summary>
            /// Counts which of the six known caption button flags are set; any other bits are
            /// ignored.
            /// </summary>
            internal static int GetButtonCount(FormCaptionButtons buttons)
            {
                int count = 0;

                if ((buttons & FormCaptionButtons.Close) != 0)
                    count++;

                if ((buttons & FormCaptionButtons.Maximize) != 0)
                    count++;

                if ((buttons & FormCaptionButtons.Minimize) != 0)
                    count++;

                if ((buttons & FormCaptionButtons.Restore) != 0)
                    count++;

                if ((buttons & FormCaptionButtons.ContextHelp) != 0)
                    count++;

                if ((buttons & FormCaptionButtons.RibbonDisplayOptions) != 0)
                    count++;

                return count;
            }

            /// <summary>
            /// The helper's size depends on style, form display style and themes, not on id, so
            /// every caption button gets the same size. Touch mode can then enlarge it.
            /// </summary>
            internal Size GetCaptionButtonSize(SystemButtonId id)
            {
                var baseSize = this.GetCaptionButtonSizeHelper(id);
                UltraToolbarsManager man = this.ribbon.toolbarsManager;

                if (man != null) baseSize = man.AdjustSizeForTouchMode(baseSize, false);

                return baseSize;
            }

            private Size GetCaptionButtonSizeHelper(SystemButtonId id)
            {
                UltraToolbarsManager manager = this.ribbon.toolbarsManager;

                if (manager == null)
                    return Size.Empty;

                // In Office2007 and Office2013 styles, forms not shown as StandardWithRibbon
                // return a fixed size at once. StandardWithRibbon falls through to the theme-based
                // sizes below.
                switch (manager.StyleResolved)
                {
                    case ToolbarStyle.Office2007:
                        if (manager.FormDisplayStyleResolved != FormDisplayStyle.StandardWithRibbon)
                            return new Size(SystemInformation.CaptionButtonSize.Height, SystemInformation.CaptionButtonSize.Height);
                        else
                            break;
                    case ToolbarStyle.Office2013:
                        if (manager.FormDisplayStyleResolved != FormDisplayStyle.StandardWithRibbon)
                            return new Size(30, 22);
                        else
                            break;
                }

                if (manager.ThemesActive)
                {
                    // Example: with a system caption button size of 36x22, themes on OS major
                    // version 5 or lower give 18x18, later versions give 32x18, and no themes
                    // gives 20x18.
                    if (Environment.OSVersion.Version.Major <= 5)
                        return new Size(SystemInformation.CaptionButtonSize.Height - 4, SystemInformation.CaptionButtonSize.Height - 4);

                    return new Size(SystemInformation.CaptionButtonSize.Width - 4, SystemInformation.CaptionButtonSize.Height - 4);
                }

                return new Size(SystemInformation.CaptionButtonSize.Height - 2, SystemInformation.CaptionButtonSize.Height - 4);
            }

            internal Size GetCaptionButtonsSize(bool honorMdiChildActivation)
            {
                return GetCaptionButtonsSize(honorMdiChildActivation, false);
            }
            /// <summary>
            /// On glass, when no buttons or only the ribbon display options button are shown, the
            /// size comes from the window manager's caption button bounds, plus the display options
            /// button when present. Otherwise the widths of the shown buttons are summed and the
            /// tallest height is kept. Outside Office2007 style, gaps are then added. Example:
            /// three themed buttons of 32x18 give 96+(3-1)*2 = 100 by 18.
            /// </summary>
            internal Size GetCaptionButtonsSize(bool honorMdiChildActivation, bool isAutoHide)
            {
                const uint DWMWA_CAPTION_BUTTON_BOUNDS = 5;

                int height = 0;
                int width = 0;

                FormCaptionButtons buttons = this.ribbon.GetCaptionAreaButtons(honorMdiChildActivation, isAutoHide);

                int buttonCount = GetButtonCount(buttons);

                if (buttons == FormCaptionButtons.RibbonDisplayOptions || buttonCount == 0)
                {
                    if (this.ribbon.IsOnGlassArea && this.ribbon.toolbarsManager != null)
                    {
                        Form form = this.ribbon.toolbarsManager.DockWithinContainer as Form;

                        if (form != null && form.IsHandleCreated)
                        {
                            var rect = default(NativeWindowMethods.RECT);
                            // A result of 0 means the call succeeded and rect holds the bounds. On
                            // failure, or without a created handle, the per-button sum below is
                            // used.
                            int result = NativeWindowMethods.DwmGetWindowAttributeApi(form.Handle, DWMWA_CAPTION_BUTTON_BOUNDS, ref rect, (uint)Marshal.SizeOf(rect));

                            if (result == 0)
                            {
                                var size = Size.Empty;

                                if (buttons == FormCaptionButtons.RibbonDisplayOptions)
                                    size = this.GetCaptionButtonSize(SystemButtonId.RibbonDisplayOptions);

                                return new Size(rect.right - rect.left + size.Width, rect.bottom - rect.top + size.Height);
                            }
                        }
                    }
                }

                Size size2;
                if ((buttons & FormCaptionButtons.Close) != 0)
                {
                    size2 = this.GetCaptionButtonSize(SystemButtonId.Close);
                    height = Math.Max(height, size2.Height);
                    width += size2.Width;
                }

                if ((buttons & FormCaptionButtons.Maximize) != 0)
                {
                    size2 = this.GetCaptionButtonSize(SystemButtonId.Maximize);
                    height = Math.Max(height, size2.Height);
                    width += size2.Width;
                }

                if ((buttons & FormCaptionButtons.Minimize) != 0)
                {
                    size2 = this.GetCaptionButtonSize(SystemButtonId.Minimize);
                    height = Math.Max(height, size2.Height);
                    width += size2.Width;
                }

                if ((buttons & FormCaptionButtons.Restore) != 0)
                {
                    size2 = this.GetCaptionButtonSize(SystemButtonId.Restore);
                    height = Math.Max(height, size2.Height);
                    width += size2.Width;
                }

                if ((buttons & FormCaptionButtons.ContextHelp) != 0)
                {
                    size2 = this.GetCaptionButtonSize(SystemButtonId.ContextHelp);
                    height = Math.Max(height, size2.Height);
                    width += size2.Width;
                }

                if ((buttons & FormCaptionButtons.RibbonDisplayOptions) != 0)
                {
                    size2 = this.GetCaptionButtonSize(SystemButtonId.RibbonDisplayOptions);
                    height = Math.Max(height, size2.Height);
                    width += size2.Width;
                }

                UltraToolbarsManager manager = this.ribbon.toolbarsManager;

                // Themed styles other than Office2007 add 2 pixels per gap between buttons;
                // unthemed ones add a single 2 pixels.
                if (manager.StyleResolved != ToolbarStyle.Office2007)
                {
                    if (manager.ThemesActive)
                        width += (buttonCount - 1) * 2;
                    else
                        width += 2;
                }

                return new Size(width, height);
            }

            /// <summary>
            /// The caption area always counts. The tab area and the bottom QAT area count only
            /// outside AutoHide mode, or when the height is measured for the auto-hide popup.
            /// </summary>
            internal int GetRibbonHeight(bool isAutoHideRibbonPopup)
            {
                int height = 0;

                height += this.CaptionAreaHeight;

                if ((this.ribbon.DisplayModeResolved != RibbonDisplayMode.AutoHide) || isAutoHideRibbonPopup)
                {
                    if (this.ribbon.IsTabAreaVisible)
                        height += this.TabAreaHeight;

                    if (this.ribbon.IsQatBelowRibbon)
                        height += this.QatBottomAreaHeight;
                }

                return height;
            }

            /// <summary>
            /// Gives the left edge of the first tab in the same way as CalculateTabItemRect.
            /// GetTabItemFromOffset builds its hit test on it, so the two must stay in step.
            /// </summary>
            internal int GetStartingTabOffset()
            {
                UltraToolbarsDockArea ribbonContainer = this.ribbon.RibbonContainer;

                int left = 0;
                Rectangle clientRect;

                if (ribbonContainer != null)
                {
                    clientRect = ribbonContainer.ClientAreaRect;
                    left = clientRect.X;
                }

                FileMenuButtonStyle fileMenuButtonStyle = this.ribbon.FileMenuButtonStyleResolved;

                if (fileMenuButtonStyle == FileMenuButtonStyle.Orb)
                    left += ApplicationMenuButtonSize.Width;
                else if (fileMenuButtonStyle == FileMenuButtonStyle.TabShaped)
                    left += this.ScenicApplicationMenuButtonWidth;

                left -= this.ribbon.tabItemAreaScrollPos;
                left += this.ribbon.TabManager.SpaceBeforeTabsResolved;

                return left;
            }

            /// <summary>Returns the tab which is at the specified horizontal client area offset.</summary>
            internal RibbonTab GetTabItemFromOffset(int offsetX)
            {
                if (this.ribbon.TabItemAreaDisplayStyleResolved != TabItemAreaDisplayStyle.Normal)
                    return null;

                IList visibleTabs = this.ribbon.Tabs.VisibleTabs;

                TabManager tabManager = this.ribbon.TabManager;

                int interTabSpacing = tabManager.InterTabSpacingResolved;

                int previousOffset = int.MinValue;
                RibbonTab previousTab = null;

                int left = GetStartingTabOffset();

                int i = 0;
                for (int c = visibleTabs.Count; i < c; i++)
                {
                    RibbonTab tabEntry = (RibbonTab)visibleTabs[i];

                    if (tabEntry.VisibleResolved)
                    {
                        Size tabItemSize = tabManager.GetTabItemSize(tabEntry);
                        int width = tabItemSize.Width;
                        left += width;

                        if (left >= offsetX)
                        {
                            if (previousTab != null && offsetX < left - width)
                            {
                                int distanceToTab = left - width - offsetX;
                                int distanceToPreviousTab = offsetX - previousOffset;

                                return distanceToTab <= distanceToPreviousTab ? tabEntry : previousTab;
                            }
                            else
                            {
                                return tabEntry;
                            }
                        }

                        // previousOffset holds the previous tab's right edge, before spacing is
                        // added.
                        previousOffset = left;
                        previousTab = tabEntry;
                        left += interTabSpacing;
                    }
                }

                return null;
            }

            /// <summary>
            /// Right-aligns the tab item toolbar in the tab item row just below the caption area.
            /// Example: client X 0, extent 800 and width 100 put it at X 700. It returns an empty
            /// rectangle when the toolbar is hidden.
            /// </summary>
            internal Rectangle GetTabItemToolbarRect()
            {
                Rectangle rect = Rectangle.Empty;

                if (this.ribbon.IsTabItemToolbarVisible)
                {
                    rect.Width = TabItemToolbarWidth;
                    rect.Height = this.TabItemAreaElementHeight;

                    rect.Y = this.CaptionAreaHeight;

                    UltraToolbarsDockArea ribbonContainer = this.ribbon.RibbonContainer;

                    if (ribbonContainer != null)
                    {
                        Rectangle clientRect = ribbonContainer.ClientAreaRect;
                        rect.X += clientRect.X;
                    }

                    rect.X += this.ribbon.RibbonContainerExtent;
                    rect.X -= rect.Width;
                }

                return rect;
            }

            /// <summary>Returns the group which contains the specified horizontal client area offset.</summary>
            internal RibbonGroup GetGroupFromOffset(RibbonTab tab, int offsetX)
            {
                this.VerifyTabLayout(tab, false);

                RibbonGroupCollection groups = tab.Groups;

                int i = 0;
                for (int c = groups.Count; i < c; i++)
                {
                    RibbonGroup group = groups[i];

                    if (group.VisibleResolved)
                    {
                        if (group.Layout.LastPosition.Contains(offsetX, group.Layout.LastPosition.Top))
                            return group;
                    }
                }

                return null;
            }

            internal void VerifyTabLayout(RibbonTab tab, bool force)
            {
                // The selected tab is skipped unless force is set; other tabs get their layout
                // rebuilt on each call.
                if (force || tab != this.ribbon.SelectedTab)
                {
                    int extent = this.ribbon.RibbonContainerExtent;
                    UIElementBorderWidths borders = this.ribbon.CalculateBorderWidths(TabPageBorderStyle);
                    extent -= (borders.Left + borders.Right);
                    // The extent is set before the rectangle is calculated and item positions are
                    // computed, so both steps see the current width less the tab page side
                    // borders.
                    tab.Layout.SetCurrentExtent(extent);

                    tab.Layout.LastPosition = this.CalculateTabPageLayoutRect(tab.Layout);
                    tab.Layout.CalculateItemPositions();
                }
            }

            /// <summary>
            /// The ribbon area is never hidden in design mode or while the application menu is open
            /// or opening. Otherwise it hides when the form is narrower than the horizontal
            /// threshold, or shorter than the vertical one. Example: with thresholds 300 and 250, a
            /// form of 400x200 hides, 400x300 does not, and 250x500 hides.
            /// </summary>
            internal bool ShouldHideRibbonArea(Size formSize)
            {
                if (this.ribbon.IsDesignMode)
                    return false;

                var menu = this.ribbon.ApplicationMenu2010;

                if (menu != null && (menu.IsOpen || menu.IsOpening))
                    return false;

                if (formSize.Width >= this.ribbon.AutoCollapseThresholdHorizontalResolved)
                    return formSize.Height < this.ribbon.AutoCollapseThresholdVerticalResolved;

                return true;
            }

            /// <summary>
            /// Both RibbonDisplayOptions and ContextHelp map to the Help type, and any unlisted id
            /// maps to Close.
            /// </summary>
            internal static ThemedWindow.SystemButtonType GetThemedWindowSystemButtonType(SystemButtonId id)
            {
                switch (id)
                {
                    case SystemButtonId.RibbonDisplayOptions: return ThemedWindow.SystemButtonType.Help;
                    case SystemButtonId.Minimize: return ThemedWindow.SystemButtonType.Minimize;
                    case SystemButtonId.Maximize: return ThemedWindow.SystemButtonType.Maximize;
                    case SystemButtonId.Close: return ThemedWindow.SystemButtonType.Close;
                    case SystemButtonId.Restore: return ThemedWindow.SystemButtonType.Restore;
                    case SystemButtonId.ContextHelp: return ThemedWindow.SystemButtonType.Help;
                }
                return ThemedWindow.SystemButtonType.Close;
            }

            /// <summary>
            /// A SecurityException from removing the handler is swallowed, so Dispose can finish
            /// where access to system events is denied.
            /// </summary>
            internal void UnhookUserPreferenceChanged()
            {
                try
                {
                    SystemEvents.UserPreferenceChanged -= this.SystemEvents_UserPreferenceChanged;
                }
                catch (System.Security.SecurityException)
                {
                }
            }

            #endregion Methods
        }

        #endregion Nested type: RibbonMetrics
    }

    #endregion Ribbon
}
