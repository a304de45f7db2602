/*
 * Computes and caches the sizes, border styles and button styles the ribbon uses to lay out its
 * caption area, tab area, tab page, groups and Quick Access Toolbar. Most properties compute their
 * value on first read from the owning ribbon and its toolbars manager, then keep it in a field
 * whose sentinel value marks it as not yet computed: a negative number, a Default enum value, null
 * or Size.Empty. Later reads return the cached value until that field is set back to its sentinel.
 * Many values build on others; for example, TabPageHeight uses GroupToolAreaHeight, which uses the
 * large and small group tool heights. The QAT width available in the caption area combines caption
 * button, contextual tab and application menu sizes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class Ribbon
    {
        internal partial class RibbonMetrics
        {
            /// <summary>
            /// Maps the resolved toolbar style to a button style on first read. Office2003 and
            /// WindowsVista share Office2003ToolbarButton. A toolbar style with no case leaves the
            /// field at Default, so the switch runs again on every read.
            /// </summary>
            internal UIElementButtonStyle DialogBoxLauncherStyle
            {
                get
                {
                    if (advancedButtonStyle == UIElementButtonStyle.Default)
                    {
                        switch (ribbon.ToolbarsManager.StyleResolved)
                        {
                            case ToolbarStyle.Standard:
                                advancedButtonStyle = UIElementButtonStyle.PopupSoftBorderless;
                                break;
                            case ToolbarStyle.Office2003:
                            case ToolbarStyle.WindowsVista:
                                advancedButtonStyle = UIElementButtonStyle.Office2003ToolbarButton;
                                break;
                            case ToolbarStyle.VisualStudio2005:
                                advancedButtonStyle = UIElementButtonStyle.VisualStudio2005Button;
                                break;
                            case ToolbarStyle.OfficeXP:
                                advancedButtonStyle = UIElementButtonStyle.OfficeXPToolbarButton;
                                break;
                            case ToolbarStyle.Office2007:
                                advancedButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
                                break;
                            case ToolbarStyle.ScenicRibbon:
                                advancedButtonStyle = UIElementButtonStyle.ScenicRibbonButton;
                                break;
                            case ToolbarStyle.Office2010:
                                advancedButtonStyle = UIElementButtonStyle.Office2010Button;
                                break;
                            case ToolbarStyle.Office2013:
                                advancedButtonStyle = UIElementButtonStyle.Office2013Button;
                                break;
                        }
                    }
                    return advancedButtonStyle;
                }
            }

            /// <summary>
            /// A negative value means the height has not been calculated yet.
            /// </summary>
            internal int CaptionAreaHeight
            {
                get
                {
                    if (captionAreaHeight < 0)
                    {
                        // The previous value of isCalculatingCaptionHeight is saved and restored
                        // rather than cleared, so a nested read during the calculation does not
                        // clear the flag for an outer calculation that is still running.
                        bool wasCalculating = isCalculatingCaptionHeight;
                        isCalculatingCaptionHeight = true;
                        captionAreaHeight = CalculateCaptionAreaHeight();
                        isCalculatingCaptionHeight = wasCalculating;
                    }
                    return captionAreaHeight;
                }
            }

            /// <summary>
            /// Scenic, Office2010 and Office2013 ribbons put no padding below the caption area;
            /// every other style uses 2 pixels. The value is computed on each read.
            /// </summary>
            internal int CaptionAreaPaddingBottomResolved
            {
                get
                {
                    if (ribbon.Style == RibbonStyle.Scenic || ribbon.Style == RibbonStyle.Office2013 || ribbon.Style == RibbonStyle.Office2010)
                        return 0;
                    return 2;
                }
            }

            /// <summary>
            /// An Office2013 ribbon on a form that is not maximized gets no top padding. Otherwise
            /// the top padding equals the width of the themed frame border.
            /// </summary>
            internal int CaptionAreaPaddingTopResolved
            {
                get
                {
                    if (ribbon.Style == RibbonStyle.Office2013 && ribbon.ToolbarsManager.FormWindowState != FormWindowState.Maximized)
                        return 0;
                    return XPThemes.FrameBorderSize.Width;
                }
            }

            /// <summary>
            /// Caches the system caption font on first read and returns that same instance
            /// afterward.
            /// </summary>
            internal Font CaptionFont
            {
                get
                {
                    if (captionFont == null)
                        captionFont = SystemFonts.CaptionFont;
                    return captionFont;
                }
            }

            /// <summary>
            /// Reuses the dialog box launcher style. If that style is still Default, this field
            /// stays Default too and is resolved again on the next read.
            /// </summary>
            internal UIElementButtonStyle CollapsedRibbonGroupButtonStyle
            {
                get
                {
                    if (collapsedRibbonGroupButtonStyle == UIElementButtonStyle.Default)
                        collapsedRibbonGroupButtonStyle = DialogBoxLauncherStyle;
                    return collapsedRibbonGroupButtonStyle;
                }
            }

            /// <summary>
            /// Calculated once by calling CalculateGroupCaptionSize with a null argument, and only
            /// its height is kept.
            /// </summary>
            internal int DefaultGroupCaptionHeight
            {
                get
                {
                    if (defaultGroupCaptionHeight < 0)
                        defaultGroupCaptionHeight = ribbon.CalculateGroupCaptionSize(null).Height;
                    return defaultGroupCaptionHeight;
                }
            }

            /// <summary>
            /// Adds the bottom group border width to the default caption height. For example, a
            /// caption height of 17 with a 3 pixel bottom border gives 20.
            /// </summary>
            internal int DefaultGroupCaptionHeightWithBorders
            {
                get
                {
                    if (defaultGroupCaptionHeightWithBorders < 0)
                        defaultGroupCaptionHeightWithBorders = DefaultGroupCaptionHeight + ribbon.GetGroupBorderWidths().Bottom;
                    return defaultGroupCaptionHeightWithBorders;
                }
            }

            /// <summary>
            /// Reads the toolbarsManager field directly and handles a null manager by choosing
            /// Office2007RibbonButton.
            /// </summary>
            internal UIElementButtonStyle FormCaptionButtonStyle
            {
                get
                {
                    if (formCaptionButtonStyle == UIElementButtonStyle.Default)
                    {
                        UltraToolbarsManager manager = ribbon.toolbarsManager;
                        if (manager == null)
                        {
                            formCaptionButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
                        }
                        else if (manager.FormDisplayStyleResolved == FormDisplayStyle.StandardWithRibbon)
                        {
                            // The StandardWithRibbon form display style always uses plain buttons,
                            // whatever the toolbar style is.
                            formCaptionButtonStyle = UIElementButtonStyle.Button;
                        }
                        else
                        {
                            switch (manager.StyleResolved)
                            {
                                case ToolbarStyle.Office2007:
                                    // Under high contrast, Office2007, Office2010 and Office2013
                                    // all use the same value cast from an integer. Otherwise each
                                    // style uses its own value.
                                    formCaptionButtonStyle = Utilities.IsHighContrast ? (UIElementButtonStyle)10 : (UIElementButtonStyle)17;
                                    break;
                                case ToolbarStyle.WindowsVista:
                                    formCaptionButtonStyle = UIElementButtonStyle.WindowsVistaButton;
                                    break;
                                case ToolbarStyle.Office2010:
                                    formCaptionButtonStyle = Utilities.IsHighContrast ? (UIElementButtonStyle)10 : (UIElementButtonStyle)23;
                                    break;
                                case ToolbarStyle.Office2013:
                                    formCaptionButtonStyle = Utilities.IsHighContrast ? (UIElementButtonStyle)10 : (UIElementButtonStyle)25;
                                    break;
                                default:
                                    formCaptionButtonStyle = UIElementButtonStyle.Button;
                                    break;
                            }
                        }
                    }
                    return formCaptionButtonStyle;
                }
            }

            /// <summary>
            /// The tool area must hold either one large tool or three small tools stacked
            /// vertically. For example, a large height of 66 with a small height of 22 gives
            /// max(66, 66) = 66, and a small height of 24 gives 72.
            /// </summary>
            internal int GroupToolAreaHeight
            {
                get
                {
                    if (groupToolAreaHeight < 0)
                        groupToolAreaHeight = Math.Max(LargeGroupToolHeight, SmallGroupToolHeight * 3);
                    return groupToolAreaHeight;
                }
            }

            /// <summary>
            /// Calculated once with CalculateGroupToolHeight(true), the large tool variant.
            /// </summary>
            internal int LargeGroupToolHeight
            {
                get
                {
                    if (largeGroupToolHeight < 0)
                        largeGroupToolHeight = CalculateGroupToolHeight(true);
                    return largeGroupToolHeight;
                }
            }

            /// <summary>
            /// The cache holds the size before clamping, and Size.Empty marks it as not computed.
            /// If there is no ribbon container, the computed size is empty, so it is recomputed on
            /// the next read.
            /// </summary>
            internal Size MaxAvailableTabAreaSize
            {
                get
                {
                    if (maxAvailableTabAreaSize.IsEmpty)
                    {
                        Size size = Size.Empty;
                        if (ribbon.RibbonContainer != null)
                        {
                            // The width is the container extent less the left and right tab item
                            // insets. For example, 800 - 5 - 5 = 790.
                            size.Width = ribbon.RibbonContainerExtent;
                            size.Width -= ribbon.TabItemElementHorizontalInsetLeft;
                            size.Width -= ribbon.TabItemElementHorizontalInsetRight;
                            UltraToolbarsManager manager = ribbon.ToolbarsManager;
                            if (manager != null)
                            {
                                // The height comes from the client area of the control the manager
                                // docks within. It stays 0 when the manager or that control is
                                // null.
                                Control container = manager.DockWithinContainer;
                                if (container != null)
                                    size.Height = container.ClientSize.Height;
                            }
                        }
                        maxAvailableTabAreaSize = size;
                    }
                    Size result = maxAvailableTabAreaSize;
                    // The clamp is applied to a copy on each read and is not stored. A width of
                    // 790 with a minimum tab extent of 900 returns 900, while the cache keeps 790.
                    if (result.Width < MinimumTabItemExtent)
                        result.Width = MinimumTabItemExtent;
                    return result;
                }
            }

            /// <summary>
            /// Leaves room for two pager buttons and one minimally visible tab. With the minimum
            /// pager extent of 10, this is 20 + MinVisibleTabWidth.
            /// </summary>
            internal int MinAvailableTabAreaWidth
            {
                get
                {
                    if (minAvailableTabAreaWidth < 0)
                        minAvailableTabAreaWidth = 2 * PagerButtonExtentResolved + MinVisibleTabWidth;
                    return minAvailableTabAreaWidth;
                }
            }

            /// <summary>
            /// Adds up the narrowest caption area the ribbon can use: the left icon, any reserved
            /// QAT space, the caption buttons and the minimum caption text width.
            /// </summary>
            internal int MinimumCaptionAreaWidth
            {
                get
                {
                    if (minimumCaptionAreaWidth < 0)
                    {
                        int width = 0;
                        // The orb and the system menu icon do not both add width. The system menu
                        // icon is counted only when the file menu button is not an orb.
                        if (ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                            width += ApplicationMenuButtonSize.Width;
                        else if (ribbon.IsSystemMenuVisibleInCaption(false))
                            width += SystemMenuIconSize.Width;

                        // For Scenic and Office2010, a visible QAT above the ribbon reserves one
                        // minimal tab width.
                        if (ribbon.Style == RibbonStyle.Scenic || ribbon.Style == RibbonStyle.Office2010)
                        {
                            if (ribbon.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon && ribbon.QuickAccessToolbar.VisibleResolved)
                                width += MinVisibleTabWidth;
                        }
                        width += GetCaptionButtonsSize(false).Width;
                        width += MinimumCaptionWidth;
                        minimumCaptionAreaWidth = width;
                    }
                    return minimumCaptionAreaWidth;
                }
            }

            /// <summary>
            /// Sums the minimum widths of all visible tabs, the spacing between neighbouring tabs,
            /// and the space before and after the tabs. For example, 3 tabs at 30 with spacing 2,
            /// space before 4 and space after 6 gives 90 + 4 + 10 = 104.
            /// </summary>
            internal int MinimumTabItemExtent
            {
                get
                {
                    if (minimumTabItemExtent < 0)
                    {
                        int visibleCount = ribbon.TabProvider.VisibleTabsCount;
                        int extent = visibleCount * ribbon.TabProvider.MinTabWidth;
                        Infragistics.Win.UltraWinTabs.TabManager tabManager = ribbon.TabManager;
                        // The guard keeps an empty tab set from adding a negative spacing count.
                        // With no visible tabs, only the before and after space is counted.
                        if (visibleCount > 0)
                            extent += tabManager.InterTabSpacingResolved * (visibleCount - 1);
                        extent += tabManager.SpaceAfterTabsResolved + tabManager.SpaceBeforeTabsResolved;
                        minimumTabItemExtent = extent;
                    }
                    return minimumTabItemExtent;
                }
            }

            /// <summary>
            /// Starts from a 19 pixel base and adds the left and right tab item borders. For
            /// example, borders of 1 and 1 give 21, which the touch mode adjustment may then widen.
            /// The cast requires that the ribbon's TabManager is a RibbonTabManager.
            /// </summary>
            internal int MinTabWidth
            {
                get
                {
                    if (minTabWidth < 0)
                    {
                        int width = 19;
                        UIElementBorderWidths borders = ((Ribbon.RibbonTabManager)ribbon.TabManager).TabItemBorderWidths;
                        width += borders.Left + borders.Right;
                        minTabWidth = ribbon.ToolbarsManager.AdjustWidthForTouchMode(width, false);
                    }
                    return minTabWidth;
                }
            }

            /// <summary>
            /// Enforces a floor of 10 on pagerButtonExtent. The value is computed on each read.
            /// </summary>
            internal int PagerButtonExtentResolved
            {
                get { return Math.Max(pagerButtonExtent, 10); }
            }

            /// <summary>
            /// Pager buttons share the dialog box launcher style, including its Default fallback.
            /// </summary>
            internal UIElementButtonStyle PagerButtonStyle
            {
                get { return DialogBoxLauncherStyle; }
            }

            /// <summary>
            /// Parses the active caption as formatted text first. If parsing reports an error, the
            /// caption is parsed again as raw text so that it still displays, and the error from
            /// that second parse is not checked.
            /// </summary>
            internal ParsedFormattedTextValue ParsedRibbonCaption
            {
                get
                {
                    if (parsedCaption == null)
                    {
                        string caption = ribbon.CaptionActiveResolved;
                        Exception error;
                        parsedCaption = ParsedFormattedTextValue.Parse(caption, ParsedFormattedTextValue.ValueType.FormattedText, out error);
                        if (error != null)
                            parsedCaption = ParsedFormattedTextValue.Parse(caption, ParsedFormattedTextValue.ValueType.Raw, out error);
                    }
                    return parsedCaption;
                }
            }

            /// <summary>
            /// Uses the same two-step parse as ParsedRibbonCaption, but for the inactive caption
            /// and with its own cache.
            /// </summary>
            internal ParsedFormattedTextValue ParsedRibbonCaptionInactive
            {
                get
                {
                    if (parsedCaptionInactive == null)
                    {
                        string caption = ribbon.CaptionInactiveResolved;
                        Exception error;
                        parsedCaptionInactive = ParsedFormattedTextValue.Parse(caption, ParsedFormattedTextValue.ValueType.FormattedText, out error);
                        if (error != null)
                            parsedCaptionInactive = ParsedFormattedTextValue.Parse(caption, ParsedFormattedTextValue.ValueType.Raw, out error);
                    }
                    return parsedCaptionInactive;
                }
            }

            /// <summary>
            /// Chooses which sides of the bottom QAT area get a border, based on the ribbon style.
            /// Office2013 gets none, and styles without a case get all four sides.
            /// </summary>
            internal Border3DSide QatBottomAreaBorderSides
            {
                get
                {
                    switch (ribbon.Style)
                    {
                        case RibbonStyle.Scenic:
                            return Border3DSide.Top | Border3DSide.Bottom;
                        case RibbonStyle.Office2010:
                            return Border3DSide.Bottom;
                        case RibbonStyle.Office2013:
                            return 0;
                        default:
                            return Border3DSide.All;
                    }
                }
            }

            /// <summary>
            /// Resolved once from the toolbar style. Office2010, Office2013 and ScenicRibbon all
            /// use Solid, and any style without a case uses Rounded1.
            /// </summary>
            internal UIElementBorderStyle QatBottomAreaBorderStyle
            {
                get
                {
                    if (qatBottomAreaBorder == UIElementBorderStyle.Default)
                    {
                        switch (ribbon.ToolbarsManager.StyleResolved)
                        {
                            case ToolbarStyle.Standard:
                                qatBottomAreaBorder = UIElementBorderStyle.RaisedSoft;
                                break;
                            case ToolbarStyle.OfficeXP:
                                qatBottomAreaBorder = UIElementBorderStyle.Etched;
                                break;
                            case ToolbarStyle.Office2007:
                                qatBottomAreaBorder = UIElementBorderStyle.Rounded1Etched;
                                break;
                            case ToolbarStyle.ScenicRibbon:
                            case ToolbarStyle.Office2010:
                            case ToolbarStyle.Office2013:
                                qatBottomAreaBorder = UIElementBorderStyle.Solid;
                                break;
                            default:
                                qatBottomAreaBorder = UIElementBorderStyle.Rounded1;
                                break;
                        }
                    }
                    return qatBottomAreaBorder;
                }
            }

            /// <summary>
            /// Adds the QAT height, the top and bottom border widths for the resolved border style
            /// and sides, and the spacing above the area. For example, 22 + 1 + 1 + 1 = 25.
            /// </summary>
            internal int QatBottomAreaHeight
            {
                get
                {
                    if (qatBottomAreaHeight < 0)
                    {
                        int height = QatHeight;
                        UIElementBorderWidths borders = ribbon.CalculateBorderWidths(QatBottomAreaBorderStyle, QatBottomAreaBorderSides);
                        height += borders.Top + borders.Bottom;
                        height += PreQatBottomAreaSpacing;
                        qatBottomAreaHeight = height;
                    }
                    return qatBottomAreaHeight;
                }
            }

            /// <summary>
            /// The width left for tools below the ribbon is the container extent less the left and
            /// right borders of the bottom QAT area.
            /// </summary>
            internal int QatBottomToolWidthAvailable
            {
                get
                {
                    if (qatBottomToolWidthAvailable < 0)
                    {
                        int width = ribbon.RibbonContainerExtent;
                        UIElementBorderWidths borders = ribbon.CalculateBorderWidths(QatBottomAreaBorderStyle, QatBottomAreaBorderSides);
                        width -= borders.Left + borders.Right;
                        qatBottomToolWidthAvailable = width;
                    }
                    return qatBottomToolWidthAvailable;
                }
            }

            /// <summary>
            /// Only a Scenic ribbon drawn without themes overlaps the QAT with the caption area,
            /// and it does so by 2 pixels.
            /// </summary>
            internal int QatCaptionAreaOverlapResolved
            {
                get
                {
                    if (ribbon.Style == RibbonStyle.Scenic && !ribbon.ToolbarsManager.ThemesActive)
                        return 2;
                    return 0;
                }
            }

            /// <summary>
            /// Measured once from the logical size of the QAT's quick customize tool.
            /// </summary>
            internal int QatCustomizeButtonWidth
            {
                get
                {
                    if (qatCustomizeButtonWidth < 0)
                        qatCustomizeButtonWidth = ribbon.QuickAccessToolbar.QuickCustomizeTool.CalculateLogicalSizeOfToolInstance().Width;
                    return qatCustomizeButtonWidth;
                }
            }

            /// <summary>
            /// Computes how much width the QAT tools can use when the QAT sits in the caption area.
            /// It removes the icon, padding and customize button widths, then leaves room for the
            /// caption or the contextual tab captions, whichever is wider. When contextual tabs are
            /// shown, it also stops the QAT before the point where those tabs begin.
            /// </summary>
            internal int QatTopAreaToolWidthAvailable
            {
                get
                {
                    if (qatTopAreaToolWidthAvailable < 0)
                    {
                        int containerExtent = ribbon.RibbonContainerExtent;
                        int available = containerExtent;
                        FileMenuButtonStyle fileMenuStyle = ribbon.FileMenuButtonStyleResolved;
                        if (fileMenuStyle == FileMenuButtonStyle.Orb)
                            available -= ApplicationMenuButtonSize.Width;
                        if (ribbon.IsSystemMenuVisibleInCaption(true))
                            available -= SystemMenuIconSize.Width;

                        int contextualTabsWidth = 0;
                        // int.MaxValue means no contextual tab limit applies, so the final
                        // Math.Min has no effect unless the code below sets a real extent.
                        int leadingTabsExtent = int.MaxValue;
                        Size captionButtonsSize = GetCaptionButtonsSize(true);

                        if (ShowContextualTabGroupCaptions)
                        {
                            Infragistics.Win.UltraWinTabs.TabManager tabManager = ribbon.TabManager;
                            IList visibleTabs = ribbon.Tabs.VisibleTabs;
                            int spacing = tabManager.InterTabSpacingResolved;
                            int contextualCount = 0;

                            // Walks backward from the last visible tab, because contextual tabs
                            // are counted as a trailing run.
                            for (int i = visibleTabs.Count - 1; i >= 0; i--)
                            {
                                Infragistics.Win.UltraWinTabs.ITabItem tab = (Infragistics.Win.UltraWinTabs.ITabItem)visibleTabs[i];
                                if (!tab.Visible)
                                    continue;
                                RibbonTab ribbonTab = tab as RibbonTab;
                                // Stops at the first tab from the end that is neither the designer
                                // add tab nor a tab in a contextual group. The designer add tab is
                                // counted along with the contextual tabs.
                                if (!ReferenceEquals(tab, ribbon.DesignerAddTab) && (ribbonTab == null || ribbonTab.ContextualTabGroup == null))
                                    break;
                                contextualTabsWidth += tabManager.GetTabItemSize(tab).Width;
                                // Spacing is added only between contextual tabs, not before the
                                // first one counted.
                                if (contextualCount > 0)
                                    contextualTabsWidth += spacing;
                                contextualCount++;
                            }

                            // The leading extent is measured only when at least one contextual tab
                            // was found. Otherwise it stays int.MaxValue.
                            if (contextualCount > 0)
                            {
                                int leadingCount = 0;
                                // The leading extent begins with the space before the tabs and the
                                // orb width, and then adds the widths of the ordinary tabs from
                                // the left.
                                leadingTabsExtent = ribbon.TabManager.SpaceBeforeTabsResolved;
                                if (ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                                    leadingTabsExtent += ApplicationMenuButtonSize.Width;

                                for (int i = 0; i < visibleTabs.Count - 1; i++)
                                {
                                    Infragistics.Win.UltraWinTabs.ITabItem tab = (Infragistics.Win.UltraWinTabs.ITabItem)visibleTabs[i];
                                    if (!tab.Visible)
                                        continue;
                                    RibbonTab ribbonTab = tab as RibbonTab;
                                    // Stops at the first contextual tab or the designer add tab,
                                    // which marks where the contextual run begins.
                                    if (ReferenceEquals(tab, ribbon.DesignerAddTab) || (ribbonTab != null && ribbonTab.ContextualTabGroup != null))
                                        break;
                                    leadingTabsExtent += tabManager.GetTabItemSize(tab).Width;
                                    if (spacing > 0 || leadingCount > 0)
                                        leadingTabsExtent += spacing;
                                    leadingCount++;
                                }
                            }
                            // The caption buttons sit beside the contextual tab captions, so their
                            // width joins the width that must stay free.
                            contextualTabsWidth += captionButtonsSize.Width;
                        }

                        // With no contextual tabs, the caption still needs room for the caption
                        // buttons plus the minimum caption text width.
                        int minimumCaptionSpace = captionButtonsSize.Width + MinimumCaptionWidth;
                        // The Fluent style reserves 11 fixed pixels, plus 5 more when the file
                        // menu button is an orb.
                        if (ribbon.Style == RibbonStyle.Fluent)
                        {
                            available -= 9;
                            if (fileMenuStyle == FileMenuButtonStyle.Orb)
                                available -= 5;
                            available -= 2;
                        }
                        // Removes the customize button width plus 3 fixed pixels.
                        available -= QatCustomizeButtonWidth + 1 + 2;
                        // usedWidth is everything taken from the left so far, and it is measured
                        // before the caption reserve is subtracted.
                        int usedWidth = containerExtent - available;
                        available -= Math.Max(minimumCaptionSpace, contextualTabsWidth);
                        // Keeps the QAT from reaching the contextual tabs. For example, with an
                        // extent of 1000, an orb of 40 and a customize button of 12, available is
                        // 945 and usedWidth is 55. A contextual width of 300 makes available 645.
                        // A leading extent of 400 then caps it at 400 - 55 = 345.
                        available = Math.Min(available, leadingTabsExtent - usedWidth);
                        qatTopAreaToolWidthAvailable = available;
                    }
                    return qatTopAreaToolWidthAvailable;
                }
            }

            /// <summary>
            /// Computed on each read. It is 0 when the QAT has no visible tools.
            /// </summary>
            internal int QatExtentOnTop
            {
                get
                {
                    int extent = 0;
                    if (ribbon.QuickAccessToolbar.Tools.ContainsVisibleTools(false))
                    {
                        extent = QatWidthActual;
                        if (ribbon.Style == RibbonStyle.Fluent)
                        {
                            // Fluent adds 11 pixels and an orb adds 12. For example, a QAT width
                            // of 120 under Fluent with an orb gives 143.
                            extent += 9;
                            extent += 2;
                        }
                        if (ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.Orb)
                            extent += 12;
                    }
                    return extent;
                }
            }

            internal int QatHeight
            {
                get
                {
                    // Calculated once with CalculateHeight(false) on the QAT, which gives the QAT
                    // height with all of its tools.
                    if (qatHeightForAllTools < 0)
                        qatHeightForAllTools = ribbon.QuickAccessToolbar.CalcHeight(false);
                    return qatHeightForAllTools;
                }
            }

            internal int QatWidthActual
            {
                get
                {
                    if (qatWidthActual < 0)
                    {
                        // AdjustQatWidthIfNecessary runs before the width is read, so the cached
                        // value is the width after any adjustment.
                        AdjustQatWidthIfNecessary();
                        qatWidthActual = ribbon.QuickAccessToolbar.Width;
                        UltraToolbarsManager manager = ribbon.ToolbarsManager;
                        // Records the manager's tool layout version at the moment the width is
                        // cached.
                        if (manager != null)
                            toolsLayoutVersion = manager.ToolLayoutVersion;
                    }
                    return qatWidthActual;
                }
            }

            internal int ScenicApplicationMenuButtonWidth
            {
                get
                {
                    // With no tab area element for this ribbon, the width is estimated by
                    // measuring "WWWW" in the tab metrics font. That font is created for the
                    // measurement and disposed afterward.
                    if (cachedScenicApplicationMenuButtonWidth < 0)
                    {
                        RibbonTabAreaUIElement tabAreaElement = ribbon.GetRibbonElement(typeof(RibbonTabAreaUIElement)) as RibbonTabAreaUIElement;
                        if (tabAreaElement == null || tabAreaElement.Ribbon != ribbon)
                        {
                            using (Font font = ribbon.CreateTabMetricsFont())
                            {
                                AppearanceData appearance = new AppearanceData();
                                cachedScenicApplicationMenuButtonWidth = ribbon.ToolbarsManager.MeasureString(ref appearance, font, "WWWW").Width;
                            }
                        }
                        else if (cachedScenicApplicationMenuButtonWidth < 0)
                        {
                            // When the ribbon has its own tab area element, that element is asked
                            // to calculate the width of the tab-shaped file menu button, and the
                            // getter then returns whatever the field holds.
                            tabAreaElement.CalculateWidthOfTabShappedFileMenuButton();
                        }
                        // Clearing the cached tab area size makes MaxAvailableTabAreaSize
                        // recompute, because it depends on this width. The setter does the same.
                        maxAvailableTabAreaSize = Size.Empty;
                    }
                    return cachedScenicApplicationMenuButtonWidth;
                }
                set
                {
                    cachedScenicApplicationMenuButtonWidth = value;
                    maxAvailableTabAreaSize = Size.Empty;
                }
            }

            internal bool ShowContextualTabGroupCaptions
            {
                get
                {
                    // This check runs before the cache is read, so with no visible contextual
                    // groups the result is always false and nothing is cached.
                    if (ribbon.ContextualTabGroups.VisibleTabGroupsCount == 0)
                        return false;
                    if (showContextualTabGroupCaptions == DefaultableBoolean.Default)
                    {
                        // Contextual group captions are shown only when the minimum tab extent
                        // fits in the available tab area and the ribbon area is not hidden. The
                        // decision is cached as True or False.
                        if (MinimumTabItemExtent <= MaxAvailableTabAreaSize.Width && !HideRibbonArea)
                            showContextualTabGroupCaptions = DefaultableBoolean.True;
                        else
                            showContextualTabGroupCaptions = DefaultableBoolean.False;
                    }
                    return showContextualTabGroupCaptions == DefaultableBoolean.True;
                }
            }

            internal bool HideRibbonArea
            {
                get
                {
                    // Decided once from ShouldHideRibbonArea using the size of the containing
                    // form, and cached as True or False.
                    if (hideRibbonArea == DefaultableBoolean.Default)
                    {
                        if (ShouldHideRibbonArea(ribbon.ContainingFormSize))
                            hideRibbonArea = DefaultableBoolean.True;
                        else
                            hideRibbonArea = DefaultableBoolean.False;
                    }
                    return hideRibbonArea == DefaultableBoolean.True;
                }
            }

            internal int SmallGroupToolHeight
            {
                get
                {
                    // Calculated once with CalculateGroupToolHeight(false), the small tool
                    // variant.
                    if (smallGroupToolHeight < 0)
                        smallGroupToolHeight = CalculateGroupToolHeight(false);
                    return smallGroupToolHeight;
                }
            }

            /// <summary>
            /// Pads the system small icon size by 4 pixels in each dimension, so 16x16 becomes
            /// 20x20. It is static and reads SystemInformation on each call.
            /// </summary>
            internal static Size SystemMenuIconSize
            {
                get
                {
                    Size size = SystemInformation.SmallIconSize;
                    size.Width += 4;
                    size.Height += 4;
                    return size;
                }
            }

            internal int TabAreaHeight
            {
                get
                {
                    // Without a visible tab page, the tab area is only the tab item row.
                    int height = TabItemAreaElementHeight;
                    if (ribbon.IsTabPageVisibleInTabArea)
                    {
                        // Adds the page height less the overlap where the page and the tabs share
                        // a border, plus 1 pixel. For example, 24 + 100 - 1 + 1 = 124.
                        height += TabPageHeight;
                        height -= TabPageVerticalOverlap;
                        height += 1;
                    }
                    return height;
                }
            }

            /// <summary>
            /// Office2010 and Office2013 use no horizontal inset, and every other style uses 1.
            /// </summary>
            internal int TabAreaInsetHorizontal
            {
                get
                {
                    switch (ribbon.Style)
                    {
                        case RibbonStyle.Fluent:
                        case RibbonStyle.Scenic:
                            return 1;
                        case RibbonStyle.Office2010:
                        case RibbonStyle.Office2013:
                            return 0;
                        default:
                            return 1;
                    }
                }
            }

            /// <summary>
            /// Only the Rounded1 and Rounded4 page borders add border width to the inset. The style
            /// inset from TabAreaInsetHorizontal is added in every case.
            /// </summary>
            internal int TabItemAreaHorizontalInsetExpanded
            {
                get
                {
                    if (tabItemAreaHorizontalInsetExpanded < 0)
                    {
                        UIElementBorderStyle borderStyle = TabPageBorderStyle;
                        if (borderStyle == UIElementBorderStyle.Rounded1 || borderStyle == UIElementBorderStyle.Rounded4)
                        {
                            UIElementBorderWidths borders = ribbon.CalculateBorderWidths(TabPageBorderStyle);
                            tabItemAreaHorizontalInsetExpanded = borders.Left + borders.Top;
                        }
                        else
                        {
                            tabItemAreaHorizontalInsetExpanded = 0;
                        }
                        tabItemAreaHorizontalInsetExpanded += TabAreaInsetHorizontal;
                    }
                    return tabItemAreaHorizontalInsetExpanded;
                }
            }

            internal int TabItemAreaElementHeight
            {
                get
                {
                    // A hidden tab item area has no height. This value is not cached and is
                    // computed on each read.
                    if (ribbon.TabItemAreaDisplayStyleResolved == Infragistics.Win.UltraWinToolbars.TabItemAreaDisplayStyle.Hidden)
                        return 0;

                    int height = ribbon.TabManager.TabAreaSize.Height;
                    // When the tab item toolbar is visible, the row is at least as tall as that
                    // toolbar.
                    if (ribbon.IsTabItemToolbarVisible)
                        height = Math.Max(height, TabItemToolbarHeight);

                    int paddingTop = CaptionAreaPaddingTopResolved;
                    FileMenuButtonStyle fileMenuStyle = ribbon.FileMenuButtonStyleResolved;
                    if (fileMenuStyle == FileMenuButtonStyle.Orb)
                    {
                        // The caption area and tab row together must fit the orb plus the top
                        // padding plus 4 pixels. For example, with an orb height of 40, a caption
                        // height of 24 and padding of 4, 48 is needed. A row of 20 gives 44, which
                        // is too small, so the row becomes 40 - (24 - 8) = 24.
                        if (height + CaptionAreaHeight < ApplicationMenuButtonSize.Height + paddingTop + 4)
                            height = ApplicationMenuButtonSize.Height - (CaptionAreaHeight - (paddingTop + 4));
                    }
                    // A tab-shaped file menu button needs a row at least 23 pixels tall.
                    if (fileMenuStyle == FileMenuButtonStyle.TabShaped)
                        height = Math.Max(height, 23);
                    return height;
                }
            }

            internal int TabItemToolbarWidth
            {
                get { return ribbon.TabItemToolbar.Width; }
            }

            internal int TabItemToolbarHeight
            {
                get { return ribbon.TabItemToolbar.Height; }
            }

            /// <summary>
            /// Resolved once from the tab style, with some cases also depending on the toolbar
            /// style or high contrast. Styles without a case take the border style from the tab
            /// manager.
            /// </summary>
            internal UIElementBorderStyle TabPageBorderStyle
            {
                get
                {
                    if (tabPageBorderStyle == UIElementBorderStyle.Default)
                    {
                        switch (TabStyle)
                        {
                            case Infragistics.Win.UltraWinTabs.TabStyle.PropertyPage2003:
                                if (ribbon.ToolbarsManager.StyleResolved == ToolbarStyle.Office2003)
                                    tabPageBorderStyle = UIElementBorderStyle.Rounded1;
                                else
                                    tabPageBorderStyle = ribbon.TabManager.TabPageBorderStyle;
                                break;
                            case Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2005:
                                tabPageBorderStyle = UIElementBorderStyle.Rounded1;
                                break;
                            case Infragistics.Win.UltraWinTabs.TabStyle.Office2007Ribbon:
                                // Office2007Ribbon tabs use Solid under ScenicRibbon or high
                                // contrast, and Rounded4 otherwise.
                                if (ribbon.ToolbarsManager.StyleResolved == ToolbarStyle.ScenicRibbon)
                                    tabPageBorderStyle = UIElementBorderStyle.Solid;
                                else if (Utilities.IsHighContrast)
                                    tabPageBorderStyle = UIElementBorderStyle.Solid;
                                else
                                    tabPageBorderStyle = UIElementBorderStyle.Rounded4;
                                break;
                            case Infragistics.Win.UltraWinTabs.TabStyle.Office2010Ribbon:
                                tabPageBorderStyle = UIElementBorderStyle.Solid;
                                break;
                            default:
                                tabPageBorderStyle = ribbon.TabManager.TabPageBorderStyle;
                                break;
                        }
                    }
                    return tabPageBorderStyle;
                }
            }

            /// <summary>
            /// Adds the group tool area, the default group caption, the top and bottom group
            /// borders, 2 fixed pixels, and the top and bottom page borders. For example, 66 + 17 +
            /// 1 + 1 + 2 + 1 + 1 = 89.
            /// </summary>
            internal int TabPageHeight
            {
                get
                {
                    if (tabPageHeight < 0)
                    {
                        int height = GroupToolAreaHeight;
                        height += DefaultGroupCaptionHeight;
                        UIElementBorderWidths groupBorders = ribbon.GetGroupBorderWidths();
                        height += groupBorders.Top + groupBorders.Bottom;
                        height += 2;
                        UIElementBorderWidths pageBorders = ribbon.CalculateBorderWidths(TabPageBorderStyle);
                        height += pageBorders.Top + pageBorders.Bottom;
                        tabPageHeight = height;
                    }
                    return tabPageHeight;
                }
            }

            internal int TabPageVerticalOverlap
            {
                get
                {
                    if (tabPageVerticalOverlap < 0)
                    {
                        // When the tab item area is hidden, this returns 0 without caching, so the
                        // check runs again on the next read.
                        if (ribbon.TabItemAreaDisplayStyleResolved == Infragistics.Win.UltraWinToolbars.TabItemAreaDisplayStyle.Hidden)
                            return 0;

                        int overlap;
                        // Known border styles overlap by a fixed amount. Any other border style
                        // overlaps by the width of its top border alone.
                        switch (TabPageBorderStyle)
                        {
                            case UIElementBorderStyle.Solid:
                            case UIElementBorderStyle.RaisedSoft:
                            case UIElementBorderStyle.Rounded1:
                            case UIElementBorderStyle.Rounded4:
                                overlap = 1;
                                break;
                            case UIElementBorderStyle.Raised:
                                overlap = 2;
                                break;
                            default:
                                overlap = ribbon.CalculateBorderWidths(TabPageBorderStyle, Border3DSide.Top).Top;
                                break;
                        }
                        tabPageVerticalOverlap = overlap;
                    }
                    return tabPageVerticalOverlap;
                }
            }

            /// <summary>
            /// Maps the toolbar style to a tab style on first read. Office2013 uses Flat, and any
            /// style without a case uses Office2007Ribbon.
            /// </summary>
            internal Infragistics.Win.UltraWinTabs.TabStyle TabStyle
            {
                get
                {
                    if (tabStyle == Infragistics.Win.UltraWinTabs.TabStyle.Default)
                    {
                        switch (ribbon.ToolbarsManager.StyleResolved)
                        {
                            case ToolbarStyle.Standard:
                                tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.PropertyPage;
                                break;
                            case ToolbarStyle.Office2003:
                                tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.PropertyPage2003;
                                break;
                            case ToolbarStyle.VisualStudio2005:
                                tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2005;
                                break;
                            case ToolbarStyle.OfficeXP:
                                tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio;
                                break;
                            case ToolbarStyle.Office2010:
                                tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.Office2010Ribbon;
                                break;
                            case ToolbarStyle.Office2013:
                                tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.Flat;
                                break;
                            default:
                                tabStyle = Infragistics.Win.UltraWinTabs.TabStyle.Office2007Ribbon;
                                break;
                        }
                    }
                    return tabStyle;
                }
            }

            /// <summary>
            /// Returns fixed values: a separator width of 4, with a padding of 2 and a Solid border
            /// passed back through the out parameters.
            /// </summary>
            internal static int GetGroupSeparatorWidthOffice2010(out int padding, out UIElementBorderStyle borderStyle)
            {
                borderStyle = UIElementBorderStyle.Solid;
                padding = 2;
                return 4;
            }

            /// <summary>
            /// Computed on each read. The ScenicRibbon, Office2010 and Office2013 toolbar styles
            /// put no spacing above the bottom QAT area, and all other styles use 1 pixel.
            /// </summary>
            internal int PreQatBottomAreaSpacing
            {
                get
                {
                    switch (ribbon.ToolbarsManager.StyleResolved)
                    {
                        case ToolbarStyle.ScenicRibbon:
                        case ToolbarStyle.Office2010:
                        case ToolbarStyle.Office2013:
                            return 0;
                        default:
                            return 1;
                    }
                }
            }
        }
    }
}
