/*
 * Supplies UI Automation behavior for the ribbon's UI element and declares enums the ribbon uses.
 * The provider stub puts the Quick Access Toolbar, when the ribbon has one and it is visible,
 * ahead of the base children in the automation tree, maps a client point to the provider of the
 * tool under it, and exposes the ribbon's legacy minimized state through the expand/collapse
 * pattern. The enums name appearance slots, accessible-object contexts, tab operations, and the
 * flag sets for ribbon metrics and tab-manager changes.
 */
using System;

using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UltraWinToolbars
{                                                       
    public partial class Ribbon
    {
        // This is the UIElement Utility Stub related to the BE UIElement implementation for this class
        public partial class RibbonUiaProviderStub : UIElement.UIElementUIAProviderStub, IAutomationProviderFromPoint, IExpandCollapseProvider
        {
            /// <summary>
            /// Returns the child of the Ribbon
            /// </summary>
            public override IRawElementProviderFragment GetFirstChild()
            {
                // When the QAT has a stub it is always the first child, and the base children
                // follow it in the order NavigateChildren builds.
                FragmentUIAProviderStub gallery = this.QuickAccessToolbarStub;
                if (gallery != null)
                    return gallery.Provider;

                return base.GetFirstChild();
            }

            /// <summary>
            /// This overriden method returns a value to indicate whether or not the control can receive keyboard focus.
            /// </summary>
            /// <returns>True if the control can receive keyboard focus. False otherwise.</returns>	
            protected override bool GetIsKeyboardFocusable()
            {
                // Ribbons are never focusable
                return false;
            }

            /// <summary>
            /// This overriden method returns a value identifying whether the control is vertically or horizontally oriented.
            /// </summary>
            /// <returns>If the control is horizontal, this method returns OrientationType.Horizontal. If the control is vertical, this method returns OrientationType.Vertical. If the control's value is indeterminate, this method returns OrientationType.None. </returns>	
            protected internal override OrientationType GetOrientation()
            {
                // Always return none
                return OrientationType.None;
            }

            /// <summary>
            /// Based on the argument, it returns next or previous provider after a tab.
            /// </summary>
            /// <param name="childStub">The child stub to navigate from</param>
            /// <param name="forward">Determines whether it returns next or previous sibling</param>
            public override IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                // Stitches the QAT in front of the base sibling order: forward from the QAT goes
                // to the base's first child, and backward from it ends the list. When the base
                // finds no previous sibling, childStub is its first child, so backward navigation
                // returns the QAT; forward from the last child still gives null.
                FragmentUIAProviderStub quickAccessToolbar = this.QuickAccessToolbarStub;
                if (childStub == quickAccessToolbar)
                {
                    if (forward)
                        return base.GetFirstChild();
                    else
                        return null;
                }

                IRawElementProviderFragment result = base.NavigateChildren(childStub, forward);
                if (result == null && !forward && quickAccessToolbar != null)
                    return quickAccessToolbar.Provider;

                return result;
            }

            /// <summary>
            /// Gets the provider fragment under a give point.
            /// </summary>
            internal IRawElementProviderFragment GetProviderFromPoint(Point clientPoint)
            {
                // Null when the stub has no element yet, and also when no element lies under the
                // point.
                if (this.UIElement == null)
                    return null;

                UIElement elementUnderPoint = this.UIElement.ElementFromPoint(clientPoint);
                if (elementUnderPoint != null)
                {
                    return this.GetProviderFromUIElement(elementUnderPoint);
                }

                return null;
            }

            /// <summary>
            /// Gets the provider fragment of a UIElement.
            /// </summary>
            internal IRawElementProviderFragment GetProviderFromUIElement(UIElement elementUnderPoint)
            {
                if (elementUnderPoint != null)
                {
                    // Only elements whose context resolves to a ToolBase give a provider; points
                    // over elements without a tool context return null, not a ribbon-level
                    // provider.
                    ToolBase tool = elementUnderPoint.GetContext(typeof(ToolBase)) as ToolBase;

                    if (tool != null)
                        return tool.AutomationProviderStub.Provider;
                }

                return null;
            }

            private FragmentUIAProviderStub QuickAccessToolbarStub
            {
                get
                {
                    Ribbon ribbon = this.Ribbon;
                    // A missing or hidden QAT yields null, which drops it from both GetFirstChild
                    // and NavigateChildren.
                    if (ribbon.HasQuickAccessToolbar)
                    {
                        QuickAccessToolbar qat = ribbon.QuickAccessToolbar;

                        if (qat.VisibleResolvedInternal == true)
                            return Infragistics.Win.UIAutomation.Utilities.GetStub(((IProvideUIAutomation)qat).UIAutomationProvider);
                    }
                    return null;
                }
            }

            private Ribbon Ribbon
            {
                get
                {
                    // Looked up through the element's context chain each time rather than stored,
                    // so it follows whatever ribbon the element currently belongs to.
                    return this.UIElement.GetContext(typeof(Ribbon)) as Ribbon;
                }
            }

            #region IAutomationProviderFromPoint Members

            IRawElementProviderFragment IAutomationProviderFromPoint.AutomationProviderFromPoint(Point clientPoint)
            {
                return this.GetProviderFromPoint(clientPoint);
            }

            #endregion

    #region IExpandCollapseProvider Members

            void IExpandCollapseProvider.Collapse()
            {
                // Collapse and Expand map directly onto the legacy minimized flag, and
                // ExpandCollapseState reads the same flag back, so the pattern only ever reports
                // Collapsed or Expanded, never PartiallyExpanded or LeafNode.
                this.Ribbon.IsMinimized_Legacy = true;
            }

            void IExpandCollapseProvider.Expand()
            {
                this.Ribbon.IsMinimized_Legacy = false;
            }

            ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
            {
                get
                {       
                    return this.Ribbon.IsMinimized_Legacy ? ExpandCollapseState.Collapsed : ExpandCollapseState.Expanded;
                }
            }

            #endregion
        }

        private enum AppearanceIds
        {
            RibbonArea = 0,
            TabArea = 1,
            CaptionArea = 2,
            CaptionAreaActive = 3,
            FileMenuButton = 4,
            FileMenuButtonHotTrack = 5,
            FileMenuButtonActive = 6,
        }

        public enum RibbonAccessibleObjectContext
        {
            CaptionArea = 0,
            CaptionButton = 1,
            TabItemArea = 2,
            GroupArea = 3,
            TabItemAreaPagerButton = 4,
            GroupAreaPagerButton = 5,
            DialogBoxLauncher = 6,
            RibbonGroup = 7,
            RibbonGroupButton = 8,
        }

        /// <summary>
        /// A Flags enum whose members are not all single bits, and several share one value:
        /// StyleChanged, TabStyle, MinTabWidth and DialogBoxLauncherStyle are all 33554434, and
        /// RibbonContainerResized and AutoCollapseState are both 2048, so such members cannot be
        /// told apart at runtime. AllMetrics is -1, which sets every bit and so contains every
        /// other member.
        /// </summary>
        [Flags]
        internal enum RibbonMetricsFlags
        {
            AppStyling = 1,
            StyleChanged = 33554434,
            ImageSize = 4,
            ToolbarManagerAppearanceFont = 8,
            RibbonGroupToolAppearanceFont = 16,
            ApplicationMenuVisibility = 32,
            ApplicationMenuButtonSize = 64,
            TabFontChanged = 128,
            GroupBorderStyle = 33554691,
            TabStyleChanged = 33554946,
            GroupCaptionAppearance = 1024,
            RibbonContainerResized = 2048,
            RibbonMinimizedChanged = 4096,
            RibbonCaptionChanged = 1056768,
            QatLocationChanged = 16384,
            QatSizeChanged = 36177934,
            DockWithinContainer = 1048576,
            UserPreferenceChanged = 2097152,
            MdiChildMaximizedState = 4194304,
            ContextualTabGroupVisibility = 8388608,
            TabVisibility = 16777216,
            RibbonVisibility = 33554432,
            AllMetrics = -1,
            TabStyle = 33554434,
            MinTabWidth = 33554434,
            DefaultGroupCaptionSize = 35652623,
            TabItemAreaHeight = 132,
            DialogBoxLauncherStyle = 33554434,
            DialogBoxLauncherSize = 33554434,
            CaptionAreaHeight = 49834222,
            GroupToolAreaHeight = 2097180,
            MaxAvailableTabAreaSize = 23074848,
            TabAreaHeight = 52434847,
            RibbonHeight = 49836031,
            TabPageBorderStyle = 33554946,
            TabItemAreaHorizontalInset = 33554946,
            TabPageVerticalOverlap = 33554946,
            TabPageHeight = 35653407,
            FormCaptionButtonStyle = 33554434,
            DefaultGroupCaptionHeightWithBorders = 35652879,
            CollapsedRibbonGroupButtonStyle = 33554434,
            QatBottomAreaBorderStyle = 33554434,
            QatBottomAreaHeight = 36194318,
            QatBottomAreaWidthAvailable = 33556482,
            QatTopAreaWidthAvailable = 45615150,
            ContextualTabGroupCaptionVisibility = 23074848,
            QatCustomizeToolWidth = 33554434,
            MinimumTabItemExtent = 50331650,
            AutoCollapseState = 2048,
            TabItemToolbarAvailableWidth = 16779488,
        }

        private enum RibbonTabOperation
        {
            FileOrSystemMenu = 0,
            TopQatTool = 1,
            SelectedTab = 2,
            GroupOnSelectedTab = 3,
            RibbonGroupTool = 4,
            DialogBoxLauncherInGroup = 5,
            BottomQatTool = 6,
            TabItemTool = 7,
        }

        /// <summary>
        /// Members can be combined, and None (0) means no change.
        /// </summary>
        [Flags]
        internal enum TabManagerChangeType
        {
            None = 0,
            Collection = 1,
            AllMetrics = 2,
            Invalidate = 4,
            Font = 8,
        }
    }
}
