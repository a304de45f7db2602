/*
 * Drives one drop-down menu popup for a toolbars manager. It owns the popup control, a lazily
 * built menu item collection, the scroll and full-menu timers and the drop shadows. DropDown sizes
 * the popup from its items through CalculateRequiredDropDownSize and
 * CalculateSizeRequiredForMenuItems, places it with DropDownManager, or queues a request on the
 * manager's DropdownCloseupManager when delayed. CloseDropDown either queues a close-up or closes
 * the window, and OnPopupClosed then disposes the popup and resets per-drop-down state. Keyboard
 * navigation, mnemonics and timer scrolling move the active item and the firstItemIndex scroll
 * offset, which the sizing and GetLastItemIndex read back, while nested UI Automation stubs expose
 * the agent as a Group element.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Management;
using System.Security;
using System.Drawing.Drawing2D;

using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Abstract class that has common functionality for MenuAgents.
	/// </summary>
	internal abstract class MenuAgentBase : SubObjectBase, IProvideUIAutomation
	{
		#region Constants

		/// <summary>
		/// AutoDropDownDelay returns this for most popups. The 300 value is used only when Office
		/// 2007 resolution is enforced and the popup's parent is the left application menu area.
		/// </summary>
		internal const int AUTODROPDOWN_DELAY						= 500;
		internal const int AUTODROPDOWN_APPLICATION_MENU_DELAY		= 300;
		internal const int AUTODROPDOWN_APPLICATION_SPLIT_MENU_DELAY	= 300;
		/// <summary>
		/// StartScrollHelper arms the scroll timer with the initial interval. After the first tick,
		/// ScrollTimerExpired switches to the subsequent interval, so automatic scrolling speeds up
		/// from 100 ms to 50 ms per step.
		/// </summary>
		internal const int SCROLL_DELAY_INITIAL						= 100;
		internal const int SCROLL_DELAY_SUBSEQUENT					= 50;
		/// <summary>
		/// Sentinel delay for ShowFullMenu. Instead of arming the timer, it marks the timer expired
		/// and expands the menu at once. A delay of 0 differs: it only sets the expired flag, so
		/// the next layout is unfiltered.
		/// </summary>
		internal const int ShowFullMenusImmediately = -1;

		#endregion // Constants
    
		#region Member Variables

        /// <summary>
        /// Created on the first request for the automation provider and then reused for the agent's
        /// lifetime.
        /// </summary>
        private UIAutomation.Stubs.FragmentUIAProviderStub uiaProviderStub;

		private UltraToolbarsManager toolbarsManager;
		private Control owningControlForDropDown;
		
		/// <summary>
		/// Set by DropDown from GetPopupControl. It is cleared after disposal in OnPopupClosed, or
		/// cleared on a failed drop down. IsOpen reports false while it is null.
		/// </summary>
		private PopupControlBase popupControl;
		/// <summary>
		/// Created on demand by the MenuItems property, which also subscribes
		/// SubObjectPropChangeHandler. OnDispose unsubscribes before disposing the collection.
		/// </summary>
		private MenuItemsCollection menuItems;

		/// <summary>
		/// Kept in step by OnMenuItemActivated and OnMenuItemDeactivated. Navigation starts from
		/// this item and uses it as the context for collection lookups.
		/// </summary>
		private MenuItemBase activeMenuItem;

		private EventHandler closeUpEventHandler;

		/// <summary>
		/// The main shadow is created on demand in CreateDropShadows. The supplemental one, drawn
		/// from the parent rect and the exclusion rect, is only created by
		/// PositionSupplementalShadows once the main shadow exists.
		/// </summary>
		private ShadowManager shadowManager;
		private ShadowManager shadowManagerSupplemental;

		private System.Windows.Forms.Timer scrollTimer;
		private System.Windows.Forms.Timer showFullMenusTimer;

		/// <summary>
		/// True once an item has been activated in this drop down. It decides whether the full-menu
		/// expansion resizes the whole window or only rebuilds the item elements.
		/// </summary>
		private bool menuItemsActivated;

		private ScrollDirection scrollDirection;
		/// <summary>
		/// Index of the first item shown when the popup is scrolled. It is reset to 0 in
		/// BeforeDropDown, ReInitialize and OnPopupClosed. Any nonzero value adds a fixed 12 to the
		/// extra height computed in GetNonMenuItemHeight.
		/// </summary>
		private int firstItemIndex;

		/// <summary>
		/// Written as an out value during sizing when any item from firstItemIndex on is hidden as
		/// not recently used. It adds chevron height to the popup and makes AfterDropDown start the
		/// long full-menu delay.
		/// </summary>
		private bool displayMoreItemsChevron;
		private bool showFullMenuTimerExpired;

		/// <summary>
		/// Set by HideDropDown and cleared by UnHideDropDown and by a successful DropDown. While it
		/// is true, ShowFullMenu and the full-menu timer handler do nothing.
		/// </summary>
		private bool dropDownHidden;

		/// <summary>
		/// True only while DropDown runs its synchronous body. The finally restores the value saved
		/// on entry, so a nested call cannot clear the flag of an outer one.
		/// </summary>
		private bool isOpening;

		private GrabHandleLocation grabHandleLocation;
		/// <summary>
		/// Width left for the items after the side strip and borders, written by
		/// OnPopupWidthChanged. GetWidthConstraint reads 0 as no constraint.
		/// </summary>
		private int widthConstraint;

		private DropDownManager.AutoCloseUpDelegate autoCloseUpHandler;

		/// <summary>
		/// Mini toolbar shown beside a context menu when DropDown is asked for one. OnPopupClosed
		/// and OnDispose clear the popup association and drop the reference.
		/// </summary>
		private MiniToolbarWindow associatedMiniToolbarWindow;
		/// <summary>
		/// Running maximum of item shortcut widths. Each sizing pass takes Math.Max with the
		/// current value, so within this class it only grows.
		/// </summary>
		private int maxShortcutTextWidth;

		#endregion // Member Variables

		#region Constructor

		internal MenuAgentBase(UltraToolbarsManager toolbarsManager)
		{
			this.toolbarsManager = toolbarsManager;
		}

		#endregion // Constructor

		#region Abstract Members

		internal abstract AppStyling.UIRole UIRole
		{
			get;
		}

		/// <summary>
		/// Called once for each immediate DropDown to produce the popup window. The agent names it,
		/// keeps it in PopupControl and disposes it in OnPopupClosed.
		/// </summary>
		protected internal abstract PopupControlBase GetPopupControl();

		protected internal abstract void ResolveMenuAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, object context);

		#endregion // Abstract Members

		#region Disposal

		/// <summary>
		/// Tears down in order: shadows, both timers, the item collection, the popup control, then
		/// the mini toolbar link. Each timer is disabled and unhooked from its Tick handler before
		/// disposal, so no further tick reaches this agent, and every reference is dropped at the
		/// end.
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();

			this.DestroyDropShadows();

			if (this.scrollTimer != null)
			{
				this.scrollTimer.Enabled = false;
				this.scrollTimer.Tick -= new EventHandler(this.ScrollTimerExpired);
				this.scrollTimer.Dispose();
				this.scrollTimer = null;
			}

			if (this.showFullMenusTimer != null)
			{
				this.showFullMenusTimer.Enabled = false;
				this.showFullMenusTimer.Tick -= new EventHandler(this.ShowFullMenusTimerExpired);
				this.showFullMenusTimer.Dispose();
				this.showFullMenusTimer = null;
			}

			if (this.menuItems != null)
			{
				this.menuItems.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.menuItems.Dispose();
				this.menuItems = null;
			}

			if (this.PopupControl != null)
			{
				this.PopupControl.Dispose();
				this.PopupControl = null;
			}

			// DestroyDropShadows above normally leaves both shadow fields null. These checks still
			// release them if a derived override of DestroyDropShadows kept them.
			if (this.shadowManager != null)
				DestroyShadowManager(ref this.shadowManager);

			if (this.shadowManagerSupplemental != null)
				DestroyShadowManager(ref this.shadowManagerSupplemental);

			if (null != this.associatedMiniToolbarWindow)
			{
				this.associatedMiniToolbarWindow.AssociatedPopup = null;
				this.associatedMiniToolbarWindow = null;
			}

			this.owningControlForDropDown = null;
			this.activeMenuItem = null;
			this.toolbarsManager = null;
		}

		#endregion // Disposal

        #region UI Automation

        /// <summary>
        /// The stub is built on first access through the virtual GetAutomationProvider. A null stub
        /// yields a null provider, and it is tried again on the next access.
        /// </summary>
        IRawElementProviderFragment IProvideUIAutomation.UIAutomationProvider
		{
            get
            {
                if (null == this.uiaProviderStub)
                {
                    this.uiaProviderStub = GetAutomationProvider();
                }

                if (this.uiaProviderStub == null)
					return null;

				return this.uiaProviderStub.Provider;
            }
		}

        /// <summary>
        /// Returns the UI Automation provider stub used for this menu agent.
        /// </summary>
        protected virtual FragmentUIAProviderStub GetAutomationProvider()
        {
            return this.CreateUIAutomationStub();
        }

        // A special provider is needed for the menu agent owned by the back stage.
        //
        /// <summary>
        /// Returns the UI Automation provider stub to associate with this element
        /// </summary>
        /// <returns>A new <see cref="MenuAgentBaseUiaProviderStub"/> instance.</returns>
        protected virtual MenuAgentBaseUiaProviderStub CreateUIAutomationStub()
        {
            // The back stage stub changes only how the automation id is built. Every other member
            // is inherited from MenuAgentBaseUiaProviderStub.
            PopupToolBase popup = this.PopupTool;

            if (null != popup && popup.IsOnBackStage)
                return new BackStageOwnedMenuAgentUiaProviderStub(this);

            return new MenuAgentBaseUiaProviderStub(this);
        }

        #region MenuAgentBaseUiaProviderStub

        /// <summary>
        /// Exposes the agent to UI Automation as a Group fragment. Its bounds and parent come from
        /// the agent's resolved UI element, its enabled state from that parent, and its only child
        /// is the menu items collection stub.
        /// </summary>
        internal class MenuAgentBaseUiaProviderStub : Win.UIAutomation.Stubs.FragmentUIAProviderStub, Win.UIAutomation.IAutomationProviderFromPoint
        {
            internal MenuAgentBaseUiaProviderStub(MenuAgentBase menuAgent)
                : base(menuAgent)
            {
            }

            /// <summary>
            /// Uses the caption or tooltip text that GetDefaultName resolves. It falls back to a
            /// fixed id only when the default name is null or empty.
            /// </summary>
            protected override string CreateAutomationId()
            {
                string id = GetDefaultName();

                if (!String.IsNullOrEmpty(id))
                    return id;

                return "MenuAgent";
            }

            /// <summary>
            /// Converts the element's client rect to screen coordinates through its control. It
            /// returns Rectangle.Empty when no element can be found.
            /// </summary>
            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                UIElement ui = this.UIElement;

                return null != ui
                    ? ui.Control.RectangleToScreen(ui.Rect)
                    : Rectangle.Empty;
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                // since it can be set so many ways, just use the default
                return ControlType.Group;
            }

            /// <summary>
            /// The caption takes priority and the tooltip text comes second. When there is no popup
            /// tool, or both are empty, the base default name is used.
            /// </summary>
            protected internal override string GetDefaultName()
            {
                PopupToolBase tool = this.MenuAgent.PopupTool;

                if (null != tool)
                {
                    string name = tool.CaptionResolved;

                    if (String.IsNullOrEmpty(name))
                        name = tool.ToolTipTextResolved;

                    if (!String.IsNullOrEmpty(name))
                        return name;
                }

                return base.GetDefaultName();
            }

            /// <summary>
            /// The fragment root is borrowed from the resolved parent. The result is null when the
            /// stub has no parent.
            /// </summary>
            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                IRawElementProviderFragment parent = GetParent();

                if (null != parent)
                    return parent.FragmentRoot;

                return null;
            }

            /// <summary>
            /// A stub without a parent reports itself disabled. Otherwise it mirrors the parent's
            /// IsEnabled property value.
            /// </summary>
            protected override bool GetIsEnabled()
            {
                IRawElementProviderFragment parent = GetParent();

                if (null == parent)
                    return false;

                return (bool)parent.GetPropertyValue(AutomationElementIdentifiers.IsEnabledProperty.Id);
            }

            protected override bool GetIsKeyboardFocusable()
            {
                // this cannot get focus.
                return false;
            }

            /// <summary>
            /// Prefers the popup control while one exists. Otherwise it uses the control that hosts
            /// the resolved element, or null when there is neither.
            /// </summary>
            protected override Control GetMarshallingControl()
            {
                Control ctl = this.MenuAgent.PopupControl;

                if (null != ctl)
                    return ctl;

                UIElement element = this.UIElement;

                if (null != element)
                    return element.Control;

                return null;
            }

            protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
            {
                List<FragmentUIAProviderStub> list = new List<FragmentUIAProviderStub>();

                // the menu items
                list.Add(this.MenuItemsStub);

                return list;
            }

            protected internal override OrientationType GetOrientation()
            {
                // they are typically layed out vertically
                return OrientationType.Vertical;
            }

            /// <summary>
            /// Climbs the element chain to the first ancestor marked as a UIA element. If there is
            /// none, it uses the hosting control's provider when that control implements
            /// IProvideUIAutomation.
            /// </summary>
            public override IRawElementProviderFragment GetParent()
            {
                // the parent should be the first visible accessible parent
                UIElement element = this.UIElement;

                if (null == element)
                    return null;

                UIElement parent = element.Parent;

                while (null != parent)
                {
                    if (parent.IsUiaElement)
                        return parent.UIAutomationProvider;

                    parent = parent.Parent;
                }

                IProvideUIAutomation provider = element.Control as IProvideUIAutomation;

                if (null != provider)
                {
                    IRawElementProviderFragment fragment = provider.UIAutomationProvider;

                    if (null != fragment)
                        return fragment;
                }

                return null;
            }


            /// <summary>
            /// Source of the collection behind MenuItemsStub. Derived stubs can override it to
            /// expose a different item list.
            /// </summary>
            protected virtual MenuItemsCollection GetMenuItems()
            {
                return this.MenuAgent.MenuItems;
            }

            /// <summary>
            /// Hit-tests the resolved element at a client point and maps the element hit to its
            /// menu item's provider. It returns null over areas that are not items or when no
            /// element exists.
            /// </summary>
            internal virtual IRawElementProviderFragment GetProviderFromPoint(System.Drawing.Point clientPoint)
            {
                UIElement ui = this.UIElement;

                if (null == ui)
                    return null;

                UIElement uiUnderPoint = ui.ElementFromPoint(clientPoint);

                if (null != uiUnderPoint)
                    return this.GetProviderFromUIElement(uiUnderPoint);

                return null;
            }

            /// <summary>
            /// Resolves through the element's MenuItemBase context, so a hit on any descendant of
            /// an item's element returns that item's provider.
            /// </summary>
            internal virtual IRawElementProviderFragment GetProviderFromUIElement(UIElement elementUnderPoint)
            {
                MenuItemBase item = elementUnderPoint.GetContext(typeof(MenuItemBase)) as MenuItemBase;

                if (null != item)
                    return item.AutomationProviderStub.Provider;

                return null;
            }


            internal MenuAgentBase MenuAgent
            {
                get { return this.Context as MenuAgentBase; }
            }
             



            /// <summary>
            /// With the base GetMenuItems, reading this creates the agent's item collection if it
            /// does not exist yet.
            /// </summary>
            internal MenuItemsCollection.MenuItemsCollectionUiaProviderStub MenuItemsStub
            {
                get
                {
                    MenuItemsCollection items = GetMenuItems();

                    return items.AutomationProviderStub;
                }
            }





            /// <summary>
            /// While dropped down, this is the popup's control element, or the navigation menu area
            /// descendant for a back stage view. Otherwise the manager is asked for a
            /// MenuItemAreaUIElement whose context is this agent, and that lookup can return null.
            /// </summary>
            internal virtual UIElement UIElement
            {
                get 
                {
                    MenuAgentBase menuAgent = this.MenuAgent;
                    PopupControlBase popup = menuAgent.PopupControl;

                    if (null != popup)
                    {
                        if (popup is BackStageViewControl)
                            return popup.ControlElement.GetDescendant(typeof(NavigationMenuAreaUIElement));

                        return popup.ControlElement;
                    }
                    return menuAgent.ToolbarsManager.GetUIElement(typeof(MenuItemAreaUIElement), menuAgent);
                }
            }

            #region IAutomationProviderFromPoint Members

            IRawElementProviderFragment IAutomationProviderFromPoint.AutomationProviderFromPoint(Point clientPoint)
            {
                return this.GetProviderFromPoint(clientPoint);
            }

            #endregion
        }
        #endregion //MenuAgentBaseUiaProviderStub

        #region BackStageOwnedMenuAgentUiaProviderStub

        /// <summary>
        /// Replaces the caption-based automation id with one numbered by how deeply the popup is
        /// nested.
        /// </summary>
        internal class BackStageOwnedMenuAgentUiaProviderStub : MenuAgentBaseUiaProviderStub
        {
            internal BackStageOwnedMenuAgentUiaProviderStub(MenuAgentBase menuAgent)
                : base(menuAgent)
            {
            }

            protected override string CreateAutomationId()
            {
                int index = 0;

                // build up an automation id based on the index of the popup menu
                // in the model's chain of nodes
                PopupToolBase popup = this.MenuAgent.PopupTool;

                // Counts this popup plus each owning menu up the chain. A top-level popup gives 1
                // and a submenu of it gives 2, so the id becomes "Content Area Group 2". With no
                // popup tool the count stays 0.
                while (null != popup)
                {
                    popup = popup.OwningMenuInternal;
                    index++;
                }

                return string.Format("Content Area Group {0}", index);
            }
        }
        #endregion //BackStageOwnedMenuAgentUiaProviderStub

        #endregion //UI Automation

        #region Properties

        internal MenuItemBase ActiveMenuItem
		{
			get{ return this.activeMenuItem; }
		}

		internal virtual bool AllowCreatePopupToolbar
		{
			get{ return true; }
		}

		/// <summary>
		/// Resizing is refused for menus owned by the left application menu area, even when a
		/// derived agent's AllowResize returns true.
		/// </summary>
		internal bool AllowResizeResolved
		{
			get{ return this.AllowResize && !this.IsParentLeftApplicationMenu; }
		}

		/// <summary>
		/// Example: with Office 2007 resolution enforced and a parent in the left application menu,
		/// this returns 300. Every other combination returns 500.
		/// </summary>
		internal int AutoDropDownDelay
		{
			get
			{
				if (this.ToolbarsManager.EnforceOffice2007Resolution && 
					this.PopupTool != null && this.IsParentLeftApplicationMenu)
				{
					return AUTODROPDOWN_APPLICATION_MENU_DELAY;
				}

				return AUTODROPDOWN_DELAY;
			}
		}

		internal bool IsDropDownHidden
		{
			get{ return this.dropDownHidden; }
		}

		internal object DefaultContext
		{
			get{ return this; }
		}

		internal virtual System.Windows.Forms.Border3DSide DropDownBorderSides
		{
			get{ return System.Windows.Forms.Border3DSide.All; }
		}

		/// <summary>
		/// Raised for Office2000, Rounded1 for Office2007, ScenicRibbon and Office2010, and Solid
		/// for every other style. The same style feeds the border widths used in sizing and in
		/// OnPopupWidthChanged.
		/// </summary>
		internal virtual Infragistics.Win.UIElementBorderStyle DropDownBorderStyle
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				switch (manager.StyleResolved)
				{
					case ToolbarStyle.Office2000:
						return UIElementBorderStyle.Raised;
					case ToolbarStyle.Office2007:
					case ToolbarStyle.ScenicRibbon:
					case ToolbarStyle.Office2010:
						return UIElementBorderStyle.Rounded1;
					default:
						return UIElementBorderStyle.Solid;
				}
			}
		}

		internal Rectangle DropDownRect
		{
			get
			{
				return DropDownManager.GetDropDownScreenRect(this.OwningControlForDropDown);
			}
		}

		internal GrabHandleLocation GrabHandleLocation
		{
			get{ return this.grabHandleLocation; }
		}

		internal virtual bool IncludePaddingAroundMenuItems
		{
			get { return true; }
		}

		/// <summary>
		/// Reports false once the manager reference has been cleared by disposal, rather than
		/// failing.
		/// </summary>
		internal bool IsCloseUpPending
		{
			get 
			{ 
				return this.ToolbarsManager != null && this.ToolbarsManager.DropdownCloseupManager.IsCloseUpPending( this ); 
			}
		}

		internal bool IsDropdownPending
		{
			get 
			{ 
				return this.ToolbarsManager != null && this.ToolbarsManager.DropdownCloseupManager.IsDropdownPending( this ); 
			}
		}

		internal bool IsParentLeftApplicationMenu
		{
			get
			{
				return null != this.PopupTool && this.PopupTool.OwningApplicationMenuArea is ApplicationMenuLeftArea;
			}
		}

		/// <summary>
		/// Requires both a popup control and DropDownManager reporting the owning control as
		/// dropped down. HideDropDown, UnHideDropDown, CloseDropDown and the resize methods all
		/// bail out while this is false.
		/// </summary>
		internal virtual bool IsOpen 
		{
			get
			{
				if (null == this.popupControl)
					return false;
				
				return DropDownManager.IsDroppedDown( this.OwningControlForDropDown );
			}
		}

		internal bool IsOpening
		{
			get{ return this.isOpening; }
		}

		internal bool IsShowFullMenuTimerExpired
		{
			get{ return this.showFullMenuTimerExpired; }
		}

		/// <summary>
		/// Lazy creation here is the only place the collection gets its prop-change subscription.
		/// Code that must not create the collection reads the field instead, as HasMenuItems does.
		/// </summary>
		internal MenuItemsCollection MenuItems
		{
			get
			{
				if (this.menuItems == null)
				{
					this.menuItems = new MenuItemsCollection(this);
					this.menuItems.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.menuItems;
			}
		}

		internal bool MenuItemsActivated
		{
			get{ return this.menuItemsActivated; }
			set{ this.menuItemsActivated = value; }
		}

		/// <summary>
		/// The metrics object drives padding, separator, chevron and image placement throughout
		/// sizing. Back stage agents use navigation metrics, popups placed on the back stage use
		/// back stage metrics, and all others use the manager's standard metrics.
		/// </summary>
		internal PopupMenuMetrics Metrics
		{
			get
			{
                // The back stage uses its own set of popup metrics.
                //
                if (this is BackStageMenuAgent)
                    return this.ToolbarsManager.BackStageNavigationMenuMetrics;

                PopupToolBase popup = this.PopupTool;

                if (null != popup && popup.IsOnBackStage)
                    return this.ToolbarsManager.BackStageMetrics;

				return this.ToolbarsManager.Metrics;
			}
		}

		internal Control OwningControlForDropDown
		{
			get{ return this.owningControlForDropDown; }
		}

		/// <summary>
		/// Every popup assigned here is named "PopupControl". Assigning null only drops the
		/// reference; it does not dispose the popup.
		/// </summary>
		protected internal PopupControlBase PopupControl
		{
			get{ return this.popupControl; }
			set
			{
				this.popupControl = value;

				if (null != this.popupControl)
					this.popupControl.Name = "PopupControl";
			}
		}

		internal int MaxShortcutTextWidth
		{
			get { return this.maxShortcutTextWidth; }
		}

        internal int ShowFullMenuDelayShort
        {
            get 
            {
                return this.ToolbarsManager.ShowFullMenusDelay;
            }
        }

        /// <summary>
        /// Ten times the manager's ShowFullMenusDelay: a delay of 400 gives 4000 ms. It is used
        /// after a drop down that hides items, and after keys or mnemonics pressed before the full
        /// menu appeared.
        /// </summary>
        internal int ShowFullMenuDelayLong
        {
            get
            {
                return this.ShowFullMenuDelayShort * 10;
            }
        }

        internal UltraToolbarsManager ToolbarsManager
		{ 
			get{ return this.toolbarsManager; }
		}

		/// <summary>
		/// Counts every item when hiding is off, and only recently used items when it is on. Unlike
		/// CalculateSizeRequiredForMenuItems, it does not fall back to all items when none are
		/// recent, so it can return 0.
		/// </summary>
		internal int VisibleMenuItemCount
		{
			get
			{
				int count	= 0;

				foreach (MenuItemBase item in this.MenuItems)
				{
					if (this.HideNonRecentlyUsedItems == false || item.RecentlyUsed)
					{
						count++;
					}
				}

				return count;
			}
		}

		// associate a timer with the drop-down so the less used menu 
		// items appear after a short time.
		private System.Windows.Forms.Timer ShowFullMenusTimer
		{
			// Created on first use, disabled, with the Tick handler attached once.
			// DeactivateTimers and CancelPendingFullMenuDisplay read the field so they never
			// create it.
			get
			{
				if (this.showFullMenusTimer == null)
				{
					this.showFullMenusTimer = Utilities.CreateTimer();
					this.showFullMenusTimer.Enabled = false;
					this.showFullMenusTimer.Tick += new EventHandler(this.ShowFullMenusTimerExpired);
				}

				return this.showFullMenusTimer;
			}
		}

		/// <summary>
		/// Created lazily and disabled, like the full-menu timer. StartScrollHelper enables it and
		/// sets its interval.
		/// </summary>
		private System.Windows.Forms.Timer ScrollTimer
		{
			get
			{
				if (this.scrollTimer == null)
				{
					this.scrollTimer = Utilities.CreateTimer();
					this.scrollTimer.Enabled = false;
					this.scrollTimer.Tick += new EventHandler(this.ScrollTimerExpired);
				}

				return this.scrollTimer;
			}
		}

        protected internal virtual bool AllowResize
        {
            get { return false; }
        }

        protected internal virtual bool AllowTearaway
        {
            get { return false; }
        }

		/// <summary>
		/// True only while the manager exists and MenuItems is among its resolved transition areas.
		/// </summary>
		internal virtual bool AreTransitionsEnabled
		{
			get 
			{ 
				return null != this.toolbarsManager && 
					   0 != ( this.toolbarsManager.TransitionAreasResolved & ToolbarTransitionAreas.MenuItems);
			}
		}

		protected internal virtual UltraToolbar BumpedToolsToolbar
		{
			get{ return null; }
		}

		protected internal virtual bool CanResize
		{
			get{ return true; }
		}

		protected internal virtual Control ContainedControl
		{
			get{ return null; }
		}

		protected internal virtual bool DrawInterruptedBorders
		{
			get{ return false; }
		}

		/// <summary>
		/// All four corners are rounded only for the Office2007 style. Every other style gets no
		/// rounded corners.
		/// </summary>
		internal virtual Corners DropDownRoundedCorners
		{
			get
			{
				bool isOfficeLook = this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007;

				return isOfficeLook ? Corners.All : Corners.None;
			}
		}
        

		/// <summary>
        /// Indicates whether enumerators should skip "IsVisibleOnMenus = false" items.
        /// </summary>
        /// <remarks>
        /// Available to derived classes so we can prevent exceptions being thrown in their drawing or layout routines.
        /// </remarks>
        protected internal virtual bool EnforceIsVisibleOnMenus
        {
            get { return true; }
        }

		/// <summary>
		/// Stored by DropDownManager against the owning control. PositionSupplementalShadows hides
		/// the supplemental shadow when this rect is empty.
		/// </summary>
		protected internal virtual Rectangle ExclusionRect
		{
			get
			{
				return DropDownManager.GetExclusionScreenRect( this.OwningControlForDropDown );
			}
			set
			{
				DropDownManager.SetExclusionScreenRect( this.OwningControlForDropDown, value );
			}
		}

		protected internal virtual bool HideNonRecentlyUsedItems
		{
			get { return this.ToolbarsManager.HideNonRecentlyUsedItems; }
		}

		protected internal virtual bool IsControlContainer
		{
			get { return false; }
		}

		protected internal virtual bool IsMenuAnimationActive
		{
			get{ return true; }
			set{ return; }
		}

		protected internal virtual bool IsSideStripVisible
		{
			get { return false; }
		}

		/// <summary>
		/// An agent with no items never drops down. DropDown returns silently when this is false.
		/// </summary>
		protected internal virtual bool OkToDropDown
		{
			get { return this.MenuItems.Count > 0; }
		}

		protected internal virtual PopupStyle PopupStyle
		{
			get{ return PopupStyle.Menu; }
		}

		/// <summary>
		/// Null in the base. Metrics, back stage checks, shadows, key tips and close handling all
		/// treat a null tool as a plain popup with no owning tool.
		/// </summary>
		protected internal virtual PopupToolBase PopupTool
		{
			get{ return null; }
		}

		protected internal virtual int SideStripImagePadding
		{
			get { return 0; }
		}

		protected internal virtual string SideStripText
		{
			get { return string.Empty; }
		}

		protected internal virtual int SideStripWidth
		{
			get { return 0; }
		}

		protected virtual bool ShouldFadeOnClose
		{
			get { return false; }
		}

		protected virtual bool ShowDropShadows
		{
			get { return this.ToolbarsManager.ShowMenuShadowsResolved; }
		}

		protected virtual bool ShowSupplementalDropShadows
		{
			get { return this.ShowDropShadows; }
		}

		protected internal virtual TearawayToolBase TearawayTool
		{
			get{ return null; }
		}
		#endregion // Properties

		#region Methods

		#region ActivateMenuItem

		/// <summary>
		/// Deactivates the previous item only if it still belongs to a collection, then activates
		/// the new item and scrolls until it is in view. An item with no parent collection is
		/// ignored entirely.
		/// </summary>
		internal void ActivateMenuItem(MenuItemBase itemToActivate)
		{
			if (null != this.activeMenuItem
				&& null != this.activeMenuItem.ParentCollection
				&& this.activeMenuItem != itemToActivate)
			{
				this.activeMenuItem.Deactivate();
			}

			if (null != itemToActivate.ParentCollection)
			{
				itemToActivate.Activate();

				if (itemToActivate.Index < this.GetFirstItemIndex(itemToActivate))
				{
					// Scrolls up one selectable step at a time until the first shown index is no
					// greater than the item's index. Example: first index 5 and item index 2 move
					// the offset toward 2, ending at 0 at the latest.
					while (itemToActivate.Index < this.GetFirstItemIndex(itemToActivate))
						this.DoScroll(false, true, itemToActivate);
					
					// The elements must be rebuilt for the new first index. Key tips are refreshed
					// only when shown, and that needs the tree verified first.
					this.PopupControl.ControlElement.DirtyChildElements(true);
					// calling UpdateVisibleKeyTips invalidates the PopupControl with Ribbon but it seems unintuitive to have the keytips update during mouse movement
					if (this.ToolbarsManager != null && this.ToolbarsManager.AreKeyTipsShown)
					{
						this.PopupControl.ControlElement.VerifyChildElements();
						this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips();
					}
				}
				else
				{
					int lastIndex = this.GetLastItemIndex(itemToActivate);

					if (itemToActivate.Index > lastIndex)
					{
						while (itemToActivate.Index > lastIndex)
						{
							int oldFirstItemIndex = this.GetFirstItemIndex(itemToActivate);

							this.DoScroll(true, true, itemToActivate);

							// Stops when a scroll step no longer moves the first index, so an item
							// that can never become visible does not loop forever.
							if (oldFirstItemIndex == GetFirstItemIndex(itemToActivate))
								break;

							// The tree is rebuilt and verified after each step because
							// GetLastItemIndex measures element rectangles of the current layout.
							this.PopupControl.ControlElement.DirtyChildElements(true);
							this.PopupControl.ControlElement.VerifyChildElements(true);

							lastIndex = this.GetLastItemIndex(itemToActivate);
						}
						if (this.ToolbarsManager != null && this.ToolbarsManager.AreKeyTipsShown)
							this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips();
					}
				}
			}
		}
		#endregion // ActivateMenuItem

		#region CalculateRequiredDropDownSize

		internal Size CalculateRequiredDropDownSize()
		{
			Size minSize, preferredMinSize, preferredSize, maxSize;
			this.CalculateRequiredDropDownSize( out minSize, out preferredMinSize, out preferredSize, out maxSize );
			return preferredSize;
		}

		/// <summary>
		/// Produces the four sizes (minimum, preferred minimum, preferred, maximum) used by
		/// DropDown and the resize paths. Menus owned by the left application menu skip item layout
		/// and use one fixed size for all four.
		/// </summary>
		internal virtual void CalculateRequiredDropDownSize( out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize )
		{
			// Width is fixed to the left area's drop-down rect. Height becomes the larger of that
			// rect's height and the tallest single visible item plus the extra height. Example:
			// rect height 300, tallest item 350, extra 4 gives 354.
			if (this.IsParentLeftApplicationMenu)
			{
                Rectangle buttonRect = this.ToolbarsManager.Ribbon.ApplicationMenu.LeftAreaOwnedMenuDropDownRect;

				Size requiredSize = buttonRect.Size;
				
				int maximumHeight = 0;
				
				foreach(MenuItemBase item in this.MenuItems)
				{
					if (this.HideNonRecentlyUsedItems == false || item.RecentlyUsed)
					{
						if (item.AllowResize)
							maximumHeight = Math.Max( maximumHeight, item.MinimumSize.Height );
						else
							maximumHeight = Math.Max( maximumHeight, item.CachedSize.Height);

						// Get the width of the shortcut so the main menu can adjust
						this.maxShortcutTextWidth = Math.Max (this.maxShortcutTextWidth, item.ShortcutTextWidth);
					}
				}
				
				maximumHeight += this.GetNonMenuItemHeight();
                requiredSize.Height = Math.Max(requiredSize.Height, maximumHeight);

				minSize = maxSize = preferredSize = preferredMinSize = requiredSize;
				return;
			}

			try
			{
				// Graphics caching spans the whole measurement, and the finally ends it even if
				// sizing throws.
				DrawUtility.BeginGraphicsCaching();
				
				// The field is passed as the out argument, so the chevron flag reflects this pass
				// before GetNonMenuItemHeight reads it below.
				this.CalculateSizeRequiredForMenuItems( this.MenuItems, this.firstItemIndex, out this.displayMoreItemsChevron, out minSize, out preferredMinSize, out preferredSize, out maxSize );

				// Chrome is added around the items: twice PaddingAroundMenuitem on each axis when
				// padding is included, left and right borders, the side strip width, and
				// GetNonMenuItemHeight. Example: items 200 wide, side strip 24, borders 1 each,
				// padding 2 gives 230.
				Size additionalSize = new Size( 0, 0 );

				if (this.IncludePaddingAroundMenuItems)
					additionalSize.Height += 2 * this.Metrics.PaddingAroundMenuitem;

				UIElementBorderWidths borderWidths = this.ToolbarsManager.CalculateBorderWidths( this.DropDownBorderStyle, this.DropDownBorderSides );
	
				// add in the side strip
				if (this.IsSideStripVisible)
				{
					additionalSize.Width += this.SideStripWidth;
				}

				additionalSize.Width += borderWidths.Left + borderWidths.Right;

				if (this.IncludePaddingAroundMenuItems)
					additionalSize.Width += 2 * this.Metrics.PaddingAroundMenuitem;

				additionalSize.Height += this.GetNonMenuItemHeight();

				// The same chrome is added to all four sizes, so their relative ordering is kept.
				minSize				= ToolbarsManagerUtilities.AddSizesWithoutOverflow( minSize,					additionalSize );
				preferredMinSize	= ToolbarsManagerUtilities.AddSizesWithoutOverflow( preferredMinSize,			additionalSize );
				preferredSize		= ToolbarsManagerUtilities.AddSizesWithoutOverflow( preferredSize,				additionalSize );
				maxSize				= ToolbarsManagerUtilities.AddSizesWithoutOverflow( maxSize,					additionalSize );
			}
			finally
			{
				DrawUtility.EndGraphicsCaching();
			}
		}
		#endregion // CalculateRequiredDropDownSize

		#region CalculateSizeRequiredForMenuItems

		/// <summary>
		/// Works in two passes. The first finds the widest visible item, padding on both sides
		/// included, and picks the first resizable item as the one that grows. The second sums
		/// heights from firstItemIndex on. The growable item's cached size is part of the base, and
		/// each output size then swaps it for the item's own matching size.
		/// </summary>
		internal void CalculateSizeRequiredForMenuItems( MenuItemsCollection menuItems, int firstItemIndex, out bool displayMoreItemsChevron, out Size minSize, out Size preferredMinSize, out Size preferredSize, out Size maxSize )
		{
			int idealWidth = 0;
			int itemCount		= 0;

			MenuItemBase growableItem = null;
			Size growableItemMinSize = Size.Empty;

			// pass 1: calculate the required widths and determine the resizable item, if any
			for (int i = 0; i < menuItems.Count; i++ )
			{
				MenuItemBase item = menuItems[i];

				if (this.HideNonRecentlyUsedItems && !item.RecentlyUsed)
					continue;

				itemCount++;

				int widthRequiredByMargins = 2 * item.Padding.Width;

				// Only the first resizable item grows. Later resizable items are measured at their
				// minimum width here and at their minimum height in the second pass.
				if ( null == growableItem && item.AllowResize && this.AllowResizeResolved)
				{
					growableItem		= item;
					growableItemMinSize	= item.CachedSize;
					growableItemMinSize.Width += widthRequiredByMargins;
				}
				else if (item.AllowResize && this.AllowResizeResolved)
					idealWidth = Math.Max( idealWidth, item.MinimumSize.Width + widthRequiredByMargins );
				else
					idealWidth = Math.Max( idealWidth, item.CachedSize.Width + widthRequiredByMargins );
			}

			if ( itemCount == 0 )
			{
				// the caller requested that we not display recently used items, and there are none
				// in our list.  Since we can't very well display an empty menu, we'll disregard the 
				// hide flag and show all menu items.
				for ( int i = 0; i < menuItems.Count; i++ )
				{
					MenuItemBase item = menuItems[i];
					Size size = item.CachedSize;
					size.Width += 2 * item.Padding.Width;
					idealWidth = Math.Max( idealWidth, size.Width );
				}
			}

			// The second pass starts at firstItemIndex, so items scrolled off the top add no
			// height. Hidden items set the chevron flag instead of adding height.
			displayMoreItemsChevron = false;

			// pass 2: calculate the required heights
			Size requiredSize = new Size( 0, 0 );

			int paddingBetweenMenuItems = this.Metrics.PaddingBetweenMenuItems;

			for ( int i = firstItemIndex; i < menuItems.Count; i++ )
			{
				MenuItemBase item = menuItems[i];

				if (this.HideNonRecentlyUsedItems && !item.RecentlyUsed )
					displayMoreItemsChevron = true;
				else
				{
					Size size;

					if ( null != growableItem && growableItem != item && item.AllowResize )
						size = item.MinimumSize;
					else
						size = item.CachedSize;

					// Each shown item adds its height plus top and bottom padding, a separator
					// when it starts a group, and the spacing. Example: two items of height 20
					// with padding 2, the second starting a group (separator 3), spacing 1:
					// 24+1+24+3+1 = 53.
					size.Height += 2 * item.Padding.Height;

					requiredSize.Height += size.Height;

					if ( item.IsFirstInGroupResolved )
						requiredSize.Height += this.Metrics.MenuitemSeparatorHeight;

					// Add in height for spacing between the menu items
					requiredSize.Height += paddingBetweenMenuItems;
					
					// Get the width of the shortcut so the main menu can adjust
					this.maxShortcutTextWidth = Math.Max (this.maxShortcutTextWidth, item.ShortcutTextWidth);
				}
			}

			requiredSize.Width = idealWidth;

			if ( this.AllowResizeResolved && null != growableItem )
			{
				preferredMinSize = preferredSize = minSize = maxSize = requiredSize;

				Size preferredSizeGrowableItem		= growableItem.PreferredSize;
				Size maxSizeGrowableItem			= growableItem.MaximumSize;
				Size minSizeGrowableItem			= growableItem.MinimumSize;
				Size preferredMinSizeGrowableItem	= growableItem.PreferredMinimumSize;

				// since we are adding at least the width of the growabled item, our width must be at least that
				preferredSize.Width = Math.Max( preferredSize.Width, preferredSizeGrowableItem.Width );

				// we add to the height based on what the growable item requires for the preferred width
				// less the minimum height for this item. 
				preferredSize.Height += growableItem.GetRequiredHeight( preferredSize.Width ) - growableItemMinSize.Height;
				maxSize.Width		 = Math.Max( preferredSize.Width, maxSizeGrowableItem.Width );
				maxSize.Height		+=  maxSizeGrowableItem.Height - growableItemMinSize.Height;
				minSize.Width		 = Math.Max( requiredSize.Width, minSizeGrowableItem.Width );
				minSize.Height		+= minSizeGrowableItem.Height - growableItemMinSize.Height;
				preferredMinSize.Width	= Math.Max( requiredSize.Width, preferredMinSizeGrowableItem.Width );
				preferredMinSize.Height	+= preferredMinSizeGrowableItem.Height - growableItemMinSize.Height;
			}
			else
				preferredMinSize = preferredSize = minSize = maxSize = requiredSize;
		}
		#endregion // CalculateSizeRequiredForMenuItems

		#region CancelPendingDropDown

		internal void CancelPendingDropDown()
		{
			this.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest( this );
		}

		#endregion // CancelPendingDropDown

		#region CancelPendingDropDowns(MenuItemsCollection menuItems)

		/// <summary>
		/// Cancels queued drop downs for every submenu item. Only submenus whose agent has already
		/// been created are touched.
		/// </summary>
		internal static void CancelPendingDropDowns(MenuItemsCollection menuItems)
		{
			foreach (MenuItemBase menuItem in menuItems)
			{
				PopupToolBase submenu = null;
				if (menuItem.Tool != null)
					submenu = menuItem.Tool as PopupToolBase;

				if (submenu != null && submenu.IsMenuAgentCreated)
					submenu.MenuAgent.CancelPendingDropDown();
			}
		}

		#endregion // CancelPendingDropDowns

		#region CancelPendingFullMenuDisplay

		internal void CancelPendingFullMenuDisplay()
		{
			if (this.showFullMenusTimer != null)
				this.showFullMenusTimer.Enabled = false;
		}

		#endregion // CancelPendingFullMenuDisplay

		#region CancelPendingSubmenuDropDowns

		internal virtual void CancelPendingSubmenuDropDowns()
		{
			// we need this so that we stop delayed dropdown requests for
			// the sub menus
			CancelPendingDropDowns(this.MenuItems);
		}

		#endregion // CancelPendingSubmenuDropDowns

		#region CloseOpenSubmenuTools

		/// <summary>
		/// Closes the drop down of every item except the excluded one, compared with Equals. A null
		/// exclusion closes all of them.
		/// </summary>
		internal virtual void CloseOpenSubmenuTools(MenuItemBase excludeMenuItem, bool delay)
		{
			foreach (MenuItemBase menuItem in this.MenuItems)
			{
				if (excludeMenuItem == null ||
					!menuItem.Equals(excludeMenuItem))
					menuItem.CloseDropDown(delay);
			}
		}

		#endregion // CloseOpenSubmenuTools     
		
		#region Close DropDown Methods

		internal void CloseDropDown(bool delay)
		{
			this.CloseDropDown(delay, true);
		}

		internal void CloseDropDown(bool delay, bool shouldHideAssociatedKeyTips)
		{
			this.CloseDropDown(delay, shouldHideAssociatedKeyTips, false);
		}

		/// <summary>
		/// Returns early if the menu is not open, or if a derived agent handles the close in
		/// OnPopupClosing. Edit mode is forced off first, and that makes the close delayed. It then
		/// either queues the close or closes now: key tips are hidden for this container, the
		/// window closes, and unless only the window should close, the popup is detached and the
		/// closed notifications run.
		/// </summary>
		internal void CloseDropDown(bool delay, bool shouldHideAssociatedKeyTips, bool onlyCloseDropDowns)
		{
			if ( false == this.IsOpen )
				return;

			// Give derived agents a chance to handle the close themselves
			// (e.g. to close their popup toolbar).
			//
			if (this.OnPopupClosing())
				return;

			// If we are in edit mode in the popup, force ourselves out of edit mode
			// so that the popups and their items can close.
			//
			if (null != this.toolbarsManager && this.ToolbarsManager.IsInEditMode)
			{
				this.ToolbarsManager.ForceExitEditMode(false);

				// Exiting edit mode requires several windows messages to be processed
				// first, so the close must be delayed.
				delay = true;
			}

			if (delay)
			{
				// The queued close is run later by the manager. IsCloseUpPending reports true
				// until then.
				this.ToolbarsManager.DropdownCloseupManager.AddCloseupRequest( this );
			}
			else
			{
				if (shouldHideAssociatedKeyTips && this.ToolbarsManager.AreKeyTipsShown)
				{
					KeyTipManager keyTipManager = this.ToolbarsManager.Ribbon.KeyTipManager;

					// if this menu is part of the key tip manager's context, then tell it to hide them
					if (this.PopupTool == keyTipManager.CurrentKeyTipContainer)
					{
						keyTipManager.HideKeyTipsOfCurrentKeyTipContainer(false);
					}
				}

				Control ownerControl = this.OwningControlForDropDown;

				if (ownerControl != null)
					DropDownManager.CloseDropDown( ownerControl );

                // Only the drop down window is closed; the popup internally remains open and set up.
                //
                if (onlyCloseDropDowns)
                    return;

				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

				if (null == toolbarsManager)
					return;

				// Without a dock container, PerformUpdatesAfterDropDownClose is skipped as well.
				Control dockControl = toolbarsManager.DockWithinContainer;

				if (null == dockControl)
					return;
			
				PopupControlBase popupControl = this.PopupControl;

				// The popup may already have been cleaned up by another close down sequence.
				if ( null != popupControl && Utilities.GetParent(popupControl) == dockControl )
				{
					// Remove the popup control from the dock control before closing the
					// popup so the dock control doesn't invalidate the area of the popup.
					dockControl.Controls.Remove(popupControl);
					// OnPopupClosed is also registered as the close-up event handler in DropDown.
					// Here it is called directly only while the popup is still parented to the
					// dock control.
					this.ToolbarsManager.PopupManager.PopupClosed(this, null);
					this.OnPopupClosed( this, new EventArgs() );
				}

				this.PerformUpdatesAfterDropDownClose();
			}
		}
		#endregion // Close DropDown Methods

		#region DoScroll

		/// <summary>
		/// Reads the scroll offset for the context, moves it one step through the static helper
		/// with this agent's scroll timer, and stores it back. Both accessors are virtual, so
		/// derived agents can keep an offset per context.
		/// </summary>
		internal virtual void DoScroll(bool scrollDown, bool selectableItemsOnly, object context)
		{
			int firstItemIndex	= this.GetFirstItemIndex(context);

			DoScrollHelper(scrollDown, selectableItemsOnly, this.GetMenuItems(context), this.ScrollTimer, this.HideNonRecentlyUsedItems, ref firstItemIndex);

			this.SetFirstItemIndex(context, firstItemIndex);
		}

		/// <summary>
		/// Scrolling down moves the offset to the item after the current first one and leaves it
		/// unchanged at the end. Scrolling up moves it to the previous item, but to 0 when that
		/// item has no predecessor, and stops the timer once the offset reaches 0.
		/// </summary>
		internal static void DoScrollHelper(bool scrollDown, bool selectableItemsOnly, MenuItemsCollection menuItems, System.Windows.Forms.Timer scrollTimer, bool hideNonRecentlyUsedItems, ref int firstItemIndex)
		{
			MenuItemBase firstItem = menuItems[firstItemIndex];

			// Nothing happens when no item sits at the current offset.
			if (null == firstItem)
				return;

			if (scrollDown)
			{
				MenuItemBase nextItem = menuItems.GetNextMenuItem(firstItem, selectableItemsOnly, hideNonRecentlyUsedItems, false);

				if (null != nextItem)
				{
					firstItemIndex = nextItem.Index;
				}
			}
			else
			{
				MenuItemBase previousItem = menuItems.GetPreviousMenuItem(firstItem,	selectableItemsOnly,
																		hideNonRecentlyUsedItems, false);
				// Example with six selectable items: first 3 becomes 2, then 1, and from 1 the
				// previous item 0 has no predecessor, so the offset becomes 0 and the timer stops.
				firstItemIndex	= 0;

				if (null != previousItem)
				{
					if (null != menuItems.GetPreviousMenuItem(previousItem, selectableItemsOnly, hideNonRecentlyUsedItems, false))
					{
						firstItemIndex = previousItem.Index;
					}
				}

				if (firstItemIndex < 1)
				{
					scrollTimer.Enabled		= false;
				}
			}
		}
		#endregion // DoScroll

		#region DropDown

		#region DropDown General

		/// <summary>
		/// Split-monitor behaviour is Clip for agents without a PopupMenuTool. Otherwise it comes
		/// from the menu tool's multi-monitor setting, with ShiftToMonitorWithExclusionRect passed
		/// to the resolver.
		/// </summary>
		internal void DropDown(Control	owningControl, 
								Point	point, 
								Rectangle exclusionRect, 
								DropDownPosition dropDownPosition,
								bool	delay,
								bool	closeIfAlreadyOpen,
								bool	alignRight,
								bool	autocloseDropdown)
		{
			PopupMenuTool menuTool = this.PopupTool as PopupMenuTool;

			SplitMonitorAction action = menuTool == null ? SplitMonitorAction.Clip : ToolbarsManagerUtilities.ResolveSplitMonitorAction( menuTool.SettingsResolved.MultiMonitorDropDownBehaviorResolved, SplitMonitorAction.ShiftToMonitorWithExclusionRect );

			this.DropDown( owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown, action );
		}

		internal void DropDown(Control	owningControl, 
								Point	point, 
								Rectangle exclusionRect, 
								DropDownPosition dropDownPosition,
								bool	delay,
								bool	closeIfAlreadyOpen,
								bool	alignRight,
								bool	autocloseDropdown,
								SplitMonitorAction splitMonitorAction)
		{
			this.DropDown( owningControl, point, exclusionRect, dropDownPosition, delay, closeIfAlreadyOpen, alignRight, autocloseDropdown, splitMonitorAction, false );
		}

		/// <summary>
		/// Guards run in order before anything is created: disabled manager, back stage tool
		/// agents, a missing or disposing owner, an already open menu (optionally closed) and no
		/// items. A delayed call only queues a DropDownRequest carrying every argument. An
		/// immediate call sizes, places and opens the popup.
		/// </summary>
		internal void DropDown(Control	owningControl, 
								Point	point, 
								Rectangle exclusionRect, 
								DropDownPosition dropDownPosition,
								bool	delay,
								bool	closeIfAlreadyOpen,
								bool	alignRight,
								bool	autocloseDropdown,
								SplitMonitorAction splitMonitorAction,
								bool	showMiniToolbar)
		{
            // Don't allow drop downs when the UltraToolbarsManager is disabled.
            // This can occur when the UltraToolbarsManager is in a disabled BackStageView
            // and may otherwise leave a disabled popup open.
		
            if (!this.ToolbarsManager.Enabled)
			    return;

            // Popup tools on the back stage are not dropped down by their agents.
            if (null != this.PopupTool && this.PopupTool.IsOnBackStage && this is PopupToolAgentBase)
                return;

			if (owningControl == null)
			{
				throw new NullReferenceException( Shared.SR.GetString("LE_V2_Exception_28") );
				
			}

			// Exit if the owning control is being destroyed
			if ( owningControl.Disposing || owningControl.IsDisposed )
				return;

			// Close down if already open
			if ( this.IsOpen )
			{
				// This closes through DropDownManager directly and returns without reopening, so
				// the call acts as a toggle.
				if ( closeIfAlreadyOpen )
					DropDownManager.CloseDropDown( owningControl );

				return;
			}

			if ( false == this.OkToDropDown)
				return;
				

			if (delay)
			{
				// Enqueue this drop down at the end.
				DropDownRequest dropDownRequest = new DropDownRequest(this, owningControl, point, exclusionRect, dropDownPosition,
					closeIfAlreadyOpen, alignRight, autocloseDropdown, splitMonitorAction, showMiniToolbar);

				ToolbarsManager.DropdownCloseupManager.AddDropdownRequest(dropDownRequest);
			}
			else
			{
				// cancel any pending dropdown request so that we don't pop up
				// the drop down after the first call is processed
				this.ToolbarsManager.DropdownCloseupManager.CancelPendingDropdownRequest( this );

				bool cancel = false;

				// BeforeDropDown resets the scroll offset and activation flag, which the sizing
				// below depends on. An override can cancel the drop down.
				this.BeforeDropDown( ref cancel );

				if ( cancel == true )
					return;

				// if a hotkeymode exit is pending for a left button click and we are going to
				// have to exit hotkeymode because we've now opened a drop-down window, then
				// we can nullify the exit request and avoid exiting hotkeymode.
				//
				if (this.ToolbarsManager.HotkeyModeExitPendingForLeftClick)
				{
					if (this.PopupTool != null && this.PopupTool.OwnerIsToolbar && 
						this.PopupTool.OwningToolbar == this.ToolbarsManager.ToolOwnerWithCapture)
						this.ToolbarsManager.HotkeyModeExitPendingForLeftClick = false;
				}

				int miniToolbarWidth = 0;
				this.associatedMiniToolbarWindow = null;
				if (showMiniToolbar)
				{
					Control sourceControl = null;
					PopupToolAgentBase agentBase = this as PopupToolAgentBase;
                    while (null != agentBase && null == sourceControl)
                    {
						sourceControl = agentBase.SourceControl;
                        agentBase = agentBase.PopupTool == null ? null : agentBase.PopupTool.MenuAgent as PopupToolAgentBase;
                    }

					// The mini toolbar is created at Point.Empty and not yet shown. Its width
					// becomes the lower bound for all four size widths, and it is positioned once
					// the popup has opened.
					this.associatedMiniToolbarWindow = this.ToolbarsManager.MiniToolbar.CreateMiniToolbarWindow(Point.Empty, false, true, this.PopupTool, sourceControl);
					if (null != this.associatedMiniToolbarWindow)
						miniToolbarWidth = this.associatedMiniToolbarWindow.Width;
				}

				bool wasOpening = this.isOpening;
				this.isOpening = true;

				try
				{
					// Exits before any popup is created for a back stage view owner. The finally
					// still restores isOpening.
					if (owningControl is BackStageViewControl)
						return;

					owningControlForDropDown = owningControl;

					DropDownRepositionInfo repositionInfo = new DropDownRepositionInfo(splitMonitorAction);
					repositionInfo.LeaveRoomForShadows = this.ShowDropShadows;

					DropDownPosition actualDropDownPosition;
					// This first pass uses a short.MaxValue square at the point only to learn how
					// much width the screen offers here. OnPopupWidthChanged turns that width into
					// the item width constraint before items are measured.
					Rectangle screenRect = DropDownManager.CalculateDropRect(exclusionRect,
																			  new Rectangle(point.X, point.Y, short.MaxValue, short.MaxValue),
																			  owningControl,
																			  alignRight,
																			  dropDownPosition,
																			  repositionInfo);

					int screenRectWidth = screenRect.Width;

					this.OnPopupWidthChanged(screenRectWidth);

					PopupControlBase popupControl = this.GetPopupControl();
					this.PopupControl = popupControl;

					// The constraint is recomputed from the new popup control's own width before
					// sizing.
					this.OnPopupWidthChanged(popupControl.Width);

					Size minSize, preferredMinSize, preferredSize, maxSize;
					this.CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out preferredSize, out maxSize);

					// Mini toolbar width is a floor on every width: items needing 150 with a 220
					// toolbar give 220 for all four widths. Heights are unchanged.
					minSize.Width = Math.Max(miniToolbarWidth, minSize.Width);

					preferredSize.Width = Math.Max(miniToolbarWidth, preferredSize.Width);

					maxSize.Width = Math.Max(miniToolbarWidth, maxSize.Width);

					preferredMinSize.Width = Math.Max(miniToolbarWidth, preferredMinSize.Width);
	
					popupControl.Size = preferredSize;

					repositionInfo.MinimumSize = minSize;

					// Calculate the rectangle that the drop down would appear in at its current size so we
					// know how big the popup can grow based on the screen and the desired position.
					Rectangle screenRectForPopup = DropDownManager.CalculateDropRect(exclusionRect,
																					  new Rectangle(point, popupControl.Size),
																					  owningControl,
																					  alignRight,
																					  dropDownPosition,
																					  repositionInfo,
																					  out actualDropDownPosition);

					repositionInfo.MinimumSize = GetActualMinimumSize(preferredMinSize, screenRectForPopup.Size);

					popupControl.MinimumDropDownSize	= repositionInfo.MinimumSize;
					popupControl.MaximumDropDownSize	= maxSize;
                    
					// PopupOpened is sent before the window opens. If anything in the try throws,
					// DropDownFailed sends the matching PopupClosed.
					this.DropDownBegin();
					
					try
					{
						this.grabHandleLocation = DropDownManager.GetRequiredGrabHandleLocation(exclusionRect,
																								new Rectangle(point, popupControl.InitialSize),
																								owningControl, alignRight, actualDropDownPosition,
																								repositionInfo);
						repositionInfo.GrabHandleLocation = grabHandleLocation;
						// CloseUpEventHandler routes DropDownManager's close-up to OnPopupClosed,
						// and AutoCloseUpHandler routes its auto close-up check to
						// OnAutoCloseUpCallback.
						DropDownManagerParameters parameters = new DropDownManagerParameters( owningControl, 
							popupControl, 
							null,
							this.CloseUpEventHandler, 
							exclusionRect, 
							popupControl.InitialSize, 
							point,
							alignRight );
						
						parameters.ClearExisting					= false;
						parameters.AutoCloseUp						= autocloseDropdown;
						parameters.IgnoreClicksInExclusionArea		= true;
						parameters.ShouldFadeOnClose				= this.ShouldFadeOnClose;
						parameters.DropDownPosition					= actualDropDownPosition;
						parameters.EatMouseMessageOnAutoCloseup		= false;
						parameters.RoundedCorners					= this.DropDownRoundedCorners;
						parameters.AutoCloseUpHandler				= this.AutoCloseUpHandler;
						parameters.RepositionInfo					= repositionInfo;
                        
						// Use an identifier since another manager may want to do something 
						// on a per manager basis for popups (like reparent a custom tool).
						//
						parameters.DropDownFormIdentifier			= this.GetDropDownIdentifier();

						DropDownManager.DropDown( parameters );

						if (null != this.associatedMiniToolbarWindow)
						{
							this.associatedMiniToolbarWindow.AssociatedPopup = popupControl;
							this.associatedMiniToolbarWindow.Left = screenRectForPopup.X;

							DropDownPosition actualDropDownPos = DropDownManager.GetActualDropDownPosition(owningControl);

							Rectangle projectedRect = DropDownManager.CalculateRestrictToRect(exclusionRect,
								new Rectangle(point, popupControl.InitialSize),
								owningControl, alignRight, dropDownPosition,
								repositionInfo);

							// the distance between the mini toolbar and the context menu
							int distanceVertical = this.associatedMiniToolbarWindow.MiniToolbar.OffsetFromContextMenu;

							// The toolbar aligns with the popup's left edge and goes on whichever
							// side has room within the restrict rect. Example: popup Y 100, bottom
							// 400, toolbar height 50, offset 8: the top is 408 below or 42 above.
							int topBelow = screenRectForPopup.Bottom + distanceVertical;
							int topAbove = screenRectForPopup.Y - this.associatedMiniToolbarWindow.Height - distanceVertical;

							// show the mini toolbar on the side away from the menu where there is room for it
							if (actualDropDownPos == DropDownPosition.AboveExclusionRect)
							{
								if (topBelow + this.associatedMiniToolbarWindow.Height > projectedRect.Bottom)
									this.associatedMiniToolbarWindow.Top = topAbove;
								else
									this.associatedMiniToolbarWindow.Top = topBelow;
							}
							else if (topAbove < projectedRect.Top)
								this.associatedMiniToolbarWindow.Top = topBelow;
							else
								this.associatedMiniToolbarWindow.Top = topAbove;

							this.ToolbarsManager.MiniToolbar.ShowMiniToolbarWindow(this.associatedMiniToolbarWindow, false);
						}

						// Reset drop down hidden flag
						this.dropDownHidden = false;

						// Forces an immediate repaint of the popup before AfterDropDown runs.
						popupControl.Update();

						this.AfterDropDown();
					}
					catch
					{
						this.DropDownFailed();					
						// If an exception was thrown, we need to cleanup.
						this.PopupControl		= null;
						this.owningControlForDropDown	= null;
					}
				}
				finally
				{
					this.isOpening = wasOpening;
				}
			}
		}

		#endregion // DropDown General

		#region AfterDropDown
		/// <summary>
		/// Runs after a successful open. It hooks SizeChanged so every resize recomputes the item
		/// width constraint; OnPopupClosed unhooks it. It also starts the long full-menu delay when
		/// items are hidden, and fires accessibility events for PopupMenuTool agents only.
		/// </summary>
		protected internal virtual void AfterDropDown()
		{
			// Hook the resize of the popup control so we know
			// when to reposition the drop shadows.
			//
			if (null != this.PopupControl)
				PopupControl.SizeChanged += new EventHandler(this.OnPopupSizeChanged);

			// If some items are hidden because they were not recently used, show the full
			// menu after the long delay.
			//
			if (this.displayMoreItemsChevron) 
			{
				ShowFullMenu(this.ShowFullMenuDelayLong);
			}

			// accessibility when the menu is opened.
			PopupControlBase popupControl = this.PopupControl;

			if (null != popupControl)
			{
				PopupMenuTool popupMenuTool = this.PopupTool as PopupMenuTool;

				if (null != popupMenuTool)
				{
					// always the same regardless of whether it is a context menu or actual
					// drop down/menu display on a toolbar
					popupControl.AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents.SystemMenuPopupStart);

					// this should only be fired for the top level menu/contextmenu
					if (null == this.toolbarsManager.ToolOwnerWithCapture &&
						(null == this.toolbarsManager.CurrentPopupControl || this.toolbarsManager.CurrentPopupControl == popupControl))
					{
						popupControl.AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents.SystemMenuStart);
					}
				}
			}

			// notify that the accessibility object's navigation properties have changed
			this.toolbarsManager.NotifyAccessibilityFocusChange();
		}
		#endregion // AfterDropDown

		#region BeforeDropDown

		/// <summary>
		/// Resets state that the sizing in DropDown reads, so every drop down starts unscrolled
		/// with no item counted as activated.
		/// </summary>
		protected internal virtual void BeforeDropDown(ref bool cancel)
		{
			this.firstItemIndex = 0;
			this.MenuItemsActivated	= false;
		}
		#endregion // BeforeDropDown

		#endregion // DropDown

		#region ContainsTool
		/// <summary>
		/// With a popup toolbar, membership is decided by that toolbar. Otherwise a menu item whose
		/// tool equals the given one must exist, so a null tool yields false.
		/// </summary>
		internal virtual bool ContainsTool(ToolBase tool)
		{
			// Use the ContainsTool logic of the popup toolbar if we have one.
			//
			if (null != tool && null != this.PopupTool && this.PopupTool.HasPopupToolbar)
				return tool.IsWithinOwner(this.PopupTool.PopupToolbar);

			return null != this.GetMenuItemFromTool(tool);
		}
		#endregion // ContainsTool

		#region CreateDropShadows

		/// <summary>
		/// At most one main shadow exists. It returns when shadows are off, one already exists, or
		/// the popup or its form is missing. Errors while creating are caught, leaving the popup
		/// without shadows.
		/// </summary>
		protected internal virtual void CreateDropShadows()
		{
			if (!this.ShowDropShadows || null != this.shadowManager)
				return;

			if (null == this.popupControl )
				return;

			try
			{
				Form form = UltraToolbarsManager.FindFormHelper(this.popupControl);

				if (null == form)
					return;

				Rectangle exclusionRect = this.ExclusionRect;

				this.shadowManager = new ShadowManager(form, exclusionRect);
				this.shadowManager.Show();
				this.PositionSupplementalShadows();

			}
			catch
			{
			}
		}
		#endregion // CreateDropShadows

		#region DeactivateTimers

		/// <summary>
		/// Only disables timers that already exist; it never creates one.
		/// </summary>
		private void DeactivateTimers()
		{
			if (this.scrollTimer != null)
				this.scrollTimer.Enabled = false;

			if (this.showFullMenusTimer != null)
				this.showFullMenusTimer.Enabled = false;
		}
		#endregion // DeactivateTimers

		#region DestroyDropShadows

		protected virtual void DestroyDropShadows()
		{
			DestroyShadowManager(ref this.shadowManagerSupplemental);
			DestroyShadowManager(ref this.shadowManager);
		}
		#endregion // DestroyDropShadows

		#region DestroyShadowManager

		/// <summary>
		/// Clears the caller's field before hiding and disposing, so code reached during Hide or
		/// Dispose already sees no shadow manager.
		/// </summary>
		private static void DestroyShadowManager(ref ShadowManager shadowManager)
		{
			if (shadowManager != null)
			{
				ShadowManager manager = shadowManager;
				shadowManager = null;
				manager.Hide();
				manager.Dispose();
			}
		}
		#endregion // DestroyShadowManager

		#region DropDownBegin

		protected virtual void DropDownBegin()
		{
			this.ToolbarsManager.PopupManager.PopupOpened( this, null );
		}
		#endregion //DropDownBegin

		#region DropDownFailed

		protected virtual void DropDownFailed()
		{
			this.ToolbarsManager.PopupManager.PopupClosed( this, null );
		}
		#endregion //DropDownFailed

		#region ExtractExistingMenuItem

		/// <summary>
		/// Finds the first ToolMenuItem for the tool in the old items and nulls that slot, so the
		/// same old item cannot be handed out twice. Returns null when the array is null or nothing
		/// matches.
		/// </summary>
		internal static MenuItemBase ExtractExistingMenuItem(ToolBase tool, MenuItemBase[] oldItems)
		{
			if (oldItems != null)
			{
				for (int i = 0; i < oldItems.Length; i++)
				{
					ToolMenuItem toolMenuItem = oldItems[i] as ToolMenuItem;

					if (toolMenuItem != null && tool == toolMenuItem.Tool)
					{
						oldItems[i] = null;
						return toolMenuItem;
					}
				}
			}

			return null;
		}
		#endregion // ExtractExistingMenuItem

		#region GetDropDownIdentifier

		/// <summary>
		/// Returns an empty identifier once the manager reference has been cleared by disposal.
		/// </summary>
		protected virtual string GetDropDownIdentifier()
		{
			UltraToolbarsManager toolbarsManager = this.toolbarsManager;

			if (null == toolbarsManager)
				return string.Empty;

			return toolbarsManager.GetIdentifierForDropDownForm(this);
		}
		#endregion // GetDropDownIdentifier

		#region GetFirstItemIndex

		protected internal virtual int GetFirstItemIndex(object context)
		{
			return this.firstItemIndex;
		}
		#endregion // GetFirstItemIndex

		#region GetImageBaseSize

		/// <summary>
		/// The menu image size applies when images are shown. The small image size is used
		/// otherwise, for example to size the check column area.
		/// </summary>
		protected internal virtual System.Drawing.Size GetImageBaseSize(object context)
		{
			if (this.ShouldShowImages(context))
				return this.ToolbarsManager.ImageSizeMenuResolved;

			return this.ToolbarsManager.ImageSizeSmallResolved;
		}

		#endregion // GetImageBaseSize

		#region GetImageList

		protected internal virtual System.Windows.Forms.ImageList GetImageList(object context)
		{
			return null;
		}

		#endregion // GetImageList

		#region GetImageRect

		/// <summary>
		/// Returns empty when neither images nor the check column are shown. It starts from the
		/// element rect, inside the borders unless drawn active off the back stage, aligns it
		/// vertically, offsets it left, then adjusts for the style and check column.
		/// </summary>
		internal Rectangle GetImageRect(UIElement element, bool drawAsActive, VAlign imageVerticalAlignment)
		{
			if (!this.ShouldShowImages(element) && !this.ShouldShowAddRemoveCheckColumn(element))
				return Rectangle.Empty;

			bool isOnBackStage = false;
			PopupToolBase popupTool = this.PopupTool;

			if (null != popupTool)
				isOnBackStage = popupTool.IsOnBackStage;

			Rectangle elementRect = (!drawAsActive || isOnBackStage) ? element.RectInsideBorders : element.Rect;
			Rectangle imageRect = elementRect;
			Size imageSize = this.GetImageSize(element);

			switch (imageVerticalAlignment)
			{
				case VAlign.Top:
					imageRect.Y += this.Metrics.MenuitemPaddingTopBottom + this.Metrics.MenuItemBorderThickness;
					break;
				case VAlign.Bottom:
					imageRect.Y = elementRect.Bottom - (imageSize.Height + this.Metrics.MenuitemPaddingTopBottom + this.Metrics.MenuItemBorderThickness);
					break;
				default:
					// Centred case: an element height of 24 and an image height of 18 move the top
					// down by 3.
					imageRect.Y += (elementRect.Height - imageSize.Height) / 2;
					break;
			}

			imageRect.X += this.Metrics.MenuitemImagePaddingLeft;
			// The vertical offset uses GetImageSize, which includes style padding, but the rect
			// itself takes the base size.
			imageRect.Size = this.GetImageBaseSize(element);

			if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 && drawAsActive && !this.ShouldShowAddRemoveCheckColumn(element))
				imageRect.Inflate(1, 1);

			// With only the check column shown, the width is zeroed here before the check mark
			// width is added below.
			if (!this.ShouldShowImages(element))
			{
				imageRect.Width = 0;
			}
			else if (this.ToolbarsManager.StyleResolved == ToolbarStyle.WindowsVista)
			{
				// Vista uses a square the height of the whole element rect.
				imageRect = elementRect;
				imageRect.Width = imageRect.Height;
			}
			else if (this.ToolbarsManager.IsNonOffice2000Style)
			{
				imageRect.Height += 2;
				imageRect.Width += 2;

				switch (this.ToolbarsManager.StyleResolved)
				{
					case ToolbarStyle.Office2007:
					case ToolbarStyle.ScenicRibbon:
					case ToolbarStyle.Office2010:
					case ToolbarStyle.Office2013:
						imageRect.Height += 2;
						imageRect.Width += 2;
						break;
				}
			}

			if (this.ShouldShowAddRemoveCheckColumn(element))
			{
				Size checkMarkSize = this.ToolbarsManager.CheckMarkElementSize;

				// The check column adds the check mark width plus 1, and 1 more for styles other
				// than Office2000. Its height is at least the check mark height.
				imageRect.Width += checkMarkSize.Width + 1;

				if (this.ToolbarsManager.IsNonOffice2000Style)
					imageRect.Width += 1;

				imageRect.Height = Math.Max(imageRect.Height, checkMarkSize.Height);
			}

			return imageRect;
		}
		#endregion // GetImageRect

		#region GetImageSize

		/// <summary>
		/// Example: a 16x16 base becomes 18x18 for styles other than Office2000, and 20x20 for
		/// Office2007, ScenicRibbon, Office2010 and Office2013.
		/// </summary>
		internal virtual Size GetImageSize(object context)
		{
			Size base_size = this.GetImageBaseSize(context);

			if (this.ToolbarsManager.IsNonOffice2000Style)
			{
				// the height of the image is the actual image height
				base_size.Width  += 2;
				base_size.Height += 2;

				// this bit is necessary so that the text in the menu items line up correctly
				switch (this.ToolbarsManager.StyleResolved)
				{
					case ToolbarStyle.Office2007:
					case ToolbarStyle.ScenicRibbon:
					case ToolbarStyle.Office2010:
					case ToolbarStyle.Office2013:
						base_size.Height += 2;
						base_size.Width  += 2;
						break;
				}
			}

			return base_size;
		}
		#endregion // GetImageSize        

		#region GetLastItemIndex

		/// <summary>
		/// Finds the last item whose element lies above the scroll-down strip. It scans the item
		/// area's child elements from the end, remembering any scroll strip. The first element that
		/// is not a chevron or separator is matched to an item at or after firstItemIndex; if that
		/// element crosses the strip's top, earlier elements are tried.
		/// </summary>
		internal virtual int GetLastItemIndex(object context)
		{
			MenuItemsCollection menuItems = this.GetMenuItems(context);
			int firstItemIndex = this.GetFirstItemIndex(context);

			
			MenuItemBase firstItem = menuItems[firstItemIndex];

			// Before layout, when the first item has no element, it falls back to the visible item
			// count minus 1.
			if ( null == firstItem || null == firstItem.UIElement )
				return GetVisibleMenuItemCount( context ) - 1;

			// Start by calculating the element collection for the item at the top.
			UIElementsCollection elementCollection = firstItem.UIElement.Parent.ChildElements;

			if ( null != elementCollection )
			{
				PopupMenuScrollItemUIElement scrollDownStripElement = null;

				// We will use the biggest element location relative to the scroll
				// down element to determine the index of the last visible item.
				for (int i = elementCollection.Count - 1; i >= 0; i--)
				{
					if (elementCollection[i] is PopupMenuScrollItemUIElement)
					{
						scrollDownStripElement = elementCollection[i] as PopupMenuScrollItemUIElement;
					}
					else if (!(elementCollection[i] is PopupMenuChevronItemUIElement)
							&& !(elementCollection[i] is PopupMenuSeparatorItemUIElement)) 
					{
						for (int j = menuItems.Count - 1; j >= firstItemIndex; j--)
						{
							if (elementCollection[i] == menuItems[j].UIElement)
							{
                                // Avoid one off problem when it fits perfectly.
                                if (j == firstItemIndex)
                                    return j;
                                
                                if (null != scrollDownStripElement &&
                                    elementCollection[i].Rect.Bottom > scrollDownStripElement.Rect.Top)
									break;

								return j;
							}
						}
					}
				}
			}

			// When no element matches, every item through the end is treated as visible.
			return menuItems.Count - 1;
		}
		#endregion // GetLastItemIndex

		#region GetMenuItemFromTool

		internal MenuItemBase GetMenuItemFromTool(ToolBase item)
		{
			foreach (MenuItemBase menuItem in this.GetMenuItems(item))
			{
				ToolBase tool = menuItem.Tool;

				if (tool != null && tool.Equals(item))
					return menuItem;
			}

			return null;
		}
		#endregion // GetMenuItemFromTool

		#region GetMenuItems
		internal virtual MenuItemsCollection GetMenuItems(object context)
		{
			return this.MenuItems;
		}
		#endregion // GetMenuItems

		#region GetMenuItemWidthDelta

		/// <summary>
		/// How much narrower this item's cached width is than the widest item's. Example: widths
		/// 120, 90 and 150 give 60 for the item of width 90. Padding is not included.
		/// </summary>
		internal int GetMenuItemWidthDelta(MenuItemBase menuItem)
		{
			MenuItemsCollection menuItems = this.GetMenuItems(menuItem);
			int maxWidth = 0;

			for (int i = 0; i < menuItems.Count; i++)
				maxWidth = Math.Max(maxWidth, menuItems[i].CachedSize.Width);

			return maxWidth - menuItem.CachedSize.Width;
		}
		#endregion // GetMenuItemWidthDelta

		#region GetNonMenuItemHeight

		/// <summary>
		/// Height the popup needs besides its items: top and bottom borders, a fixed 12 when
		/// scrolled past the first item, the tearaway strip with padding, the chevron with two item
		/// borders, and a touch-adjusted 11 once if any visible item is resizable.
		/// </summary>
		private int GetNonMenuItemHeight()
		{
			UIElementBorderWidths borderWidths = this.ToolbarsManager.CalculateBorderWidths( this.DropDownBorderStyle, this.DropDownBorderSides );

			int height = borderWidths.Top + borderWidths.Bottom;

			if (this.firstItemIndex != 0)
				height += 12;

			if (this.AllowTearaway)
				height += this.Metrics.TearawayStripHeight + this.Metrics.PaddingAroundMenuitem;

			// This reads the chevron flag from the latest sizing pass, so it must run after
			// CalculateSizeRequiredForMenuItems.
			if (this.displayMoreItemsChevron)
				height += this.Metrics.MoreItemsChevronHeight + 2 * this.Metrics.MenuItemBorderThickness;

			if (this.AllowResizeResolved)
			{
				foreach (MenuItemBase item in this.MenuItems)
				{
					if ((this.HideNonRecentlyUsedItems == false || item.RecentlyUsed) && item.AllowResize)
					{
						height += this.ToolbarsManager.AdjustHeightForTouchMode(11, false);
						break;
					}
				}
			}

			return height;
		}
		#endregion // GetNonMenuItemHeight

		#region GetScrollDirection

		internal virtual ScrollDirection GetScrollDirection(object context)
		{
			return this.scrollDirection;
		}
		#endregion // GetScrollDirection

		#region GetUIRole
		internal virtual AppStyling.UIRole GetUIRole(object context)
		{
			return this.UIRole;
		}
		#endregion // GetUIRole

		#region GetVisibleMenuItemCount

		internal virtual int GetVisibleMenuItemCount(object context)
		{
			return this.VisibleMenuItemCount;
		}
		#endregion // GetVisibleMenuItemCount
		#region GetWidthConstraint

		/// <summary>
		/// A stored 0 means no constraint and maps to int.MaxValue.
		/// </summary>
		internal virtual int GetWidthConstraint(object context)
		{
			if (this.widthConstraint == 0)
				return int.MaxValue;

			return this.widthConstraint;
		}
		#endregion // GetWidthConstraint

		#region HasMenuItems

		/// <summary>
		/// Checks the field rather than the lazy property, so asking never creates the collection.
		/// </summary>
		internal virtual bool HasMenuItems(object context)
		{
			if (this.menuItems != null)
				return this.menuItems.Count > 0;

			return false;
		}
		#endregion // HasMenuItems

		#region HideDropDown

		/// <summary>
		/// Hides the window without closing it: the popup stays open, shadows are destroyed and
		/// timers stop. UnHideDropDown recreates the shadows but does not restart either timer.
		/// </summary>
		internal void HideDropDown()
		{
			if ( false == this.IsOpen )
				return;

			if (this.OwningControlForDropDown != null)
			{
				DropDownManager.HideDropDown( this.OwningControlForDropDown );
				this.dropDownHidden = true;

				this.DestroyDropShadows();
				this.DeactivateTimers();
			}
		}
		#endregion // HideDropDown

		#region ReInitialize

		/// <summary>
		/// Empties the items and resets activation and scroll state while keeping the collection
		/// instance and its subscription.
		/// </summary>
		protected internal virtual void ReInitialize()
		{
			if ( this.menuItems != null )
				this.MenuItems.Clear();

			if (this.scrollTimer != null )
				this.scrollTimer.Enabled = false;

			if ( this.showFullMenusTimer != null )
				this.showFullMenusTimer.Enabled = false;

			this.activeMenuItem = null;
			this.menuItemsActivated = false;
			this.firstItemIndex		= 0;
		}
		#endregion // ReInitialize

		#region OnMenuItemActivated

		/// <summary>
		/// A repeat activation of the same item is ignored. Otherwise the old item is deactivated
		/// before the new one is recorded, and accessibility clients are told that focus moved.
		/// </summary>
		protected internal virtual void OnMenuItemActivated(MenuItemBase item)
		{
			if (this.activeMenuItem == item)
				return;

			if (this.activeMenuItem != null)
				this.activeMenuItem.Deactivate();

			this.activeMenuItem = item;
			this.menuItemsActivated = true;

			this.toolbarsManager.NotifyAccessibilityFocusChange();
		}
		#endregion // OnMenuItemActivated

		#region OnMenuItemDeactivated

		/// <summary>
		/// Deactivation of any item other than the active one is ignored.
		/// </summary>
		protected internal virtual void OnMenuItemDeactivated(MenuItemBase item)
		{
			if (item == this.activeMenuItem)
				this.activeMenuItem = null;
		}
		#endregion // OnMenuItemDeactivated

		#region OnPendingDropDownCancelled

		protected internal virtual void OnPendingDropDownCancelled()
		{
		}
		#endregion // OnPendingDropDownCancelled

		#region OnPopupWidthChanged

		// give the sidestrip a chance to expand themselves if the text is too long
		internal virtual void OnPopupWidthChanged(int newWidth)
		{
			int idealMenuWidth = 0;

			// add in sidestrip width
			if (this.IsSideStripVisible)
			{
				idealMenuWidth += this.SideStripWidth;
			}

			// add in left and right border widths
			UIElementBorderWidths borderWidths = this.ToolbarsManager.CalculateBorderWidths( this.DropDownBorderStyle, this.DropDownBorderSides );

			idealMenuWidth += borderWidths.Left + borderWidths.Right;

			int minItemWidth = newWidth- idealMenuWidth;

			this.widthConstraint = minItemWidth;
		}
		#endregion // OnPopupWidthChanged

		#region PerformUpdatesAfterDropDownClose

		internal virtual void PerformUpdatesAfterDropDownClose()
		{
		}
		#endregion // PerformUpdatesAfterDropDownClose

		#region PositionSupplementalShadows

		/// <summary>
		/// Repositions drop shadows.
		/// </summary>
		internal void PositionSupplementalShadows()
		{
			if (this.PopupTool != null && this.PopupTool.OwnerIsToolbarInternal == false)
				return;

			if (this.PopupTool != null && this.PopupTool.OwningToolbarInternal is QuickAccessToolbar)
				return;

			if (this.ToolbarsManager != null && this.ToolbarsManager.StyleResolved == ToolbarStyle.WindowsVista )
				return;

			if ( !this.ShowSupplementalDropShadows )
				return;

			if ( null == this.shadowManager )
				return;

			// If the popup control is null, do not bother with this routine.
			// 
			if ( null == popupControl )
				return;
			
			Rectangle exclusionRect = ExclusionRect;

			if ( exclusionRect.IsEmpty)
			{
				if ( null != this.shadowManagerSupplemental)
					this.shadowManagerSupplemental.Hide();

				return;
			}

			try
			{
				Form form = UltraToolbarsManager.FindFormHelper(popupControl);

				if (null == form)
					return;

				Rectangle parentRect = this.DropDownRect;

				// if overlapping borders, make sure exclusion rect is updated so that the
				// border alignment between the parent and popup is correct
				if (PopupTool != null && PopupTool.OverlapMenuBorders)
				{
				    Rectangle intersectRect = Rectangle.Intersect( exclusionRect, parentRect );

				    // The overlap's shape decides which edge to extend. A tall, narrow overlap
				    // sharing the right edge widens the exclusion rect by 1; otherwise one sharing
				    // the bottom edge makes it 1 taller.
				    if ( intersectRect.Width < intersectRect.Height )
				    {
				        if ( intersectRect.Right == exclusionRect.Right )
				            exclusionRect.Width += 1;
				    }
				    else if ( intersectRect.Bottom == exclusionRect.Bottom )
				        exclusionRect.Height += 1;
				}

				// Created once and shown again with fresh rects on each call. Errors are caught,
				// so shadows may simply be missing.
				if (null == shadowManagerSupplemental)
					this.shadowManagerSupplemental = new ShadowManager(form, exclusionRect, parentRect, true, true );

				this.shadowManagerSupplemental.Show(parentRect, exclusionRect);
			}
			catch
			{
			}
		}
		#endregion // PositionSupplementalShadows

		#region ProcessMnemonicHelper
		/// <summary>
		/// A mnemonic typed before the full menu appeared restarts the full-menu timer with the
		/// long delay. Every item matching the character is collected, and the manager decides from
		/// the list and its count.
		/// </summary>
		internal bool ProcessMnemonicHelper(char charCode, MenuItemsCollection menuItems)
		{
			if (this.HideNonRecentlyUsedItems && !this.IsShowFullMenuTimerExpired)
			{
				CancelPendingFullMenuDisplay();

				ShowFullMenu(ShowFullMenuDelayLong);
			}

			if (menuItems != null &&
				menuItems.Count > 0)
			{
				List<IProcessMnemonic> processMnemonics = new List<IProcessMnemonic>();

				foreach (MenuItemBase item in menuItems)
				{
					if (item.IsMnemonic(charCode) == true)
						processMnemonics.Add(item);
				}

				return this.ToolbarsManager.ProcessMnemonicForTools(processMnemonics, processMnemonics.Count);
			}

			return false;
		}
		#endregion // ProcessMenonicHelper

		#region RecalculateDropdownSize

		internal void RecalculateDropdownSize()
		{
			this.RecalculateDropdownSize( false );
		}

		internal void RecalculateDropdownSize( bool preventLocationChangeIfDroppedDown )
		{
			if (!this.IsOpen || this.OwningControlForDropDown == null || !this.CanResize )
				return;

			this.RecalculateDropdownSize( DropDownManager.GetRepositionInfo( this.OwningControlForDropDown ).SplitMonitorAction, preventLocationChangeIfDroppedDown );
		}

		/// <summary>
		/// Repeats the DropDown sizing for an open, resizable popup. Width comes from a
		/// maximum-size drop rect, a second pass runs at the preferred width when it came out
		/// narrower, and new minimum and maximum go to the popup. The window is resized only when
		/// the preferred size differs from the originally requested rect.
		/// </summary>
		internal void RecalculateDropdownSize( SplitMonitorAction splitMonitorAction, bool preventLocationChangeIfDroppedDown )
		{
			if (!this.IsOpen || this.OwningControlForDropDown == null || !this.CanResize )
				return;

			Rectangle descendantScreenRect		= DropDownManager.GetOriginalRequestedScreenRect( this.OwningControlForDropDown );
			Rectangle exclusionScreenRect		= DropDownManager.GetExclusionScreenRect( this.OwningControlForDropDown );
			Rectangle currentScreenRect			= DropDownManager.GetDropDownScreenRect( this.OwningControlForDropDown );

			bool alignRight						= DropDownManager.GetAlignRight( this.OwningControlForDropDown );
			DropDownPosition dropDownPosition	= DropDownManager.GetDropDownPosition( this.OwningControlForDropDown );

			DropDownRepositionInfo repositionInfo = DropDownManager.GetRepositionInfo( this.OwningControlForDropDown );

			repositionInfo.SplitMonitorAction = splitMonitorAction;

			Rectangle screenRect = DropDownManager.CalculateDropRect( exclusionScreenRect,
																	   new Rectangle( currentScreenRect.Location, new Size( short.MaxValue, short.MaxValue ) ),
																	   this.OwningControlForDropDown,
																	   alignRight,
																	   dropDownPosition,
																	   repositionInfo );

			int screenRectWidth                 = screenRect.Width;

			this.OnPopupWidthChanged( screenRectWidth );
			
			Size minSize, preferredMinSize, preferredSize, maxSize;
			this.CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out preferredSize, out maxSize);

			// if our preferred size is less than the available width, then we've probably seen a drastic reduction in the width as
			// a result of a minimum requirement like bump tools toolbar. we need to recalc to let ourselve be as wide as possible
			// otherwise what we compute for the popup control to be will be invalid based on the width for the child tools
			if (preferredSize.Width < screenRectWidth )
			{
				this.OnPopupWidthChanged( preferredSize.Width );
				this.CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out preferredSize, out maxSize);
			}

			if (this.PopupControl != null)
			{
				// Here the mini toolbar width raises only the preferred width, not the other
				// sizes.
				if (null != this.associatedMiniToolbarWindow)
					preferredSize.Width = Math.Max(preferredSize.Width, this.associatedMiniToolbarWindow.Width);

				// Calculate the minimum size needed to show the popup in the preferred position.
				repositionInfo.MinimumSize = minSize;
				screenRect = DropDownManager.CalculateDropRect(	exclusionScreenRect,
																new Rectangle(descendantScreenRect.Location, preferredSize),
																this.OwningControlForDropDown,
																alignRight,
																dropDownPosition,
																repositionInfo);

				Size actualPopupSize = screenRect.Size;

				repositionInfo.MinimumSize = GetActualMinimumSize(preferredMinSize, actualPopupSize);

				this.popupControl.MaximumDropDownSize = maxSize;
				this.popupControl.MinimumDropDownSize = repositionInfo.MinimumSize;
			}

			if ( descendantScreenRect.Size != preferredSize )
			{
				Point preferredLocation = descendantScreenRect.Location;

				// Make sure the preferred location falls on the screen rect.
				Rectangle actualScreenRect = Utilities.ScreenFromRectangle(currentScreenRect).Bounds;
				
				if (!actualScreenRect.Contains(preferredLocation))
					preferredLocation = currentScreenRect.Location;

				Rectangle newSize = new Rectangle(preferredLocation, preferredSize);

				DropDownManager.ResetDropDownPositionAndSize( this.OwningControlForDropDown, newSize, Rectangle.Empty, true, preventLocationChangeIfDroppedDown, repositionInfo );
				this.PositionSupplementalShadows();
			}
		}

		#endregion // RecalculateDropdownSize

		#region RefreshDropShadows

		internal void RefreshDropShadows()
		{
		}
		#endregion // RefreshDropShadows

		#region ResizeDropDown

		/// <summary>
		/// Keeps the originally requested location and changes only the size.
		/// </summary>
		internal void ResizeDropDown(Size	newSize)
		{
			this.ResizeAndRepositionDropDown( 
				DropDownManager.GetOriginalRequestedScreenRect( this.OwningControlForDropDown ).Location, 
				newSize, Rectangle.Empty );
		}

		#endregion // ResizeDropDown


		#region ResolveIconAreaAppearance

		/// <summary>
		/// Only styles other than Office2000 get an icon area appearance. Order: the style role
		/// before control settings if configured, then the MenuSettings appearances (expanded
		/// merged before normal when expanded), then the style role after, then built-in defaults.
		/// </summary>
		protected internal virtual void ResolveIconAreaAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isExpanded )
		{
			if (!this.ToolbarsManager.IsNonOffice2000Style)
				return;

			// The icon area of menus owned by the left application menu area is transparent.
			//
			if (this.IsParentLeftApplicationMenu)
			{
				// The transparent back color clears its request bit, so no later step can supply
				// another back color.
				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
				{
					appearance.BackColor = Color.Transparent;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				return;
			}
            
			AppStyling.ResolutionOrderInfo roles = StyleUtils.GetResolutionOrder(this.ToolbarsManager);
			AppStyling.UIRole role = StyleUtils.GetRole(this.ToolbarsManager, 
				( isExpanded ) ? StyleUtils.Role.MenuIconAreaNonRecentlyUsed : StyleUtils.Role.MenuIconArea);

			if (roles.UseStyleBefore)
				role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			if (roles.UseControlInfo)
			{
				if ( isExpanded == false )
				{
					if ( this.ToolbarsManager.MenuSettings.HasIconAreaAppearance)
						this.ToolbarsManager.MenuSettings.IconAreaAppearance.MergeData( ref appearance, ref requestedProps );
				}
				else
				{
					if ( this.ToolbarsManager.MenuSettings.HasIconAreaExpandedAppearance )
						this.ToolbarsManager.MenuSettings.IconAreaExpandedAppearance.MergeData( ref appearance, ref requestedProps );
					if ( this.ToolbarsManager.MenuSettings.HasIconAreaAppearance )
						this.ToolbarsManager.MenuSettings.IconAreaAppearance.MergeData( ref appearance, ref requestedProps );
				}
			}

			if (roles.UseStyleAfter)
				role.ResolveAppearance(ref appearance, ref requestedProps, AppStyling.RoleState.Normal);

			this.ResolveIconAreaAppearanceDefaults(ref appearance, ref requestedProps, isExpanded);
		}

		/// <summary>
		/// Fills only properties that are both requested and not yet set, clearing each request bit
		/// it satisfies. With MSColors it sets a per-style border color, light and dark gradient
		/// back colors and a horizontal gradient. Without them it sets only a flat back color.
		/// </summary>
		internal void ResolveIconAreaAppearanceDefaults( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool isExpanded )
		{
			if (this.toolbarsManager.MSColors != null)
			{
				ToolbarStyle style = this.ToolbarsManager.StyleResolved;

				if ( ToolbarStyle.Office2007 == style )
				{
					if (requestedProps.HasFlag(AppearancePropFlags.BorderColor) &&
						appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
					{
						appearance.BorderColor = Office2007ColorTable.Colors.ColorBoxBorder;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}
				}
				else if (ToolbarStyle.WindowsVista == style)
				{
					if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
						appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
					{
						appearance.BorderColor = WindowsVistaColorTable.Colors.MenuIconAreaBorderDark;
						requestedProps &= ~AppearancePropFlags.BorderColor;
					}

					if ((requestedProps & AppearancePropFlags.BorderColor2) != 0 &&
						appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2) == false)
					{
						appearance.BorderColor2 = WindowsVistaColorTable.Colors.MenuIconAreaBorderLight;
						requestedProps &= ~AppearancePropFlags.BorderColor2;
					}
				}
				else if (ToolbarStyle.ScenicRibbon == style)
				{
					if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
						appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
					{
						appearance.BorderColor = ScenicRibbonColorTable.Colors.MenuIconAreaBorderColor;
						requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
					}
				}
				else if(ToolbarStyle.Office2010 == style)
				{
					if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
						appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
					{
						appearance.BorderColor = Office2010ColorTable.Colors.MenuHeaderBorderColor; 
						requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
					}
				}
                else if (ToolbarStyle.Office2013 == style)
                {
                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
                        appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) == false)
                    {
                        appearance.BorderColor = Office2013ColorTable.Colors.MenuHeaderBorderColor;
                        requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
                    }
                }

				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
					 false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = isExpanded
						? this.toolbarsManager.MSColors.MenuIconAreaExpandedGradientLight
						: this.toolbarsManager.MSColors.MenuIconAreaGradientLight;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) &&
					 false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor2 ) )
				{
					appearance.BackColor2 = isExpanded
						? this.toolbarsManager.MSColors.MenuIconAreaExpandedGradientDark
						: this.toolbarsManager.MSColors.MenuIconAreaGradientDark;

					requestedProps &= ~AppearancePropFlags.BackColor2;
				}

				if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) &&
					 false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackGradientStyle ) )
				{
					appearance.BackGradientStyle = GradientStyle.Horizontal;

					requestedProps &= ~AppearancePropFlags.BackGradientStyle;
				}
			}
			else
			{
				if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) &&
					 false == appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = isExpanded
						? XPItemColor.MenuIconAreaExpanded
						: XPItemColor.MenuIconArea;

					requestedProps &= ~AppearancePropFlags.BackColor;
				}
			}
		}
		#endregion // ResolveIconAreaAppearance

		#region ResolveSideStripAppearance

		protected internal virtual void ResolveSideStripAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
		}
		#endregion // ResolveSideStripAppearance
 
		#region RepositionDropDown

		/// <summary>
		/// Keeps the originally requested size and changes only the location and exclusion rect.
		/// </summary>
		internal void RepositionDropDown( Point newLocation,
										  Rectangle newExclusionRect)
		{
			this.ResizeAndRepositionDropDown( 
				newLocation, 
				DropDownManager.GetOriginalRequestedScreenRect( this.OwningControlForDropDown ).Size,
				newExclusionRect );
		}

		/// <summary>
		/// Does nothing unless the menu is open and DropDownManager holds an original rect for the
		/// owner. After applying the new rect, it recomputes sizes and clips the minimum to the
		/// popup's current size.
		/// </summary>
		internal void ResizeAndRepositionDropDown( Point newLocation, Size newSize, Rectangle newExclusionRect)
		{
			if ( false == this.IsOpen || null == this.OwningControlForDropDown )
				return;

			Rectangle original = DropDownManager.GetOriginalRequestedScreenRect(this.OwningControlForDropDown);

			if ( original != Rectangle.Empty )
			{
				Rectangle newSize2 = new Rectangle( newLocation, newSize );

				DropDownManager.ResetDropDownPositionAndSize( this.OwningControlForDropDown, newSize2, newExclusionRect, true );

				Size minSize, preferredMinSize, preferredSize, maxSize;
				this.CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out preferredSize, out maxSize);

				this.PopupControl.MinimumDropDownSize = GetActualMinimumSize(preferredMinSize, this.PopupControl.Size);

				this.PositionSupplementalShadows();
			}
		}

		// Minimum size specified for the drop down window could be greater than the size of the actual window
		// if for example we need to show the minimum width in a particular position. For example, the position of
		// the drop down window may need to be offset to account for the mini-toolbar. But there in the dropdown
		// manager we need to pass in the actual size of the popup so when repositioning the popup window we don't
		// try to rearrange it so it fits inside of the specified minimum size.
		//
		private static Size GetActualMinimumSize(Size preferredMinimumSize, Size actualPopupSize)
		{
			// Example: a preferred minimum of 300x200 with a 250x400 popup yields 250x200.
			Size actualMinimumSize = preferredMinimumSize;

			actualMinimumSize.Width = Math.Min(actualMinimumSize.Width, actualPopupSize.Width);
			actualMinimumSize.Height = Math.Min(actualMinimumSize.Height, actualPopupSize.Height);

			return actualMinimumSize;
		}
		#endregion // RepositionDropDown

		#region SetFirstItemIndex

		protected internal virtual void SetFirstItemIndex(object context, int value)
		{
			this.firstItemIndex = value;
		}
		#endregion // SetFirstItemIndex

		#region SetScrollDirection

		internal virtual void SetScrollDirection(ScrollDirection value, object context)
		{
			this.scrollDirection = value;
		}
		#endregion // SetScrollDirection

		#region ShouldHandleNavigationKey

		internal virtual bool ShouldHandleNavigationKey(Keys keyCode)
		{
			return true;
		}
		#endregion // ShouldHandleNavigationKey

		#region ShouldShowImages

		protected internal virtual bool ShouldShowImages(object context)
		{
			return true;
		}
		#endregion // ShouldShowImages

		#region ShouldShowAddRemoveCheckColumn

		protected internal virtual bool ShouldShowAddRemoveCheckColumn(object context)
		{
			return false;
		}
		#endregion // ShouldShowAddRemoveCheckColumn

		#region ShowToolbarList

		// Let the derived classes of the menu agent override this function
		// to determine whether or not to stock the toolbars list on the
		// context menu
		internal virtual bool ShowToolbarList(Point screenPt, ToolBase tool)
		{
			return false;
		}
		#endregion // ShowToolbarList

		#region ShowFullMenu

		/// <summary>
		/// Example: delay 400 with the timer off sets the expired flag false and starts a 400 ms
		/// timer. Calling again with 4000 while the timer runs only changes its interval.
		/// </summary>
		internal void ShowFullMenu(int delay)
		{
            // If the popup is hidden then don't expand the popup
			//
			if ( this.dropDownHidden == true )
				return;

			// If the delay was 0 then initialize the flag so the dropdown
			// will be laid initially with the full (unfiltered) contents
			// Also, if the delay is set -1, then don't bother with the timer
			// and just do all the processing
			if ( delay == 0 || delay == ShowFullMenusImmediately ) 
			{
				this.showFullMenuTimerExpired = true;

				if ( delay == ShowFullMenusImmediately ) 
				{
					// When an item is already active, only the element tree is rebuilt, instead of
					// resizing the window.
					if ( !this.MenuItemsActivated )
						this.ResizeDropdownAndShowFullMenu();
					else if (null != this.PopupControl)
						this.PopupControl.ControlElement.DirtyChildElements( true );
				}

				return;
			}

			if (!this.ShowFullMenusTimer.Enabled)
			{
				this.showFullMenuTimerExpired	= false;
				this.ShowFullMenusTimer.Enabled	= true;
				this.ShowFullMenusTimer.Interval= delay;
			}
			else
			{
				if (this.ShowFullMenusTimer.Interval != delay)
					this.ShowFullMenusTimer.Interval = delay;
			}
		}
		#endregion // ShowFullMenu

		#region StartScroll

		internal virtual void StartScroll(ScrollDirection scrollDirection, object context)
		{
			StartScrollHelper(scrollDirection, this.ToolbarsManager, this.ScrollTimer, ref this.scrollDirection);
		}

		/// <summary>
		/// Edit mode must end first; if exiting is refused, scrolling does not start. The timer
		/// starts only when it is not running, so repeated calls just change the direction.
		/// </summary>
		internal static void StartScrollHelper(ScrollDirection newScrollDirection, UltraToolbarsManager toolbarsManager, System.Windows.Forms.Timer scrollTimer, ref ScrollDirection scrollDirection)
		{
			if (toolbarsManager.IsInEditMode && toolbarsManager.ExitEditMode() == false)
				return; // bail out

			scrollDirection = newScrollDirection;

			if (!scrollTimer.Enabled)
			{
				scrollTimer.Enabled = true;
				scrollTimer.Interval = MenuAgentBase.SCROLL_DELAY_INITIAL;
			}
		}
		#endregion // StartScroll

		#region StopScroll

		/// <summary>
		/// Stops both the timer and the direction, so a tick already queued finds ScrollNone or a
		/// disabled timer and does nothing.
		/// </summary>
		internal virtual void StopScroll(object context)
		{
			this.ScrollTimer.Enabled = false;
			this.scrollDirection = ScrollDirection.ScrollNone;
		}
		#endregion // StopScroll

		#region UnHideDropDown

		internal void UnHideDropDown()
		{
			// Can bail out if not open
			if ( false == this.IsOpen )
				return;
			
			if (this.OwningControlForDropDown != null)
			{
				DropDownManager.UnHideDropDown( this.OwningControlForDropDown );
				this.dropDownHidden = false;

				this.CreateDropShadows();
			}
		}
		#endregion // UnHideDropDown

		#region NonPublic Methods

		#region AutoCloseUpHandler

		/// <summary>
		/// Created once, so DropDownManager receives the same delegate instance on every drop down.
		/// </summary>
		internal DropDownManager.AutoCloseUpDelegate AutoCloseUpHandler
		{
			get 
			{ 
				if ( this.autoCloseUpHandler == null )
					this.autoCloseUpHandler = new DropDownManager.AutoCloseUpDelegate( this.OnAutoCloseUpCallback );

				return this.autoCloseUpHandler; 
			}
		}

		/// <summary>
		/// Lets the mouse message pass for a null control, clicks in the non-client area, dock
		/// areas, popups, status bars, buttons other than the left one, and controls belonging to a
		/// tool. The message is eaten only when Office 2007 resolution is enforced; otherwise
		/// EatMouseMessage is left unchanged.
		/// </summary>
		private void OnAutoCloseUpCallback( DropDownManager.AutoCloseUpInfo closeUpInfo )
		{
			if (closeUpInfo.Control == null 
				// allow clicks on the nc region.
			    || closeUpInfo.IsNonClientAreaMessage
				|| closeUpInfo.Control is UltraToolbarsDockArea
				|| closeUpInfo.Control is PopupControlBase
				|| closeUpInfo.Control is Infragistics.Win.UltraWinStatusBar.UltraStatusBar
				|| closeUpInfo.Button != MouseButtons.Left )
			{
				closeUpInfo.EatMouseMessage = false;
				return;
			}


			// The toolbarsmanager could be null if it is disposed while a layout
			// is being performed.
			//
			if (this.ToolbarsManager != null)
			{
				// for all toolbars, if one of our tools std UI elements are visible, don't eat
				// it because we need to forward it to our tools
				if ( null != this.ToolbarsManager.GetToolThatContainsControl( closeUpInfo.Control ) )
				{
					closeUpInfo.EatMouseMessage = false;
					return;
				}

				if (this.ToolbarsManager.EnforceOffice2007Resolution)
				{
				    closeUpInfo.EatMouseMessage = true;
				}
			}
		}

		#endregion //AutoCloseUpHandler

		#region ForwardNavigateToToolbarTool

		/// <summary>
		/// Picks the agent's own tool (popup menu, quick customize or tearaway), climbs to the
		/// top-level menu tool and lets its toolbar handle the key. Returns false when there is no
		/// tool or the top tool is not on a toolbar.
		/// </summary>
		private bool ForwardNavigateToToolbarTool(Keys keyCode)
		{
			ToolBase tool = null;

			if (this is PopupMenuAgent)
				tool = ((PopupMenuAgent)(object)this).PopupMenuTool;
			else if (this is QuickCustomizeAgentBase)
				tool = ((QuickCustomizeAgentBase)(object)this).QuickCustomizeTool;
			else
				tool = this.TearawayTool;

			if (tool != null)
			{
				// walk up to the top level tool
				while (tool.OwnerIsMenuInternal)
					tool = tool.OwningMenuInternal;

				if (tool.OwnerIsToolbarInternal)
					return tool.OwningToolbarInternal.ProcessNavigationKey(tool, keyCode);
			}

			return false;
		}
		#endregion // ForwardNavigateToToolbarTool

		#region OnPopupClosed
		internal EventHandler CloseUpEventHandler
		{
			get 
			{ 
				if ( this.closeUpEventHandler == null )
					this.closeUpEventHandler = new EventHandler( this.OnPopupClosed );

				return this.closeUpEventHandler; 
			}
		}

		/// <summary>
		/// Teardown after the window closes, in order: unlink the mini toolbar, reset the full-menu
		/// flag, fire the accessibility end events, notify the popup manager (except for toolbar
		/// popup agents), cancel submenu drop downs, destroy shadows, dispose the popup and stop
		/// the timers. For toolbar-style popups it then restores capture and the active tool.
		/// </summary>
		protected internal virtual void OnPopupClosed( object sender, EventArgs e )
		{
			if (null != this.associatedMiniToolbarWindow)
			{
				this.associatedMiniToolbarWindow.AssociatedPopup = null;
				this.associatedMiniToolbarWindow = null;
			}

			// If the PopupTool is on a MiniToolbar, set the ZeroDistance so we can
			// calculate the distance when the mouse leaves the window
			PopupToolBase popupTool = this.PopupTool;
			if (null != popupTool && popupTool.OwnerIsToolbarBase)
			{
				MiniToolbar miniToolbar = popupTool.OwningToolbarBase as MiniToolbar;

				if (null != miniToolbar)
				{
					MiniToolbarWindow window = miniToolbar.Window;

					if (null != window)
						window.ZeroDistance = ToolbarsManagerUtilities.CalculateDistanceFromRect(window.Bounds, Cursor.Position);
				}
			}


			if (this.PopupControl != null)
				PopupControl.SizeChanged -= new EventHandler(this.OnPopupSizeChanged);

			// initialize flags 
			this.showFullMenuTimerExpired = false;

			// accessibility when the menu closes.
			PopupControlBase popupControl = this.PopupControl;

			if (null != popupControl)
			{
				PopupMenuTool popupMenuTool = this.PopupTool as PopupMenuTool;

				if (null != popupMenuTool)
				{
					// this should only be fired for the top level menu/contextmenu
					if (null == this.toolbarsManager.ToolOwnerWithCapture &&
						this.toolbarsManager.CurrentPopupControl == popupControl)
					{
						popupControl.AccessibilityNotifyClientsInternal(AccessibleEvents.SystemMenuEnd);
					}

					popupControl.AccessibilityNotifyClientsInternal(AccessibleEvents.SystemMenuPopupEnd);
				}
			}

			// Only notify the popup manager if this isn't a toolbar popup agent 
			if ( !(this is PopupToolAgentBase) )
				this.ToolbarsManager.PopupManager.PopupClosed( this, this.PopupTool );

			this.CancelPendingSubmenuDropDowns();

			// Destroy the shadow manager
			this.DestroyDropShadows();

			// Dispose (and remove) the popup control - per the contract of the DropDown method
			// this method will dispose of the popup control and remove it from the
			// Controls collection.
			if (popupControl != null)
				popupControl.Dispose();

			// With PopupControl cleared, IsOpen reports false from here on.
			this.PopupControl = null;

			this.DeactivateTimers();
			this.firstItemIndex		= 0;

			if (this.PopupStyle == PopupStyle.Toolbar)
			{
				ToolBase tool = this.ToolbarsManager.ActiveTool;

				if (tool != null && 
					tool.OwnerIsToolbar && null != this.PopupTool
					&& tool.OwningToolbar.TearawayToolOwner == this.PopupTool)
				{
					// Reset the tool owner with capture after closing the popup.
					if (this.ToolbarsManager.ToolbarWithCapture == tool.OwningToolbar)
					{
						if (this.PopupTool.OwnerIsToolbar)
						{
							this.ToolbarsManager.ToolOwnerWithCapture = this.PopupTool.OwningToolbar;
						}
						else
						{
							this.ToolbarsManager.ToolOwnerWithCapture = null;
						}
					}
					

						this.ToolbarsManager.InternalSetActiveTool(this.PopupTool, 
						// don't take tool capture when its invisibe
						false, false );
				}
			}

			// we need to set this to null *AFTER* we notify the manager that the popup
			// is closing because we need to remove the reference to the popup on the 
			// form - which is accomplished by passing this object to he popup managers
			// PopupClosed method
			this.owningControlForDropDown = null;

			// notify that the accessibility object's navigation properties have changed
			this.toolbarsManager.NotifyAccessibilityFocusChange();
		}
		#endregion // OnPopupClosed

        #region OnPopupClosing

        /// <summary>
        /// Returning true makes CloseDropDown stop at once and leave the close to the derived
        /// agent.
        /// </summary>
        protected internal virtual bool OnPopupClosing()
		{
			return false;
		}
		#endregion // OnPopupClosing

		#region OnPopupSizeChanged
		private void OnPopupSizeChanged(object sender, EventArgs e)
		{
			this.OnPopupWidthChanged( this.PopupControl.Width );
		}
		#endregion // OnPopupSizeChanged

        #region ProcessLeftArrowKey

        protected internal virtual bool ProcessLeftArrowKey()
		{
			// If the popup is owned by a vertical toolbar, close it and return to the
			// owning tool; otherwise forward the key to the tool on the toolbar.
			if ( this.PopupTool != null && 
				this.PopupTool.OwnerIsToolbarInternal && this.PopupTool.IsVertical )
			{
				// Closes immediately, then hands capture and activation back to the popup tool on
				// its vertical toolbar and repaints its owner elements.
				this.CloseDropDown( false );
				this.ToolbarsManager.ToolOwnerWithCapture = this.PopupTool.OwningToolbarInternal;
				this.ToolbarsManager.InternalSetActiveTool(this.PopupTool, true, true);
				this.PopupTool.DirtyOwnerElements();
				return true;
			}
			else
				return this.ForwardNavigateToToolbarTool( Keys.Left );
		}
		#endregion // ProcessLeftArrowKey

        #region ProcessMnemonic
        protected internal virtual bool ProcessMnemonic(char charCode)
		{
			return ProcessMnemonicHelper(charCode, this.MenuItems);
		}
		#endregion // ProcessMnemonic

		#region ProcessNavigationKey

		protected internal virtual bool ProcessNavigationKey(Keys	keyCode)
		{
			// Modifier state is read from Control.ModifierKeys when the key arrives, not from the
			// key code.
			bool controlKey = (Control.ModifierKeys & Keys.Control) == Keys.Control;
			bool shiftKey	= (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

			return this.ProcessNavigationKeyHelper(keyCode, controlKey, shiftKey);
		}

		/// <summary>
		/// Order: restart the full-menu timer, expand on Ctrl+Down, verify elements, let the active
		/// tool pre-process, and turn Tab into Up or Down (Ctrl+Tab goes to the manager). Then the
		/// key switch runs. Up, Down, Home and End only choose nextActiveItem, which is activated
		/// at the end.
		/// </summary>
		internal bool ProcessNavigationKeyHelper(Keys	keyCode, bool controlKey, bool shiftKey)
		{
			if (this.HideNonRecentlyUsedItems && !this.IsShowFullMenuTimerExpired)
			{
				CancelPendingFullMenuDisplay();

				ShowFullMenu(ShowFullMenuDelayLong);
			}

			// If the user pressed CTRL-Down then show the full menu
			if ( keyCode == Keys.Down && controlKey )
			{
				if ( this.HideNonRecentlyUsedItems)
				{
					ShowFullMenu( ShowFullMenusImmediately );
					return true;
				}

				// Ctrl+Down is not consumed when no items are hidden.
				return false;
			}

			// Verify the element tree before doing any navigation
			this.PopupControl.ControlElement.VerifyChildElements( true );

			try
			{
				// give the active tools a chance to process the key themselves
				if ( null != this.activeMenuItem 
					&& null != this.activeMenuItem.Tool 
					&& this.activeMenuItem.Tool.PreProcessNavigationKey ( keyCode ))
					return true;
                
                // The tab key is converted to an up or down key.
                //
                if (keyCode == Keys.Tab)
                {
					if (controlKey && null != this.ToolbarsManager)
						return this.ToolbarsManager.ProcessCtrlTabNavigation();

					if ( shiftKey )
						keyCode = Keys.Up;
					else
						keyCode = Keys.Down;

					// If we are in edit mode then exit.
					if ( null != this.activeMenuItem && this.activeMenuItem.IsInEditMode )
					{
						MenuItemBase temp = this.activeMenuItem;

						// Leaving edit mode would otherwise take capture from the toolbar,
						// so that behavior is disabled while performing the action.
						//
						bool allowToolbarCaptureReleaseOriginalValue;
						if (null != this.ToolbarsManager)
							allowToolbarCaptureReleaseOriginalValue = this.ToolbarsManager.AllowToolbarCaptureRelease;
						else
							allowToolbarCaptureReleaseOriginalValue = false;

						try
						{
							if (null != this.ToolbarsManager)
								this.ToolbarsManager.AllowToolbarCaptureRelease = false;

							temp.IsInEditMode = false;
							
							// If we are still in edit mode then bail because there
							// must have been an error
							if ( temp != this.activeMenuItem || temp.IsInEditMode )
								return true;
						}
						finally
						{
							if (null != this.ToolbarsManager)
								this.ToolbarsManager.AllowToolbarCaptureRelease = allowToolbarCaptureReleaseOriginalValue;
						}							
					}

				}
                
				

				MenuItemBase nextActiveItem = null;

				object context = (this.activeMenuItem == null) ? this.DefaultContext : this.activeMenuItem;

				switch (keyCode)
				{
					case Keys.Right:
					
						// Right opens an enabled submenu, activates the first selectable item of
						// the new current popup and moves key tips to it. Without such a submenu,
						// the toolbar handles Right.
						if (this.activeMenuItem != null && this.activeMenuItem.IsPopup && this.activeMenuItem.Enabled)
						{
							this.activeMenuItem.DropDown( false, false, true );

							PopupControlBase popup = this.ToolbarsManager.CurrentPopupControl;

							if (popup != null && popup.MenuAgent != this)
							{
								MenuItemsCollection menuItemsList = popup.MenuAgent.MenuItems;

								if (menuItemsList != null && menuItemsList.Count > 0)
								{
									MenuItemBase popupMenuItem =
										menuItemsList.GetNextMenuItem(null, true, HideNonRecentlyUsedItems, false);

									if (popupMenuItem != null)
										popupMenuItem.Activate();
								}

								if (this.ToolbarsManager.AreKeyTipsShown)
								{
									IKeyTipProvider provider = this.activeMenuItem.DropDownKeyTipProvider;
									if (null != provider)
									{
										this.ToolbarsManager.Ribbon.KeyTipManager.ActivateKeyTipProvider(provider);
									}
									// Hide key tips if there is nothing good to show key tips on
									else
									{
										this.ToolbarsManager.Ribbon.KeyTipManager.HideKeyTips();
									}
								}
							}
						}
						else
						{
							return this.ForwardNavigateToToolbarTool(keyCode);
						}

						return true;


					case Keys.Left:
					
						return this.ProcessLeftArrowKey();

				
					case Keys.Up:

						if (this.HasMenuItems(context))
						{
							MenuItemsCollection menuItemsList = this.GetMenuItems(context);

							nextActiveItem	= menuItemsList.GetPreviousMenuItem(this.activeMenuItem, 
								true, this.HideNonRecentlyUsedItems, false);

							if ( null != nextActiveItem )
								break;
							
							// If there is no previous menu item and the BumpedToolsToolbar is visible and
							// non-empty than move up to the bumped tools toolbar
							if ( null != this.BumpedToolsToolbar && 
								 this.BumpedToolsToolbar.Tools.Count > 0 )
							{
								if (this.activeMenuItem != null && this.activeMenuItem.ParentCollection != null)
									this.activeMenuItem.Deactivate();

								this.ToolbarsManager.ToolOwnerWithCapture = this.BumpedToolsToolbar;

								ToolBase bumpedTool = this.BumpedToolsToolbar.Tools.GetPreviousTool(null, true, true, false, false );

								this.ToolbarsManager.InternalSetActiveTool( bumpedTool, true, false );
								

								return true;
							}

							nextActiveItem = menuItemsList.GetPreviousMenuItem(null,
								true, this.HideNonRecentlyUsedItems, false);
						}

						break;
				
					case Keys.Down:
						if (this.HasMenuItems(context))
						{
							MenuItemsCollection menuItemsList = this.GetMenuItems(context);

							nextActiveItem = menuItemsList.GetNextMenuItem(this.activeMenuItem, 
								true, this.HideNonRecentlyUsedItems, false);
							
							if ( null != nextActiveItem )
								break;

							// If there is no next menu item and the BumpedToolsToolbar is visible and
							// non-empty than move down to the bumped tools toolbar
							if ( null != this.BumpedToolsToolbar && 
								this.BumpedToolsToolbar.Tools.Count > 0 )
							{
								if (this.activeMenuItem != null && this.activeMenuItem.ParentCollection != null)
									this.activeMenuItem.Deactivate();

								this.ToolbarsManager.ToolOwnerWithCapture = this.BumpedToolsToolbar;

								ToolBase bumpedTool = this.BumpedToolsToolbar.Tools.GetNextTool(null, true, true, false, false );

								this.ToolbarsManager.InternalSetActiveTool( bumpedTool, true, false );
								
								return true;
							}

							// if we haven't yet expanded the dropdown then do that and try again
							// to get the menuitem
							if (this.HideNonRecentlyUsedItems)
							{
								this.ShowFullMenu( ShowFullMenusImmediately );
								nextActiveItem =menuItemsList.GetNextMenuItem(this.activeMenuItem, 
									true, this.HideNonRecentlyUsedItems, true);
							}
							else
								nextActiveItem = menuItemsList.GetNextMenuItem(null, 
									true, this.HideNonRecentlyUsedItems, false);
						}

						break;
					

					case Keys.Enter:

						if (this.activeMenuItem != null && this.activeMenuItem.Enabled)
							return this.activeMenuItem.ProcessEnterKey();

						break;

					case Keys.Space:

						if (this.activeMenuItem != null && this.activeMenuItem.Enabled)
						{
							ToolBase tool = this.activeMenuItem.Tool;
							// Space clicks the item. When there is no tool, or the tool closes the
							// application menu on click, all popups then close.
							bool dismissMenu = (tool == null) ? true : tool.ClosesApplicationMenuOnToolClick;

							this.activeMenuItem.OnClick();

							if (dismissMenu)
								this.ToolbarsManager.PopupManager.CloseAllPopups( true );
						}

						break;

					// PageUp, PageDown and Escape return false, leaving them to the caller.
					case Keys.PageUp:
					case Keys.PageDown:
						return false;

					case Keys.Home:
						if (this.HasMenuItems(context))
						{
							nextActiveItem = this.GetMenuItems(context).GetFirstMenuItem(
								true, this.HideNonRecentlyUsedItems);
						}

						break;

					case Keys.End:
						if (this.HasMenuItems(context))
						{
							nextActiveItem = this.GetMenuItems(context).GetLastMenuItem(
								true, this.HideNonRecentlyUsedItems);
						}

						break;

					case Keys.Escape:
						return false;

				} // switch
			
                // if we found an active item, activate it.
                // The manager calls this function on every key down, so we
                // don't want to consume every key pressed.
                if (nextActiveItem != null && nextActiveItem != this.activeMenuItem)
				{
					this.ActivateMenuItem ( nextActiveItem );
					return true;
				}

				// otherwise we didn't process it.
				return false;
			}
			finally
			{
				// Give active tools a chance to do something after the key has been processed,
				// such as determining if it is a vk_escape key, and to reparent themselves if
				// they are being edited in place.
				if ( null != this.activeMenuItem && null != this.activeMenuItem.Tool )
					this.activeMenuItem.Tool.PostProcessNavigationKey ( keyCode );
			}
		}
		#endregion // ProcessNavigationKey

		#region ResizeDropdownAndShowFullMenu

		/// <summary>
		/// Turns off hiding on the whole toolbars manager, then reruns the width and size passes
		/// like RecalculateDropdownSize. It applies the minimum and maximum and resizes at the
		/// originally requested location.
		/// </summary>
		private void ResizeDropdownAndShowFullMenu()
		{
			if ( ! this.CanResize )
				return;

			this.ToolbarsManager.HideNonRecentlyUsedItems = false;
            this.ToolbarsManager.InternalSetActiveTool(this.ToolbarsManager.ActiveTool, false, false);

			Rectangle exclusionScreenRect = DropDownManager.GetExclusionScreenRect(this.OwningControlForDropDown);
			Rectangle currentScreenRect = DropDownManager.GetDropDownScreenRect(this.OwningControlForDropDown);

			Rectangle screenRect = DropDownManager.CalculateDropRect(exclusionScreenRect,
				new Rectangle(currentScreenRect.Location, new Size(short.MaxValue, short.MaxValue)),
				this.OwningControlForDropDown,
				DropDownManager.GetAlignRight(this.OwningControlForDropDown),
				DropDownManager.GetDropDownPosition(this.OwningControlForDropDown),
				DropDownManager.GetRepositionInfo(this.OwningControlForDropDown));

			int screenRectWidth     = screenRect.Width;

			this.OnPopupWidthChanged(screenRectWidth);

			Size minSize, preferredMinSize, preferredSize, maxSize;
			this.CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out preferredSize, out maxSize);

			// if our preferred size is less than the available width, then we've probably seen a drastic reduction in the width as
			// a result of a minimum requirement like bump tools toolbar. we need to recalc to let ourselve be as wide as possible
			// otherwise what we compute for the popup control to be will be invalid based on the width for the child tools
			if (preferredSize.Width < screenRectWidth)
			{
				this.OnPopupWidthChanged(preferredSize.Width);
				this.CalculateRequiredDropDownSize(out minSize, out preferredMinSize, out preferredSize, out maxSize);
			}

			if (null != this.PopupControl)
			{
				this.popupControl.MaximumDropDownSize = maxSize;
				this.popupControl.MinimumDropDownSize = minSize;
			}
			
			this.ResizeDropDown(preferredSize);
            this.PopupControl.ControlElement.DirtyChildElements( true );
		}

		#endregion //ResizeDropDownAndShowFullMenu

		#region ShowFullMenusTimerExpired

		private void ShowFullMenusTimerExpired(object source, EventArgs e) 
		{

			// if we aren't enabled then let this expire,
			if (!this.ShowFullMenusTimer.Enabled)
				return;

			// kill the timer and make sure we only increment once
			this.ShowFullMenusTimer.Enabled	= false;

			// The flag is set even when the drop down is hidden, so keys and mnemonics no longer
			// restart the timer.
			this.showFullMenuTimerExpired	= true;

			// if we are closed up then let this timer expire
			if ( this.dropDownHidden == true )
				return;

			// If no menu items have been activated then we need to
			// resize the dropdown to accommodate the non-recently
			// used items to be dispalyed
			if ( false == this.MenuItemsActivated )
			{
				this.ResizeDropdownAndShowFullMenu();
			}
			else
			{
				// just make the descendant elements dirty so that they resize
				// and show the additional menu items
                if (null != this.PopupControl)
					this.PopupControl.ControlElement.DirtyChildElements( true );
			}
		}

		#endregion // ShowFullMenusTimerExpired

		#region ScrollTimerExpired

		/// <summary>
		/// Each tick scrolls one step in the current direction at the faster interval.
		/// DoScrollHelper stops the timer itself once scrolling up reaches the top. The scroll
		/// timer object is passed as the context argument.
		/// </summary>
		private void ScrollTimerExpired(object source, EventArgs e) 
		{

			// if we aren't enabled then let this expire,
			if (!this.ScrollTimer.Enabled)
				return;
			
			if (this.scrollDirection == ScrollDirection.ScrollNone)
			{
				this.ScrollTimer.Enabled = false;
				return;
			}

			this.ScrollTimer.Interval = MenuAgentBase.SCROLL_DELAY_SUBSEQUENT;

			this.DoScroll( this.scrollDirection == ScrollDirection.ScrollDown, 
						   false, 
						   this.ScrollTimer );

			// The elements are rebuilt after each step so the new first item is drawn. Key tips
			// are refreshed only when shown, after verifying the tree.
			this.PopupControl.ControlElement.DirtyChildElements( true );
			// calling UpdateVisibleKeyTips invalidates the PopupControl with Ribbon but it seems unintuitive to have the keytips update during mouse movement
			if (this.ToolbarsManager != null && this.ToolbarsManager.AreKeyTipsShown)
			{
				this.PopupControl.ControlElement.VerifyChildElements();
				this.ToolbarsManager.Ribbon.KeyTipManager.UpdateVisibleKeyTips();
			}
		}
		#endregion // ScrollTimerExpired


		#endregion // NonPublic Methods

		#endregion // Methods
	}
}
