/*
 * Computes the layout values that tab drawing, paging and scrolling rely on: border widths for
 * each tab style and orientation, the size of each visible tab, and which tab starts, ends or lies
 * in the visible part of the tab strip. Per-tab results are kept in a TabItemMetrics object stored
 * in the tab's Tag and are reused while its metricsVersion still equals the manager's
 * metricsVersion. The paging, in-view and first-displayed searches walk the provider's Tabs list,
 * skip hidden tabs, and subtract each tab's DisplaySize plus InterTabSpacingResolved from the area
 * returned by GetTabArea; in multi-row styles they step by row number instead. GetTabArea and
 * GetTabItemMetrics call VerifyMetrics first, so cached fields such as cachedAvailableTabAreaSize
 * are refreshed before they are read. InitializeFirstDisplayedTabItem changes
 * firstDisplayedTabItem, raises the TabScrolling and TabScrolled events, and calls
 * InitializeScrollBar to set the scroll bar's range to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.IGControls;
namespace Infragistics.Win.UltraWinTabs
{
    public partial class TabManager : SubObjectBase, IToolTipItem
    {
        /// <summary>
        /// Returns per-side border widths for the resolved tab style. PropertyPage2003 uses button
        /// border widths, PropertyPage sets only the sides in TabBorderSides, and the
        /// Office2007Ribbon, Office2003, VisualStudio2005Rounded and Chrome styles set fixed widths
        /// by orientation. Every other style falls through to the border widths of BaseBorderStyle.
        /// </summary>
        private UIElementBorderWidths CalculateTabBorderWidths()
        {
            TabStyle tabStyle = StyleResolved;
            switch (tabStyle)
            {
                case TabStyle.PropertyPage2003:
                    {
                        UIElementButtonStyle tabButtonStyle = TabButtonStyleResolved;
                        return DrawUtility.CalculateButtonBorderWidths(tabButtonStyle, UIElementButtonState.Normal, TabBorderSides, null, true);
                    }

                case TabStyle.PropertyPage:
                    {
                        Border3DSide borderSides = TabBorderSides;
                        UIElementBorderWidths widths = new UIElementBorderWidths();
                        bool vertical = IsVerticalTab;
                        // The 8-pixel width goes on the two sides that run across the tab's
                        // length. A horizontal tab with all four sides gets Left = Right = 8 and
                        // Top = Bottom = 1; a vertical tab gets the reverse.
                        int horizontalBorderWidth = vertical ? 1 : 8;
                        int verticalBorderWidth = vertical ? 8 : 1;
                        if ((borderSides & Border3DSide.Left) != 0)
                        {
                            widths.Left = horizontalBorderWidth;
                        }

                        if ((borderSides & Border3DSide.Right) != 0)
                        {
                            widths.Right = horizontalBorderWidth;
                        }

                        if ((borderSides & Border3DSide.Top) != 0)
                        {
                            widths.Top = verticalBorderWidth;
                        }

                        if ((borderSides & Border3DSide.Bottom) != 0)
                        {
                            widths.Bottom = verticalBorderWidth;
                        }

                        return widths;
                    }

                case TabStyle.Office2007Ribbon:
                    {
                        UIElementBorderWidths widths = new UIElementBorderWidths();
                        TabOrientation tabOrientation = TabOrientationResolved;
                        // One side gets 5 pixels and its two neighbouring sides get 1, which side
                        // depending on orientation; the remaining side stays 0. For example,
                        // Bottom gives Left = Right = 1 and Bottom = 5, and the default case gives
                        // Left = Right = 1 and Top = 5.
                        switch (tabOrientation)
                        {
                            case TabOrientation.Bottom:
                            case TabOrientation.LeftJustified:
                                {
                                    int horizWidth = 1;
                                    widths.Right = widths.Left = horizWidth;
                                    widths.Bottom = 5;
                                    break;
                                }

                            case TabOrientation.RightJustified:
                            case TabOrientation.LeftBottom:
                                {
                                    int vertWidth = 1;
                                    widths.Bottom = widths.Top = vertWidth;
                                    widths.Left = 5;
                                    break;
                                }

                            case TabOrientation.LeftUp:
                            case TabOrientation.RightBottom:
                                {
                                    int vertWidth = 1;
                                    widths.Bottom = widths.Top = vertWidth;
                                    widths.Right = 5;
                                    break;
                                }

                            default:
                                {
                                    int horizWidth = 1;
                                    widths.Right = widths.Left = horizWidth;
                                    widths.Top = 5;
                                    break;
                                }
                        }

                        return widths;
                    }

                case TabStyle.Office2003:
                    {
                        UIElementBorderWidths widths = new UIElementBorderWidths();
                        // This width depends on the row height, and the cast cuts off any fraction
                        // before 2 is added. Each orientation puts it on one side, with 2 and 3 on
                        // two of the other sides; the default case gives Top = 2, Right = 3, Left
                        // = this width and Bottom = 0.
                        int tipWidth = (int)TabUtilities.CalculatePropertyPage2003TabWidth(cachedTabRowHeight) + 2;
                        TabOrientation tabOrientation = TabOrientationResolved;
                        switch (tabOrientation)
                        {
                            case TabOrientation.Right:
                                widths.Top = 2;
                                widths.Left = 3;
                                widths.Right = tipWidth;
                                break;
                            case TabOrientation.Bottom:
                                widths.Bottom = 2;
                                widths.Right = 3;
                                widths.Left = tipWidth;
                                break;
                            case TabOrientation.LeftJustified:
                                widths.Bottom = 2;
                                widths.Left = 3;
                                widths.Right = tipWidth;
                                break;
                            case TabOrientation.RightJustified:
                                widths.Left = 2;
                                widths.Bottom = 3;
                                widths.Top = tipWidth;
                                break;
                            case TabOrientation.LeftBottom:
                                widths.Left = 2;
                                widths.Top = 3;
                                widths.Bottom = tipWidth;
                                break;
                            case TabOrientation.LeftUp:
                                widths.Right = 2;
                                widths.Bottom = 3;
                                widths.Top = tipWidth;
                                break;
                            case TabOrientation.RightBottom:
                                widths.Right = 2;
                                widths.Top = 3;
                                widths.Bottom = tipWidth;
                                break;
                            default:
                                widths.Top = 2;
                                widths.Right = 3;
                                widths.Left = tipWidth;
                                break;
                        }

                        return widths;
                    }

                // Same layout by orientation as the Office2007Ribbon case, but with 2-pixel sides
                // and a 3-pixel main side.
                case TabStyle.VisualStudio2005Rounded:
                case TabStyle.Chrome:
                    {
                        UIElementBorderWidths widths = new UIElementBorderWidths();
                        TabOrientation tabOrientation = TabOrientationResolved;
                        switch (tabOrientation)
                        {
                            case TabOrientation.Bottom:
                            case TabOrientation.LeftJustified:
                                {
                                    int horizWidth = 2;
                                    widths.Right = widths.Left = horizWidth;
                                    widths.Bottom = 3;
                                    break;
                                }

                            case TabOrientation.RightJustified:
                            case TabOrientation.LeftBottom:
                                {
                                    int vertWidth = 2;
                                    widths.Bottom = widths.Top = vertWidth;
                                    widths.Left = 3;
                                    break;
                                }

                            case TabOrientation.LeftUp:
                            case TabOrientation.RightBottom:
                                {
                                    int vertWidth = 2;
                                    widths.Bottom = widths.Top = vertWidth;
                                    widths.Right = 3;
                                    break;
                                }

                            default:
                                {
                                    int horizWidth = 2;
                                    widths.Right = widths.Left = horizWidth;
                                    widths.Top = 3;
                                    break;
                                }
                        }

                        return widths;
                    }
            }

            // Reached by any style that has no case above.
            UIElementBorderStyle tabBorderStyle = BaseBorderStyle;
            return DrawUtility.CalculateBorderWidths(tabBorderStyle, TabBorderSides);
        }

        /// <summary>
        /// Fills in the TabItemMetrics for one visible tab: its alignments, image size, text size
        /// and the resulting TotalSize, OriginalDisplaySize and DisplaySize. A fixed width skips
        /// all measuring; otherwise the sizes are measured, clamped to the max and min widths, and
        /// stamped with metricsVersion so a later call can reuse them. Null or hidden tabs are left
        /// untouched.
        /// </summary>
        private void CalculateTabMetrics(ITabItem tab, bool vertical, Size imageSize, Graphics g, Size buttonSize)
        {
            if (tab == null || !tab.Visible)
            {
                return;
            }

            TabItemMetrics tabItemMetrics = GetTabItemMetrics(tab);
            // The row number is reset to 1 on every call, including when the cached sizes are
            // reused.
            tabItemMetrics.TabRowNumber = 1;
            tabItemMetrics.FixedWidth = tab.FixedWidth;
            // A FixedWidth below 1 on the tab means the tab has none, so the manager-wide fixed
            // width applies when cachedIsFixedSize is set.
            if (tabItemMetrics.FixedWidth < 1 && cachedIsFixedSize)
            {
                tabItemMetrics.FixedWidth = cachedFixedSize.Width;
            }

            if (tabItemMetrics.FixedWidth > 0)
            {
                if (vertical)
                {
                    // Width here means the length along the strip, so vertical tabs swap it into
                    // Height. With FixedWidth 80 and row height 20, a vertical tab becomes 20x80
                    // and a horizontal tab becomes 80x20.
                    tabItemMetrics.OriginalDisplaySize = new Size(cachedTabRowHeight, tabItemMetrics.FixedWidth);
                }
                else
                {
                    tabItemMetrics.OriginalDisplaySize = new Size(tabItemMetrics.FixedWidth, cachedTabRowHeight);
                }

                tabItemMetrics.TotalSize = tabItemMetrics.OriginalDisplaySize;
                tabItemMetrics.DisplaySize = tabItemMetrics.OriginalDisplaySize;
            }
            else
            {
                // Reuses the earlier measurement only when the version matches and both HasImage
                // and HasText have been worked out. TotalSize and DisplaySize are reset from
                // OriginalDisplaySize, which undoes any change made to them since.
                if (tabItemMetrics.metricsVersion == metricsVersion && tabItemMetrics.HasImage != DefaultableBoolean.Default && tabItemMetrics.HasText != DefaultableBoolean.Default)
                {
                    tabItemMetrics.TotalSize = tabItemMetrics.OriginalDisplaySize;
                    tabItemMetrics.DisplaySize = tabItemMetrics.OriginalDisplaySize;
                    return;
                }

                AppearanceData appData = new AppearanceData();
                AppearancePropFlags requestFlags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign | AppearancePropFlags.Image;
                tab.ResolveAppearance(TabState.Normal, ref appData, ref requestFlags);
                tabItemMetrics.ImageHAlign = appData.ImageHAlign;
                tabItemMetrics.ImageVAlign = appData.ImageVAlign;
                tabItemMetrics.TextHAlign = appData.TextHAlign;
                tabItemMetrics.TextVAlign = appData.TextVAlign;
                bool verticalText = IsVerticalText;
                bool rotatedText = IsRotatedText;
                // Alignments are translated in the same way for text and image, so both follow the
                // vertical or rotated text direction.
                TranslateAlignment(ref tabItemMetrics.TextHAlign, ref tabItemMetrics.TextVAlign, verticalText, rotatedText);
                TranslateAlignment(ref tabItemMetrics.ImageHAlign, ref tabItemMetrics.ImageVAlign, verticalText, rotatedText);
                tabItemMetrics.ImageSize = tab.ImageSize;
                // An empty image size counts as no image.
                tabItemMetrics.HasImage = (tabItemMetrics.ImageSize.IsEmpty ? DefaultableBoolean.False : DefaultableBoolean.True);
                if (tabItemMetrics.HasImage == DefaultableBoolean.True)
                {
                    // Always forces the image to the shared image size. OnlyWhenNeeded replaces
                    // both dimensions if either one is too large: a 32x16 image with a 16x16 limit
                    // becomes 16x16, while a 16x16 image stays as it is. Any other setting keeps
                    // the tab's own image size.
                    switch (tabProvider.ScaleImages)
                    {
                        case ScaleImage.Always:
                            {
                                tabItemMetrics.ImageSize = imageSize;
                                break;
                            }

                        case ScaleImage.OnlyWhenNeeded:
                            {
                                if (imageSize.Width < tabItemMetrics.ImageSize.Width || imageSize.Height < tabItemMetrics.ImageSize.Height)
                                {
                                    tabItemMetrics.ImageSize = imageSize;
                                }

                                break;
                            }
                    }
                }

                // Text is measured again when the version changed or HasText is still Default.
                // When the version matches and HasText is already known (only HasImage was
                // Default), the earlier TextSize is kept.
                if (tabItemMetrics.metricsVersion != metricsVersion || (tabItemMetrics.HasText == DefaultableBoolean.Default))
                {
                    string tabText = tab.Text;
                    tabItemMetrics.HasText = (tabText == null || tabText.Length <= 0) ? DefaultableBoolean.False : DefaultableBoolean.True;
                    if (tabText != null && tabText.Length > 0)
                    {
                        Size size;
                        if (g != null)
                        {
                            size = ImageAndTextUIElement.CalculateTextSize(tabText, tabProvider.HotkeyPrefix, verticalText, g, MetricsFont, ref appData, null, false, cachedDrawStringFlags | (rotatedText ? GdiDrawStringFlags.RTL : 0));
                        }
                        else
                        {
                            // With no Graphics, a placeholder of 100 by the font height is used.
                            // It is swapped once for vertical text and once more for rotated text,
                            // so when both are set it ends up in its original orientation.
                            size = new Size(100, MetricsFont.Height);
                            if (verticalText)
                            {
                                int swap = size.Width;
                                size.Width = size.Height;
                                size.Height = swap;
                            }

                            if (rotatedText)
                            {
                                int swap = size.Width;
                                size.Width = size.Height;
                                size.Height = swap;
                            }
                        }

                        // Adds 2 pixels along the direction the text runs: height for vertical
                        // text, width otherwise.
                        if (verticalText)
                        {
                            size.Height += 2;
                        }
                        else
                        {
                            size.Width += 2;
                        }

                        tabItemMetrics.TextSize = size;
                    }
                }

                // Clears any TextSize left over from an earlier measurement when the tab now has
                // no text.
                if (tabItemMetrics.HasText == DefaultableBoolean.False)
                {
                    tabItemMetrics.TextSize = Size.Empty;
                }

                ContentAlignment alignment = AppearanceData.ContentAlignmentFromHVAlign(tabItemMetrics.ImageHAlign, tabItemMetrics.ImageVAlign);
                // A close button size is passed in for the whole strip; it is dropped for a tab
                // whose resolved close button visibility is Never, so no space is kept for it.
                if (!buttonSize.IsEmpty)
                {
                    TabCloseButtonVisibility closeButtonVisibility = GetCloseButtonVisibilityResolved(tab);
                    if (closeButtonVisibility == TabCloseButtonVisibility.Never)
                    {
                        buttonSize = Size.Empty;
                    }
                }

                Size size2;
                // StateButtons tabs are measured as borderless toggle buttons and other styles as
                // plain image-and-text content. Both paths then go through touch-mode adjustment,
                // button size and padding, and tab borders.
                if (StyleResolved == TabStyle.StateButtons)
                {
                    size2 = GetTabButtonSize(null, tabItemMetrics.ImageSize, tabItemMetrics.TextSize, alignment, buttonSize);
                }
                else
                {
                    size2 = GetTabItemSize(null, tabItemMetrics.ImageSize, tabItemMetrics.TextSize, alignment, buttonSize);
                }

                // A MaxTabWidth of 0 means no maximum. The cap applies to the length along the
                // strip: width for horizontal tabs, height for vertical ones.
                int maxWidth = tabProvider.MaxTabWidth;
                if (maxWidth != 0)
                {
                    if (!vertical && size2.Width > maxWidth)
                    {
                        size2.Width = maxWidth;
                    }
                    else if (vertical && size2.Height > maxWidth)
                    {
                        size2.Height = maxWidth;
                    }
                }

                // The minimum is applied after the maximum, so it wins when the two conflict. With
                // a max of 50 and a min of 60, a 70-pixel tab ends up 60.
                int minWidth = MinTabWidthResolved;
                if (!vertical && size2.Width < minWidth)
                {
                    size2.Width = minWidth;
                }
                else if (vertical && size2.Height < minWidth)
                {
                    size2.Height = minWidth;
                }

                // A fixed height, when set, overrides the measured thickness of the tab across the
                // strip: height for horizontal tabs, width for vertical ones.
                if (cachedFixedSize.Height > 0)
                {
                    if (vertical)
                    {
                        size2.Width = cachedFixedSize.Height;
                    }
                    else
                    {
                        size2.Height = cachedFixedSize.Height;
                    }
                }

                tabItemMetrics.TotalSize = size2;
                tabItemMetrics.OriginalDisplaySize = size2;
                tabItemMetrics.DisplaySize = size2;
                // Stamping the version is what lets the next call take the cached path above.
                tabItemMetrics.metricsVersion = metricsVersion;
            }
        }

        /// <summary>
        /// Clears the tab list context menu. Tab entries lose their images, and unless imagesOnly
        /// is true every item is unhooked, removed and disposed. In both modes the cached menu
        /// images are disposed and the cache is emptied, but only when the menu exists.
        /// </summary>
        private void DisposeTabListMenuItems(bool imagesOnly)
        {
            ContextMenu cm = tabListContextMenu;
            if (cm != null)
            {
                int i;
                // Runs from the end of the list so that RemoveAt does not shift the items still to
                // be visited.
                for (i = cm.MenuItems.Count - 1; i >= 0; i--)
                {
                    MenuItem m = cm.MenuItems[i];
                    IGMenuItem igm = m as IGMenuItem;
                    if (igm != null && igm.Tag is ITabItem)
                    {
                        // Images are detached from the items before the cached images are disposed
                        // below.
                        igm.Image = null;
                    }

                    if (!imagesOnly)
                    {
                        m.Click -= this.TabListContextMenuClickEventHandler;
                        cm.MenuItems.RemoveAt(i);
                        m.Dispose();
                    }
                }

                if (this.tabListMenuItemImages != null)
                {
                    foreach (Image image in this.tabListMenuItemImages.Values)
                    {
                        image.Dispose();
                    }

                    this.tabListMenuItemImages.Clear();
                }
            }
        }

        /// <summary>
        /// Finds the tab that should lead the next page, or null if the walk runs off the end.
        /// Multi-row styles move forward VisibleTabRowCount rows; single-row styles use up the
        /// available length tab by tab.
        /// </summary>
        private ITabItem GetFirstVisibleTabOnNextPage(ITabItem startingTab)
        {
            ITabItem tab = null;
            if (IsMultiRowTabStyle)
            {
                tab = startingTab;
                int n = VisibleTabRowCount;
                while (tab != null && n > 0)
                {
                    tab = GetFirstTabOnNextRow(tab);
                    n--;
                }
            }
            else
            {
                Size availableSize = GetTabArea();
                tab = startingTab;
                bool vertical = IsVerticalTab;
                int interTabSpacing = InterTabSpacingResolved;
                int index = 0;
                while (tab != null)
                {
                    TabItemMetrics metrics = GetTabItemMetrics(tab);
                    if (vertical)
                    {
                        availableSize.Height -= metrics.DisplaySize.Height;
                        // The first tab that exhausts the remaining length is returned, even if it
                        // is partly visible. The index > 0 check makes sure at least one tab is
                        // passed over, even when the first tab alone is longer than the area. With
                        // an area of 100, tabs of 40 and no spacing, the third tab is returned:
                        // 100 - 40 - 40 - 40 = -20.
                        if (availableSize.Height <= 0 && index > 0)
                        {
                            break;
                        }

                        availableSize.Height -= interTabSpacing;
                    }
                    else
                    {
                        availableSize.Width -= metrics.DisplaySize.Width;
                        if (availableSize.Width <= 0 && index > 0)
                        {
                            break;
                        }

                        availableSize.Width -= interTabSpacing;
                    }

                    index++;
                    tab = GetNextVisibleTabItem(tab);
                }
            }

            return tab;
        }

        /// <summary>
        /// Finds the tab that should lead the previous page when startingTab currently leads. It
        /// walks back from the tab just before startingTab for as long as the next earlier tab
        /// still fits. It returns null when startingTab has no earlier visible tab.
        /// </summary>
        private ITabItem GetFirstVisibleTabOnPreviousPage(ITabItem startingTab)
        {
            ITabItem tab = null;
            if (IsMultiRowTabStyle)
            {
                tab = startingTab;
                int n = VisibleTabRowCount;
                while (tab != null && n > 0)
                {
                    tab = GetFirstTabOnPreviousRow(tab);
                    n--;
                }
            }
            else
            {
                Size availableArea = GetTabArea();
                tab = GetPreviousVisibleTabItem(startingTab);
                bool vertical = IsVerticalTab;
                int interTabSpacing = InterTabSpacingResolved;
                TabItemMetrics metrics = tab == null ? null : GetTabItemMetrics(tab);
                while (tab != null && metrics != null)
                {
                    ITabItem prevTab = GetPreviousVisibleTabItem(tab);
                    TabItemMetrics pMetrics = prevTab == null ? null : GetTabItemMetrics(prevTab);
                    if (vertical)
                    {
                        availableArea.Height -= metrics.DisplaySize.Height;
                        // The space left after the current tab must be strictly greater than the
                        // earlier tab's length; spacing is taken off only after that check. With
                        // an area of 100 and three 40-pixel tabs A, B, C before startingTab (no
                        // spacing): 100 - 40 = 60 > 40 moves to B, 60 - 40 = 20 <= 40 stops, so B
                        // is returned.
                        if (pMetrics == null || availableArea.Height <= pMetrics.DisplaySize.Height)
                        {
                            break;
                        }

                        availableArea.Height -= interTabSpacing;
                    }
                    else
                    {
                        availableArea.Width -= metrics.DisplaySize.Width;
                        if (pMetrics == null || availableArea.Width <= pMetrics.DisplaySize.Width)
                        {
                            break;
                        }

                        availableArea.Width -= interTabSpacing;
                    }

                    metrics = pMetrics;
                    tab = prevTab;
                }
            }

            return tab;
        }

        /// <summary>
        /// Returns the last visible tab reached from FirstDisplayedTabItem onward, or null if there
        /// is none. Multi-row styles count up to MaxVisibleTabRows rows, treating each change of
        /// row number as one more row. Single-row styles add up lengths until the tab area is
        /// filled.
        /// </summary>
        private ITabItem GetLastTabItemInView(bool excludePartiallyInView)
        {
            Size size = this.GetTabArea();
            int interTabSpacing = this.InterTabSpacingResolved;
            bool vertical = this.IsVerticalTab;
            bool isMultiRow = this.IsMultiRowTabStyle;
            int numRowsToFill = isMultiRow ? this.TabProvider.MaxVisibleTabRows : 1;
            int rowNumber = this.GetTabItemRowNumber(this.FirstDisplayedTabItem);
            int rows = 1;
            int extent = 0;
            ITabItem item = null;
            for (int i = (this.FirstDisplayedTabItem == null) ? 0 : this.FirstDisplayedTabItem.Index; i < this.tabProvider.Tabs.Count; i++)
            {
                ITabItem candidate = this.tabProvider.Tabs[i] as ITabItem;
                if (candidate.Visible)
                {
                    TabItemMetrics tabItemMetrics = this.GetTabItemMetrics(candidate);
                    if (isMultiRow && (tabItemMetrics.TabRowNumber != rowNumber))
                    {
                        if (rows >= numRowsToFill)
                        {
                            break;
                        }

                        rowNumber++;
                        rows++;
                        extent = 0;
                    }

                    // This check applies only to single-row styles. It stops before a tab that
                    // would cross the far edge, so that tab is left out; without the flag, that
                    // tab becomes the result and the loop stops after it.
                    if (excludePartiallyInView && !isMultiRow && ((!vertical && ((size.Width < (extent + tabItemMetrics.DisplaySize.Width)))) || ((vertical && ((size.Height < (extent + tabItemMetrics.DisplaySize.Height)))))))
                    {
                        break;
                    }

                    item = candidate;
                    if (!isMultiRow)
                    {
                        if (vertical)
                        {
                            extent += tabItemMetrics.DisplaySize.Height;
                        }
                        else
                        {
                            extent += tabItemMetrics.DisplaySize.Width;
                        }

                        // A tab that exactly reaches or passes the edge ends the walk, and spacing
                        // is added only when more room remains.
                        if ((!vertical && (size.Width <= extent)) || (vertical && (size.Height <= extent)))
                        {
                            break;
                        }

                        extent += interTabSpacing;
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// Returns the union of the bounds of all TabRowUIElement children of the tab group
        /// element. It returns Rectangle.Empty when there is no group element or no row element.
        /// </summary>
        private Rectangle GetRowArea()
        {
            if (this.tabGroupUIElement == null)
            {
                return Rectangle.Empty;
            }

            bool foundArea = false;
            Rectangle unionArea = Rectangle.Empty;
            foreach (object child in tabGroupUIElement.ChildElements)
            {
                if (child is TabRowUIElement)
                {
                    Rectangle childRect = ((UIElement)child).Rect;
                    if (!foundArea)
                    {
                        foundArea = true;
                        unionArea = childRect;
                    }
                    else
                    {
                        unionArea = Rectangle.Union(unionArea, childRect);
                    }
                }
            }

            return unionArea;
        }

        /// <summary>
        /// Maps a scroll button to a scroll type. The back or forward sense comes from
        /// IsScrollBackButton and the step size from the spin button type, so a back button with
        /// FirstLast gives First. Any other spin button type scrolls one tab.
        /// </summary>
        private ScrollType GetScrollType(ScrollButton direction, SpinButtonTypes spinButtonType)
        {
            bool scrollBack = this.IsScrollBackButton(direction);

            switch (spinButtonType)
            {
                case SpinButtonTypes.FirstLast:
                    return scrollBack ? ScrollType.First : ScrollType.Last;

                case SpinButtonTypes.NextOrPreviousPage:
                    return scrollBack ? ScrollType.PreviousPage : ScrollType.NextPage;
            }

            return scrollBack ? ScrollType.Previous : ScrollType.Next;
        }

        /// <summary>
        /// Builds a no-wrap StringFormat that uses the provider's hotkey prefix and is vertical
        /// when the text is vertical, then measures the text with it.
        /// </summary>
        private Size GetTextSize(string text, Font font, Graphics g)
        {
            StringFormat stringformat = new StringFormat(StringFormatFlags.NoWrap);
            if (IsVerticalText)
            {
                stringformat.FormatFlags |= StringFormatFlags.DirectionVertical;
            }

            stringformat.HotkeyPrefix = tabProvider.HotkeyPrefix;
            return GetTextSize(text, font, g, stringformat);
        }

        private Size GetTextSize(string text, Font font, Graphics g, StringFormat stringformat)
        {
            // Null text, Graphics or format throws ArgumentNullException; the font is not checked
            // here.
            if (text == null || g == null || stringformat == null)
            {
                throw new ArgumentNullException();
            }

            // The measured size is rounded up to whole pixels, so 10.2 x 13.6 becomes 11 x 14. The
            // RTL flag is added for rotated text, in the same way as in CalculateTabMetrics.
            return Size.Ceiling(DrawUtility.MeasureString(g, text, font, PointF.Empty, stringformat, cachedDrawStringFlags | (this.IsRotatedText ? GdiDrawStringFlags.RTL : 0)));
        }

        /// <summary>
        /// Returns the metrics object stored in the tab's Tag, creating and storing one if the Tag
        /// does not hold one; any other object in the Tag is replaced. VerifyMetrics is skipped
        /// while inVerifyMetrics is set, so calls made during verification do not start it again.
        /// </summary>
        private TabItemMetrics GetTabItemMetrics(ITabItem tab)
        {
            TabItemMetrics tabItemMetrics = tab.Tag as TabItemMetrics;
            if (tabItemMetrics == null)
            {
                tabItemMetrics = new TabItemMetrics();
                tab.Tag = tabItemMetrics;
            }

            if (!inVerifyMetrics)
            {
                VerifyMetrics();
            }

            return tabItemMetrics;
        }

        /// <summary>
        /// Size of a non-button tab: image and text content with no border style, then touch-mode
        /// adjustment, then button size and padding, then the cached tab border widths.
        /// </summary>
        private Size GetTabItemSize(ITabItem tab, Size imgSize, Size textSize, ContentAlignment alignment, Size buttonSize)
        {
            UIElementBorderWidths widths = cachedBorderWidths;
            Size size = Infragistics.Win.ImageAndTextUIElement.CalculateImageAndTextSize(imgSize, textSize, Size.Empty, Size.Empty, Size.Empty, false, UIElementBorderStyle.None, TabBorderSides, alignment);
            size = AdjustForTouchMode(size);
            AddButtonSizeAndTabPadding(ref size, buttonSize);
            return AddTabBorders(tab, size, widths);
        }

        /// <summary>
        /// VerifyMetrics runs first so the cached area reflects the current layout.
        /// </summary>
        private Size GetTabArea()
        {
            VerifyMetrics();
            return cachedAvailableTabAreaSize;
        }

        /// <summary>
        /// Same sequence as GetTabItemSize, but the content is measured as a borderless toggle
        /// button, as used by StateButtons tabs.
        /// </summary>
        private Size GetTabButtonSize(ITabItem tab, Size imgSize, Size textSize, ContentAlignment alignment, Size buttonSize)
        {
            UIElementBorderWidths widths = cachedBorderWidths;
            Size size = Infragistics.Win.ImageAndTextUIElement.CalculateButtonImageAndTextSize(imgSize, textSize, Size.Empty, Size.Empty, Size.Empty, false, UIElementButtonStyle.Borderless, UIElementButtonType.Toggle, TabBorderSides, alignment);
            size = AdjustForTouchMode(size);
            AddButtonSizeAndTabPadding(ref size, buttonSize);
            return AddTabBorders(tab, size, widths);
        }

        /// <summary>
        /// Returns the tab's position counted among visible tabs only, or -1 for a null or hidden
        /// tab.
        /// </summary>
        private int GetTabItemVisibleOffset(ITabItem tab)
        {
            VerifyMetrics();
            if (tab == null || !tab.Visible)
            {
                return -1;
            }

            int index = tab.Index;
            int offset = index;
            // When every tab is visible, the position among visible tabs equals the index.
            if (cachedVisibleTabCount == cachedTabCount)
            {
                return offset;
            }

            // An index equal to the tab count is treated as one past the end and mapped to the
            // last visible position.
            if (index == cachedTabCount)
            {
                return cachedVisibleTabCount - 1;
            }

            IList tabs = tabProvider.Tabs;
            ITabItem td = null;
            // Starts from the raw index and subtracts one for each hidden or non-tab entry up to
            // and including it. With tabs 0 visible, 1 hidden and 2 visible, index 2 gives 2 - 1 =
            // 1.
            for (int i = 0; i <= index; i++)
            {
                td = tabs[i] as ITabItem;
                if (td == null || !td.Visible)
                {
                    offset--;
                }
            }

            return offset;
        }

        /// <summary>
        /// Chooses and sets the first displayed tab for the requested tab, raising TabScrolling
        /// (cancelable) before the change and TabScrolled after it. Returns true only when the
        /// first displayed tab actually changed. The finally block refreshes the scroll bar
        /// whenever firstDisplayedTabItem differs from its old value, whichever path is taken.
        /// </summary>
        private bool InitializeFirstDisplayedTabItem(ITabItem tab, ScrollType scrollType, int scrollIncrement, bool fireScrollEvents)
        {
            ITabItem oldFirst = firstDisplayedTabItem;
            try
            {
                if (this.IsMultiRowTabStyle)
                {
                    int row = GetTabItemRowNumber(tab);
                    switch (this.MultiRowSelectionStyleResolved)
                    {
                        case MultiRowSelectionStyle.ScrollRow:
                        case MultiRowSelectionStyle.ScrollRowWrap:
                            // The above are the only scrolling row based selection styles update the first displayed tab item
                            break;
                        default:
                            {
                                // For styles other than the row-scrolling ones, the row is pulled
                                // back so the last page of rows is full. With 5 rows, 2 visible
                                // and row 5 requested, 5 + 2 - 1 = 6 > 5, so row 4 becomes the
                                // first row.
                                if ((row + this.cachedTabRowsVisible - 1) > this.cachedTabRowsTotal)
                                {
                                    row = (this.cachedTabRowsTotal + 1) - this.cachedTabRowsVisible;
                                }
                            }

                            break;
                    }

                    tab = GetFirstVisibleTabOnRow(row);
                }
                else
                {
                    Size size = this.GetTabArea();
                    int interTabSpacing = this.InterTabSpacingResolved;
                    bool vertical = this.IsVerticalTab;
                    int remaining = vertical ? size.Height : size.Width;
                    // Measures forward from the requested tab to see whether the tabs after it
                    // fill the area; remaining stays positive only if they don't.
                    for (int i = tab.Index; i < this.tabProvider.Tabs.Count; i++)
                    {
                        ITabItem item = this.tabProvider.Tabs[i] as ITabItem;
                        if (item.Visible)
                        {
                            TabItemMetrics tabItemMetrics = this.GetTabItemMetrics(item);
                            if (vertical)
                            {
                                remaining -= tabItemMetrics.DisplaySize.Height;
                            }
                            else
                            {
                                remaining -= tabItemMetrics.DisplaySize.Width;
                            }

                            if (remaining <= 0)
                            {
                                break;
                            }

                            remaining -= interTabSpacing;
                        }
                    }

                    // Fills the space left at the end by moving the start back over earlier tabs,
                    // stopping at the first one that does not fit. With an area of 100, a last tab
                    // C of 30 and 40-pixel tabs A and B before it (no spacing), 70 remains, so B
                    // is taken (30 left), then A does not fit and B becomes the first displayed
                    // tab.
                    if (remaining > 0)
                    {
                        for (int j = tab.Index - 1; j >= 0; j--)
                        {
                            ITabItem previousItem = this.tabProvider.Tabs[j] as ITabItem;
                            if (previousItem.Visible)
                            {
                                TabItemMetrics previousMetrics = this.GetTabItemMetrics(previousItem);
                                int extent = vertical ? previousMetrics.DisplaySize.Height : previousMetrics.DisplaySize.Width;
                                if (extent > remaining)
                                {
                                    break;
                                }

                                extent += interTabSpacing;
                                tab = previousItem;
                                remaining -= extent;
                            }
                        }
                    }
                }

                // No change means no events and no further updates.
                if (tab == firstDisplayedTabItem)
                {
                    return false;
                }

                if (fireScrollEvents)
                {
                    if (this.TabScrolling != null)
                    {
                        TabScrollingEventArgs e = new TabScrollingEventArgs(scrollType, scrollIncrement);
                        this.TabScrolling(this, e);
                        // A handler that cancels leaves the first displayed tab as it was.
                        if (e.Cancel)
                        {
                            return false;
                        }
                    }
                }

                // Captured before the assignment so the comparison below can tell whether the
                // strip moved to or away from its first visible tab.
                bool wasFirstVisible = (this.firstDisplayedTabItem == this.FirstVisibleTabItem);
                this.firstDisplayedTabItem = tab;
                if (this.AreScrollButtonsRequired == DefaultableBoolean.Default)
                {
                    Size tabArea = this.GetTabArea();
                    // Only when scroll buttons are set to Default and all tabs fit (or the layout
                    // is SingleRowJustified) does moving to or away from the first visible tab
                    // call Dirty.
                    if (((this.cachedRequiredTabAreaSize.Height <= tabArea.Height) && (this.cachedRequiredTabAreaSize.Width <= tabArea.Width)) || (this.TabProvider.TabLayoutStyle == Infragistics.Win.UltraWinTabs.TabLayoutStyle.SingleRowJustified))
                    {
                        bool isFirstDisplayedTabItem = this.firstDisplayedTabItem == this.FirstVisibleTabItem;
                        if (wasFirstVisible != isFirstDisplayedTabItem)
                        {
                            this.Dirty(true, true, false);
                        }
                    }
                }

                if (tab != null)
                {
                    // The index is stored alongside the tab, with -1 when there is no tab.
                    this.firstDisplayedTabItemIndex = tab.Index;
                }
                else
                {
                    this.firstDisplayedTabItemIndex = -1;
                }

                if (tabGroupUIElement != null)
                {
                    // Passes false while the group element is in the middle of drawing.
                    tabGroupUIElement.DirtyChildElements(!tabGroupUIElement.IsDrawing);
                }

                if (fireScrollEvents)
                {
                    if (this.TabScrolled != null)
                    {
                        this.TabScrolled(this, new TabScrolledEventArgs(scrollType, scrollIncrement));
                    }
                }

                return true;
            }
            finally
            {
                if (oldFirst != firstDisplayedTabItem)
                {
                    InitializeScrollBar();
                }
            }
        }

        /// <summary>
        /// Sets the thumb scroll bar's range, value, orientation and button style from the current
        /// tab layout. It does nothing unless Thumb is among the resolved scroll button types and
        /// scrollBarInfo exists, and it also returns at once if it is already running.
        /// </summary>
        private void InitializeScrollBar()
        {
            if ((ScrollButtonTypesResolved & ScrollButtonTypes.Thumb) == 0)
            {
                return;
            }

            if (scrollBarInfo == null)
            {
                return;
            }

            if (this.inInitializeScrollBar)
            {
                return;
            }

            try
            {
                inInitializeScrollBar = true;
                VerifyMetrics();
                int minimum;
                int maximum;
                int value;
                int largeChange;
                ITabItem firstVisTabItem = FirstDisplayedTabItem;
                // With nothing to scroll, or with every row visible in a multi-row style, the bar
                // gets the range 0 to 0 with changes of 1.
                if (((cachedVisibleTabCount == 0) || (TabRowCount == 0) || (firstVisTabItem == null) || (tabProvider.VisibleTabsCount == 0))
                    || (((cachedTabRowsVisible == cachedTabRowsTotal) && IsMultiRowTabStyle)))
                {
                    scrollBarInfo.Initialize(0, 0, 1, 1);
                }
                else
                {
                    minimum = 0;
                    maximum = 0;
                    value = 0;
                    largeChange = 1;

                    if (this.IsMultiRowTabStyle)
                    {
                        minimum = 1;

                        MultiRowSelectionStyle selStyle = this.MultiRowSelectionStyleResolved;
                        // Row-scrolling styles can put any row first, so the maximum is the row
                        // count. Otherwise it is the last row that still fills the page: 5 rows
                        // with 2 visible gives 4. The value is the row of the first displayed tab,
                        // never below 1.
                        if (selStyle == MultiRowSelectionStyle.ScrollRow || selStyle == MultiRowSelectionStyle.ScrollRowWrap)
                        {
                            maximum = this.TabRowCount;
                        }
                        else
                        {
                            maximum = this.TabRowCount - this.VisibleTabRowCount + 1;
                        }

                        value = Math.Max(1, this.GetTabItemRowNumber(firstVisTabItem));
                        largeChange = this.VisibleTabRowCount;
                    }
                    else
                    {
                        ITabItem lastVisTabItem = LastVisibleTabItem;
                        if (lastVisTabItem != null)
                        {
                            // The maximum is the visible offset of the tab returned by
                            // GetLastTabThatCanFit for the last visible tab, and the value is the
                            // visible offset of the first displayed tab.
                            lastVisTabItem = GetLastTabThatCanFit(lastVisTabItem.Index, false, false);
                            int i = GetTabItemVisibleOffset(lastVisTabItem);
                            maximum = i;
                            largeChange = 3;
                            value = this.GetTabItemVisibleOffset(firstVisTabItem);
                        }
                    }

                    // Inverting negates the value and swaps the bounds, negating them too. A range
                    // of 1 to 4 with value 2 becomes -4 to -1 with value -2.
                    if (InvertScrollBarValues)
                    {
                        int tempMax = maximum;
                        maximum = minimum * -1;
                        minimum = tempMax * -1;
                        value = value * -1;
                    }

                    scrollBarInfo.Initialize(minimum, maximum, 1, largeChange);
                    scrollBarInfo.Value = value;
                }
            }
            finally
            {
                this.inInitializeScrollBar = false;
            }

            // Orientation and button style are set after the finally block, so they are applied on
            // the empty-range path as well. Multi-row styles scroll across rows, so the bar runs
            // against the tab direction.
            bool vertical = IsVerticalTab;
            if (IsMultiRowTabStyle)
            {
                vertical = !vertical;
            }

            scrollBarInfo.Orientation = vertical ? Orientation.Vertical : Orientation.Horizontal;
            scrollBarInfo.ButtonStyle = ScrollThumbButtonStyle;
        }

        /// <summary>
        /// Tells whether a scroll button moves back toward earlier tabs for the resolved
        /// orientation. In each case one horizontal direction and one vertical direction count as
        /// back; the default case treats Left and Down as back and Right and Up as forward.
        /// </summary>
        private bool IsScrollBackButton(ScrollButton direction)
        {
            switch (this.TabOrientationResolved)
            {
                default:
                    if (direction == ScrollButton.Left)
                    {
                        break;
                    }

                    return (direction == ScrollButton.Down);

                case TabOrientation.Right:
                    if (direction == ScrollButton.Right)
                    {
                        break;
                    }

                    return (direction == ScrollButton.Down);

                case TabOrientation.Bottom:
                    if (direction == ScrollButton.Left)
                    {
                        break;
                    }

                    return (direction == ScrollButton.Up);

                case TabOrientation.LeftJustified:
                    if (direction == ScrollButton.Right)
                    {
                        break;
                    }

                    return (direction == ScrollButton.Up);

                case TabOrientation.RightJustified:
                    if (direction == ScrollButton.Right)
                    {
                        break;
                    }

                    return (direction == ScrollButton.Up);

                case TabOrientation.LeftBottom:
                    if (direction == ScrollButton.Right)
                    {
                        break;
                    }

                    return (direction == ScrollButton.Down);

                case TabOrientation.LeftUp:
                    if (direction == ScrollButton.Left)
                    {
                        break;
                    }

                    return (direction == ScrollButton.Up);

                case TabOrientation.RightBottom:
                    if (direction == ScrollButton.Left)
                    {
                        break;
                    }

                    return (direction == ScrollButton.Down);
            }

            return true;
        }

        /// <summary>
        /// Walks the displayed tabs from FirstDisplayedTabItem in the same way as
        /// GetLastTabItemInView and reports whether the given tab is reached. Null and hidden tabs
        /// are never in view, and the first displayed tab always is.
        /// </summary>
        private bool IsTabItemInView(ITabItem tab, bool excludePartiallyInView)
        {
            if (tab == null)
            {
                return false;
            }

            if (!tab.Visible)
            {
                return false;
            }

            if (tab == this.FirstDisplayedTabItem)
            {
                return true;
            }

            Size size = this.GetTabArea();
            int interTabSpacing = this.InterTabSpacingResolved;
            bool vertical = this.IsVerticalTab;
            bool isMultiRow = this.IsMultiRowTabStyle;
            int numRowsToFill = isMultiRow ? this.cachedTabRowsVisible : 1;
            int rowNumber = this.GetTabItemRowNumber(this.FirstDisplayedTabItem);
            int rows = 1;
            int extent = 0;
            int startIndex = (this.FirstDisplayedTabItem == null) ? 0 : this.FirstDisplayedTabItem.Index;

            int iEnd = this.tabProvider.Tabs.Count;

            // If scrolling wrap around the back thru the tabs when determining if the tab is in view
            int j = startIndex;
            // In ScrollRowWrap the walk continues past the end and wraps to the start. With 6 tabs
            // and a start index of 4, i runs from 4 to 9 and j visits 4, 5, 0, 1, 2, 3.
            if (isMultiRow && this.MultiRowSelectionStyleResolved == MultiRowSelectionStyle.ScrollRowWrap)
                iEnd += startIndex;
            for (int i = startIndex; i < iEnd; i++, ++j)
            {
                ITabItem item = this.tabProvider.Tabs[j % this.tabProvider.Tabs.Count] as ITabItem;

                if (item.Visible)
                {
                    TabItemMetrics tabItemMetrics = this.GetTabItemMetrics(item);

                    if (isMultiRow && (tabItemMetrics.TabRowNumber != rowNumber))
                    {
                        if (rows >= numRowsToFill)
                        {
                            break;
                        }

                        // The row counter wraps from the last row back to row 1, matching the
                        // wrapped tab order.
                        if (rowNumber == this.TabRowCount)
                            rowNumber = 1;
                        else
                            rowNumber++;

                        rows++;
                        extent = 0;
                    }

                    // Checked before the match below, so a target tab that would only partly fit
                    // is reported as not in view when partial tabs are excluded.
                    if (excludePartiallyInView && !isMultiRow && ((!vertical && ((size.Width < (extent + tabItemMetrics.DisplaySize.Width)))) || ((vertical && ((size.Height < (extent + tabItemMetrics.DisplaySize.Height)))))))
                    {
                        break;
                    }

                    if (item == tab)
                    {
                        return true;
                    }

                    if (!isMultiRow)
                    {
                        if (vertical)
                        {
                            extent += tabItemMetrics.DisplaySize.Height;
                        }
                        else
                        {
                            extent += tabItemMetrics.DisplaySize.Width;
                        }

                        if ((!vertical && (size.Width <= extent)) || (vertical && (size.Height <= extent)))
                        {
                            break;
                        }

                        extent += interTabSpacing;
                    }
                }
            }

            return false;
        }
    }
}
