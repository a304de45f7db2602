/*
 * Holds, per visual element, an array of colors indexed by color scheme, and lets a derived theme
 * fill one slot of many arrays with a tinted copy of another slot. Subclasses supply every array
 * through the abstract getters. InitializeCustomColors gathers a fixed subset of them, reads each
 * entry at the source scheme index, passes it through the static AdjustColor helper and writes the
 * result at the custom scheme index. AdjustColor returns the source entry unchanged when the blend
 * color is Color.Empty; otherwise it combines each channel through Office2007ColorTable and keeps
 * the source alpha. The writes go into the arrays the getters return, so later readers see the
 * tinted colors only when a getter hands back the same stored array on each call.
 */
using System.Drawing;

namespace Infragistics.Win
{
    internal abstract class ThemeTableBase
    {
        #region Color tables

        /// <summary>
        /// Each getter returns one color per scheme, and the arrays named in InitializeCustomColors
        /// are indexed directly with both the source and the custom scheme index there. Each of
        /// those arrays must therefore be long enough for both indices, or an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        internal abstract Color[] AddRemoveHighlight { get; }
        internal abstract Color[] AddRemoveOpenHighlight { get; }
        internal abstract Color[] DockAreaGradientDark { get; }
        internal abstract Color[] DockAreaGradientLight { get; }
        internal abstract Color[] DropDownResizeAreaHandleBackGradientDark { get; }
        internal abstract Color[] DropDownResizeAreaHandleBackGradientLight { get; }
        internal abstract Color[] DropDownResizeAreaHandleBorderColor { get; }
        internal abstract Color[] DropDownResizeAreaHandleForeColor { get; }
        internal abstract Color[] DropdownResizeGrabHandleDarkSquare { get; }
        internal abstract Color[] DropdownResizeGrabHandleLightSquare { get; }
        internal abstract Color[] FloatingControlContainerToolbar { get; }
        internal abstract Color[] FloatingToolbarCaption { get; }
        internal abstract Color[] FloatingToolbarCaptionText { get; }
        internal abstract Color[] GrabHandleDarkSquare { get; }
        internal abstract Color[] GrabHandleLightSquare { get; }
        internal abstract Color[] HighlightMouseDownGradientDark { get; }
        internal abstract Color[] HighlightMouseDownGradientLight { get; }
        internal abstract Color[] HighlightNotPressedGradientDark { get; }
        internal abstract Color[] HighlightNotPressedGradientLight { get; }
        internal abstract Color[] HighlightNotPressedTaskPaneNavigationAreaButton { get; }
        internal abstract Color[] HighlightPopupMenuItem { get; }
        internal abstract Color[] HighlightPressedGradientDark { get; }
        internal abstract Color[] HighlightPressedGradientLight { get; }
        internal abstract Color[] HighlightPressedTaskPaneNavigationAreaButton { get; }
        internal abstract Color[] HighlightQuickCustomizeFloating { get; }
        internal abstract Color[] HighlightQuickCustomizeGradientDark { get; }
        internal abstract Color[] HighlightQuickCustomizeGradientLight { get; }
        internal abstract Color[] HighlightTaskPaneScrollButton { get; }
        internal abstract Color[] HighlightTaskPaneScrollButtonBorder { get; }
        internal abstract Color[] MainMenuBarGradientDark { get; }
        internal abstract Color[] MainMenuBarGradientLight { get; }
        internal abstract Color[] MainMenuToolDisabledForecolor { get; }
        internal abstract Color[] MainMenuToolForecolor { get; }
        internal abstract Color[] MainMenuToolHighlightForecolor { get; }
        internal abstract Color[] MainMenuToolHighlightPressedForecolor { get; }
        internal abstract Color[] MenuExpandButtonGradientDark { get; }
        internal abstract Color[] MenuExpandButtonGradientLight { get; }
        internal abstract Color[] MenuIconAreaGradientDark { get; }
        internal abstract Color[] MenuIconAreaGradientLight { get; }
        internal abstract Color[] MenuIconAreaExpandedGradientLight { get; }
        internal abstract Color[] MenuIconAreaExpandedGradientDark { get; }
        internal abstract Color[] MenuItemCheckmark { get; }
        internal abstract Color[] MenuItemCheckmarkHighlight { get; }
        internal abstract Color[] MenuDroppedBackColor { get; }
        internal abstract Color[] OutlookNavPaneBorder { get; }
        internal abstract Color[] OutlookNavPaneCollapsedGroupAreaBackColor { get; }
        internal abstract Color[] OutlookNavPaneCollapsedGroupAreaPressedBackColor { get; }
        internal abstract Color[] OutlookNavPaneCollapsedGroupAreaSelectedBackColor { get; }
        internal abstract Color[] OutlookNavPaneCurrentGroupHeaderForecolor { get; }
        internal abstract Color[] OutlookNavPaneCurrentGroupHeaderGradientLight { get; }
        internal abstract Color[] OutlookNavPaneCurrentGroupHeaderGradientDark { get; }
        internal abstract Color[] OutlookNavPaneExpansionButtonForeColor { get; }
        internal abstract Color[] OutlookNavPaneExpansionButtonHotGradientLight { get; }
        internal abstract Color[] OutlookNavPaneExpansionButtonHotGradientDark { get; }
        internal abstract Color[] OutlookNavPaneExpansionButtonPressedGradientLight { get; }
        internal abstract Color[] OutlookNavPaneExpansionButtonPressedGradientDark { get; }
        internal abstract Color[] OutlookNavPaneGroupHeaderGradientLight { get; }
        internal abstract Color[] OutlookNavPaneGroupHeaderGradientDark { get; }
        internal abstract Color[] OutlookNavPaneGroupHeaderForecolor { get; }
        internal abstract Color[] OutlookNavPaneHotGroupHeaderGradientLight { get; }
        internal abstract Color[] OutlookNavPaneHotGroupHeaderGradientDark { get; }
        internal abstract Color[] OutlookNavPaneHotGroupHeaderForecolor { get; }
        internal abstract Color[] OutlookNavPaneHotLabelItemGradientLight { get; }
        internal abstract Color[] OutlookNavPaneHotLabelItemGradientDark { get; }
        internal abstract Color[] OutlookNavPaneHotOverflowButtonGradientLight { get; }
        internal abstract Color[] OutlookNavPaneHotOverflowButtonGradientDark { get; }
        internal abstract Color[] OutlookNavPaneHotSelectedGroupHeaderGradientLight { get; }
        internal abstract Color[] OutlookNavPaneHotSelectedGroupHeaderGradientDark { get; }
        internal abstract Color[] OutlookNavPaneHotSelectedGroupHeaderForecolor { get; }
        internal abstract Color[] OutlookNavPaneItemAreaBackcolor { get; }
        internal abstract Color[] OutlookNavPaneOverflowButtonBackcolor { get; }
        internal abstract Color[] OutlookNavPanePressedGroupHeaderGradientLight { get; }
        internal abstract Color[] OutlookNavPanePressedGroupHeaderGradientDark { get; }
        internal abstract Color[] OutlookNavPanePressedGroupHeaderForecolor { get; }
        internal abstract Color[] OutlookNavPanePressedOverflowButtonGradientLight { get; }
        internal abstract Color[] OutlookNavPanePressedOverflowButtonGradientDark { get; }
        internal abstract Color[] OutlookNavPaneSelectedGroupHeaderGradientLight { get; }
        internal abstract Color[] OutlookNavPaneSelectedGroupHeaderGradientDark { get; }
        internal abstract Color[] OutlookNavPaneSelectedGroupHeaderForecolor { get; }
        internal abstract Color[] OutlookNavPaneSelectedOverflowButtonGradientLight { get; }
        internal abstract Color[] OutlookNavPaneSelectedOverflowButtonGradientDark { get; }
        internal abstract Color[] OutlookNavPaneSplitterGradientLight { get; }
        internal abstract Color[] OutlookNavPaneSplitterGradientDark { get; }
        internal abstract Color[] OutlookNavPaneSplitterDarkSquare { get; }
        internal abstract Color[] OutlookNavPaneSplitterLightSquare { get; }
        internal abstract Color[] OutlookNavPaneSplitterMiddleSquare { get; }
        internal abstract Color[] OutlookNavPaneLabelItemGradientLight { get; }
        internal abstract Color[] OutlookNavPaneLabelItemGradientDark { get; }
        internal abstract Color[] OutlookNavPaneItemWithNoImageForeColor { get; }
        internal abstract Color[] PopupMenuBorder { get; }
        internal abstract Color[] PopupMenuToolOpenForecolor { get; }
        internal abstract Color[] PopupMenuToolOpenGradientDark { get; }
        internal abstract Color[] PopupMenuToolOpenGradientLight { get; }
        internal abstract Color[] PressedGradientDark { get; }
        internal abstract Color[] PressedGradientLight { get; }
        internal abstract Color[] QuickCustomizeForecolor { get; }
        internal abstract Color[] QuickCustomizeGradientDark { get; }
        internal abstract Color[] QuickCustomizeGradientLight { get; }
        internal abstract Color[] QuickCustomizeOpenFloating { get; }
        internal abstract Color[] QuickCustomizeOpenGradientDark { get; }
        internal abstract Color[] QuickCustomizeOpenGradientLight { get; }
        internal abstract Color[] SeparatorDark { get; }
        internal abstract Color[] SeparatorLight { get; }
        internal abstract Color[] TaskPaneActiveCaptionDark { get; }
        internal abstract Color[] TaskPaneActiveCaptionLight { get; }
        internal abstract Color[] TaskPaneBorder { get; }
        internal abstract Color[] TaskPaneContentArea { get; }
        internal abstract Color[] TaskPaneNavigationArea { get; }
        internal abstract Color[] TaskPaneNavigationToolSeparatorDark { get; }
        internal abstract Color[] TaskPaneNavigationToolSeparatorLight { get; }
        internal abstract Color[] TaskPaneScrollButton { get; }
        internal abstract Color[] TaskPaneScrollButtonBorder { get; }
        internal abstract Color[] TearawayStrip { get; }
        internal abstract Color[] ToolbarCornerShadowDark { get; }
        internal abstract Color[] ToolbarCornerShadowLight { get; }
        internal abstract Color[] ToolbarCornerShadowMedium { get; }
        internal abstract Color[] ToolbarGradientDark { get; }
        internal abstract Color[] ToolbarGradientLight { get; }
        internal abstract Color[] ToolbarUnderline { get; }
        internal abstract Color[] ToolBorder { get; }
        internal abstract Color[] ToolBorderHighlight { get; }
        internal abstract Color[] ToolBorderMouseDown { get; }
        internal abstract Color[] ToolDisabledForecolor { get; }
        internal abstract Color[] ToolForecolor { get; }
        internal abstract Color[] ToolHighlightForecolor { get; }
        internal abstract Color[] ToolHighlightPressedForecolor { get; }
        internal abstract Color[] ToolTipBorder { get; }
        internal abstract Color[] ToolTipForecolor { get; }
        internal abstract Color[] ToolTipGradientDark { get; }
        internal abstract Color[] ToolTipGradientLight { get; }
        /// <summary>
        /// These members are declared public, but the class itself is internal, so its
        /// accessibility still bounds where they can be reached. Of this group, the menu and
        /// hot-tracked menu item tables are outside the custom-color list below.
        /// </summary>
        public abstract Color[] OfficeNavBarBackColor { get; }
        public abstract Color[] OfficeNavBarForeColor { get; }
        public abstract Color[] OfficeNavBarItemSelectedForeColor { get; }
        public abstract Color[] OfficeNavBarItemHotTrackedForeColor { get; }
        public abstract Color[] OfficeNavBarItemPressedForeColor { get; }
        public abstract Color[] OfficeNavBarPeekBackColor { get; }
        public abstract Color[] OfficeNavBarPeekBorderColor { get; }
        public abstract Color[] OfficeNavBarMenuBackColor { get; }
        public abstract Color[] OfficeNavBarMenuForeColor { get; }
        public abstract Color[] OfficeNavBarMenuBorderColor { get; }
        public abstract Color[] OfficeNavBarMenuSeparatorColor { get; }
        public abstract Color[] OfficeNavBarHotTrackedMenuItemBackColor { get; }
        public abstract Color[] OfficeNavBarHotTrackedMenuItemBackColor2 { get; }
        public abstract Color[] OfficeNavBarHotTrackedMenuItemForeColor { get; }
        public abstract Color[] OfficeNavBarHotTrackedMenuItemBorderColor { get; }
        public abstract Color[] OfficeNavBarHotTrackedMenuItemBorderColor2 { get; }

        #endregion //Color tables

        /// <summary>
        /// Protected and empty: only derived theme tables construct instances, and no state is set
        /// up here, so every color comes from the subclass getters.
        /// </summary>
        protected ThemeTableBase()
        {
        }

        // blends the color of the given scheme with the base color
        protected static Color AdjustColor(Color[] colorArray, int colorSchemeIndex, Color baseColor)
        {
            // The source entry is read first: a null array throws NullReferenceException, and an
            // index outside the array throws IndexOutOfRangeException, before any blending
            // happens.
            Color startColor = colorArray[colorSchemeIndex];

            // IsEmpty is true only for Color.Empty, not for a color built as FromArgb(0, 0, 0, 0),
            // so only the Empty value skips blending. With Color.Empty the result is exactly the
            // start color, alpha included.
            if (baseColor.IsEmpty)
                return startColor;

            // Red, green and blue are each combined separately from the start and base channel
            // values. The base color's alpha plays no part, and the start alpha is reused
            // unchanged below.
            int red = AdjustColor(startColor.R, baseColor.R);
            int green = AdjustColor(startColor.G, baseColor.G);
            int blue = AdjustColor(startColor.B, baseColor.B);

            // Masking with 0xFF keeps only the low eight bits of each blended channel, so
            // Color.FromArgb always receives a value from 0 to 255 and does not throw. For
            // instance, a channel value of 300 becomes 44 and -1 becomes 255.
            return Color.FromArgb(startColor.A, red & 0xFF, green & 0xFF, blue & 0xFF);
        }

        /// <summary>
        /// This private per-channel overload only forwards to Office2007ColorTable.AdjustColor, so
        /// the channel arithmetic sits in that one place. The Color overload above calls it three
        /// times.
        /// </summary>
        private static int AdjustColor(int startValue, int baseValue)
        {
            return Office2007ColorTable.AdjustColor(startValue, baseValue);
        }

        /// <summary>
        /// Virtual so a derived table can extend it. The list is rebuilt on each call by invoking
        /// each listed getter once, and only these tables get a custom entry. Others, such as
        /// AddRemoveHighlight, the drop-down resize handle colors, all OutlookNavPane tables and
        /// the OfficeNavBar menu and hot-tracked menu item tables, keep whatever their custom slot
        /// already held.
        /// </summary>
        internal virtual void InitializeCustomColors(int customSchemeIndex, int colorSchemeIndex, Color blendColor)
        {
            // The outer array holds references to the tables themselves, since arrays are
            // reference types. Assignments made through each element in the loop therefore land in
            // the arrays the getters returned.
            Color[][] tables = new Color[][]
            {
                DockAreaGradientDark,
                DockAreaGradientLight,
                FloatingControlContainerToolbar,
                FloatingToolbarCaption,
                FloatingToolbarCaptionText,
                GrabHandleDarkSquare,
                GrabHandleLightSquare,
                HighlightMouseDownGradientDark,
                HighlightMouseDownGradientLight,
                HighlightNotPressedGradientDark,
                HighlightNotPressedGradientLight,
                HighlightNotPressedTaskPaneNavigationAreaButton,
                HighlightPopupMenuItem,
                HighlightPressedGradientDark,
                HighlightPressedGradientLight,
                HighlightPressedTaskPaneNavigationAreaButton,
                HighlightQuickCustomizeFloating,
                HighlightQuickCustomizeGradientDark,
                HighlightQuickCustomizeGradientLight,
                HighlightTaskPaneScrollButton,
                HighlightTaskPaneScrollButtonBorder,
                MainMenuBarGradientDark,
                MainMenuBarGradientLight,
                MainMenuToolForecolor,
                MainMenuToolDisabledForecolor,
                MainMenuToolHighlightForecolor,
                MainMenuToolHighlightPressedForecolor,
                MenuDroppedBackColor,
                MenuExpandButtonGradientDark,
                MenuExpandButtonGradientLight,
                MenuIconAreaExpandedGradientDark,
                MenuIconAreaExpandedGradientLight,
                MenuIconAreaGradientDark,
                MenuIconAreaGradientLight,
                MenuItemCheckmark,
                MenuItemCheckmarkHighlight,
                PopupMenuBorder,
                PopupMenuToolOpenForecolor,
                PopupMenuToolOpenGradientDark,
                PopupMenuToolOpenGradientLight,
                PressedGradientDark,
                PressedGradientLight,
                QuickCustomizeForecolor,
                QuickCustomizeGradientDark,
                QuickCustomizeGradientLight,
                QuickCustomizeOpenFloating,
                QuickCustomizeOpenGradientDark,
                QuickCustomizeOpenGradientLight,
                SeparatorDark,
                SeparatorLight,
                TaskPaneActiveCaptionDark,
                TaskPaneActiveCaptionLight,
                TaskPaneBorder,
                TaskPaneContentArea,
                TaskPaneNavigationArea,
                TaskPaneNavigationToolSeparatorDark,
                TaskPaneNavigationToolSeparatorLight,
                TaskPaneScrollButton,
                TaskPaneScrollButtonBorder,
                TearawayStrip,
                ToolbarCornerShadowDark,
                ToolbarCornerShadowLight,
                ToolbarCornerShadowMedium,
                ToolbarGradientDark,
                ToolbarGradientLight,
                ToolbarUnderline,
                ToolBorder,
                ToolBorderHighlight,
                ToolBorderMouseDown,
                ToolDisabledForecolor,
                ToolForecolor,
                ToolHighlightForecolor,
                ToolHighlightPressedForecolor,
                ToolTipBorder,
                ToolTipForecolor,
                ToolTipGradientDark,
                ToolTipGradientLight,
                OfficeNavBarBackColor,
                OfficeNavBarForeColor,
                OfficeNavBarItemSelectedForeColor,
                OfficeNavBarItemHotTrackedForeColor,
                OfficeNavBarItemPressedForeColor,
                OfficeNavBarPeekBackColor,
                OfficeNavBarPeekBorderColor
            };

            // The source entry at colorSchemeIndex is read before the custom slot is written. When
            // the two indices differ, calling again with a new blend color replaces the earlier
            // custom color instead of compounding it. If the indices are equal, the source entry
            // itself is overwritten, and each later call blends the already blended value. With
            // blendColor set to Color.Empty, table[customSchemeIndex] becomes a copy of
            // table[colorSchemeIndex]; Color is a struct, so a later change to one slot does not
            // affect the other.
            foreach (Color[] table in tables)
                table[customSchemeIndex] = AdjustColor(table, colorSchemeIndex, blendColor);
        }
    }
}
