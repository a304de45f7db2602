/*
 * Nested helper types of the toolbars manager, plus two internal classes that handle its popups
 * and popup menu metrics. MessageFilterManager turns its list of weak references into an array of
 * live managers, dropping collected entries as it goes, and a static pass then blanks out managers
 * that are disabled or whose dock container is hidden. DockAreaAccessibleObject exposes a dock
 * area's children to accessibility clients in a fixed order: toolbars, the manager's focused
 * object, the ribbon or ribbon group area, the navigation toolbar, then the base children.
 * MdiTabStopHelper and LoadEventWatcher are short-lived helpers: the first clears TabStop on
 * inactive MDI children until Restore is called, and the second records whether a Load event fired
 * while it was subscribed. PopupManager keeps the manager's PopupControls list and capture owner
 * in step as popups open and close, and PopupMenuMetrics returns pixel sizes that depend on the
 * resolved toolbar style.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, System.Configuration.IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        private partial class MessageFilterManager : IMessageFilter
        {
            /// <summary>
            /// Builds a snapshot array of live managers from the weak-reference list and removes
            /// collected entries from that list as a side effect. Callers can iterate the returned
            /// array even if managerList changes. Example: entries [A, dead, B] give i=2 and
            /// newList [B], then i=1 and the dead entry is removed, then i=0 and A is inserted at
            /// the front, returning [A, B] in the original order.
            /// </summary>
            private UltraToolbarsManager[] VerifyManagerList()
            {
                List<UltraToolbarsManager> newList = new List<UltraToolbarsManager>();

                // Walking from the end means RemoveAt(i) only shifts entries that have already
                // been visited, so no index is skipped.
                for (int i = this.managerList.Count - 1; i >= 0; i--)
                {
                    // A null target is treated as a manager that has been collected.
                    UltraToolbarsManager o = (UltraToolbarsManager)ToolbarsManagerUtilities.GetWeakReferenceTarget(this.managerList[i]);

                    if (o == null)
                    {
                        this.managerList.RemoveAt(i);
                        continue;
                    }

                    // Inserting at the front undoes the reverse walk, so the array keeps
                    // managerList's order.
                    newList.Insert(0, o);
                }

                UltraToolbarsManager[] list = newList.ToArray();
                return list;
            }

            /// <summary>
            /// Filters the given array in place by setting entries to null instead of removing
            /// them, so length and positions are preserved. Every caller must therefore skip null
            /// entries. Entries that are already null stay null.
            /// </summary>
            private static void VeryifyManagerList(UltraToolbarsManager[] mgrList)
            {
                for (int i = 0; i < mgrList.Length; i++)
                {
                    // If a manager isn't enabled then ignore it
                    UltraToolbarsManager mgr = mgrList[i];
                    if (mgr != null)
                    {
                        // A disabled manager is dropped whether or not its container is visible.
                        if (!mgr.isEnabled)
                            mgrList[i] = null;
                        else
                        {
                            // If the DockWithinContainer isn't visible, then we shouldn't process
                            // key events for the manager.  Note that we're not checking IsRootVisible
                            // or IsOnScreen because waiting until it's on-screen might lead to a 
                            // situation where this is the first manager with focus, and we need the
                            // events BEFORE it becomes visible, so it can do things like set up
                            // merging.
                            if (mgr.dockWithinContainer != null && !mgr.dockWithinContainer.Visible)
                                mgrList[i] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Accessibility object for a dock area. Its children are the dock area's toolbars followed
        /// by extra objects taken from the owning toolbars manager, so GetChild, GetChildCount and
        /// Navigate must agree on the same ordering.
        /// </summary>
        public class DockAreaAccessibleObject : UltraControlBase.UltraControlAccessibleObject
        {
            /// <summary>
            /// The dock area this object describes. It is also used to reach the manager's ribbon,
            /// navigation toolbar and focused or selected accessible objects.
            /// </summary>
            private UltraToolbarsDockArea dockArea;

            public DockAreaAccessibleObject(UltraToolbarsDockArea dockArea)
                : base(dockArea)
            {
                this.dockArea = dockArea;
            }

            public override Rectangle Bounds
            {
                get { return base.Bounds; }
            }

            public override string DefaultAction
            {
                get { return base.DefaultAction; }
            }

            /// <summary>
            /// Left empty, so invoking the default action on a dock area does nothing.
            /// </summary>
            public override void DoDefaultAction()
            {
            }

            /// <summary>
            /// Maps a flat index onto a chain of segments, and each segment takes its share of the
            /// index before passing the rest on. The segments are: toolbars; the focused accessible
            /// object, when the manager has one; the ribbon when it is visible here, otherwise a
            /// ribbon tab or group object when the owning menu agent is a ribbon agent; the
            /// navigation toolbar; then the base children. Example: with 2 toolbars, a focused
            /// object and a visible ribbon, indexes 0 and 1 are toolbars, 2 is the focused object,
            /// 3 is the ribbon, and 4 becomes base.GetChild(0).
            /// </summary>
            public override AccessibleObject GetChild(int index)
            {
                try
                {
                    if (index < this.dockArea.ToolbarCount)
                        return this.dockArea.GetToolbarAtIndex(index).AccessibilityObject;

                    // Rebases the index so that 0 now refers to the first object after the
                    // toolbars.
                    index -= this.dockArea.ToolbarCount;

                    if (this.dockArea.ToolbarsManager.HasFocusedAccessibleObject())
                    {
                        if (index == 0)
                            return this.dockArea.ToolbarsManager.GetFocusedAccessibleObject();

                        index--;
                    }

                    if (this.dockArea.IsRibbonVisibleInDockArea)
                    {
                        if (index == 0)
                            return this.dockArea.ToolbarsManager.Ribbon.AccessibilityObject;
                        index--;
                    }
                    else if (this.DockArea.OwningMenuAgent is RibbonMenuAgentBase)
                    {
                        // In this branch the index is decremented only when it is not zero. A tab
                        // agent yields the ribbon group area and a group agent yields that group's
                        // object.
                        if (index == 0)
                        {
                            if (this.DockArea.OwningMenuAgent is RibbonTabMenuAgent)
                                return this.dockArea.ToolbarsManager.Ribbon.RibbonGroupAreaAccessibilityObject;

                            RibbonGroupMenuAgent groupAgent = this.DockArea.OwningMenuAgent as RibbonGroupMenuAgent;
                            if (groupAgent != null)
                                return groupAgent.Group.RibbonGroupAccessiblilityObject;
                        }
                        else
                            index--;
                    }

                    if (this.dockArea.IsNavigationToolbarVisibleInDockArea)
                    {
                        if (index == 0)
                            return this.dockArea.ToolbarsManager.NavigationToolbar.AccessibilityObject;

                        index--;
                    }

                    // Whatever index remains is relative to the base class's own children.
                    return base.GetChild(index);
                }
                catch (Exception exc)
                {
                    // Any exception raised while resolving a child is caught here, and the method
                    // then returns null instead of letting it propagate.
                    if (exc == null) throw;
                }

                return null;
            }

            /// <summary>
            /// Adds the extra segments to the toolbar count, using the same ribbon and navigation
            /// toolbar tests as GetChild. The focused accessible object is counted only when the
            /// dock area is docked at the top. Example: a top dock area with 3 toolbars, a focused
            /// object, a visible ribbon, no navigation toolbar and no base children reports 5.
            /// </summary>
            public override int GetChildCount()
            {
                int count = this.dockArea.ToolbarCount;

                if (this.dockArea.DockedPosition == DockedPosition.Top && this.dockArea.ToolbarsManager.HasFocusedAccessibleObject())
                    count++;

                if (this.dockArea.IsRibbonVisibleInDockArea)
                    count++;
                else if (this.DockArea.OwningMenuAgent is RibbonMenuAgentBase)
                    count++;

                if (this.dockArea.IsNavigationToolbarVisibleInDockArea)
                    count++;

                count += base.GetChildCount();
                return count;
            }

            /// <summary>
            /// The manager's focused accessible object takes priority, and the base result is used
            /// only when the manager returns null.
            /// </summary>
            public override AccessibleObject GetFocused()
            {
                AccessibleObject flavoredArea = this.dockArea.ToolbarsManager.GetFocusedAccessibleObject();

                if (flavoredArea != null)
                    return flavoredArea;

                return base.GetFocused();
            }

            /// <summary>
            /// Delegates entirely to the manager, so the result may be null when nothing is
            /// selected.
            /// </summary>
            public override AccessibleObject GetSelected()
            {
                return this.dockArea.ToolbarsManager.GetSelectedAccessibleObject();
            }

            public override AccessibleObject HitTest(int x, int y)
            {
                return base.HitTest(x, y);
            }

            /// <summary>
            /// A non-empty name set through the base class wins. Otherwise a localized resource
            /// string is chosen by docked position, and any position other than the four listed
            /// gives null.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    if (name != null && name.Length > 0)
                        return name;

                    // Resetting here makes sure an empty base name comes back as null, not as an
                    // empty string, when no case below matches.
                    name = null;

                    switch (this.dockArea.DockedPosition)
                    {
                        case DockedPosition.Top:
                            name = Infragistics.Shared.SR.GetString("AccessibleName_DockTop");
                            break;
                        case DockedPosition.Bottom:
                            name = Infragistics.Shared.SR.GetString("AccessibleName_DockBottom");
                            break;
                        case DockedPosition.Left:
                            name = Infragistics.Shared.SR.GetString("AccessibleName_DockLeft");
                            break;
                        case DockedPosition.Right:
                            name = Infragistics.Shared.SR.GetString("AccessibleName_DockRight");
                            break;
                    }

                    return name;
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Only FirstChild and LastChild are handled, and every other direction returns null.
            /// LastChild steps back one index when the last child is the manager's focused
            /// accessible object. Example: with a count of 4 and child 3 being the focused object,
            /// child 2 is returned; with a count of 1 and that child being the focused object, null
            /// is returned.
            /// </summary>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                if (navdir == AccessibleNavigation.FirstChild
                    || navdir == AccessibleNavigation.LastChild)
                {
                    int count = this.GetChildCount();

                    if (count == 0)
                        return null;

                    if (navdir == AccessibleNavigation.FirstChild)
                        return this.GetChild(0);

                    int lastChildIndex = count - 1;
                    AccessibleObject child = this.GetChild(lastChildIndex);

                    if (child == this.dockArea.ToolbarsManager.GetFocusedAccessibleObject())
                    {
                        lastChildIndex--;

                        if (lastChildIndex < 0)
                            return null;

                        child = this.GetChild(lastChildIndex);
                    }

                    return child;
                }

                return null;
            }

            /// <summary>
            /// Selection requests are ignored whatever flags are passed.
            /// </summary>
            public override void Select(AccessibleSelection flags)
            {
            }

            /// <summary>
            /// The dock area always reports no states, whatever the base class would have returned.
            /// </summary>
            public override AccessibleStates State
            {
                get { return AccessibleStates.None; }
            }

            public UltraToolbarsDockArea DockArea
            {
                get { return this.dockArea; }
            }
        }

        /// <summary>
        /// Stores this class's values under the given settings group name.
        /// </summary>
        [System.Configuration.SettingsGroupName("Infragistics.Win.UltraWinToolbars.UltraToolbarsManager")]
        public class UltraToolbarsManagerApplicationSettings : UltraApplicationSettingsBase
        {
            /// <summary>
            /// Passes the owning component and settings key straight to the base settings class.
            /// </summary>
            public UltraToolbarsManagerApplicationSettings(IComponent owner, string settingsKey)
                : base(owner, settingsKey)
            {
            }

            /// <summary>
            /// Both properties are per-user settings read and written through the base indexer
            /// under their own names. The casts require stored values of exactly these types.
            /// </summary>
            [System.Configuration.UserScopedSetting]
            public byte[] BinaryData
            {
                get { return (byte[])this["BinaryData"]; }
                set { this["BinaryData"] = value; }
            }

            [System.Configuration.UserScopedSetting]
            public string XmlData
            {
                get { return (string)this["XmlData"]; }
                set { this["XmlData"] = value; }
            }
        }

        /// <summary>
        /// Temporarily takes inactive MDI child forms out of the tab order. Instances come only
        /// from PrepareTabStops, and Restore must be called afterwards to put back each child's
        /// recorded TabStop value.
        /// </summary>
        private class MdiTabStopHelper
        {
            /// <summary>
            /// Maps each changed child form to the TabStop value it had before this helper set it
            /// to false.
            /// </summary>
            private Hashtable oldTabStops;

            private MdiTabStopHelper(Form mdiForm)
            {
                Form[] mdiChildren = mdiForm.MdiChildren;

                // Sized to the number of children, although the active child is not added.
                this.oldTabStops = new Hashtable(mdiChildren.Length);

                for (int i = 0; i < mdiChildren.Length; i++)
                {
                    Form child = mdiChildren[i];

                    // only change tab stop if not active
                    if (mdiForm.ActiveMdiChild != child)
                    {
                        this.oldTabStops.Add(child, child.TabStop);
                        child.TabStop = false;
                    }
                }
            }

            /// <summary>
            /// Returns null when the form is null or is not an MDI container, so callers must check
            /// for null before calling Restore.
            /// </summary>
            internal static UltraToolbarsManager.MdiTabStopHelper PrepareTabStops(Form mdiForm)
            {
                if (mdiForm != null && mdiForm.IsMdiContainer)
                    return new UltraToolbarsManager.MdiTabStopHelper(mdiForm);

                return null;
            }

            /// <summary>
            /// Writes back every recorded TabStop value. The table is not cleared, so a second call
            /// applies the same values again.
            /// </summary>
            public void Restore()
            {
                IDictionaryEnumerator iter = this.oldTabStops.GetEnumerator();
                while (iter.MoveNext())
                {
                    Form mdiChild = (Form)iter.Key;
                    bool cachedTabStop = (bool)iter.Value;
                    // Children that are disposing or already disposed are skipped instead of being
                    // written to.
                    if (!mdiChild.Disposing && !mdiChild.IsDisposed)
                        mdiChild.TabStop = cachedTabStop;
                }
            }
        }

        /// <summary>
        /// Records whether the Load event of the manager's form fired while this object was
        /// subscribed. When there is no form, it watches the container instead, but only if that
        /// container is a UserControl. Dispose detaches the handler, so the object is meant to span
        /// a block of work.
        /// </summary>
        private class LoadEventWatcher : IDisposable
        {
            private Form form;
            private bool wasloadFired;
            private UserControl userControl;

            public LoadEventWatcher(UltraToolbarsManager manager)
            {
                // The form takes precedence, so at most one of form and userControl is ever
                // subscribed.
                this.form = manager.FindForm();

                if (this.form != null)
                {
                    this.form.Load += new EventHandler(this.OnLoad);
                }
                else
                {
                    this.userControl = manager.FindContainer() as UserControl;
                    if (this.userControl != null)
                        this.userControl.Load += new EventHandler(this.OnLoad);
                }
            }

            /// <summary>
            /// Detaching works with a new delegate instance because delegates compare equal when
            /// their target and method match.
            /// </summary>
            void IDisposable.Dispose()
            {
                if (this.form != null)
                    this.form.Load -= new EventHandler(this.OnLoad);

                if (this.userControl != null)
                    this.userControl.Load -= new EventHandler(this.OnLoad);
            }

            private void OnLoad(object sender, EventArgs e)
            {
                this.wasloadFired = true;
            }

            /// <summary>
            /// Stays false when neither a form nor a UserControl container was found, because
            /// nothing was subscribed.
            /// </summary>
            public bool WasLoadFired
            {
                get { return this.wasloadFired; }
            }
        }

        /// <summary>
        /// Slots in the manager's cache of built-in images. Values 46, 47 and 119 are not used, and
        /// NextIndex is one above every other member value. The MdiParentCaption members are
        /// aliases, so each shares the slot of the MDI image it names.
        /// </summary>
        private enum CachedBitmapIndex
        {
            CloseWindow = 0,
            ChevronDownLarge = 1,
            ChevronDownSmall = 2,
            ChevronRightLarge = 3,
            ChevronRightSmall = 4,
            ArrowRightSmall = 5,
            ArrowDownSmall = 6,
            ArrowLeftSmall = 7,
            ArrowUpSmall = 8,
            ArrowRightMedium = 9,
            ArrowDownMedium = 10,
            ArrowLeftMedium = 11,
            ArrowUpMedium = 12,
            ArrowRightExtraLarge = 13,
            ArrowDownExtraLarge = 14,
            ArrowLeftExtraLarge = 15,
            ArrowUpExtraLarge = 16,
            CheckMark = 17,
            DefaultButtonImage = 18,
            DefaultPopupColorPicker = 19,
            RestoreWindow = 20,
            MinimizeWindow = 21,
            MaximizeWindow = 22,
            DefaultForm = 23,
            DefaultVerticalTextboxToolImage = 24,
            QuickCustomizeHorzSmall2003 = 25,
            QuickCustomizeVertSmall2003 = 26,
            QuickCustomizeHorzLarge2003 = 27,
            QuickCustomizeVertLarge2003 = 28,
            QuickCustomizeHorzBumpedSmall2003 = 29,
            QuickCustomizeVertBumpedSmall2003 = 30,
            QuickCustomizeHorzBumpedLarge2003 = 31,
            QuickCustomizeVertBumpedLarge2003 = 32,
            TaskPaneNavigationHome = 33,
            TaskPaneNavigationBack = 34,
            TaskPaneNavigationForward = 35,
            TaskPaneNavigationHome2003 = 36,
            TaskPaneNavigationBack2003 = 37,
            TaskPaneNavigationForward2003 = 38,
            ArrowRightLarge = 39,
            ArrowDownLarge = 40,
            ArrowLeftLarge = 41,
            ArrowUpLarge = 42,
            RibbonGroupDialogBoxLauncher = 43,
            CheckMarkOffice2007 = 44,
            NewRibbonTab = 45,
            ApplicationMenuNormalBlue = 48,
            ApplicationMenuPressed = 49,
            ApplicationMenuHotTrack = 50,
            ApplicationMenuNormalBlack = 51,
            CustomizeHorzSmall2007 = 52,
            CustomizeHorzBumpedSmall2007 = 53,
            CloseWindow2007Blue = 54,
            MinimizeWindow2007Blue = 55,
            RestoreWindow2007Blue = 56,
            MinimizeWindowMdi2007Blue = 57,
            MaximizeWindow2007Blue = 58,
            MaximizeWindowMdi2007Blue = 59,
            RestoreWindowMdi2007Blue = 60,
            CloseWindowMdi2007Blue = 61,
            CloseWindow2007Black = 62,
            MinimizeWindow2007Black = 63,
            RestoreWindow2007Black = 64,
            MinimizeWindowMdi2007Black = 65,
            MaximizeWindow2007Black = 66,
            MaximizeWindowMdi2007Black = 67,
            RestoreWindowMdi2007Black = 68,
            CloseWindowMdi2007Black = 69,
            CloseWindow2007Silver = 70,
            MinimizeWindow2007Silver = 71,
            RestoreWindow2007Silver = 72,
            MinimizeWindowMdi2007Silver = 73,
            MaximizeWindow2007Silver = 74,
            MaximizeWindowMdi2007Silver = 75,
            RestoreWindowMdi2007Silver = 76,
            CloseWindowMdi2007Silver = 77,
            ArrowUp = 78,
            ArrowDown = 79,
            InsertTool = 80,
            NavigationToolbarBack = 81,
            NavigationToolbarBackDisabled = 82,
            NavigationToolbarBackHotTracked = 83,
            NavigationToolbarBackPressed = 84,
            NavigationToolbarForward = 85,
            NavigationToolbarForwardDisabled = 86,
            NavigationToolbarForwardHotTracked = 87,
            NavigationToolbarForwardPressed = 88,
            CheckMarkWindowsVista = 89,
            CheckMarkOptionWindowsVista = 90,
            NavigationToolbarRecentHistoryDisabled = 91,
            NavigationToolbarRecentHistoryEnabled = 92,
            NavigationToolbarRecentHistoryHotTracked = 93,
            NavigationToolbarRecentHistoryPressed = 94,
            NavigationToolbarButtonArea = 95,
            NavigationToolbarRecentHistoryBack = 96,
            NavigationToolbarRecentHistoryForward = 97,
            NavigationToolbarRecentHistorySelected = 98,
            TaskPaneNavigationHomeWindowsVista = 99,
            TaskPaneNavigationBackWindowsVista = 100,
            TaskPaneNavigationForwardWindowsVista = 101,
            ContextHelp2007Blue = 102,
            ContextHelp2007Black = 103,
            ContextHelp2007Silver = 104,
            ContextHelp = 105,
            MdiCaptionCloseRibbon = 106,
            MdiCaptionRestoreRibbon = 107,
            MdiCaptionMinimizeRibbon = 108,
            ScenicApplicationMenu = 109,
            QATTopSeparator = 110,
            Office2010QATTopSeparator = 111,
            Office2010RibbonPinButtonCollapse = 112,
            Office2010RibbonPinButtonExpand = 113,
            Office2010RibbonPinButtonPin = 114,
            CustomizeHorzBumpedSmall2010 = 115,
            CloseWindow2010 = 116,
            MinimizeWindow2010 = 117,
            RestoreWindow2010 = 118,
            MaximizeWindow2010 = 120,
            ContextHelp2010 = 121,
            Office2013RibbonPinButtonCollapse = 122,
            Office2013RibbonPinButtonPin = 123,
            RibbonDisplayOptions = 124,
            RibbonAutoHide = 125,
            CloseWindow2013 = 126,
            MinimizeWindow2013 = 127,
            RestoreWindow2013 = 128,
            MaximizeWindow2013 = 129,
            ApplicationMenuBack = 130,
            RibbonDisplayOptionsAutoHide = 131,
            RibbonDisplayOptionsTabsOnly = 132,
            RibbonDisplayOptionsFull = 133,
            ContextHelp2013 = 134,
            RibbonDisplayOptions2007Blue = 135,
            RibbonDisplayOptions2007Black = 136,
            RibbonDisplayOptions2007Silver = 137,
            RibbonDisplayOptions2010 = 138,
            RibbonDisplayOptions2013 = 139,
            NextIndex = 140,

            // The buttons of a maximized MDI child shown in the MDI parent's caption use the MDI caption images.
            MdiParentCaptionMinimizeWindow2007Blue = MinimizeWindowMdi2007Blue,
            MdiParentCaptionMaximizeWindow2007Blue = MaximizeWindowMdi2007Blue,
            MdiParentCaptionRestoreWindow2007Blue = RestoreWindowMdi2007Blue,
            MdiParentCaptionCloseWindow2007Blue = CloseWindowMdi2007Blue,
            MdiParentCaptionMinimizeWindow2007Black = MinimizeWindowMdi2007Black,
            MdiParentCaptionMaximizeWindow2007Black = MaximizeWindowMdi2007Black,
            MdiParentCaptionRestoreWindow2007Black = RestoreWindowMdi2007Black,
            MdiParentCaptionCloseWindow2007Black = CloseWindowMdi2007Black,
            MdiParentCaptionMinimizeWindow2007Silver = MinimizeWindowMdi2007Silver,
            MdiParentCaptionMaximizeWindow2007Silver = MaximizeWindowMdi2007Silver,
            MdiParentCaptionRestoreWindow2007Silver = RestoreWindowMdi2007Silver,
            MdiParentCaptionCloseWindow2007Silver = CloseWindowMdi2007Silver
        }

        private delegate void DisposeToolTipDelegate(ToolTip toolTip);

        internal enum MouseAction
        {
            MouseDown = 0,
            MouseUp = 1,
            MouseMove = 2,
            MouseDoubleClick = 3
        }

        internal delegate void MouseHookEventHandler(object sender, UltraToolbarsManager.MouseHookEventArgs e);

        private delegate void SynchronizeFormDisplayStyleDelegate(bool initializing);
    }

    /// <summary>
    /// Keeps the manager's PopupControls list in open order, with new popups appended. It also
    /// keeps the capture owner and entered-element state in step as popups open and close, and
    /// closes popups when the owning form is no longer active.
    /// </summary>
    internal class PopupManager
    {
        private UltraToolbarsManager toolbarsManager;

        internal PopupManager(UltraToolbarsManager toolbarsManager)
        {
            this.toolbarsManager = toolbarsManager;
        }

        /// <summary>
        /// Closes starting from the first popup and closes all drop-down kinds.
        /// </summary>
        internal void CloseAllPopups()
        {
            this.CloseAllPopups(false);
        }

        internal void CloseAllPopups(bool onlyCloseLeafContiguousPopupChain)
        {
            this.CloseAllPopups(onlyCloseLeafContiguousPopupChain, false);
        }

        /// <summary>
        /// Always exits edit mode first, even when there are no popups to close. In leaf-chain mode
        /// the loop walks from the newest popup back and stops at the first one that is not owned
        /// by another popup or by a dock area. If every popup passes, the loop variable ends on
        /// PopupControls[0]. Example: with [P0 owned by a text box, P1 owned by P0, P2 owned by
        /// P1], the loop stops at P0 and closes from there.
        /// </summary>
        internal void CloseAllPopups(bool onlyCloseLeafContiguousPopupChain, bool onlyCloseDropDowns)
        {
            this.toolbarsManager.ForceExitEditMode();

            if (this.toolbarsManager.PopupControls.Count == 0)
                return;

            PopupControlBase popup = null;

            if (onlyCloseLeafContiguousPopupChain)
            {
                for (int i = this.toolbarsManager.PopupControls.Count - 1; i >= 0; i--)
                {
                    popup = this.toolbarsManager.PopupControls[i];

                    // A null popup or one without an agent stops the walk, and the null check
                    // after the loop then closes nothing in that case.
                    if (popup == null || popup.MenuAgent == null)
                        break;

                    Control owningControl = popup.MenuAgent.OwningControlForDropDown;

                    if (!(owningControl is PopupControlBase) && !(owningControl is UltraToolbarsDockArea))
                        break;
                }
            }
            else
            {
                // Without leaf-chain mode, closing always starts from the first popup that was
                // opened.
                popup = this.toolbarsManager.PopupControls[0];
            }

            if (popup != null && popup.MenuAgent != null)
                popup.MenuAgent.CloseDropDown(false, true, onlyCloseDropDowns);
        }

        /// <summary>
        /// Raises the manager's popup-opening notification and then makes the popup's owner (a
        /// toolbar, ribbon group or application menu area) the tool owner with capture. A toolbar
        /// owner is also switched into auto drop-down mode, so moving between its tools keeps
        /// drop-downs opening.
        /// </summary>
        internal void PopupOpened(MenuAgentBase agent, PopupToolBase popupTool)
        {
            this.toolbarsManager.OnPopupOpening(popupTool);

            if (popupTool != null)
            {
                if (popupTool.OwnerIsToolbarInternal)
                {
                    this.toolbarsManager.ToolOwnerWithCapture = popupTool.OwningToolbarInternal;
                    popupTool.OwningToolbarInternal.AutoDropDownMode = true;
                }
                else if (popupTool.OwnerIsRibbonGroup)
                {
                    this.toolbarsManager.ToolOwnerWithCapture = popupTool.OwningRibbonGroup;
                }
                else if (popupTool.OwnerIsApplicationMenuArea)
                {
                    this.toolbarsManager.ToolOwnerWithCapture = popupTool.OwningApplicationMenuArea;
                }
            }

            // Appending keeps the newest popup last, which both CloseAllPopups and PopupClosed
            // depend on.
            this.toolbarsManager.PopupControls.Add(agent.PopupControl);

            // Entered-element state is refreshed only when transition areas resolve to a non-zero
            // value.
            if (this.toolbarsManager.TransitionAreasResolved != 0)
                this.RefreshLastElementEnteredHelper(agent);

            if (popupTool != null)
                popupTool.DirtyOwnerElements();
        }

        /// <summary>
        /// Removes the closed popup and releases capture only if capture still points at this
        /// popup's owner, so a capture already moved to another owner is kept. Gallery filter list
        /// agents skip the capture step. When popups remain, the newest one has its drop shadows
        /// refreshed, and all of them may be closed if no related form is active. When the list
        /// becomes empty, MDI window list items are cleared.
        /// </summary>
        internal void PopupClosed(MenuAgentBase agent, PopupToolBase popupTool)
        {
            this.toolbarsManager.ForceExitEditMode();

            // Closing a popup that is not in the list leaves the list unchanged.
            if (this.toolbarsManager.PopupControls.Contains(agent.PopupControl))
                this.toolbarsManager.PopupControls.Remove(agent.PopupControl);

            if (this.toolbarsManager.TransitionAreasResolved != 0)
                this.RefreshLastElementEnteredHelper(agent);

            PopupToolAgentBase popupToolAgent = agent as PopupToolAgentBase;
            // Hotkey mode is exited only for popup tool agents that have a source control.
            if (popupToolAgent != null && popupToolAgent.SourceControl != null)
                this.toolbarsManager.ExitHotkeyMode();

            if (popupTool != null && !(agent is GalleryToolFilterListMenuAgent))
            {
                if (popupTool.OwnerIsToolbarInternal)
                {
                    ToolBase toolBeingDisplayed = popupTool.ToolBeingDisplayed;
                    UltraToolbarsManager toolManager = toolBeingDisplayed.ToolbarsManager;

                    // The Equals test keeps a capture that has already passed to a different
                    // toolbar.
                    if (toolManager != null && toolManager.ToolOwnerWithCapture != null && toolManager.ToolOwnerWithCapture.Equals(popupTool.OwningToolbarInternal))
                        toolManager.ToolOwnerWithCapture = null;
                }
                else if (popupTool.OwnerIsRibbonGroup)
                {
                    if (popupTool.ToolbarsManager != null && popupTool.ToolbarsManager.ToolOwnerWithCapture != null && popupTool.ToolbarsManager.ToolOwnerWithCapture.Equals(popupTool.OwningRibbonGroup))
                        this.toolbarsManager.ToolOwnerWithCapture = null;
                }
                else if (popupTool.OwnerIsApplicationMenuArea)
                {
                    if (popupTool.ToolbarsManager != null && popupTool.ToolbarsManager.ToolOwnerWithCapture != null && popupTool.ToolbarsManager.ToolOwnerWithCapture.Equals(popupTool.OwningApplicationMenuArea))
                        this.toolbarsManager.ToolOwnerWithCapture = null;
                }

                popupTool.DirtyOwnerElements();
            }

            if (this.toolbarsManager.PopupControls.Count > 0)
            {
                // The newest remaining popup may now have nothing stacked over it, so its shadows
                // are redrawn; a null entry is skipped.
                PopupControlBase lastPopup = this.toolbarsManager.PopupControls[this.toolbarsManager.PopupControls.Count - 1];
                if (lastPopup != null)
                    lastPopup.MenuAgent.RefreshDropShadows();
            }

            // Open popups are closed only when the manager's form and the notify icon owner form
            // are both inactive and the manager is not in customize mode.
            if (this.toolbarsManager.PopupControls.Count > 0 && !this.toolbarsManager.IsFormActiveInternal && !UltraToolbarsManager.IsNotifyIconOwnerFormActive && !this.toolbarsManager.Customizing)
            {
                bool isOwnerFormActive = false;

                // Owning forms are searched only when there is no dock container; otherwise
                // isOwnerFormActive stays false and the close below depends only on
                // IsCustomizerToolbarManager.
                if (this.toolbarsManager.DockWithinContainer == null)
                {
                    // The search stops at the first popup whose owning control's form is active,
                    // and that result keeps the popups open.
                    foreach (PopupControlBase popup in this.toolbarsManager.PopupControls)
                    {
                        if (popup.MenuAgent != null && popup.MenuAgent.OwningControlForDropDown != null)
                        {
                            isOwnerFormActive = Utilities.IsFormActive(UltraToolbarsManager.FindFormHelper(popup.MenuAgent.OwningControlForDropDown));

                            if (isOwnerFormActive)
                                break;
                        }
                    }
                }

                if (!this.toolbarsManager.IsCustomizerToolbarManager && !isOwnerFormActive)
                    this.CloseAllPopups();
            }

            // Runs only once the last popup has closed, clearing window list items for the
            // manager's own tools and its merged tools alike.
            if (this.toolbarsManager.PopupControls.Count == 0)
            {
                foreach (ToolBase tool in this.toolbarsManager.Tools)
                {
                    MdiWindowListTool windowListTool = tool.UnderlyingTool as MdiWindowListTool;
                    if (windowListTool != null)
                        windowListTool.ListToolItems.ClearHelper(false);
                }

                foreach (ToolBase tool in this.toolbarsManager.MergedTools)
                {
                    MdiWindowListTool windowListTool = tool.UnderlyingTool as MdiWindowListTool;
                    if (windowListTool != null)
                        windowListTool.ListToolItems.ClearHelper(false);
                }
            }
        }

        /// <summary>
        /// Refreshes the entered element for whatever owns the drop-down. The manager's dock
        /// container refreshes every dock area, a RibbonMenuControl refreshes only itself, any
        /// other owner does nothing, and a null agent returns at once.
        /// </summary>
        private void RefreshLastElementEnteredHelper(MenuAgentBase agent)
        {
            if (agent == null)
                return;

            if (agent.OwningControlForDropDown == this.toolbarsManager.DockWithinContainer)
            {
                this.toolbarsManager.RefreshEnteredElementsOnDockAreas();
                return;
            }

            if (agent.OwningControlForDropDown is RibbonMenuControl)
                ToolbarsManagerUtilities.RefreshLastElementEntered(agent.OwningControlForDropDown);
        }
    }

    /// <summary>
    /// Returns pixel sizes for popup menu layout chosen by the manager's resolved toolbar style.
    /// The virtual members let derived metrics change padding and separator bounds.
    /// </summary>
    internal class PopupMenuMetrics
    {
        private UltraToolbarsManager toolbarsManager;

        internal const int EditorLabelPadding = 2;
        internal const int MinimumScrollItemHeight = 12;
        /// <summary>
        /// The tearaway strip height before touch-mode adjustment.
        /// </summary>
        private const int TearawayStripHeightDefault = 7;

        internal PopupMenuMetrics(UltraToolbarsManager toolbarsManager)
        {
            this.toolbarsManager = toolbarsManager;
        }

        internal UltraToolbarsManager ToolbarsManager
        {
            get { return this.toolbarsManager; }
        }

        /// <summary>
        /// Gives 2 for ToolbarStyle.Office2007, 1 for any other style that IsNonOffice2000Style
        /// accepts, and 2 otherwise.
        /// </summary>
        internal int MenuBorderThickness
        {
            get
            {
                if (this.toolbarsManager.StyleResolved == ToolbarStyle.Office2007)
                    return 2;

                if (this.toolbarsManager.IsNonOffice2000Style)
                    return 1;

                return 2;
            }
        }

        /// <summary>
        /// A fixed 17 by 17 size that does not depend on style; MoreItemsChevronHeight reuses its
        /// height.
        /// </summary>
        internal Size MenuExpandButton2003Size
        {
            get { return new Size(17, 17); }
        }

        /// <summary>
        /// Gives 0 for ToolbarStyle.WindowsVista and 2 for every other style, because both
        /// remaining branches return 2.
        /// </summary>
        internal virtual int MenuitemImagePaddingLeft
        {
            get
            {
                if (this.toolbarsManager.StyleResolved == ToolbarStyle.WindowsVista)
                    return 0;

                if (this.toolbarsManager.IsNonOffice2000Style)
                    return 2;

                return 2;
            }
        }

        /// <summary>
        /// Gives 9 for ToolbarStyle.WindowsVista and 2 for every other style.
        /// </summary>
        internal virtual int MenuitemImagePaddingRight
        {
            get
            {
                if (this.toolbarsManager.StyleResolved == ToolbarStyle.WindowsVista)
                    return 9;

                if (this.toolbarsManager.IsNonOffice2000Style)
                    return 2;

                return 2;
            }
        }

        /// <summary>
        /// Gives 1 when IsNonOffice2000Style is true and 0 otherwise.
        /// </summary>
        internal int MenuItemBorderThickness
        {
            get
            {
                if (this.toolbarsManager.IsNonOffice2000Style)
                    return 1;

                return 0;
            }
        }

        /// <summary>
        /// Gives 10 for ToolbarStyle.Office2000 and 3 for every other style.
        /// </summary>
        internal int MenuitemSeparatorHeight
        {
            get
            {
                if (this.toolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    return 10;

                return 3;
            }
        }

        /// <summary>
        /// Applies only to ToolbarStyle.Office2000, and every other style gets 0.
        /// </summary>
        internal int MenuitemSeparatorPaddingLeftRight2000
        {
            get
            {
                if (this.toolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                    return 12;

                return 0;
            }
        }

        /// <summary>
        /// Gives 4 for ToolbarStyle.WindowsVista, 6 for any other style that IsNonOffice2000Style
        /// accepts, and 0 otherwise.
        /// </summary>
        internal virtual int MenuitemTextPaddingLeft
        {
            get
            {
                if (this.toolbarsManager.StyleResolved == ToolbarStyle.WindowsVista)
                    return 4;

                if (this.toolbarsManager.IsNonOffice2000Style)
                    return 6;

                return 0;
            }
        }

        /// <summary>
        /// Switches on the style's numeric value. Values 5, 7, 8 and 9 give 0, value 6 gives 1, and
        /// every other value gives 2 whatever IsNonOffice2000Style returns.
        /// </summary>
        internal int MenuitemPaddingTopBottom
        {
            get
            {
                switch ((int)this.toolbarsManager.StyleResolved)
                {
                    case 5:
                    case 7:
                    case 8:
                    case 9:
                        return 0;
                    case 6:
                        return 1;
                    default:
                        if (this.toolbarsManager.IsNonOffice2000Style)
                            return 2;
                        return 2;
                }
            }
        }

        /// <summary>
        /// Gives 16 for every style, since both branches return the same value.
        /// </summary>
        internal int MenuitemTextToShortcutPadding
        {
            get
            {
                if (this.toolbarsManager.IsNonOffice2000Style)
                    return 16;

                return 16;
            }
        }

        /// <summary>
        /// Gives 16 for every style, since both branches return the same value.
        /// </summary>
        internal int MenuitemArrowAreaWidth
        {
            get
            {
                if (this.toolbarsManager.IsNonOffice2000Style)
                    return 16;

                return 16;
            }
        }

        /// <summary>
        /// Gives 17 (the expand button height) when the manager has MSColors and 12
        /// (MinimumScrollItemHeight) otherwise.
        /// </summary>
        internal int MoreItemsChevronHeight
        {
            get
            {
                if (this.toolbarsManager.MSColors != null)
                    return this.MenuExpandButton2003Size.Height;

                return MinimumScrollItemHeight;
            }
        }

        /// <summary>
        /// Gives 0 for ToolbarStyle.Office2007, 2 for ToolbarStyle.WindowsVista, 1 for any other
        /// style that IsNonOffice2000Style accepts, and 0 otherwise.
        /// </summary>
        internal virtual int PaddingAroundMenuitem
        {
            get
            {
                if (this.toolbarsManager.StyleResolved == ToolbarStyle.Office2007)
                    return 0;

                if (this.toolbarsManager.StyleResolved == ToolbarStyle.WindowsVista)
                    return 2;

                if (this.toolbarsManager.IsNonOffice2000Style)
                    return 1;

                return 0;
            }
        }

        /// <summary>
        /// Passes the default of 7 through the manager's touch-mode adjustment using the minimum
        /// touch element size, and returns 7 unchanged when there is no manager.
        /// </summary>
        internal int TearawayStripHeight
        {
            get
            {
                int height = TearawayStripHeightDefault;

                if (this.toolbarsManager != null)
                    return this.toolbarsManager.AdjustWidthForTouchMode(height, Infragistics.Win.Touch.TouchElementSizes.Minimum);

                return height;
            }
        }

        /// <summary>
        /// The base metrics put no space between items; a derived class can override this.
        /// </summary>
        internal virtual int PaddingBetweenMenuItems
        {
            get { return 0; }
        }

        /// <summary>
        /// Leaves the rectangle unchanged; a derived class can override this to move or resize
        /// separators.
        /// </summary>
        internal virtual void AdjustSeparatorRect(ref Rectangle rect)
        {
        }
    }
}
