using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// A collection class containing a list of UltraExplorerBarKeyActionMapping objects.
    /// </summary>
    /// <remarks>
    /// <p class="body">The Action/State mappings collection is a collection of <see cref="UltraExplorerBarKeyActionMapping"/> objects that are used
    /// to map a specified key (and optional modifier keys) will perform a specified action when the UltraExplorerBar
    /// is in a specified state. The collection contains a number of pre-defined mappings which logically follow
    /// the UI guidelines for the UltraExplorerBar, however the collection is fully customizable.</p>
    /// </remarks>
    /// <seealso cref="UltraExplorerBar.KeyActionMappings"/>
    /// <seealso cref="UltraExplorerBarKeyActionMapping"/>
    public class UltraExplorerBarKeyActionMappingsCollection : KeyActionMappingsBase
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// <p class="body">The Action/State mappings collection is a collection of <see cref="UltraExplorerBarKeyActionMapping"/> objects that are used
        /// to map a specified key (and optional modifier keys) will perform a specified action when the UltraExplorerBar
        /// is in a specified state. The collection contains a number of pre-defined mappings which logically follow
        /// the UI guidelines for the UltraExplorerBar, however the collection is fully customizable.</p>
        /// </remarks>
        /// <seealso cref="UltraExplorerBar.KeyActionMappings"/>
        /// <seealso cref="UltraExplorerBarKeyActionMapping"/>
        public UltraExplorerBarKeyActionMappingsCollection()
            : base(75){}

        #endregion Constructor

        #region LoadDefaultMappings

        /// <summary>
        /// Loads the Action/State mappings collection with the default values
        /// </summary>
        public override void LoadDefaultMappings()
        {
            UltraExplorerBarKeyActionMapping[] mappings = null;
            // Entries are added in the order they appear in this array, so index positions in the
            // collection follow it. Many entries share one key and action and differ only in their
            // state masks and modifier keys. Those masks are the only thing that tells them apart,
            // so editing one mask can make two entries overlap or leave a state with no entry at
            // all. Judging by the entries that exit edit mode, the third argument lists states
            // that block the entry and the fourth lists states that must all be present. Every
            // other entry lists InEditMode among its blocking states, so it stays inactive while
            // editing.
            mappings = new UltraExplorerBarKeyActionMapping[]
            {
                #region 8.2 Mappings for the UP Key

                // UP Key - Move to the item/group that’s above the current one
                new UltraExplorerBarKeyActionMapping(Keys.Up, UltraExplorerBarAction.ActivatePreviousGroupOrItem, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.ActiveGroupOrItemExists,
                SpecialKeys.None, SpecialKeys.None),

                // Up Key with ctrl applied - Move to the item/group that’s above the current one AND SELECT
                new UltraExplorerBarKeyActionMapping(Keys.Up, UltraExplorerBarAction.ActivateAndCheckPreviousGroupOrItem, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.Ctrl, SpecialKeys.None),

                // Up Key with Shift applied - Move to the last item at the bottom of the above group AND SELECT
                new UltraExplorerBarKeyActionMapping(Keys.Up, UltraExplorerBarAction.ActivateAndCheckLastItemInPreviousGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.Ctrl),

                // UP Key – on a group (that’s expanded or not) – expand and activate the group above & if the group above is collapsed, then collapse the current group.
                new UltraExplorerBarKeyActionMapping(Keys.Up, UltraExplorerBarAction.ActivatePreviousGroup, UltraExplorerBarStates.InEditMode,
                UltraExplorerBarStates.OutlookNavigationPaneMode | UltraExplorerBarStates.QuickCustomizeButtonActive,
                SpecialKeys.None, SpecialKeys.None),

                #endregion // 8.2

                #region 8.3 Mappings for the DOWN Key

                // Down Key - Move to the item/group that’s below the current one
                new UltraExplorerBarKeyActionMapping(Keys.Down, UltraExplorerBarAction.ActivateNextGroupOrItem, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.ActiveGroupOrItemExists,
                SpecialKeys.None, SpecialKeys.None),

                // Down Key with ctrl applied - Move to the item/group that’s below the current one AND SELECT
                new UltraExplorerBarKeyActionMapping(Keys.Down, UltraExplorerBarAction.ActivateAndCheckNextGroupOrItem, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.Ctrl, SpecialKeys.None),

                // Down Key with Shift applied - Move to the first item at the top of the below group AND SELECT
                new UltraExplorerBarKeyActionMapping(Keys.Down, UltraExplorerBarAction.ActivateAndCheckFirstItemInNextGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.Ctrl),


                // 8.3.1 DOWN Key +“Outlook Navigation Pane” - Outlook Bar view - un-pinned state
                new UltraExplorerBarKeyActionMapping(Keys.Down, UltraExplorerBarAction.ActivateQuickCustomizeButton, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.OutlookNavigationPaneMode | UltraExplorerBarStates.ActiveGroupIsLastActivateableGroup,
                SpecialKeys.None, SpecialKeys.None),

                // 8.3.1 DOWN Key+ “Outlook Navigation Pane” - Outlook Bar view - while Quick customize button is active
                new UltraExplorerBarKeyActionMapping(Keys.Down, UltraExplorerBarAction.DoNothing, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.OutlookNavigationPaneMode | UltraExplorerBarStates.QuickCustomizeButtonActive,
                SpecialKeys.None, SpecialKeys.None),

                #endregion - 8.3

                #region 8.4 Mappings for the PAGE UP key

                // Special Case 1: Also used for PRIOR
                new UltraExplorerBarKeyActionMapping(Keys.Prior, UltraExplorerBarAction.ScrollPageUp, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.ListbarMode | UltraExplorerBarStates.ActiveItemIsFirstCurrentlyVisibleItemInGroup,
                SpecialKeys.None, SpecialKeys.None),

                // 8.4.2 PAGE UP (or PRIOR) Key for a Group + when ExplorerBar  - Scroll Page Up
                new UltraExplorerBarKeyActionMapping(Keys.Prior, UltraExplorerBarAction.ScrollPageUp, UltraExplorerBarStates.InEditMode,UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.ExplorerBarMode | UltraExplorerBarStates.ActiveGroupOrItemIsFirstCurrentlyVisibleGroupOrItem,
                SpecialKeys.None, SpecialKeys.None),

                // Special Case 2: Also used for PRIOR
                new UltraExplorerBarKeyActionMapping(Keys.Prior, UltraExplorerBarAction.ScrollPageUpThenActivateAndCheckFirstVisibleGroupOrItem, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupOrItemExists|UltraExplorerBarStates.ActiveGroupOrItemIsFirstCurrentlyVisibleGroupOrItem| UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.None),

                // Special Case 3: Also used for PRIOR
                new UltraExplorerBarKeyActionMapping(Keys.Prior, UltraExplorerBarAction.ActivateAndCheckFirstCurrentlyVisibleGroupOrItem, UltraExplorerBarStates.InEditMode| UltraExplorerBarStates.ActiveGroupOrItemIsFirstCurrentlyVisibleGroupOrItem, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.None),

                // Special Case 4 (Also serves this purpose for PRIOR key)
                new UltraExplorerBarKeyActionMapping(Keys.Prior, UltraExplorerBarAction.ActivateFirstCurrentlyVisibleItem, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.ActiveItemExists,
                SpecialKeys.None, SpecialKeys.None),

                // Special Case 5 (Also serves this purpose for PRIOR key)
                new UltraExplorerBarKeyActionMapping(Keys.Prior, UltraExplorerBarAction.ActivateFirstCurrentlyVisibleGroupOrItem, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupOrItemIsFirstCurrentlyVisibleGroupOrItem, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.ExplorerBarMode,
                SpecialKeys.None, SpecialKeys.None),
                #endregion //8.4 

                #region 8.5 Mappings for the PAGE DOWN key

                // Special Case 1: Also used for NEXT
                new UltraExplorerBarKeyActionMapping(Keys.Next, UltraExplorerBarAction.ScrollPageDown, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.ListbarMode | UltraExplorerBarStates.ActiveItemIsLastCurrentlyVisibleItemInGroup,
                SpecialKeys.None, SpecialKeys.None),

                 // 8.5.2 PAGE DOWN (or NEXT) Key for a Group + when ExplorerBar  - Scroll Page Down
                new UltraExplorerBarKeyActionMapping(Keys.Next, UltraExplorerBarAction.ScrollPageDown, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.ExplorerBarMode | UltraExplorerBarStates.ActiveGroupOrItemIsLastCurrentlyVisibleGroupOrItem,
                SpecialKeys.None, SpecialKeys.None),

                // Special Case 2: Also used for NEXT
                new UltraExplorerBarKeyActionMapping(Keys.Next, UltraExplorerBarAction.ScrollPageDownThenActivateAndCheckLastVisibleGroupOrItem, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.ActiveGroupOrItemIsLastCurrentlyVisibleGroupOrItem | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.None),

                // Special Case 3 (Also serves this purpose for NEXT key)
                new UltraExplorerBarKeyActionMapping(Keys.Next, UltraExplorerBarAction.ActivateLastCurrentlyVisibleItem, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.ActiveItemExists,
                SpecialKeys.None, SpecialKeys.None),

                // Special Case 4 (Also serves this purpose for NEXT key)
                new UltraExplorerBarKeyActionMapping(Keys.Next, UltraExplorerBarAction.ActivateLastCurrentlyVisibleGroupOrItem,  UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupOrItemIsLastCurrentlyVisibleGroupOrItem, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.ExplorerBarMode,
                SpecialKeys.None, SpecialKeys.None),

                // Special Case 5 (Also serves this purpose for NEXT key)
                new UltraExplorerBarKeyActionMapping(Keys.Next, UltraExplorerBarAction.ActivateAndCheckLastCurrentlyVisibleGroupOrItem, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupOrItemIsLastCurrentlyVisibleGroupOrItem, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.None),

                #endregion //8.5

                #region 8.6 Mappings for the ENTER key

                // ENTER key on an un-expanded group – Expand and scroll to focus the first item in the group.
                new UltraExplorerBarKeyActionMapping(Keys.Return, UltraExplorerBarAction.ClickActiveGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupIsSelected, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.ListbarMode,
                SpecialKeys.None, SpecialKeys.None),

                // ENTER key with Invisible ExploreBar Scrollbars on a group – Expand FLUSH WITH BOTTOM EDGE.
                new UltraExplorerBarKeyActionMapping(Keys.Return, UltraExplorerBarAction.ClickActiveGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupIsSelected, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.OutlookNavigationPaneMode,
                SpecialKeys.None, SpecialKeys.None),

                // ENTER key button with ExploreBar scrollbars visible on a group – Expand and scroll to focus the first item in the group.
                new UltraExplorerBarKeyActionMapping(Keys.Return, UltraExplorerBarAction.ClickActiveGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.ExplorerBarMode,
                SpecialKeys.None, SpecialKeys.None),

                // ENTER key button with ExploreBar scrollbars visible/invisible on a group wiithin Visual Studio ToolBox mode– Expand/Colapse
                new UltraExplorerBarKeyActionMapping(Keys.Return, UltraExplorerBarAction.ClickActiveGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.None),

                // Enter on Item - runs associated code.
                new UltraExplorerBarKeyActionMapping(Keys.Return, UltraExplorerBarAction.ClickActiveItem, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveItemExists,
                SpecialKeys.None, SpecialKeys.None),

                // SPACEBAR on an item that is not a state button - runs associated code.
                new UltraExplorerBarKeyActionMapping(Keys.Space, UltraExplorerBarAction.ClickActiveItem, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveItemIsStateButton, UltraExplorerBarStates.ActiveItemExists,
                SpecialKeys.None, SpecialKeys.None),

                // ENTER key while in edit mode - exit edit mode.
                new UltraExplorerBarKeyActionMapping(Keys.Return, UltraExplorerBarAction.ExitEditMode, UltraExplorerBarStates.None, UltraExplorerBarStates.InEditMode,
                SpecialKeys.None, SpecialKeys.None),

                // ENTER key within Outlook bar mode while the Quick customize button is active - display the quick customize menu.
                new UltraExplorerBarKeyActionMapping(Keys.Return, UltraExplorerBarAction.DisplayQuickCustomizeMenu, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.OutlookNavigationPaneMode | UltraExplorerBarStates.QuickCustomizeButtonActive,
                SpecialKeys.None, SpecialKeys.None),

                // ENTER key while the navigation pane flyout is visible - close the flyout.
                new UltraExplorerBarKeyActionMapping(Keys.Return, UltraExplorerBarAction.CloseNavigationPaneFlyoutCommit, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.NavigationPaneFlyoutVisible,
                SpecialKeys.None, SpecialKeys.None),
                #endregion // 8.6

                #region 8.7 Mappings for the SPACEBAR

                // SPACEBAR key on an un-expanded group – Expand and scroll to focus the first item in the group.
                new UltraExplorerBarKeyActionMapping(Keys.Space, UltraExplorerBarAction.ClickActiveGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupIsSelected, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.ListbarMode,
                SpecialKeys.None, SpecialKeys.None),

                // SPACEBAR key with Invisible ExploreBar Scrollbars on a group – Expand FLUSH WITH BOTTOM EDGE.
                new UltraExplorerBarKeyActionMapping(Keys.Space, UltraExplorerBarAction.ClickActiveGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupIsSelected, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.OutlookNavigationPaneMode,
                SpecialKeys.None, SpecialKeys.None),

                // SPACE-BAR key with ExploreBar scrollbars visible on a group – Expand and scroll to focus the first item in the group.
                new UltraExplorerBarKeyActionMapping(Keys.Space, UltraExplorerBarAction.ClickActiveGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.ExplorerBarMode,
                SpecialKeys.None, SpecialKeys.None),

                // SPACE-BAR key Within OutLook bar mode when group has Quick button selected - display list of groups to switch to.
                new UltraExplorerBarKeyActionMapping(Keys.Space, UltraExplorerBarAction.DisplayQuickCustomizeMenu, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.OutlookNavigationPaneMode | UltraExplorerBarStates.QuickCustomizeButtonActive,
                SpecialKeys.None, SpecialKeys.None),

                // SPACEBAR key while the navigation pane flyout is visible and the active item is not a state button - close the flyout.
                new UltraExplorerBarKeyActionMapping(Keys.Space, UltraExplorerBarAction.CloseNavigationPaneFlyoutCommit, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveItemIsStateButton, UltraExplorerBarStates.NavigationPaneFlyoutVisible,
                SpecialKeys.None, SpecialKeys.None),

                // SPACEBAR key on a state button item - check the active item.
                new UltraExplorerBarKeyActionMapping(Keys.Space, UltraExplorerBarAction.CheckActiveItem, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.ActiveItemIsStateButton,
                SpecialKeys.None, SpecialKeys.None),

                #endregion // 8.7

                #region 8.8 Mappings for the ESC key

                // ONLY ACTION: ESC key button - put OFF edit mode.
                new UltraExplorerBarKeyActionMapping(Keys.Escape, UltraExplorerBarAction.ExitEditMode, UltraExplorerBarStates.None, UltraExplorerBarStates.InEditMode,
                SpecialKeys.None, SpecialKeys.None),

                // ESC key with “Outlook Navigation Pane” - flyout appeared - hide flyout - only action.  NOTE: the focus will automatically be moved to
                // the nav bar group in question since that's what the flyout contains.  This is by design.
                new UltraExplorerBarKeyActionMapping(Keys.Escape, UltraExplorerBarAction.CloseNavigationPaneFlyoutCancel, UltraExplorerBarStates.InEditMode,  UltraExplorerBarStates.NavigationPaneFlyoutVisible,
                SpecialKeys.None, SpecialKeys.None),

                #endregion // 8.8

                #region Mappings for the HOME key

                // HOME key while at a group - move to the first group
                new UltraExplorerBarKeyActionMapping(Keys.Home, UltraExplorerBarAction.ActivateFirstGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.ActiveGroupExists,
                SpecialKeys.None, SpecialKeys.None),

                // HOME key with Shift down - move to the first group
                new UltraExplorerBarKeyActionMapping(Keys.Home, UltraExplorerBarAction.ActivateFirstGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.None,
                SpecialKeys.None, SpecialKeys.Shift),

                // HOME key while at an item that is not the first in its group - move to the first item in the same group
                new UltraExplorerBarKeyActionMapping(Keys.Home, UltraExplorerBarAction.ActivateFirstItemInSameGroup, UltraExplorerBarStates.ActiveItemIsFirstItemInGroup | UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.ActiveItemExists,
                SpecialKeys.None, SpecialKeys.None),

                // HOME key (ctrl not down) in Visual Studio ToolBox mode - move to and check the first item in the same group
                new UltraExplorerBarKeyActionMapping(Keys.Home, UltraExplorerBarAction.ActivateAndCheckFirstItemInSameGroup, UltraExplorerBarStates.ActiveItemIsFirstItemInGroup | UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.Ctrl, SpecialKeys.None),

                // HOME key with ctrl down in Visual Studio ToolBox mode - move to and check the first group
                new UltraExplorerBarKeyActionMapping(Keys.Home, UltraExplorerBarAction.ActivateAndCheckFirstGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.Ctrl),

                // HOME key while at the first item of a group - move to the group containing the item
                new UltraExplorerBarKeyActionMapping(Keys.Home, UltraExplorerBarAction.ActivateGroupContainingActiveItem, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.ActiveItemIsFirstItemInGroup,
                SpecialKeys.None, SpecialKeys.None),

                #endregion // HOME
                
                #region 8.9 Mappings for the TAB key

                // Tab Key Scenario for when Shift is not down - move to the first group (activate and check it if multiple groups are checked)
                new UltraExplorerBarKeyActionMapping(Keys.Tab, UltraExplorerBarAction.ActivateFirstGroupOrItem, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.ActivateableGroupOrItemExists,
                SpecialKeys.Shift, SpecialKeys.None),

                // Tab Key Scenario for when Shift is not down - move to the next group/item (activate and select it if multiple objects are checked)
                new UltraExplorerBarKeyActionMapping(Keys.Tab, UltraExplorerBarAction.TabNextFromActiveGroupOrItem, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.CanTabNextFromActiveGroupOrItem,
                SpecialKeys.Shift, SpecialKeys.None),

                // Tab Key Scenario for when Shift is down - move to the last group (activate and check it if multiple groups are checked)
                new UltraExplorerBarKeyActionMapping(Keys.Tab, UltraExplorerBarAction.TabPreviousFromActiveGroupOrItem, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.CanTabPreviousFromActiveGroupOrItem,
                SpecialKeys.None, SpecialKeys.Shift),

                // Tab Key Scenario for when Shift is down - move to the previous group/item (activate and select it if multiple objects are checked)
                new UltraExplorerBarKeyActionMapping(Keys.Tab, UltraExplorerBarAction.ActivateLastGroupOrItem, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.ActivateableGroupOrItemExists,
                SpecialKeys.None, SpecialKeys.Shift),

                // Tab Key Scenario when Selecting an item active and Shift is not down
                new UltraExplorerBarKeyActionMapping(Keys.Tab, UltraExplorerBarAction.ActivateAndCheckNextGroupOrItem, UltraExplorerBarStates.ActiveItemIsLastItemInGroup | UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.Shift, SpecialKeys.None),

                // Tab Key Scenario when no Shift down and Item is not last Item in Group
                new UltraExplorerBarKeyActionMapping(Keys.Tab, UltraExplorerBarAction.ActivateAndCheckFirstItemInSameGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.ActiveItemIsLastItemInGroup | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.Shift, SpecialKeys.None),

                // Tab Key Scenario when no Shift and _any_ but first group
                new UltraExplorerBarKeyActionMapping(Keys.Tab, UltraExplorerBarAction.ActivateAndCheckFirstItemInSameGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.Shift, SpecialKeys.None),

                // Tab Key Scenario when Shift is _down_ and Item is not first in group
                new UltraExplorerBarKeyActionMapping(Keys.Tab, UltraExplorerBarAction.ActivateAndCheckPreviousGroupOrItem, UltraExplorerBarStates.ActiveItemIsFirstItemInGroup | UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.Shift),

                // Tab Key Scenario when Shift is _down_ and Item is the first in the Group
                new UltraExplorerBarKeyActionMapping(Keys.Tab, UltraExplorerBarAction.ActivateAndCheckLastItemInSameGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.ActiveItemIsFirstItemInGroup | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.Shift),

                // Tab Key Scenario when Shift is _down_ and Group is not first
                new UltraExplorerBarKeyActionMapping(Keys.Tab, UltraExplorerBarAction.ActivateAndCheckLastItemInSameGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.Shift),

                #endregion // 8.9

                #region 8.10 Mappings for the END key

                //END key with Navigation Pane and collapsed 'group' is group but isnt expanded.
                new UltraExplorerBarKeyActionMapping(Keys.End, UltraExplorerBarAction.ActivateLastGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.LastGroupIsSelected, UltraExplorerBarStates.ActiveItemIsLastItemInGroup | UltraExplorerBarStates.ListbarMode,
                SpecialKeys.None, SpecialKeys.None),

                // END key with ExplorerBar, while at an item and shift not down - move to the last item in the last group
                new UltraExplorerBarKeyActionMapping(Keys.End, UltraExplorerBarAction.ActivateLastItemInLastGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.ActiveItemIsLastItemInGroup | UltraExplorerBarStates.ExplorerBarMode,
                SpecialKeys.Shift, SpecialKeys.None),

                // END key with ExplorerBar and shift down - move to the last item in the last group
                new UltraExplorerBarKeyActionMapping(Keys.End, UltraExplorerBarAction.ActivateLastItemInLastGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ExplorerBarMode,
                SpecialKeys.None, SpecialKeys.Shift),

                // END key with ExplorerBar, with Active item in group_that_isnt_last_group - Activate Last Item in Last Group
                new UltraExplorerBarKeyActionMapping(Keys.End, UltraExplorerBarAction.ActivateLastItemInLastGroup, UltraExplorerBarStates.ActiveGroupExpanded | UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.ExplorerBarMode,
                SpecialKeys.None, SpecialKeys.None),

                // END key with ExplorerBar, with Active group in group is last group, not expanded - Activate Last Item in Last Group
                new UltraExplorerBarKeyActionMapping(Keys.End, UltraExplorerBarAction.ActivateLastItemInLastGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ListbarMode | UltraExplorerBarStates.LastGroupIsSelected,
                SpecialKeys.None, SpecialKeys.None),

                // END key while at a item in same group (and ctrl is not down) - move to and check the last item in the same group
                new UltraExplorerBarKeyActionMapping(Keys.End, UltraExplorerBarAction.ActivateLastItemInSameGroup, UltraExplorerBarStates.ActiveItemIsLastItemInGroup | UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.VisualStudio2005ToolboxMode, UltraExplorerBarStates.ActiveGroupOrItemExists,
                SpecialKeys.Shift, SpecialKeys.None),

                // END key while at a item in same group (and ctrl is not down) - move to the last item of its group and check it
                new UltraExplorerBarKeyActionMapping(Keys.End, UltraExplorerBarAction.ActivateAndCheckLastItemInSameGroup, UltraExplorerBarStates.ActiveItemIsLastItemInGroup | UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupOrItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.Ctrl, SpecialKeys.None),

                // END key while at a group - move to and check the last group
                new UltraExplorerBarKeyActionMapping(Keys.End, UltraExplorerBarAction.ActivateAndCheckLastGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.LastGroupIsSelected, UltraExplorerBarStates.ActivateableGroupOrItemExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.Ctrl),
                #endregion // 8.10

                #region 8.11 Mappings for the F2 key

                // F2 key with a group against any NavigationPane mode to editGroup
                new UltraExplorerBarKeyActionMapping(Keys.F2, UltraExplorerBarAction.EditActiveGroup, UltraExplorerBarStates.None, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.ActiveGroupOrItemIsEditable,
                SpecialKeys.None, SpecialKeys.None),

                // F2 key with a Item not against any NavigationPane mode to editGroup
                new UltraExplorerBarKeyActionMapping(Keys.F2, UltraExplorerBarAction.EditActiveItem, UltraExplorerBarStates.None, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.ActiveGroupOrItemIsEditable,
                SpecialKeys.None, SpecialKeys.None),

                #endregion // 8.11

                #region 8.12 Mappings for the RIGHT/LEFT Keys

                #region 8.12.2 RIGHT
                // RIGHT key when at the last group in multicolumn mode without being in editmode - activatenext group.
                new UltraExplorerBarKeyActionMapping(Keys.Right, UltraExplorerBarAction.ActivateNextGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupIsLastGroup | UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.ExplorerBarMode | UltraExplorerBarStates.IsMultiColumn,
                SpecialKeys.None, SpecialKeys.None),

                // RIGHT key when currently in item group that's expanded and there is a last group expanded (in multicolumn mode) - activatenext group
                new UltraExplorerBarKeyActionMapping(Keys.Right, UltraExplorerBarAction.ActivateNextGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveItemIsInLastGroup | UltraExplorerBarStates.GroupFollowingActiveItemGroupExpanded, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.ExplorerBarMode | UltraExplorerBarStates.IsMultiColumn,
                SpecialKeys.None, SpecialKeys.None),

                // RIGHT key when currently in Outlook Bar Mode and Last Active group is key - activatenext group
                new UltraExplorerBarKeyActionMapping(Keys.Right, UltraExplorerBarAction.ActivateNextGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupIsLastActivateableGroup, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.OutlookNavigationPaneMode,
                SpecialKeys.None, SpecialKeys.None),

                // RIGHT key when last details: within editMode, active is followed by expanded group, is currently in item group that's last one. (this is partial copy of parent mapping with ActiveItemExists in the proper place as its replacing active group) - move to the first item in the next group
                new UltraExplorerBarKeyActionMapping(Keys.Right, UltraExplorerBarAction.ActivateFirstItemInNextGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveItemIsInLastGroup, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.GroupFollowingActiveItemGroupExpanded | UltraExplorerBarStates.ExplorerBarMode | UltraExplorerBarStates.IsMultiColumn,
                SpecialKeys.None, SpecialKeys.None),

                // RIGHT key when in Outlook Bar mode and quick customize button is tabbed to. - move to the beginning of pane
                new UltraExplorerBarKeyActionMapping(Keys.Right, UltraExplorerBarAction.ActivateQuickCustomizeButton, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.OutlookNavigationPaneMode | UltraExplorerBarStates.ActiveGroupIsLastActivateableGroup,
                SpecialKeys.None, SpecialKeys.None),

                // RIGHT key when in outlook bar mode and the quick customize button is active - display the quick customize menu
                new UltraExplorerBarKeyActionMapping(Keys.Right, UltraExplorerBarAction.DisplayQuickCustomizeMenu, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.OutlookNavigationPaneMode | UltraExplorerBarStates.QuickCustomizeButtonActive,
                SpecialKeys.None, SpecialKeys.None),

                // RIGHT key expands group with focus (group is in visual studio toolbox mode) - expand active group.
                new UltraExplorerBarKeyActionMapping(Keys.Right, UltraExplorerBarAction.ClickActiveGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupExpanded, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.None),

                #endregion // 8.12 RIGHT

                #region 8.12.3 LEFT

                // Left key when at the first group in multicolumn mode without being in editmode - activateprevious group.
                new UltraExplorerBarKeyActionMapping(Keys.Left, UltraExplorerBarAction.ActivatePreviousGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveGroupIsFirstGroup, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.ExplorerBarMode | UltraExplorerBarStates.IsMultiColumn,
                SpecialKeys.None, SpecialKeys.None),

                // Left key when currently in item group that's expanded and there is a group expanded before (in multicolumn mode) - activateprevious group
                new UltraExplorerBarKeyActionMapping(Keys.Left, UltraExplorerBarAction.ActivatePreviousGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveItemIsInFirstGroup | UltraExplorerBarStates.GroupPreceedingActiveItemGroupExpanded,
                UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.ExplorerBarMode | UltraExplorerBarStates.IsMultiColumn,
                SpecialKeys.None, SpecialKeys.None),

                // Left key when currently in Outlook Bar Mode and Last Active group is NOT key - activateprevious group
                new UltraExplorerBarKeyActionMapping(Keys.Left, UltraExplorerBarAction.ActivatePreviousGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.OutlookNavigationPaneMode,
                SpecialKeys.None, SpecialKeys.None),

                // Left key when currently in Outlook Bar Mode and Last Active group is Quick Bar button - previous group
                new UltraExplorerBarKeyActionMapping(Keys.Left, UltraExplorerBarAction.ActivatePreviousGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.OutlookNavigationPaneMode | UltraExplorerBarStates.QuickCustomizeButtonActive,
                SpecialKeys.None, SpecialKeys.None),

                // Left key while in multicolumn Explorer Bar mode and the preceding group is expanded - move to the first item in the previous group.
                new UltraExplorerBarKeyActionMapping(Keys.Left, UltraExplorerBarAction.ActivateFirstItemInPreviousGroup, UltraExplorerBarStates.InEditMode | UltraExplorerBarStates.ActiveItemIsInFirstGroup, UltraExplorerBarStates.ActiveItemExists | UltraExplorerBarStates.GroupPreceedingActiveItemGroupExpanded | UltraExplorerBarStates.ExplorerBarMode | UltraExplorerBarStates.IsMultiColumn,
                SpecialKeys.None, SpecialKeys.None),

                // LEFT key expands group with focus (group is in visual studio toolbox mode) - expand active group
                new UltraExplorerBarKeyActionMapping(Keys.Left, UltraExplorerBarAction.ClickActiveGroup, UltraExplorerBarStates.InEditMode, UltraExplorerBarStates.ActiveGroupExists | UltraExplorerBarStates.ActiveGroupExpanded | UltraExplorerBarStates.VisualStudio2005ToolboxMode,
                SpecialKeys.None, SpecialKeys.None)
                
                #endregion // 8.12 LEFT

                #endregion // 8.12
            };

            // Each mapping goes through Add one at a time, so anything Add does for a single entry
            // also happens here.
            for (int m = 0; m < mappings.Length; m++)
                this.Add(mappings[m]);
        }

        #endregion // LoadDefaultMappings

        #region this[ ]

        /// <summary>
        /// Indexer (VB: Default Property). Returns/sets the UltraExplorerBarKeyActionMapping at the specified index.
        /// </summary>
        public UltraExplorerBarKeyActionMapping this[int index]
        {
            get
            {
                // Runs the load check before indexing, so an index refers to the loaded contents
                // rather than an empty list.
                this.VerifyMappingsAreLoaded();

                // GetItem returns the base element type, so the cast throws if the slot holds
                // something other than an UltraExplorerBarKeyActionMapping.
                return (UltraExplorerBarKeyActionMapping)this.GetItem(index);
            }
            set
            {
                // Runs the load check first, so an assignment replaces an entry in the loaded list
                // instead of filling an empty one.
                this.VerifyMappingsAreLoaded();

                // The value is written straight into the underlying list at that slot, so it
                // replaces whatever entry was there.
                this.List[index] = value;
            }
        }

        #endregion //this[ ]

        #region GetEnumerator

        /// <summary>
        /// Returns an object that is used to enumerate the collection's contents.
        /// </summary>
        /// <returns></returns>
        public UltraExplorerBarKeyActionMappingEnumerator GetEnumerator()
        {
            // Loading happens before the enumerator is built, so enumeration covers the loaded
            // mappings.
            this.VerifyMappingsAreLoaded();

            return new UltraExplorerBarKeyActionMappingEnumerator(this);
        }

        #endregion GetEnumerator

        #region  IsActionAllowed

        /// <summary>
        /// Determines whether the specified action is allowed while the UltraExplorerBar is in the specified state.
        /// </summary>
        /// <param name="actionCode">The action (KeyActionMapping.ActionCode) to evaluate.</param>
        /// <param name="currentState">The specific state (UltraExplorerBarStates) to evaluate the action against.</param>
        /// <returns>Returns 'true' if the action is allowed for the state; otherwise 'false'.</returns>
        public bool IsActionAllowed(UltraExplorerBarAction actionCode, UltraExplorerBarStates currentState)
        {
            // The load check runs before Count is read, so the loop sees the loaded mappings
            // rather than an empty list.
            this.VerifyMappingsAreLoaded();

            // The key and modifier fields are ignored here. Any single entry for the action whose
            // state masks fit is enough, so one permissive entry makes the action allowed under
            // every key it is mapped to.
            for (int i = 0; i < this.Count; i++)
            {
                // An entry allows the action only when every bit of its StateRequired is set in
                // currentState and no bit of its StateDisallowed is. For example, with
                // StateRequired = ActiveItemExists | ListbarMode, a state holding only
                // ActiveItemExists fails, because the AND keeps one bit and that no longer equals
                // the required mask. A StateRequired of None always passes the first test, and a
                // StateDisallowed of None always passes the second.
                if (this[i].ActionCode == actionCode &&
                    ((long)currentState & (long)this[i].StateRequired) == (long)this[i].StateRequired &&
                    ((long)currentState & (long)this[i].StateDisallowed) == 0)
                    return true;
            }

            // No entry for the action matched, which also covers an empty collection. The result
            // is false, not an exception.
            return false;
        }

        #endregion IsActionAllowed

        #region CopyTo

        /// <summary>
        /// Copies the objects in the collection to the specified array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">Destination array</param>
        /// <param name="index">Index in the destination array at which copying begins</param>
        public void CopyTo(UltraExplorerBarKeyActionMapping[] array, int index)
        {
            // Loading happens first, so the copy contains the loaded mappings and not an empty
            // set.
            this.VerifyMappingsAreLoaded();

            base.CopyTo(array, index);
        }

        #endregion // CopyTo

        #region CreateActionStateMappingsCollection


        /// <summary>
        /// Abstract method called to create a new ActionStateMappingsCollection.
        /// </summary>
        /// <returns>Returns a reference to a 'KeyActionMappingsBase.ActionStateMappingsCollection' instance.</returns>
        protected override Infragistics.Win.KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            // This table holds one row per action, each with two state masks cast to long because
            // the base type stores them as long. The rows belong to the action-state table, not to
            // the key mappings above, so changing a row here leaves the key entries untouched.
            return new Infragistics.Win.KeyActionMappingsBase.ActionStateMappingsCollection(new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping[]{
                
                // Goup Actions
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ScrollPageUp, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ScrollPageDown, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ScrollToTop, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ScrollToBottom, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateGroupContainingActiveItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateFirstGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateLastGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateNextGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivatePreviousGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),

                // Item Actions
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateNextItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivatePreviousItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateNextGroupOrItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivatePreviousGroupOrItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateFirstItemInFirstGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateFirstItemInActiveGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateFirstItemInSameGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateFirstItemInNextGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateFirstItemInPreviousGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateLastItemInLastGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateLastItemInActiveGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateLastItemInSameGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateLastItemInNextGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateLastItemInPreviousGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),

                // Item or Group Actions
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateFirstGroupOrItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActivateableGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateLastGroupOrItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActivateableGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.TabPreviousFromActiveGroupOrItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.TabNextFromActiveGroupOrItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ClickActiveGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ClickActiveItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.EditActiveGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.EditActiveItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ExitEditMode, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.InEditMode),

                // Additional Actions
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateFirstCurrentlyVisibleItem, (long)UltraExplorerBarStates.ActiveItemIsFirstCurrentlyVisibleItemInGroup, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateLastCurrentlyVisibleItem, (long)UltraExplorerBarStates.ActiveItemIsLastCurrentlyVisibleItemInGroup, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateFirstCurrentlyVisibleGroupOrItem, (long)UltraExplorerBarStates.ActiveGroupOrItemIsFirstCurrentlyVisibleGroupOrItem, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateLastCurrentlyVisibleGroupOrItem, (long)UltraExplorerBarStates.ActiveGroupOrItemIsLastCurrentlyVisibleGroupOrItem, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateQuickCustomizeButton, (long)UltraExplorerBarStates.QuickCustomizeButtonActive, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.DisplayQuickCustomizeMenu, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.QuickCustomizeButtonActive),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.DoNothing, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateAndCheckNextGroupOrItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateAndCheckPreviousGroupOrItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateAndCheckFirstItemInNextGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateAndCheckLastItemInPreviousGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateAndCheckFirstItemInSameGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateAndCheckLastItemInSameGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.ActiveGroupOrItemExists),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateAndCheckLastGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateAndCheckFirstGroup, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ScrollPageUpThenActivateAndCheckFirstVisibleGroupOrItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ScrollPageDownThenActivateAndCheckLastVisibleGroupOrItem, (long)UltraExplorerBarStates.None, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateAndCheckFirstCurrentlyVisibleGroupOrItem, (long)UltraExplorerBarStates.ActiveGroupOrItemIsFirstCurrentlyVisibleGroupOrItem, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.ActivateAndCheckLastCurrentlyVisibleGroupOrItem, (long)UltraExplorerBarStates.ActiveGroupOrItemIsLastCurrentlyVisibleGroupOrItem, (long)UltraExplorerBarStates.None),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.CloseNavigationPaneFlyoutCommit, (long)UltraExplorerBarStates.InEditMode, (long)UltraExplorerBarStates.NavigationPaneFlyoutVisible),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.CloseNavigationPaneFlyoutCancel, (long)UltraExplorerBarStates.InEditMode, (long)UltraExplorerBarStates.NavigationPaneFlyoutVisible),
                new Infragistics.Win.KeyActionMappingsBase.ActionStateMapping(UltraExplorerBarAction.CheckActiveItem, (long)UltraExplorerBarStates.InEditMode, (long)UltraExplorerBarStates.ActiveItemIsStateButton),
            });

        }
        #endregion  //CreateActionStateMappingsCollection

        #region UltraExplorerBarKeyActionMappingEnumerator

        /// <summary>
        /// Enumerator for the UltraExplorerBarKeyActionMappingsCollection.
        /// </summary>
        public class UltraExplorerBarKeyActionMappingEnumerator : DisposableObjectEnumeratorBase
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="mappings">The collection to enumerate.</param>
            public UltraExplorerBarKeyActionMappingEnumerator(UltraExplorerBarKeyActionMappingsCollection mappings)
                : base(mappings)
            {
            }

            /// <summary>
            /// Returns the current UltraExplorerBarKeyActionMapping.
            /// </summary>
            public UltraExplorerBarKeyActionMapping Current
            {
                get
                {
                    // The untyped Current from the base enumerator is cast to the mapping type,
                    // and the cast throws if the element is of another type.
                    return (UltraExplorerBarKeyActionMapping)((IEnumerator)this).Current;
                }
            }
        }

        #endregion // UltraExplorerBarKeyActionMappingEnumerator
    }
}
