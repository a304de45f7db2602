using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.ComponentModel;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Notifications;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Drawing;
using Infragistics.Win;
using System.Security;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinToolbars
{
    #region UltraToolbarBase

    /// <summary>
    /// Abstract class for toolbar objects.
    /// </summary>
    [Serializable()]
    public abstract class UltraToolbarBase : KeyedSubObjectBase,
        ISerializable, IToolsCollectionOwner, INotificationBadgeSettingsOwner,
        IProvideUIAutomation
    {
        #region Member Variables

        private bool toolsHaveBeenBumped;
        private bool autoDropDownMode;
        private ToolsCollection tools;
        private QuickCustomizeToolBase quickCustomizeTool;
        private bool triedToCreateQuickCustomize;
        private bool inherited;
        private bool initialDockPending;
        private AccessibleObject accessibleObject;
        private string accessibleName;
        private string accessibleDescription;
        private NonInheritedTools nonInheritedTools;
        private ToolNotificationBadgeSettings notificationBadgeSettings;
        private FragmentUIAProviderStub uiaProviderStub;

        // Indicates whether animations on the item level should occur.
        private bool menuAnimationActive = true;

        internal const int GRABHANDLE_PADDING = 3;
        internal const int GRABHANDLE_PADDING_AFTER = 4;
        internal const int GRABHANDLE_DEFAULT_EXTENT = 3;
        internal const int OFFICE2013_GRABHANDLE_DEFAULT_EXTENT = 5;
        internal const int DEFAULT_TOOL_SPACING = 0;
        internal const int VERTICAL_SEPARATOR_WIDTH = 6;
        internal const int HORIZONTAL_SEPARATOR_HEIGHT = 5;
        internal const int CloseButtonExtraPadding = 0;

        #endregion // Member Variables

        #region Abstract Members

        /// <summary>
        /// Returns the toolbars manager that owns the toolbar.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public abstract UltraToolbarsManager ToolbarsManager { get; }

        /// <summary>
        /// Returns the application styling role of the toolbar.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public abstract UIRole UIRole { get; }

        internal abstract AccessibleObject AccessibleParent { get; }

        internal abstract bool CanBeDragged { get; }

        internal abstract ToolbarSettingsBase SettingsInternal { get; }

        internal abstract ToolbarType ToolbarType { get; }

        internal abstract Type UIElementType { get; }

        internal abstract void AccessibilityNotifyClientsInternal(AccessibleEvents accEvent, int childID);

        internal abstract UltraToolbarBase Clone();

        internal abstract AccessibleObject Navigate(AccessibleNavigation navdir);

        #endregion // Abstract Members

        #region Nested Class: ToolAreaInformation

        internal struct ToolAreaInformation
        {
            public Rectangle ToolArea;
            public Rectangle GrabHandleArea;
            public Point FirstToolLocation;
            public ToolbarMetrics ToolbarMetrics;
            public Rectangle NavigationToolbarButtonArea;
            public Rectangle NavigationToolbarRecentFilesButtonArea;

            /// <summary>
            /// Splits overallArea into the tool area, grab handle, navigation and recent history
            /// button areas, and the first tool position; then measures the rows for the final tool
            /// area.
            /// </summary>
            internal static ToolAreaInformation FromToolbar(UltraToolbarBase toolbar, Rectangle overallArea)
            {
                ToolAreaInformation toolAreaInformation;
                toolAreaInformation = new ToolAreaInformation();

                // get the bounds of the toolbar area
                Rectangle toolAreaBounds = overallArea;

                UltraToolbar ultraToolbar = toolbar as UltraToolbar;

                if (!toolbar.IsFloating)
                {
                    UIElementBorderWidths borders = toolbar.CalculateBorderWidths(toolbar.BorderStyleDockedResolved);

                    // Ensures consistent behavior when the borders are all equal
                    if (borders.Left == borders.Right && borders.Top == borders.Bottom)
                    {
                        // Inflate with negative sizes removes the border from both sides at once.
                        // For example, a 2-pixel border on 100x30 gives 96x26.
                        toolAreaBounds.Inflate(new Size(-borders.Left, -borders.Top));
                    }
                    else
                    {
                        if (borders.Left > 0)
                        {
                            toolAreaBounds.Width -= borders.Left;
                            toolAreaBounds.Offset(borders.Left, 0);
                        }

                        if (borders.Top > 0)
                        {
                            toolAreaBounds.Height -= borders.Top;
                            toolAreaBounds.Offset(0, borders.Top);
                        }

                        if (borders.Right > 0)
                            toolAreaBounds.Width -= borders.Right;

                        if (borders.Bottom > 0)
                            toolAreaBounds.Height -= borders.Bottom;                        
                    }
                }
        
                toolAreaInformation.ToolArea = toolAreaBounds;

                toolAreaInformation.GrabHandleArea = new Rectangle();
                int padding_left = toolbar.PaddingLeftResolved;
                int padding_top = toolbar.PaddingTopResolved;
                int padding_right = toolbar.PaddingRightResolved;
                int padding_bottom = toolbar.PaddingBottomResolved;
                int padding_vert_total = padding_top + padding_bottom;
                int padding_horiz_total = padding_left + padding_right;
                bool isFloating = toolbar.IsFloating;

                toolAreaInformation.FirstToolLocation = new Point(toolAreaInformation.ToolArea.X, toolAreaInformation.ToolArea.Y);

                #region Re-Calculate Area

                // adjust from the UIElement's rect for the padding
                if (toolbar.IsVertical)
                {
                    // In a vertical toolbar the content is rotated, so the bottom padding is
                    // applied on the X axis and the left padding on the Y axis.
                    toolAreaInformation.ToolArea.X += padding_bottom;
                    toolAreaInformation.ToolArea.Y += padding_left;
                    toolAreaInformation.ToolArea.Width -= padding_vert_total;
                    toolAreaInformation.ToolArea.Height -= padding_horiz_total;

                    // Vertical tools are placed starting from the right edge.
                    toolAreaInformation.FirstToolLocation = new Point(toolAreaInformation.ToolArea.Right, toolAreaInformation.ToolArea.Y);
                }
                else
                {
                    // special case for built-in control container. the UIElement
                    // rect is the maximum amount to fill and its position is auto-centered
                    // if it isn't large enough.
                    if (ultraToolbar == null ||
                        ultraToolbar.TearawayToolOwner == null ||
                        !ultraToolbar.TearawayToolOwner.IsControlContainer)
                    {
                        toolAreaInformation.ToolArea.X += padding_left;
                        toolAreaInformation.ToolArea.Y += padding_top;
                        toolAreaInformation.ToolArea.Width -= padding_horiz_total;
                        toolAreaInformation.ToolArea.Height -= padding_vert_total;
                    } // if...

                    // and determine where the first tool should be located
                    toolAreaInformation.FirstToolLocation = new Point(toolAreaInformation.ToolArea.X, toolAreaInformation.ToolArea.Y);
                }

                // compute the nav toolbar button area
                toolAreaInformation.NavigationToolbarButtonArea = new Rectangle();
                if (toolbar.NavigationToolbarButtonAreaWidth > 0)
                {
                    // 3 pixels of left margin before the navigation buttons; the Size and Width
                    // calculations reserve the same 3 pixels.
                    toolAreaInformation.ToolArea.X += 3;

                    // compute the navbar button area rect
                    toolAreaInformation.NavigationToolbarButtonArea.X = toolAreaInformation.ToolArea.X;
                    toolAreaInformation.NavigationToolbarButtonArea.Width = toolbar.NavigationToolbarButtonAreaWidth;
                    // compute y offset. Button area is vertically centered.
                    int diff = toolAreaInformation.ToolArea.Height - (toolbar.NavigationToolbarButtonAreaHeight + 4 + 3);
                    toolAreaInformation.NavigationToolbarButtonArea.Y = toolAreaInformation.ToolArea.Y + 4 + diff / 2;
                    toolAreaInformation.NavigationToolbarButtonArea.Height = toolbar.NavigationToolbarButtonAreaHeight;

                    // adjust the toolArea for the toolbar's actual tool area
                    toolAreaInformation.ToolArea.X += toolbar.NavigationToolbarButtonAreaWidth;
                    toolAreaInformation.ToolArea.Width -= toolbar.NavigationToolbarButtonAreaWidth + 3;

                    toolAreaInformation.FirstToolLocation = toolAreaInformation.ToolArea.Location;
                    // The 7 reserved pixels are given back to the tool area's height.
                    toolAreaInformation.ToolArea.Height += 7;
                } // if ( toolbar.NavigationToolbarButtonAreaWidth > 0 )

                // compute the recent history button area
                toolAreaInformation.NavigationToolbarRecentFilesButtonArea = new Rectangle();
                if (toolbar.NavigationToolbarRecentHistoryButtonWidth > 0)
                {
                    int toolButtonOffset;
                    toolButtonOffset = 0;
                    if (toolbar is NavigationToolbar)
                        toolButtonOffset = ((NavigationToolbar)toolbar).Settings.RecentHistoryButtonOffsetResolved;

                    // compute the recent history button area rect
                    toolAreaInformation.NavigationToolbarRecentFilesButtonArea.X = toolAreaInformation.ToolArea.X + toolButtonOffset;
                    toolAreaInformation.NavigationToolbarRecentFilesButtonArea.Width = toolbar.NavigationToolbarRecentHistoryButtonWidth;

                    // compute y offset. Button area is vertically centered.
                    int diff = toolAreaInformation.NavigationToolbarButtonArea.Height - 23;
                    toolAreaInformation.NavigationToolbarRecentFilesButtonArea.Y = toolAreaInformation.NavigationToolbarButtonArea.Y + diff / 2;

                    toolAreaInformation.NavigationToolbarRecentFilesButtonArea.Height = toolbar.NavigationToolbarRecentHistoryButtonHeight;

                    // adjust the toolArea for the toolbar's actual tool area
                    toolAreaInformation.ToolArea.X += toolbar.NavigationToolbarRecentHistoryButtonWidth + toolButtonOffset + 2;
                    toolAreaInformation.ToolArea.Width -= toolbar.NavigationToolbarRecentHistoryButtonWidth + toolButtonOffset + 2;

                    toolAreaInformation.FirstToolLocation = toolAreaInformation.ToolArea.Location;
                }

                // compute the grab handle area and offset the first tool location
                // Consider grab handle width only if it's set.
                //
                if (toolbar.GrabHandleWidth > 0)
                {
                    if (toolbar.IsVertical)
                    {
                        toolAreaInformation.GrabHandleArea.X = toolAreaInformation.ToolArea.X;
                        toolAreaInformation.GrabHandleArea.Width = toolAreaInformation.ToolArea.Width;
                        toolAreaInformation.GrabHandleArea.Y = toolAreaBounds.Y + UltraToolbarBase.GRABHANDLE_PADDING;
                        toolAreaInformation.GrabHandleArea.Height = toolbar.ToolbarsManager.GetResolvedVerticalToolbarGrabHandleHeight( toolbar );

                        // Do this always for all toolbars so the user can move around toolbars in customize mode.
                        int deltaY = UltraToolbarBase.GRABHANDLE_PADDING_AFTER + toolAreaInformation.GrabHandleArea.Bottom - toolAreaBounds.Top;
                        toolAreaInformation.FirstToolLocation.Y += deltaY;
                        toolAreaInformation.ToolArea.Y += deltaY;
                        toolAreaInformation.ToolArea.Height -= deltaY;
                    }
                    else
                    {
                        toolAreaInformation.GrabHandleArea.X = toolAreaBounds.X + UltraToolbarBase.GRABHANDLE_PADDING;
                        toolAreaInformation.GrabHandleArea.Width = toolbar.ToolbarsManager.GetResolvedHorizontalToolbarGrabHandleWidth( toolbar );
                        toolAreaInformation.GrabHandleArea.Y = toolAreaInformation.ToolArea.Y;
                        toolAreaInformation.GrabHandleArea.Height = toolAreaInformation.ToolArea.Height;

                        // Do this always for all toolbars so the user can move around toolbars in customize mode.
                        int deltaX = UltraToolbarBase.GRABHANDLE_PADDING_AFTER + toolAreaInformation.GrabHandleArea.Right - toolAreaBounds.Left;
                        toolAreaInformation.FirstToolLocation.X += deltaX;
                        toolAreaInformation.ToolArea.X += deltaX;
                        toolAreaInformation.ToolArea.Width -= deltaX;
                    }
                } // if ( toolbar.GrabHandleWidth > 0 )

                // A floating toolbar is measured at its floating size. A vertical one is measured
                // with width and height swapped, because the layout is done in horizontal terms.
                if (isFloating && null != ultraToolbar)
                    toolAreaInformation.ToolbarMetrics = toolbar.GetMetrics(ultraToolbar.FloatingSizeWithoutPadding, Size.Empty);
                else if (toolbar.IsVertical)
                    toolAreaInformation.ToolbarMetrics = toolbar.GetMetrics(new Size(toolAreaInformation.ToolArea.Height, toolAreaInformation.ToolArea.Width), Size.Empty);
                else
                    toolAreaInformation.ToolbarMetrics = toolbar.GetMetrics(toolAreaInformation.ToolArea.Size, Size.Empty);

                #endregion // Re-Calculate Area

                return toolAreaInformation;
            }
        }

        #endregion // ToolAreaInformation

        #region ToolbarAccessibleObject

        /// <summary>
        /// Implementation of <see cref="AccessibleObjectWrapper"/> class for the <see cref="UltraToolbarBase"/> class.
        /// </summary>
        public class ToolbarAccessibleObject : AccessibleObjectWrapper
        {
            private UltraToolbarBase toolbar;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="toolbar">Toolbar for which this accessible object instance was created.</param>
            public ToolbarAccessibleObject(UltraToolbarBase toolbar) 
            {
                this.toolbar = toolbar;
            }

            /// <summary>
            /// Gets the location and size of the accessible object. See <see cref="AccessibleObjectWrapper.Bounds"/> for more information.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    UIElement element = this.toolbar.UIElement;

                    if (element == null)
                        return Rectangle.Empty;

                    return element.Control.RectangleToScreen(element.Rect);
                }
            }

            /// <summary>
            /// Returns the default action of the accessible object. See <see cref="AccessibleObjectWrapper.DefaultAction"/> for more information.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    // no default action for a toolbar
                    return null;
                }
            }

            /// <summary>
            /// Gets a description of the accessible object. See <see cref="AccessibleObjectWrapper.Description"/> for more information.
            /// </summary>
            public override string Description
            {
                get
                {
                    return this.toolbar.AccessibleDescription;
                }
            }

            /// <summary>
            /// Performs the default action associated with this accessible object. See <see cref="AccessibleObjectWrapper.DoDefaultAction"/> for more information.
            /// </summary>
            public override void DoDefaultAction()
            {
                // no default action for a toolbar
            }

            /// <summary>
            /// Gets the accessible child corresponding to the specified index. See <see cref="AccessibleObjectWrapper.GetChild"/> for more information.
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public override AccessibleObject GetChild(int index)
            {
                // in the direct list of tools?
                if (index >= 0 && index < this.toolbar.Tools.Count)
                    return this.toolbar.Tools[index].AccessibilityObject;

                // get a real index at this point
                index -= this.toolbar.Tools.Count;

                if (null != this.toolbar.MinimizeWindowTool)
                {
                    if (0 == index)
                        return this.toolbar.MinimizeWindowTool.AccessibilityObject;

                    index--;
                }

                if (null != this.toolbar.RestoreWindowTool)
                {
                    if (0 == index)
                        return this.toolbar.RestoreWindowTool.AccessibilityObject;

                    index--;
                }

                // The system action tools are not in the tools collection,
                // so check for these separately.
                // 
                if (null != this.toolbar.CloseWindowTool)
                {
                    if (0 == index)
                        return this.toolbar.CloseWindowTool.AccessibilityObject;

                    index--;
                }

                NavigationToolbar navtoolbar = this.toolbar as NavigationToolbar;

                // take off an index to support the back, forward and recent history buttons
                if (navtoolbar != null)
                {
                    if (0 == index)
                        return navtoolbar.BackButtonAccessibleObject;
                    else if (1 == index)
                        return navtoolbar.ForwardButtonAccessibleObject;
                    else if (2 == index)
                        return navtoolbar.RecentHistoryButtonAccessibleObject;

                    index -= 3;
                }

                // Any index past the known children returns the quick customize tool if it exists,
                // so out-of-range indexes are not rejected.
                if (this.toolbar.QuickCustomizeTool == null)
                    return null;

                return this.toolbar.QuickCustomizeTool.AccessibilityObject;
            }

            /// <summary>
            /// Gets the number of children belonging to an accessible object. See <see cref="AccessibleObjectWrapper.GetChildCount"/> for more information.
            /// </summary>
            /// <returns></returns>
            public override int GetChildCount()
            {
                int nTools = toolbar.Tools.Count;

				// account for the actual system action tools
				if ( null != this.toolbar.MinimizeWindowTool )
					nTools++;

				if ( null != this.toolbar.RestoreWindowTool )
					nTools++;

				if ( null != this.toolbar.CloseWindowTool )
					nTools++;             

                if (this.toolbar is NavigationToolbar)
                    nTools += 3;

                // Counted through ShowQuickCustomizeTool, whereas GetChild returns the tool
                // whenever it exists; the two can differ.
                if (this.toolbar.ShowQuickCustomizeTool)
                    nTools++;

                return nTools;
            }

            /// <summary>
            /// Gets the object that has keyboard focus. See <see cref="AccessibleObjectWrapper.GetFocused"/> for more information.
            /// </summary>
            /// <returns></returns>
            public override AccessibleObject GetFocused()
            {
                return null;
            }

			/// <summary>
			/// Returns the control which is used to marshal calls.
			/// </summary>
			/// <returns></returns>
			protected override Control GetMarshallingControl()
			{
				UltraToolbarsManager toolbarsManager = this.Toolbar.ToolbarsManager;

				return null == toolbarsManager ? null : toolbarsManager.DockWithinContainer;
			}

			/// <summary>
			/// Gets the currently selected child. See <see cref="AccessibleObjectWrapper.GetSelected"/> for more information.
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetSelected()
            {
                // no selections
                return null;
            }

            /// <summary>
            /// Gets a description of what the accessible object does or how the object is used. See <see cref="AccessibleObjectWrapper.Help"/> for more information.
            /// </summary>
            public override string Help
            {
                get
                {
                    return null;
                }
            }

            /// <summary>
            /// Retrieves the child object at the specified screen coordinates. See <see cref="AccessibleObjectWrapper.HitTest"/> for more information.
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public override AccessibleObject HitTest(int x, int y)
            {
                return base.HitTest (x, y);
            }

            /// <summary>
            /// Gets or sets the name of the accessible object. See <see cref="AccessibleObjectWrapper.Name"/> for more information.
            /// </summary>
            public override string Name
            {
                get
                {
                    string text = base.Name;

                    // if we are explicitly told what the name is, then use that
                    if (text != null && text.Length > 0)
                        return text;

                    // otherwise prefer the accessible name
                    text = this.toolbar.AccessibleName;

                    if (text != null && text.Length > 0)
                        return text;

                    return Shared.SR.GetString("AccessibleName_Toolbar");
                }
				set
				{
                    base.Name = value;
				}
            }

            /// <summary>
            /// Navigates to another accessible object. See <see cref="AccessibleObjectWrapper.Navigate"/> for more information.
            /// </summary>
            /// <param name="navdir"></param>
            /// <returns></returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                return this.toolbar.Navigate (navdir);
            }

            /// <summary>
            /// Gets the parent of an accessible object. See <see cref="AccessibleObjectWrapper.Parent"/> for more information.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    return this.toolbar.AccessibleParent;
                }
            }

            /// <summary>
            /// Gets the role of this accessible object. See <see cref="AccessibleObjectWrapper.Role"/> for more information.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    if (this.toolbar.IsMainMenuBarInternal)
                        return AccessibleRole.MenuBar;

                    return AccessibleRole.ToolBar;
                }
            }

            /// <summary>
            /// Modifies the selection or moves the keyboard focus of the accessible object. See <see cref="AccessibleObjectWrapper.Select"/> for more information.
            /// </summary>
            /// <param name="flags"></param>
            public override void Select(AccessibleSelection flags)
            {
                // cannot be selected
                return;
            }

            /// <summary>
            /// Gets the state of this accessible object. See <see cref="AccessibleObjectWrapper.State"/> for more information.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates states = AccessibleStates.Focused | AccessibleStates.Focusable;

                    // Toolbars can only be moved when docked, toolbars are not locked, and it is
                    // not a navigation toolbar. This reads ToolbarsManager without a null check.
                    if (!this.toolbar.IsFloating && !this.toolbar.ToolbarsManager.LockToolbars &&
                        !(this.toolbar is NavigationToolbar))
                        states |= AccessibleStates.Moveable;

                    // if the toolbar is hidden then set the state on the accessible object
                    if (!this.toolbar.VisibleResolved)
                        states |= AccessibleStates.Invisible;

                    return states;
                }
            }

            /// <summary>
            /// The toolbar instance associated with this instance of the accessible object
            /// </summary>
            public UltraToolbarBase Toolbar
            {
                get
                {
                    return this.toolbar;
                }
            }
        }

        #endregion //ToolbarAccessibleObject

        #region UltraToolbarBaseUiaProviderStub

        /// <summary>
        /// Class that can be used to implement the <see cref="IRawElementProviderFragment"/> interface
        /// </summary>
        public class UltraToolbarBaseUiaProviderStub : UIElement.UIElementUIAProviderStub,
            IAutomationProviderFromPoint,
            IExpandCollapseProvider,
            IDockProvider,
            ITransformProvider
        {            
            #region Constructor

            /// <summary>
            /// Creates a new instance of the class and sets the source
            /// </summary>
            /// <param name="toolbarUIElement">The toolbar's associated UIElement</param>
            internal UltraToolbarBaseUiaProviderStub(UIElement toolbarUIElement)
                : base(toolbarUIElement) { }

            #endregion //Constructor

            #region CreateAutomationId
            /// <summary>
            /// Gets the AutomationId for the associated object     
            /// </summary>
            protected override string CreateAutomationId()
            {
                UltraToolbarBase toolbar = this.Toolbar;
                if (toolbar != null)
                {
                    ToolbarType toolbarType = toolbar.ToolbarType;

                    switch (toolbarType)
                    {
                        case ToolbarType.Standard:
                            // Automation ids have the form "Type : Key"; a standard toolbar uses
                            // "Toolbar" or "MainMenu" as the type.
                            return string.Format("{0} : {1}", 
                                (toolbar.IsMainMenuBarInternal == false) ? "Toolbar" : "MainMenu",
                                toolbar.Key);
                        case ToolbarType.Popup:
                        case ToolbarType.Tearaway:
                        case ToolbarType.TaskPaneHeader:
                            return string.Format("{0} : {1}",
                                toolbarType.ToString(),
                                toolbar.Key);
                        case ToolbarType.QuickAccessToolbar:
                        case ToolbarType.ApplicationMenuFooterToolbar:
                        case ToolbarType.TabItemAreaToolbar:
                        case ToolbarType.MiniToolbar:
                        case ToolbarType.MdiParentMenuBar:
                        case ToolbarType.NavigationToolbar:
                            return toolbarType.ToString();
                        case ToolbarType.ControlContainerHostForPopupMenu:
                            return string.Format("ControlContainerToolbar : {0}",
                                toolbar.Key);
                        default:
                            break;
                    }
                }
                return base.CreateAutomationId();
            }
            #endregion //CreateAutomationId

            #region GetControlType
            /// <summary>
            /// Gets the ControlType of the accessible
            /// </summary>
            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.ToolBar;
            }
            #endregion //GetControlType

            #region GetDefaultName
            /// <summary>
            /// Gets the default name of the accessible object
            /// </summary>
            protected internal override string GetDefaultName()
            {
                UltraToolbarBase toolbar = this.Toolbar;
                if (toolbar != null)
                {
                    switch (toolbar.ToolbarType)
                    {
                        case ToolbarType.Standard:
                            // A cast that assumes every Standard toolbar is an UltraToolbar.
                            string name = ((UltraToolbar)toolbar).Text;
                            return string.IsNullOrEmpty(name) == false ? name : toolbar.Key;
                        case ToolbarType.Popup:
                        case ToolbarType.Tearaway:
                        case ToolbarType.TaskPaneHeader:
                            return string.Format("{0} : {1}",
                                toolbar.ToolbarType.ToString(),
                                toolbar.Key);
                        case ToolbarType.QuickAccessToolbar:
                        case ToolbarType.ApplicationMenuFooterToolbar:
                        case ToolbarType.TabItemAreaToolbar:
                        case ToolbarType.MiniToolbar:
                        case ToolbarType.MdiParentMenuBar:
                        case ToolbarType.NavigationToolbar:
                            return toolbar.ToolbarType.ToString();
                        case ToolbarType.ControlContainerHostForPopupMenu:
                            return string.Format("ControlContainerToolbar : {0}", toolbar.Key);
                        default:
                            break;
                    }                
                }
                return base.GetDefaultName();
            }
            #endregion //GetDefaultName

            #region GetIsKeyboardFocusable
            /// <summary>
            /// Determines if the associated object is keyboard focusable
            /// </summary>
            protected override bool GetIsKeyboardFocusable()
            {
                return false;
            }
            #endregion //GetIsKeyboardFocusable

            #region GetOrderedChildStubList
            /// <summary>
            /// Returns an ordered list of the child stubs
            /// </summary>
            protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
            {
                // Either child stub may be null, for example when there is no quick customize
                // tool.
                List<FragmentUIAProviderStub> list = new List<FragmentUIAProviderStub>();
                list.Add(this.ToolsStub);
                list.Add(this.QuickCustomizeToolStub);
                return list;
            }
            #endregion //GetOrderedChildStubList

            #region GetOrientation
            /// <summary>
            /// Returns the orientation supported by the associated object
            /// </summary>
            protected internal override System.Windows.Automation.OrientationType GetOrientation()
            {
                UltraToolbarBase toolbar = this.Toolbar;
                if (toolbar != null)
                {
                    if (toolbar.IsVertical == false)
                        return System.Windows.Automation.OrientationType.Horizontal;
                    else
                        return System.Windows.Automation.OrientationType.Vertical;
                }

                return System.Windows.Automation.OrientationType.None;
            }
            #endregion //GetOrientation

            #region GetProviderFromPoint
            /// <summary>
            /// Returns the provider that exists at the specified point
            /// </summary>
            /// <param name="clientPoint">A point relative to the scrolling parent</param>
            internal virtual IRawElementProviderFragment GetProviderFromPoint(Point clientPoint)
            {
                if (this.UIElement == null)
                    return null;

                UIElement elementUnderPoint = this.UIElement.ElementFromPoint(clientPoint);
                if (elementUnderPoint != null)
                    return this.GetProviderFromUIElement(elementUnderPoint);

                return null;
            }

            internal virtual IRawElementProviderFragment GetProviderFromUIElement(UIElement elementUnderPoint)
            {
                ToolBase tool = elementUnderPoint.GetContext(typeof(ToolBase)) as ToolBase;
                if (tool != null)
                    return tool.AutomationProviderStub.Provider;

                return null;
            }
            #endregion //GetProviderFromPoint

            #region DockArea

            internal UltraToolbarsDockArea DockArea
            {
                get
                {
                    UltraToolbarBase toolbar = this.Toolbar;

                    if (toolbar == null)
                        return null;

                    return toolbar.ToolbarsManager.GetToolbarDockArea(toolbar);
                }
            } 
            #endregion //DockArea

            #region QuickCustomizeTool

            private PopupToolBase QuickCustomizeTool
            {
                get
                {
                    UltraToolbarBase toolbar = this.Toolbar;

                    // For a bumped-tools toolbar inside a Quick Access Toolbar, the QAT customize
                    // menu tool found among the extra tools stands in for the quick customize
                    // tool.
                    if (toolbar.ShowQuickCustomizeTool ||
                        toolbar.ToolbarType == ToolbarType.QuickAccessToolbar)
                        return toolbar.QuickCustomizeTool;

                    if (toolbar.IsBumpedToolsToolbar)
                    {
                        // RootToolbars is null by default, so this loop depends on bumped-tools
                        // toolbars overriding it.
                        foreach (UltraToolbarBase ancestorToolbar in toolbar.RootToolbars)
                        {
                            if (ancestorToolbar.ToolbarType == ToolbarType.QuickAccessToolbar)
                            {
                                foreach (ToolBase extraTool in toolbar.ExtraTools)
                                {
                                    QatQuickCustomizeTool qatTool = extraTool as QatQuickCustomizeTool;
                                    if (qatTool != null)
                                        return qatTool;
                                }
                            }
                        }
                    }

                    return null;
                }
            } 
            #endregion //QuickCustomizeTool

            #region QuickCustomizeToolStub

            internal ToolBase.ToolBaseUiaProviderStub QuickCustomizeToolStub
            {
                get
                {
                    ToolBase quickcustomizeTool = this.QuickCustomizeTool;
                    if (quickcustomizeTool == null)
                        return null;

                    return quickcustomizeTool.AutomationProviderStub;
                }
            } 
            #endregion //QuickCustomizeToolStub

            #region Toolbar

            internal UltraToolbarBase Toolbar
            {
                get
                {
                    UIElement element = this.UIElement;
                    if (element == null)
                        return null;

                    return element.GetContext(typeof(UltraToolbarBase)) as UltraToolbarBase;
                }
            } 
            #endregion //Toolbar

            #region ToolsStub

            internal ToolsCollectionBase.ToolsCollectionBaseUiaProviderStub ToolsStub
            {
                get
                {
                    UltraToolbarBase toolbar = this.Toolbar;
                    if (toolbar != null)
                        return toolbar.Tools.AutomationProviderStub;

                    return null;
                }
            } 
            #endregion //ToolsStub

            #region IAutomationProviderFromPoint Implementation
            IRawElementProviderFragment IAutomationProviderFromPoint.AutomationProviderFromPoint(Point clientPoint)
            {
                return this.GetProviderFromPoint(clientPoint);
            }
            #endregion //IAutomationProviderFromPoint Implementation

            #region IExpandCollapseProvider

            void IExpandCollapseProvider.Collapse()
            {
                PopupToolBase quickcustomizeTool = this.QuickCustomizeTool;
                if (quickcustomizeTool != null)
                    quickcustomizeTool.CloseDropDown();
            }

            void IExpandCollapseProvider.Expand()
            {
                PopupToolBase quickcustomizeTool = this.QuickCustomizeTool;
                if (quickcustomizeTool != null)
                    quickcustomizeTool.DropDown();
            }

            ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
            {
                get 
                {
                    bool isOpen = false;

                    PopupToolBase quickcustomizeTool = this.QuickCustomizeTool;
                    if (quickcustomizeTool != null)
                        isOpen = quickcustomizeTool.IsOpen;

                    if (isOpen == false)
                        return ExpandCollapseState.Collapsed;
                    
                    return ExpandCollapseState.Expanded;
                }
            }
            #endregion //IExpandCollapseProvider

            #region IDockProvider

            DockPosition IDockProvider.DockPosition
            {
                get
                {
                    UltraToolbarsDockArea dockArea = this.DockArea;
                    if (dockArea != null)
                    {
                        switch (dockArea.DockedPosition)
                        {
                            case DockedPosition.Top:
                                return DockPosition.Top;
                            case DockedPosition.Bottom:
                                return DockPosition.Bottom;
                            case DockedPosition.Left:
                                return DockPosition.Left;
                            case DockedPosition.Right:
                                return DockPosition.Right;
                            case DockedPosition.Floating:
                                // A floating toolbar is reported as Fill, and Fill or None sets it
                                // floating, so the two directions match.
                                return DockPosition.Fill;
                        }
                    }
                    return DockPosition.None;
                }
            }

            void IDockProvider.SetDockPosition(DockPosition dockPosition)
            {
                UltraToolbarBase toolbar = this.Toolbar;

                if (toolbar != null)
                {
                    switch (dockPosition)
                    {
                        case DockPosition.Top:
                            toolbar.SetDockedPosition(DockedPosition.Top, false);
                            break;
                        case DockPosition.Left:
                            toolbar.SetDockedPosition(DockedPosition.Left, false);
                            break;
                        case DockPosition.Bottom:
                            toolbar.SetDockedPosition(DockedPosition.Bottom, false);
                            break;
                        case DockPosition.Right:
                            toolbar.SetDockedPosition(DockedPosition.Right, false);
                            break;
                        case DockPosition.Fill:
                        case DockPosition.None:
                            toolbar.SetDockedPosition(DockedPosition.Floating, false);
                            break;
                        default:
                            break;
                    }
                }
            }
            #endregion //IDockProvider

            #region ITransformProvider

            #region CanMove

            bool ITransformProvider.CanMove
            {
                get
                {
                    UltraToolbarsDockArea dockArea = this.DockArea;
                    if (dockArea != null)
                        return dockArea.DockedPosition == DockedPosition.Floating;

                    return false;
                }
            } 
            #endregion //CanMove

            #region CanResize

            bool ITransformProvider.CanResize
            {
                get { return false; }
            } 
            #endregion //CanResize

            #region CanRotate

            bool ITransformProvider.CanRotate
            {
                get { return false; }
            } 
            #endregion //CanRotate

            #region Move

            void ITransformProvider.Move(double x, double y)
            {
                UltraToolbar toolbar = this.Toolbar as UltraToolbar;

                if (toolbar != null)
                    toolbar.FloatingLocation = new Point(Convert.ToInt32(x), Convert.ToInt32(y));
                else
                    throw new NotSupportedException();
            } 
            #endregion //Move

            #region Resize

            void ITransformProvider.Resize(double width, double height)
            {
                throw new NotSupportedException();
            }
            #endregion //Resize

            #region Rotate

            void ITransformProvider.Rotate(double degrees)
            {
                throw new NotSupportedException();
            }
            #endregion //Rotate

            #endregion //ITransformProvider
        }
        #endregion //UltraToolbarBaseUiaProviderStub

        #region ToolbarMetrics

        // ----------------------------------------------------------------------
        // Nested classes as data containers.
        internal sealed class ToolbarMetrics
        {
            private UltraToolbarBase toolbar = null;
            private List<ToolbarToolRow> toolRows = null;

            internal ToolbarMetrics(UltraToolbarBase toolbar, Size cachedSize, Size delta)
            {
                this.toolbar = toolbar;
                this.toolRows = new List<ToolbarToolRow>(10);

                CalculateFloatingMetrics(cachedSize, delta);
            }

            /// <summary>
            /// Finds a row layout of the tools within the available floating area, or within
            /// cachedSize changed by delta when resizing. Graphics caching is always ended in the
            /// finally block, even if measuring throws.
            /// </summary>
            internal void CalculateFloatingMetrics(Size cachedSize, Size delta)
            {
                try
                {
                    DrawUtility.BeginGraphicsCaching();

                    // we need to get some default values that give us the working area within
                    // which the new toolbar must fit.  After calculating that, we iterate through
                    // the tools in the toolbar to gather information about what groups the tools
                    // natural sizes
                    const int borderWidth = UltraToolbarBase.GRABHANDLE_DEFAULT_EXTENT; // borders are three pixels
                    // If there is no toolbars manager, a double border is reserved.
                    int specialBorderWidth = this.toolbar == null || null == this.toolbar.ToolbarsManager
                        ? borderWidth * 2
                        : borderWidth;

                    int totalNonClientBorderWidth =
                        this.toolbar.IsFloating ?
                        specialBorderWidth :
                        0;
                    int totalNonClientBorderHeight = specialBorderWidth;

                    Size floatingAreaSize;
                    // An empty cachedSize means no previous size: the whole virtual screen, less
                    // the borders and caption, is the limit.
                    if (cachedSize == Size.Empty)
                    {
                        // get the available area
                        floatingAreaSize = SystemInformation.VirtualScreen.Size;
                        floatingAreaSize.Width -= totalNonClientBorderWidth;
                        floatingAreaSize.Height -= totalNonClientBorderHeight;

                        if (this.Toolbar == null || this.Toolbar.ShowFloatingWindowCaption == true)
                        {
                            if (this.Toolbar != null && this.Toolbar.ToolbarsManager != null)
                                floatingAreaSize.Height -= this.Toolbar.ToolbarsManager.FloatingToolbarCaptionHeight;
                            else
                                floatingAreaSize.Height -= SystemInformation.ToolWindowCaptionHeight;
                        }
                    }
                    else
                    {
                        floatingAreaSize = cachedSize;

                        floatingAreaSize.Width = Math.Min(floatingAreaSize.Width + delta.Width,
                            SystemInformation.VirtualScreen.Size.Width - totalNonClientBorderWidth);

                        int h = SystemInformation.VirtualScreen.Size.Height - totalNonClientBorderHeight;
                        if (this.Toolbar == null || this.Toolbar.ShowFloatingWindowCaption == true)
                        {
                            if (this.Toolbar != null && this.Toolbar.ToolbarsManager != null)
                                h -= this.Toolbar.ToolbarsManager.FloatingToolbarCaptionHeight;
                            else
                                h -= SystemInformation.ToolWindowCaptionHeight;
                        }

                        floatingAreaSize.Height = Math.Min(floatingAreaSize.Height + delta.Height, h);
                    }

                    // also count the groups so we'll know how many tools are being docked
                    int numGroups = 0;
                    bool firstVisibleToolInGroupFound = false;
                    for (int i = 0; i < this.toolbar.Tools.Count; i++)
                    {
                        ToolBase tool = this.toolbar.Tools[i];

                        if (true == tool.VisibleResolved)
                        {
                            if (tool.IsFirstInGroupResolved || false == firstVisibleToolInGroupFound)
                            {
                                numGroups++;
                                firstVisibleToolInGroupFound = true;
                            }
                        }
                    }

                    // if no tools are displayed then make sure to clear the toolrows
                    if (numGroups == 0)
                    {
                        if ( this.Toolbar.QuickCustomizeToolWidth <= 0 
                            && this.Toolbar.CloseWindowTool == null
                            && this.Toolbar.Tools.NewToolPlaceHolder == null
                            && this.Toolbar.ExtraTools.Length == 0
                            && this.Toolbar.SystemMenuToolSize.Width <= 0
                            && this.Toolbar.RibbonPinButtonTool == null)
                        {
                            this.toolRows.Clear();
                            return;
                        }

                        numGroups = 1;
                    }

                    // now measure the tools and put them in groups.  groups are used to not
                    // seperate elements in the same group
                    ToolGroup[] toolGroups = new ToolGroup[ numGroups ];

                    int groupIndex = 0;

                    // additionally measure the tallest and widest tools in the toolbar.  this will
                    // help detect the minimum number of tools
                    int narrowestToolWidth = 0;
                    int widestToolWidth = 0;
                    int shortestToolHeight = 0;
                    int tallestToolHeight = 0;

                    // initialize the first group if no tools found
                    if (false == firstVisibleToolInGroupFound)
                    {
                        toolGroups[0] = new ToolGroup(this, null);
                        narrowestToolWidth = toolGroups[0].NarrowestToolWidth;
                        shortestToolHeight = toolGroups[0].ShortestToolHeight;
                        widestToolWidth = toolGroups[0].WidestToolWidth;
                        tallestToolHeight = toolGroups[0].TallestToolHeight;
                    }
                    else
                    {
                        firstVisibleToolInGroupFound = false;

                        for (int i = 0; i < this.toolbar.Tools.Count; i++)
                        {
                            ToolBase tool = this.toolbar.Tools[i];

                            if (true == tool.VisibleResolved)
                            {
                                if (tool.IsFirstInGroupResolved || false == firstVisibleToolInGroupFound)
                                {
                                    firstVisibleToolInGroupFound = true;

                                    toolGroups[groupIndex] = new ToolGroup(this, tool);

                                    if (narrowestToolWidth == 0)
                                        narrowestToolWidth = toolGroups[groupIndex].NarrowestToolWidth;
                                    else
                                        narrowestToolWidth = Math.Min(narrowestToolWidth,
                                            toolGroups[groupIndex].NarrowestToolWidth);

                                    if (shortestToolHeight == 0)
                                        shortestToolHeight = toolGroups[groupIndex].ShortestToolHeight;
                                    else
                                        shortestToolHeight = Math.Min(shortestToolHeight,
                                            toolGroups[groupIndex].ShortestToolHeight);

                                    if (widestToolWidth == 0)
                                        widestToolWidth = toolGroups[groupIndex].WidestToolWidth;
                                    else
                                        widestToolWidth = Math.Max(widestToolWidth,
                                            toolGroups[groupIndex].WidestToolWidth);

                                    if (tallestToolHeight == 0)
                                        tallestToolHeight = toolGroups[groupIndex].TallestToolHeight;
                                    else
                                        tallestToolHeight = Math.Max(tallestToolHeight,
                                            toolGroups[groupIndex].TallestToolHeight);

                                    groupIndex++;
                                }
                            }
                        }
                    }

                    // configure for a maxWidth of something reasonable
                    int maxWidth = floatingAreaSize.Width;
                    // When tools are limited to the toolbar width, the widest tool is capped so a
                    // single tool cannot push the row limit past the available width.
                    if (this.Toolbar.RestrictToolToToolbarWidth && widestToolWidth > maxWidth)
                        widestToolWidth = maxWidth;

                    this.CalculateFloatingMetricsHelper(toolGroups,
                        Math.Max(widestToolWidth, maxWidth));

                    // iterate again to adjust the width to the requested height change
                    Size metricsResult;
                    if (0 != delta.Height)
                    {
                        // Growing taller: the row width is narrowed by one narrowest tool at a
                        // time, forcing more rows, until the height reaches the target less half
                        // the shortest tool height or the width reaches the widest tool.
                        if (delta.Height > 0)
                        {
                            while (maxWidth > widestToolWidth)
                            {
                                metricsResult = this.Size;
                                if (metricsResult.Height >= floatingAreaSize.Height - shortestToolHeight / 2)
                                    break;

                                maxWidth = Math.Max(widestToolWidth, maxWidth - narrowestToolWidth);
                                this.CalculateFloatingMetricsHelper(toolGroups, maxWidth);
                            }
                        }

                        // Shrinking height: the width is widened step by step until the toolbar is
                        // short enough, there is only one row, or the width hits the virtual
                        // screen limit.
                        if (delta.Height < 0)
                        {
                            while (this.toolRows.Count > 1)
                            {
                                metricsResult = this.Size;
                                if (metricsResult.Height < floatingAreaSize.Height + shortestToolHeight / 2)
                                    break;

                                maxWidth = Math.Min(SystemInformation.VirtualScreen.Width - totalNonClientBorderWidth,
                                    maxWidth + narrowestToolWidth);
                                this.CalculateFloatingMetricsHelper(toolGroups, maxWidth);

                                if (maxWidth >= SystemInformation.VirtualScreen.Width - totalNonClientBorderWidth)
                                    break;
                            }
                        }
                    }

                    // calculate the size now without the padding
                    Size preResizeToolbarMetrics = this.Size;

                    preResizeToolbarMetrics.Width -= this.toolbar.PaddingLeftResolved + this.toolbar.PaddingRightResolved;
                    preResizeToolbarMetrics.Height -= this.toolbar.PaddingTopResolved + this.toolbar.PaddingBottomResolved;

                    // If the rows came out wider than allowed, for example because a single tool
                    // is wider, the layout is redone one pixel past that width so the result stays
                    // stable.
                    if (preResizeToolbarMetrics.Width > maxWidth)
                        this.CalculateFloatingMetricsHelper(toolGroups,
                                    preResizeToolbarMetrics.Width + 1);
                }
                finally
                {
                    DrawUtility.EndGraphicsCaching();
                }
            }

            private void CalculateFloatingMetricsHelper(ToolGroup[] toolGroups, int maxWidth)
            {
                this.toolRows.Clear();

                for (int i = 0; i < toolGroups.Length; i++)
                    toolGroups[i].CalculateMetrics(maxWidth);
            }

            internal ToolBase GetToolAbove(ToolBase startAtTool,
                bool selectableToolsOnly, bool wrapAround)
            {
                // Count is never negative, so only the null check can stop here; empty rows simply
                // find nothing.
                if (this.toolRows == null || this.toolRows.Count < 0)
                    return null;

                int columnOffset = 0;
                ToolBase aboveTool = null;
                ToolbarToolRow toolRow = null;

                // Starting from the last row, rows are skipped until the one holding startAtTool.
                // The tool kept is the one at the same horizontal offset in the nearest row above
                // that has one.
                for (int i = this.toolRows.Count - 1; i >= 0; i--)
                {
                    ToolbarToolRow row = this.toolRows[i];
                    if (startAtTool != null)
                    {
                        if (toolRow == null && row.Contains(startAtTool))
                        {
                            toolRow = row;
                            columnOffset = toolRow.GetToolOffset(startAtTool);
                            continue;
                        }
                        else if (toolRow == null)
                            continue;
                    }

                    aboveTool = row.GetToolAtOffset(columnOffset, selectableToolsOnly);
                    if (aboveTool != null)
                        return aboveTool;
                }

                // Wrapping starts again from the bottom row with a zero offset. wrapAround is
                // passed as false so this recurses only once.
                if (wrapAround == true && startAtTool != null)
                    return this.GetToolAbove(null, selectableToolsOnly, false);

                return null;
            }

            internal ToolBase GetToolBelow(ToolBase startAtTool,
                bool selectableToolsOnly, bool wrapAround)
            {
                if (this.toolRows == null || this.toolRows.Count < 0)
                    return null;

                int columnOffset = 0;
                ToolBase belowTool = null;
                ToolbarToolRow toolRow = null;

                for (int i = 0; i < this.toolRows.Count; i++)
                {
                    ToolbarToolRow row = this.toolRows[i];
                    if (startAtTool != null)
                    {
                        if (toolRow == null && row.Contains(startAtTool))
                        {
                            toolRow = row;
                            columnOffset = toolRow.GetToolOffset(startAtTool);
                            continue;
                        }
                        else if (toolRow == null)
                            continue;
                    }

                    belowTool = row.GetToolAtOffset(columnOffset, selectableToolsOnly);
                    if (belowTool != null)
                        return belowTool;
                }

                if (wrapAround == true && startAtTool != null)
                    return this.GetToolBelow(null, selectableToolsOnly, false);

                return null;
            }

            internal ToolbarToolRow[] GetToolRows()
            {
                return this.toolRows.ToArray();
            }

            internal ToolbarToolRow GetLastToolRow()
            {
                if (this.toolRows.Count > 0)
                    return this.toolRows[this.toolRows.Count - 1];

                return this.InternalAddRow();
            }

            internal ToolbarToolRow InternalAddRow()
            {
                ToolbarToolRow toolRow = new ToolbarToolRow(this);
                this.toolRows.Add(toolRow);
                return toolRow;
            }

            internal Size Size
            {
                get
                {
                    Size size = Size.Empty;

                    // calculate based on minimum size and maximum height of rows
                    for (int i = 0; i < this.toolRows.Count; i++)
                    {
                        ToolbarToolRow row = this.toolRows[i];

                        Size rowSize = row.Size;
                        size.Height += rowSize.Height;
                        size.Width = Math.Max(size.Width, rowSize.Width);

                        if (row.NeedsHorizontalSeparator == true)
                            size.Height += UltraToolbarBase.HORIZONTAL_SEPARATOR_HEIGHT;
                    }

                    // consider padding for the nav buttons                    
                    int navbarButtonHeight = this.toolbar.NavigationToolbarButtonAreaHeight;
                    // The navigation button area needs its own height plus 4 pixels above and 3
                    // below, which matches the centering in ToolAreaInformation.
                    int minHeight = navbarButtonHeight != 0
                        ? navbarButtonHeight + 4 + 3
                        : 0;

                    // if the row is empty by default...size it to the minimum possible size
                    // a toolbar can have.
                    if (size.Height == 0)
                    {
                        // Make sure that the nav buttons are given a minimum amount of space to draw.
                        if (this.toolbar.NavigationToolbarButtonAreaHeight > 0)
                        {
                            size.Height = minHeight;
                        }
                        else
                            size.Height = 16;
                    }
                    else if (size.Height < minHeight)
                        size.Height = minHeight;

                    // we need some width at least to show the handle
                    if (size.Width == 0 && Toolbar.ToolbarsManager.Customizing)
                        size.Width += 16;

                    // take care of padding
                    size.Width += Toolbar.GrabHandleWidth + this.toolbar.PaddingLeftResolved + this.toolbar.PaddingRightResolved;
                    size.Height += this.toolbar.PaddingTopResolved + this.toolbar.PaddingBottomResolved;

                    // get the grabhandle extent and display it
                    if (this.toolbar.GrabHandleWidth > 0)
                        size.Width += GRABHANDLE_PADDING_AFTER;

                    // include the extent for the nav button area
                    if (this.toolbar.NavigationToolbarButtonAreaWidth > 0)
                        size.Width += 3;

                    // In the office 2000 mode, offset everything so we could draw a vertical line
                    // at the beginning of the docked toolbar.
                    //
                    if (this.toolbar.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
                        size.Width += 2;

                    if (false == this.toolbar.IsFloating)
                    {
                        UIElementBorderWidths borders = Toolbar.CalculateBorderWidths( this.toolbar.BorderStyleDockedResolved );
                        // The extra pixel matches the +1 added in Width and MinimumWidth, so the
                        // measured sizes agree.
                        size.Width += 1 + borders.Left + borders.Right;
                        size.Height += borders.Top + borders.Bottom;
                    }

                    return size;
                }
            }

            internal UltraToolbarBase Toolbar
            {
                get { return this.toolbar; }
            }
        }

        // ----------------------------------------------------------------------
        // Nested classes as data containers.
        internal sealed class ToolGroup
        {
            private UltraToolbarBase.ToolbarMetrics metrics = null;

            private Size[] toolSizes = null;
            private ToolBase[] tools = null;

            private int narrowestToolWidth;
            private int widestToolWidth;
            private int shortestToolHeight;
            private int tallestToolHeight;
            private bool isLastGroup;

            /// <summary>
            /// Collects the visible tools from firstVisibleTool up to the next visible tool marked
            /// first in group. The system menu and pin button go before them; the extra tools,
            /// quick customize and window tools go after them, and only in the last group.
            /// </summary>
            internal ToolGroup(UltraToolbarBase.ToolbarMetrics metrics, ToolBase firstVisibleTool)
            {
                this.metrics = metrics;

                int numToolsInGroup = 0;
                bool lastGroup = true;

                // A null firstVisibleTool gives index -1, so the scan starts at 0.
                int startAtTool = Math.Max(0,
                    this.metrics.Toolbar.Tools.IndexOf(firstVisibleTool));

                bool firstNewGroupFound = true;

                for (int i = 0; i < this.metrics.Toolbar.Tools.Count; i++)
                {
                    ToolBase tool = this.metrics.Toolbar.Tools[i];

                    if (false == tool.VisibleResolved)
                        continue;

                    // If visible tools come before startAtTool, this is not the first group, so
                    // the system menu is left out. The loop then jumps ahead to startAtTool.
                    if (i < startAtTool)
                    {
                        firstNewGroupFound = false;
                        i = startAtTool - 1;
                        continue;
                    }

                    if (tool.IsFirstInGroupResolved && object.ReferenceEquals(tool, firstVisibleTool) == false)
                    {
                        lastGroup = false;
                        break;
                    }

                    // count the tools of the group
                    numToolsInGroup++;
                }

                this.isLastGroup = lastGroup;

                int extraTools = 0;

                int quickCustomizeToolWidth = 0; 
                Size systemMenuToolSize = Size.Empty;
                Size closeWindowsToolSize = Size.Empty;
                Size ribbonPinButtonToolSize = Size.Empty;

                if (null != this.metrics.Toolbar.RibbonPinButtonTool)
                {
                    ribbonPinButtonToolSize = this.metrics.Toolbar.RibbonPinButtonTool.CalculateLogicalSizeOfToolInstanceHelper();
                    extraTools++;
                }

                if (firstNewGroupFound)
                {
                    systemMenuToolSize = this.metrics.Toolbar.SystemMenuToolSize;
                    if (systemMenuToolSize.Width > 0)
                        extraTools++;
                }

                if (isLastGroup)
                {
                    quickCustomizeToolWidth = this.metrics.Toolbar.QuickCustomizeToolWidth;

                    if (quickCustomizeToolWidth > 0)
                        extraTools++;

                    if (null != this.metrics.Toolbar.CloseWindowTool)
                    {
                        closeWindowsToolSize = this.metrics.Toolbar.CloseWindowTool.CalculateLogicalSizeOfToolInstanceHelper();
                        extraTools++;

                        if (null != this.metrics.Toolbar.RestoreWindowTool)
                            extraTools++;

                        if (null != this.metrics.Toolbar.MinimizeWindowTool)
                            extraTools++;
                    }

                    extraTools += this.metrics.Toolbar.ExtraTools.Length;
                }

                // The array sizes must match the slots filled below exactly. The pin button is
                // counted for every group but is only filled once its measured width is above 0.
                this.toolSizes = new Size[numToolsInGroup + extraTools];
                this.tools = new ToolBase[numToolsInGroup + extraTools];

                int index = 0;

                if (systemMenuToolSize.Width > 0)
                {
                    this.tools[0] = this.metrics.Toolbar.ToolbarsManager.SystemMenu;
                    this.toolSizes[0].Width = systemMenuToolSize.Width; 
                    this.toolSizes[0].Height = systemMenuToolSize.Height;
                    this.MaintainToolSizeRangeHelper(this.toolSizes[0]);
                    index++;
                }

                if ( ribbonPinButtonToolSize.Width > 0 )
                {
                    this.tools[ index ] = this.metrics.Toolbar.RibbonPinButtonTool;
                    this.toolSizes[ index ].Width = ribbonPinButtonToolSize.Width;
                    this.toolSizes[ index ].Height = ribbonPinButtonToolSize.Height;
                    this.MaintainToolSizeRangeHelper( this.toolSizes[ index ] );
                    index++;
                }

                // calculate the size of the tools in the group
                for (int i = startAtTool; i < this.metrics.Toolbar.Tools.Count; i++)
                {
                    ToolBase tool = this.metrics.Toolbar.Tools[i];

                    if (false == tool.VisibleResolved)
                        continue;

                    if (true == tool.IsFirstInGroupResolved &&
                        false == object.ReferenceEquals(tool, firstVisibleTool))
                        break;

                    this.tools[index] = tool;
                    this.toolSizes[index].Height = tool.Height;
                    this.toolSizes[index].Width = tool.WidthResolved;
                    this.MaintainToolSizeRangeHelper(this.toolSizes[index]);
                    index++;
                }

                if (isLastGroup)
                {
                    // add extra tools
                    ToolBase[] extraTools_Array = this.metrics.Toolbar.ExtraTools;

                    for (int i = 0; i < extraTools_Array.Length; i++)
                    {
                        ToolBase tool = extraTools_Array[i];
                        this.tools[index] = tool;
                        this.toolSizes[index].Height = tool.Height;
                        this.toolSizes[index].Width = tool.WidthResolved;
                        this.MaintainToolSizeRangeHelper(this.toolSizes[index]);
                        index++;
                    }

                    // The quick customize slot is filled in last, after the window tools, so its
                    // height can use the tallest tool measured so far, with at least 22 pixels.
                    int quickCustomizeTool = -1;

                    if (quickCustomizeToolWidth > 0)
                    {
                        this.tools[index] = this.metrics.Toolbar.QuickCustomizeTool;
                        quickCustomizeTool = index;
                        index++;
                    }

                    if (closeWindowsToolSize.Width > 0)
                    {
                        if (null != this.metrics.Toolbar.MinimizeWindowTool)
                        {
                            this.tools[index] = this.metrics.Toolbar.MinimizeWindowTool;
                            // Minimize, restore and close share the close tool's measured size.
                            this.toolSizes[index] = closeWindowsToolSize;
                            index++;
                        }

                        if (null != this.metrics.Toolbar.RestoreWindowTool)
                        {
                            this.tools[index] = this.metrics.Toolbar.RestoreWindowTool;
                            this.toolSizes[index] = closeWindowsToolSize;
                            index++;
                        }

                        this.tools[index] = this.metrics.Toolbar.CloseWindowTool;
                        this.toolSizes[index] = closeWindowsToolSize;
                        index++;

                        this.MaintainToolSizeRangeHelper(closeWindowsToolSize);
                    }

                    if ( quickCustomizeTool >= 0 )
                    {
                        this.toolSizes[ quickCustomizeTool ].Width = quickCustomizeToolWidth;
                        this.toolSizes[ quickCustomizeTool ].Height = Math.Max( 22, this.tallestToolHeight );
                        this.MaintainToolSizeRangeHelper( this.toolSizes[ quickCustomizeTool ] );
                    }
                }
            }

            internal void CalculateMetrics(int maxWidth)
            {
                bool dontShowSeparator = false;

                if (this.toolSizes == null || this.toolSizes.Length == 0)
                    return;

                UltraToolbarBase.ToolbarToolRow toolRow = this.metrics.GetLastToolRow();

                // determine if we need a new row
                if (toolRow.Size.Width > 0 && toolRow.Size.Width + this.SingleRowSize.Width > maxWidth)
                    toolRow = this.metrics.InternalAddRow();

                // add each tool to the toolbar
                bool restrictToolToToolbarWidth = this.metrics.Toolbar.RestrictToolToToolbarWidth;
                for (int i = 0; i < this.toolSizes.Length; i++)
                {
                    ToolBase tool = this.tools[i];
                    Size toolSize = this.toolSizes[i];

                    // determine if we hit the end of the row
                    if (toolRow.Size.Width != 0)
                    {
                        // Room is held back for the quick customize tool and the spacing, except
                        // when placing the very last item of the last group.
                        int restingWidth =
                            (false == this.isLastGroup || i != this.toolSizes.Length - 1 ?
                                this.metrics.Toolbar.QuickCustomizeToolWidth : 0) +
                                this.metrics.Toolbar.ToolSpacingResolved;

                        if (toolRow.Size.Width + toolSize.Width + restingWidth > maxWidth)
                        {
                            // The quick customize tool never wraps on its own; it stays at the end
                            // of the row even if that row is too wide.
                            if (!(tool is QuickCustomizeToolBase))
                                toolRow = this.metrics.InternalAddRow();
                        }
                        // We want the min system tools to also start on a new row if there 
                        // isnt enough room for them.
                        //
                        else if (tool is SystemActionTool && tool == this.metrics.Toolbar.MinimizeWindowTool)
                        {
                            // The minimize tool needs room for all three window buttons at its
                            // width, so minimize, restore and close move to the next row together.
                            if (toolRow.Size.Width + toolSize.Width * 3 > maxWidth)
                                toolRow = this.metrics.InternalAddRow();
                        }
                    }

                    // Ensure that the tool width that is added doesn't exceed the max width.
                    //
                    if (restrictToolToToolbarWidth)
                        toolSize.Width = Math.Min(toolSize.Width, maxWidth);

                    toolRow.InternalAddTool(tool, toolSize, dontShowSeparator);
                    dontShowSeparator = false;
                }
            }

            /// <summary>
            /// Size is passed by value, so this only updates the group's min and max. A 0 value
            /// counts as not yet set, so tools that are 0 wide or tall are skipped in the minimum.
            /// </summary>
            private void MaintainToolSizeRangeHelper(Size toolSize)
            {
                // and get the minimum size that a tool can be
                if (this.narrowestToolWidth == 0)
                    this.narrowestToolWidth = toolSize.Width;
                else
                    this.narrowestToolWidth =
                        Math.Min(this.narrowestToolWidth, toolSize.Width);

                if (this.shortestToolHeight == 0)
                    this.shortestToolHeight = toolSize.Height;
                else
                    this.shortestToolHeight =
                        Math.Min(this.shortestToolHeight, toolSize.Height);

                // get the maximum height needed by a tool
                if (this.widestToolWidth == 0)
                    this.widestToolWidth = toolSize.Width;
                else
                    this.widestToolWidth =
                        Math.Max(this.widestToolWidth, toolSize.Width);

                if (this.tallestToolHeight == 0)
                    this.tallestToolHeight = toolSize.Height;
                else
                    this.tallestToolHeight =
                        Math.Max(this.tallestToolHeight, toolSize.Height);
            }

            internal int NarrowestToolWidth
            {
                get { return this.narrowestToolWidth; }
            }

            internal int ShortestToolHeight
            {
                get { return this.shortestToolHeight; }
            }

            internal Size SingleRowSize
            {
                get
                {
                    Size total = Size.Empty;

                    if (this.toolSizes == null || this.toolSizes.Length == 0)
                        return total;

                    int actualSpacing = this.metrics.Toolbar.ToolSpacingResolved;

                    for (int i = 0; i < this.toolSizes.Length; i++)
                    {
                        Size tool = this.toolSizes[i];

                        total.Width += tool.Width;
                        total.Height = Math.Max(total.Height, tool.Height);

                        if (i > 0)
                            total.Width += actualSpacing;
                    }

                    return total;
                }
            }

            internal int TallestToolHeight
            {
                get { return this.tallestToolHeight; }
            }

            internal int WidestToolWidth
            {
                get { return this.widestToolWidth; }
            }
        }

        internal sealed class ToolbarToolRow
        {
            private UltraToolbarBase.ToolbarMetrics metrics = null;
            private System.Collections.ArrayList tools = null;
            private bool needsHorizontalSeparator = false;
            private Size size = Size.Empty;

            internal ToolbarToolRow(ToolbarMetrics metrics)
            {
                this.metrics = metrics;
                this.tools = new System.Collections.ArrayList(
                    this.metrics.Toolbar.Tools.Count);
            }

            internal bool Contains(ToolBase tool)
            {
                if (this.tools == null)
                    return false;

                return this.tools.Contains(tool);
            }

            /// <summary>
            /// Returns the tool whose span covers targetOffset, or the one closest to it. A tool
            /// ending before the target wins when it is closer than the next tool's start. Offsets
            /// include spacing and a separator before each group start.
            /// </summary>
            internal ToolBase GetToolAtOffset(int targetOffset, bool selectableToolsOnly)
            {
                if (this.tools == null)
                    return null;

                int offset = 0;

                int lastEndingOffset = 0;

                ToolBase closestTool = null;

                foreach (ToolBase tool in this.tools)
                {
                    if (offset != 0 && tool.IsFirstInGroupResolved)
                        offset += UltraToolbarBase.VERTICAL_SEPARATOR_WIDTH;

                    int width = tool.WidthResolved + this.metrics.Toolbar.ToolSpacingResolved;

                    if (false == selectableToolsOnly ||
                        (tool.CanActivate && tool.EnabledResolved == true))
                    {
                        if (offset + width > targetOffset)
                        {
                            if (offset > targetOffset && closestTool != null &&
                                offset - targetOffset > targetOffset - lastEndingOffset)
                                return closestTool;

                            return tool;
                        }
                        else
                        {
                            closestTool = tool;
                            lastEndingOffset = offset + width;
                        }
                    }

                    offset += width;
                }

                return closestTool;
            }

            /// <summary>
            /// Returns 0 both for the first tool and for a tool not found in the row.
            /// </summary>
            internal int GetToolOffset(ToolBase tool)
            {
                if (this.tools == null || tool == null)
                    return 0;

                int offset = 0;

                foreach (ToolBase checkTool in this.tools)
                {
                    if (offset > 0 &&
                        checkTool.IsFirstInGroupResolved == true)
                        offset += UltraToolbarBase.VERTICAL_SEPARATOR_WIDTH;

                    if (object.ReferenceEquals(checkTool, tool) == true)
                        return offset;

                    offset += checkTool.WidthResolved + this.metrics.Toolbar.ToolSpacingResolved;
                }

                return 0;
            }

            internal ToolBase[] GetTools()
            {
                ToolBase[] list = new ToolBase[this.tools.Count];

                for (int i = 0; i < this.tools.Count; i++)
                    list[i] = this.tools[i] as ToolBase;

                return list;
            }

            internal void InternalAddTool(ToolBase tool, Size toolSize,
                bool needsHorizontalSeparator)
            {
                // The flag is sticky: once a row needs a horizontal separator, it keeps needing
                // one.
                this.needsHorizontalSeparator = false == this.needsHorizontalSeparator
                    ? needsHorizontalSeparator : true;

                // first take care of the width
                this.size.Width += toolSize.Width;

                if (this.tools.Count > 0 &&
                      !(tool is QuickCustomizeTool))
                    this.size.Width += this.metrics.Toolbar.ToolSpacingResolved;

                if (this.tools.Count != 0 && tool.IsFirstInGroupResolved)
                    this.size.Width += UltraToolbarBase.VERTICAL_SEPARATOR_WIDTH;

                if (tool is SystemActionTool &&
                    tool == this.metrics.Toolbar.MinimizeWindowTool)
                {
                    this.size.Width += UltraToolbarBase.CloseButtonExtraPadding;
                }

                // next take care of the height
                if (this.metrics.Toolbar.IsMainMenuBarInternal == false)
                {
                    if (this.metrics.Toolbar.TearawayToolOwnerInternal == null)
                        this.size.Height = Math.Max(toolSize.Height, this.size.Height);
                    else if (this.metrics.Toolbar.TearawayToolOwnerInternal is PopupControlContainerTool)
                        this.size.Height = Math.Max(toolSize.Height, this.size.Height);
                    else
                        this.size.Height = Math.Max(toolSize.Height, this.size.Height);
                }
                else
                    this.size.Height = Math.Max(toolSize.Height, this.size.Height);

                // add the tool and we're done
                this.tools.Add(tool);
            }

            internal bool NeedsHorizontalSeparator
            {
                get { return this.needsHorizontalSeparator; }
            }

            internal Size Size
            {
                get { return this.size; }
            }
        }

        #endregion // ToolbarMetrics

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UltraToolbarBase"/> class.
        /// </summary>
        public UltraToolbarBase()
        {
        }

        #endregion // Constructor

        #region Protected Constructors

        /// <summary>
        /// Constructor used for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected UltraToolbarBase(SerializationInfo info, StreamingContext context)
        {
            // The menuAnimationActive member determines whether or not animations
            // on the item level should occur.
            //
            this.menuAnimationActive = true;

            // Unknown entry names are ignored, so data with extra fields still loads.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "AccessibleDescription":
                        this.accessibleDescription = (string)Utils.DeserializeProperty(entry, typeof(string), this.accessibleDescription);
                        break;
                    case "AccessibleName":
                        this.accessibleName = (string)Utils.DeserializeProperty(entry, typeof(string), this.accessibleName);
                        break;
                    case "Key":
                        this.Key = (string)Utils.DeserializeProperty(entry, typeof(string), this.Key);
                        break;
                    case TagSerializationName:
                        this.DeserializeTag(entry);
                        break;
                    case "Tools":
                        this.tools = (ToolsCollection)Utils.DeserializeProperty(entry, typeof(ToolsCollection), null);
                        break;
                    case "ToolsHaveBeenBumped":
                        this.toolsHaveBeenBumped = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.toolsHaveBeenBumped);
                        break;
                    case "NotificationBadgeSettings":
                        this.notificationBadgeSettings = (ToolNotificationBadgeSettings)Utils.DeserializeProperty(entry, typeof(ToolNotificationBadgeSettings), null);
                        // Assumes the stored settings are never null; a null value would throw
                        // here.
                        this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        break;
                }
            }
        }

        #endregion // Protected Constructors

        #region ISerializable Implementation

        [SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (this.ShouldSerializeAccessibleDescription())
                Utils.SerializeProperty(info, "AccessibleDescription", this.accessibleDescription);

            if (this.ShouldSerializeAccessibleName())
                Utils.SerializeProperty(info, "AccessibleName", this.accessibleName);

            // Key is always written; the other fields only when they hold data, so the constructor
            // must keep their defaults when an entry is missing.
            Utils.SerializeProperty(info, "Key", this.Key);

            if (this.ShouldSerializeTools())
                Utils.SerializeProperty(info, "Tools", this.tools);

            if (this.ToolsHaveBeenBumped)
                Utils.SerializeProperty(info, "ToolsHaveBeenBumped", this.ToolsHaveBeenBumped);

            this.SerializeTag(info);

            if (this.ShouldSerializeNotificationBadgeSettings())
                Utils.SerializeProperty(info, "NotificationBadgeSettings", this.notificationBadgeSettings);

            // Gives derived classes a chance to add their own fields after the base ones.
            this.GetObjectData(info, context);
        }

        #endregion // ISerializable Implementation

        #region OnRemovedFromCollection

        /// <summary>
        /// Called after the item has been removed from a collection.
        /// </summary>
        /// <param name="collection"></param>
        protected override void OnRemovedFromCollection(KeyedSubObjectsCollectionBase collection)
        {
            // Close the quick customize tool if it's open.
            //
            if (null != this.quickCustomizeTool && this.quickCustomizeTool.IsOpen)
                this.quickCustomizeTool.CloseDropDown(false);

            base.OnRemovedFromCollection(collection);
        }

        #endregion // OnRemovedFromCollection

        #region ToString

        /// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            string key = this.Key;
            if (key != null && (key.Length > 0))
            {
                sb.Append("[");
                sb.Append(this.Key);
                sb.Append("]");
            }

            return sb.ToString();
        }

        #endregion // ToString

        #region Properties

        #region Public Properties

        #region AccessibleDescription

        /// <summary>
        /// Returns or sets the accessible description.
        /// </summary>
        /// <remarks>
        /// <p class="body">This value will be exposed by the <see cref="AccessibilityObject"/> when it is asked for its description.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraToolbar_P_AccessibleDescription")]
        [LocalizedCategory("LC_Accessibility")]
        public string AccessibleDescription
        {
            get
            {
                return this.accessibleDescription;
            }
            set
            {
                if (value != this.accessibleDescription)
                {
                    this.VerifyCanBeModified();
                    this.accessibleDescription = value;
                    this.NotifyPropChange(PropertyIds.AccessibleDescription);
                }
            }
        }

        /// <summary>
        /// Returns true if the AccessibleDescription property needs to be serailzed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAccessibleDescription()
        {
            return null != this.accessibleDescription && this.accessibleDescription.Length > 0;
        }

        /// <summary>
        /// Resets the AccessibleDescription property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleDescription()
        {
            this.AccessibleDescription = null;
        }
        #endregion //AccessibleDescription

        #region AccessibleName

        /// <summary>
        /// Returns or sets the accessible name.
        /// </summary>
        /// <remarks>
        /// <p class="body">This value will be exposed by the <see cref="AccessibilityObject"/> when it is asked for its name.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraToolbar_P_AccessibleName")]
        [LocalizedCategory("LC_Accessibility")]
        public string AccessibleName
        {
            get
            {
                return this.accessibleName;
            }
            set
            {
                if (value != this.accessibleName)
                {
                    this.VerifyCanBeModified();
                    this.accessibleName = value;
                    this.NotifyPropChange(PropertyIds.AccessibleName);
                }
            }
        }

        /// <summary>
        /// Returns true if the AccessibleName property needs to be serailzed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAccessibleName()
        {
            return null != this.accessibleName && this.accessibleName.Length > 0;
        }

        /// <summary>
        /// Resets the AccessibleName property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleName()
        {
            this.AccessibleName = null;
        }
        #endregion //AccessibleName

        #region AccessibilityObject

        /// <summary>
        /// Returns the <b>accessible nonclient area</b> object assigned to the toolbar. (Read Only)
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This object inherits from the <see cref="System.Windows.Forms.AccessibleObject"/>
        /// and exposes general information about this toolbar.  
        /// </p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccessibleObject AccessibilityObject
        {
            get
            {
                if (null == this.accessibleObject)
                {
					// When a manager exists, its instance is returned every time and never cached
					// here.
					if ( null != this.ToolbarsManager )
						return this.ToolbarsManager.CreateAccessibilityInstance( this );

                    this.accessibleObject = new ToolbarAccessibleObject(this).AccessibleObject;
                }

                return this.accessibleObject;
            }
        }

        #endregion // AccessibilityObject

		#region Height

		/// <summary>
		/// Returns the height of the toolbar. (Read Only)
		/// </summary>
		/// <remarks>
		/// <p class="body">
        /// This property returns the desired height of the Toolbar. This will include all padding and any
        /// tool heights necessary to draw the toolbar. The number of tools which fit on each 
        /// row of a toolbar is determined by the width of the drop location. As a result, this
        /// height may change during actual drag-and-drop operations if the computed height is
        /// greater than the size of the drop target.
        /// </p>
		/// </remarks>
		/// <seealso cref="Width"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int Height
		{
			get
			{
				return this.CalcHeight( true );
			}
		}
		#endregion // Height

        #region NonInheritedTools

        /// <summary>
        /// Returns an instance of NonInheritedTools class that can be used to get and set tools that are not inherited. (Read Only)
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// This property allows setting non inherited tools. Non inherited tools are the tools in the Tools collection
        /// property that are not inherited. To set non inherited tools, call the Add or AddTool methods of NonInheritedTools
        /// class. The AddTool method allows specifying tool instance to add as well as the tool type. The Add method only adds
        /// tools of type ButtonTool.
        /// </p>
        /// </remarks>
        /// <seealso cref="Tools"/>
        /// <seealso cref="NonInheritedTools"/>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
        [Browsable( false )]
        public NonInheritedTools NonInheritedTools
        {
            get
            {
                if ( null == this.nonInheritedTools )
                    this.nonInheritedTools = new NonInheritedTools( this.Tools );

                return this.nonInheritedTools;
            }
        }

        /// <summary>
        /// Returns true if it's necessary to serilalize NonInheritedTools.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        protected bool ShouldSerializeNonInheritedTools( )
        {
            return this.ShouldSerializeTools( ) && this.NonInheritedTools.Count > 0;
        }

        /// <summary>
        /// Resets Tools property to its default value. This clears any non inherited tools and sets
        /// the value of the IsOverriden property of inherited tools to false.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public void ResetNonInheritedTools( ) 
        { 
            this.NonInheritedTools.Clear( );
        }
        #endregion // NonInheritedTools
		
		#region Tools

        /// <summary>
        /// Returns the collection of tools owned by the toolbar. (Read Only)
        /// </summary>
        /// <remarks>
        /// <p class="body">This collection contains the tools that are available for an
        /// individual toolbar and can (optionally) inherit the tools from the central Tools collection
        /// available through the <see cref="UltraToolbarsManager.Tools"/> property. When there are no tools associated with a toolbar,
        /// the tools that appear on the toolbar and the context menu that brings up the customize dialog is the tools from the <see cref="UltraToolbarsManager.Tools"/>
        /// collection. For more information on how the Tools collection of the UltraToolbar class works, <b>see</b> the <see cref="ToolsCollection"/> class.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraToolbar_P_Tools")]
        [LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ToolsCollection Tools
		{
			get
			{
				if ( null == this.tools )
				{
					this.tools = new ToolsCollection( this );

					// hook up the events
					this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.tools;
			}
		}

        /// <summary>
        /// Returns true if the Tools collection is instantiated and has tools in it.
        /// </summary>
        internal bool HasTools 
        { 
            get
            {
                return null != this.tools && this.tools.HasTools;
            }
        }

        /// <summary>
        /// returns true if the Tools property needs to be serialized
        /// </summary>
        protected bool ShouldSerializeTools( )
		{
			return null != this.tools && (
				this.tools.Count > 0 || this.tools.HasUncustomizedTools );
		}

        /// <summary>
        /// Resets Tools property to its default value which is empty Tools
        /// collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTools( )
		{
            // The Tools collection may not be instantiated yet, so don't
            // instantiate it just to clear it.
            //
			if ( null != this.tools )
                this.tools.Clear( );
		}
		#endregion // Tools

		#region UIElement

        /// <summary>
        /// Returns the UIElement associated with this UltraToolbar (Read Only)
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The UIElement is associated with a control. If there are no controls associated with the
        /// UltraToolbar this will be null.
        /// </p>
        /// </remarks>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public UIElement UIElement
		{
			get
			{
				// Verify that we have a manager
				if ( this.ToolbarsManager == null )
					return null;

                return this.ToolbarsManager.GetUIElement( this.UIElementType, this );
			}
		}
		#endregion // UIElement

        #region VisibleResolved

        /// <summary>
        /// Returns true if the toolbar is visible. Use this instead of the Visible property.
        /// (Read Only)
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public bool VisibleResolved
        {
            get
            {
                return this.VisibleResolvedInternal;
            }
        }

        internal virtual bool VisibleResolvedInternal
        {
            get { return this.IsVisible; }
        }

        #endregion // VisibleResolved

		#region Width

		/// <summary>
		/// Returns the width of the toolbar. (Read Only)</summary>
		/// <remarks>
        /// <p class="body">This property returns the width of the toolbar if it were drawn in a single row.
        /// This takes into account the: 
        /// dockable border padding, grabhandle (if present), and toolspacing. 
        /// <see cref="Height"/> shows the height of a docked toolbar.
        /// </p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual int Width
		{
			get
			{
				int width;
				try
				{
					DrawUtility.BeginGraphicsCaching();

                    // The Tools getter creates the collection when needed, so this check never
                    // finds null.
                    if (this.Tools == null)
                    	return this.MinimumWidth;

                    int toolspacing = this.ToolSpacingResolved;

					// total up the tools
                    int totalToolWidth = 0;
                    int numVisibleTools = 0;

					ToolEnumerator enumerator = this.Tools.GetEnumerator();

					while (enumerator.MoveNext())
					{
						ToolBase tool = enumerator.Current;
						if (tool.VisibleResolved)
						{
							totalToolWidth += tool.WidthResolved;
							numVisibleTools++;

                            if (numVisibleTools > 1)
                            {
                                if (tool.IsFirstInGroupResolved)
                                    totalToolWidth += UltraToolbarBase.VERTICAL_SEPARATOR_WIDTH;

                                totalToolWidth += toolspacing;
                            }
						}
					}

					// AddRequiredToolbarWidth doesn't add room for the close/min/restore system 
					// action tools so factor in the individual tools here.
					//
					ToolBase[] extraTools = this.ExtraTools;
					// Separators and spacing only count once some width is already there.
					for (int i = 0; i < extraTools.Length; i ++)
                    {
						if (totalToolWidth > 0)
						{
							if (extraTools[i].IsFirstInGroupResolved)
								totalToolWidth += UltraToolbarBase.VERTICAL_SEPARATOR_WIDTH;

							totalToolWidth += toolspacing;
						}

						numVisibleTools++;
						totalToolWidth += extraTools[i].WidthResolved;
					}

					if (this.CloseWindowTool != null)
					{
						numVisibleTools ++;
						// The close tool's size is used for restore and minimize too; no spacing
						// is added between these buttons.
						Size size = this.CloseWindowTool.CalculateLogicalSizeOfToolInstance();
						totalToolWidth += size.Width;

						totalToolWidth += UltraToolbarBase.CloseButtonExtraPadding;

						if (this.RestoreWindowTool != null)
						{
							totalToolWidth += size.Width;
							numVisibleTools++;
						}

						if (this.MinimizeWindowTool != null)
						{
							totalToolWidth += size.Width;
							numVisibleTools++;
						}
					}

					if (numVisibleTools == 0)
						return this.MinimumWidth;

					// add our space requirements
					AddRequiredToolbarWidth(ref totalToolWidth);

					// consider the grabhandle and padding
					if (this.GrabHandleWidth > 0)
						totalToolWidth += UltraToolbarBase.GRABHANDLE_PADDING_AFTER;

					// consider the navigation toolbar button area
					if (this.NavigationToolbarButtonAreaWidth > 0)
						totalToolWidth += 3;

					if (this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000)
						totalToolWidth += 2;

					if (!this.IsFloating)
					{
						UIElementBorderWidths borders = this.ToolbarsManager.CalculateBorderWidths( this.BorderStyleDockedResolved, Border3DSide.Left | Border3DSide.Right );
						totalToolWidth += 1 + borders.Left + borders.Right;
					}

					width = totalToolWidth;
				}
				finally 
				{
					DrawUtility.EndGraphicsCaching();
				}
                return width;
            }
		}
		#endregion // Width

        #region NotificationBadgeSettings

        /// <summary>
        /// Returns or sets the settings of the notification badge displayed by the toolbar.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraToolbar_P_NotificationBadgeSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolNotificationBadgeSettings NotificationBadgeSettings
        {
            get
            {
                if (this.notificationBadgeSettings == null)
                {
                    this.notificationBadgeSettings = new ToolNotificationBadgeSettings();
                    this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.notificationBadgeSettings;
            }
            set
            {
                if (this.notificationBadgeSettings != value)
                {
                    if (this.notificationBadgeSettings != null)
                        this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

                    this.notificationBadgeSettings = value;

                    if (this.notificationBadgeSettings != null)
                        this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                    this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
                }
            }
        }

        /// <summary>
        /// Returns true if the NotificationBadgeSettings property needs to be serialized.
        /// </summary>
        public bool ShouldSerializeNotificationBadgeSettings()
        {
            return this.notificationBadgeSettings != null
                && this.notificationBadgeSettings.ShouldSerialize();
        }

        /// <summary>
        /// Resets the NotificationBadgeSettings property.
        /// </summary>
        public void ResetNotificationBadgeSettings()
        {
            this.NotificationBadgeSettings = null;
        }

        #endregion // NotificationBadgeSettings

        #endregion // Public Properties			

        #region Internal Properties

        internal virtual bool AllowCustomizeResolved
        {
            get { return true; }
        }

        #region AreTransitionsEnabled

        /// <summary>
        /// Defines whether transitions are enabled for the toolbar or any child components
        /// </summary>
        internal virtual bool AreTransitionsEnabled
        {
            get { return false; }
        }

        #endregion //AreTransitionsEnabled

        #region AutoDropDownMode

        internal bool AutoDropDownMode
		{
			get
			{
				return this.autoDropDownMode;
			}
			set
			{
				this.autoDropDownMode = value;
			}
		}
		#endregion // AutoDropDownMode

		#region BorderStyleDocked

        internal virtual UIElementBorderStyle BorderStyleDockedResolved
        {
            get
            {
                return UIElementBorderStyle.None;
            }
        }
        #endregion // BorderStyleDocked

		#region BumpedToolsOnly

        internal virtual bool BumpedToolsOnly
		{
			get
			{
				return false;
			}
		}
		#endregion // BumpedToolsOnly

		#region BumpToolsWhenCustomizing

        internal virtual bool BumpToolsWhenCustomizing
		{
			get
			{
				// If the customize dialog is displayed with the default ExpandToolbarsToDisplayAllTools
				// setting the tools are not bumped off of the toolbar, so that a tool the user moves
				// shows up in the toolbar.
				//
				if ( this.OwningTaskPaneToolbar == null && this.ToolbarsManager.Customizing )
				{
					if ( null == this.ToolbarsManager.CustomizeDialog
						|| this.ToolbarsManager.CustomizeDialog.ExpandToolbarsToDisplayAllTools )
						return false;
				}

				return true;
			}
		}
		#endregion // BumpToolsWhenCustomizing

		#region CanBeModified

        internal virtual bool CanBeModified
		{
			get
			{
				return true;
			}
		}
		#endregion // CanBeModified

		#region CaptionPlacementResolved

		internal virtual Infragistics.Win.TextPlacement CaptionPlacementResolved
		{
			get
			{
				return Infragistics.Win.TextPlacement.RightOfImage;
			}
		}

		#endregion // CaptionPlacementResolved

        #region CloseWindowTool

        internal virtual SystemActionTool CloseWindowTool
        {
            get
            {
                return null;
            }
        }
        #endregion // CloseWindowTool

		#region DefaultToolComparer
		
		internal virtual IComparer<ToolBase> DefaultToolComparer
		{
			get
			{
				return this.SortToolsByIndex ? ToolBase.ToolIndexComparer.Instance : null;
			}
		}
		#endregion // DefaultToolComparer

		#region DockedAppearance

		/// <summary>
		/// Returns the AppearanceBase object associated with the toolbar when its docked
		/// </summary>
		internal virtual AppearanceBase DockedAppearance
		{
			get
			{
				return null;
			}
		}
		#endregion // DockedAppearance

        #region DockedColumn

        internal virtual int DockedColumnInternal
		{
			get
			{
				return 0;
			}
        }
        #endregion // Docked Column

        #region DockedRow

        internal virtual int DockedRowInternal
		{
			get
			{
				return 0;
			}
        }
        #endregion // DockedRow

        #region ExtraTools

        internal virtual ToolBase[] ExtraTools
		{
			get
			{
				return new ToolBase[ 0 ];
			}
		}
		#endregion // ExtraTools

		#region FillEntireRowResolved

		internal virtual bool FillEntireRowResolved
		{
			get
			{
				return true;
			}
		}

		#endregion // FillEntireRowResolved

		#region FloatingAppearance

		/// <summary>
		/// Returns the AppearanceBase object associated with the toolbar when its floating
		/// </summary>
		internal virtual AppearanceBase FloatingAppearance
		{
			get
			{
				return null;
			}
		}
		#endregion // FloatingAppearance

        #region GrabHandleWidth

        internal virtual int GrabHandleWidth
		{
			get
			{
				return 0;
			}
        }
        #endregion // GrabHandleWidth

		#region HasCapture

		internal bool HasCapture
		{
			get
			{
				// Returns false if no toolbar has the capture.
				return object.Equals( this.ToolbarsManager.ToolbarWithCapture, this );
			}
		}
		#endregion // HasCapture

        #region Inherited

        internal bool Inherited
		{
			get
			{
				return this.inherited;
			}
			set
			{
				this.inherited = value;
			}
		}
		#endregion // Inherited

        #region InitialDockPending

        internal bool InitialDockPending
        {
            get
            {
                return this.initialDockPending;
            }
            set
            {
                this.initialDockPending = value;
            }
        }
        #endregion // InitialDockPending

        #region IsAnyToolOpen

        internal virtual bool IsAnyToolOpen
		{
			get
			{
				// first check the quickcustomize tool
				if (this.quickCustomizeTool != null && this.quickCustomizeTool.IsOpen)
					return true;

                if (this.ShowSystemMenu && this.ToolbarsManager.SystemMenu != null &&
                    this.ToolbarsManager.SystemMenu.IsOpen)
                    return true;

				// then walk thru the tools.
				foreach ( ToolBase tool in this.Tools )
				{
					if ( tool.PopupTool != null )
					{
						if ( tool.PopupTool.IsOpen == true )
						{
							return true;
						}
					}
				}

				// then return false as the last resort
				return false;
			}
		}
		#endregion // IsAnyToolOpen

		#region IsBumpedToolsToolbar

        internal virtual bool IsBumpedToolsToolbar
		{
			get
			{
				return false;
			}
		}
		#endregion // IsBumpedToolsToolbar

		#region ImageListResolved

		internal System.Windows.Forms.ImageList ImageListResolved
		{
			get
			{
				return this.ToolbarsManager.GetImageList( this.UseLargeImagesResolved );
			}
		}
		#endregion // ImageListResolved

		#region IsMenuAnimationActive
		internal bool IsMenuAnimationActive
		{
			get
			{
				return this.menuAnimationActive ;
			}
			set { this.menuAnimationActive = value; }
		}
        #endregion // IsMenuAnimationActive

        #region IsFloating

        internal virtual bool IsFloating
		{
			get
			{
				return false;
			}
        }
        #endregion // IsFloating	
  
		#region IsVertical

        internal virtual bool IsVertical
		{
			get
			{
				return false;
			}
        }
        #endregion // IsVertical
  
        #region MainRootToolbar

        internal virtual UltraToolbarBase MainRootToolbar
		{
			get
			{
				return null;
			}
        }
        #endregion // MainRootToolbar

        #region MinimizeWindowTool

        internal virtual SystemActionTool MinimizeWindowTool
        {
            get
            {
                return null;
            }
        }
        #endregion // MinimizeWindowTool

        #region MinimumWidth

        internal virtual int MinimumWidth
		{
			get
			{
				int minimumWidth = this.MinimumToolWidth;

				// If the toolbar has not been bumped find out if any tools would have to be bumped in
				// which case we should include the width of the QuickCustomize tool in the width computations.
				// Also set the toolsHaveBeenBumped flag to true.
				//
				bool resetToolsHaveBeenBumped = false;
				// Sets the bumped flag for a moment so AddRequiredToolbarWidth counts the quick
				// customize tool when more than one tool would be visible; it is then put back.
				if ( this.toolsHaveBeenBumped == false )
				{
					int numVisibleTools = 0;
					foreach ( ToolBase tool in this.Tools )
					{
						if ( tool.IsVisible( false ) )
						{
							numVisibleTools++;
							if ( numVisibleTools > 1 )
							{
								this.toolsHaveBeenBumped = true; 
								resetToolsHaveBeenBumped = true;
								break;
							}
						}
					}
				}

				// add our space requirements
				AddRequiredToolbarWidth( ref minimumWidth );

				// Reset the toolsHaveBeenBumped flag to the original value.
				//
				if ( resetToolsHaveBeenBumped )
					this.toolsHaveBeenBumped = false;

				if ( this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
					minimumWidth += 2;

				if ( this.GrabHandleWidth > 0 )
					minimumWidth += UltraToolbarBase.GRABHANDLE_PADDING_AFTER;

				if ( this.NavigationToolbarButtonAreaWidth > 0 )
					minimumWidth += 3;

				if ( ! this.IsFloating )
				{
					UIElementBorderWidths borders = this.CalculateBorderWidths( this.BorderStyleDockedResolved, Border3DSide.Left | Border3DSide.Right );
					minimumWidth += 1 + borders.Left + borders.Right;
				}

				return minimumWidth;
			}
		}
		#endregion // MinimumWidth

        #region MinimumToolWidth

        internal virtual int MinimumToolWidth
        {
			get
			{
                int minimumWidth = 0;
                int priority = 0;

                // If tools are sorted by index, the first visible tool sets the minimum. Otherwise
                // the tool with the highest priority does.
                bool isPrioritySet = ! this.SortToolsByIndex;

                if (this.tools != null && this.tools.Count > 0)
                {
                    for (int i = 0; i < tools.Count; i++)
                    {
                        ToolBase tool = tools[i];

                        // The bool parameter indicates if the caller is only interested in
                        // tools that have not been bumped.
                        bool considerBumpedStatus = tool is ControlContainerTool;
                        if (tool.IsVisible(considerBumpedStatus))
                        {
                            if (0 == minimumWidth || priority < tool.SharedProps.Priority)
                            {
                                priority = tool.SharedProps.Priority;
                                minimumWidth = tools[i].WidthResolved;

                                if (!isPrioritySet)
                                    break;
                            }
                        }
                    }
                }

                // account for any extra tools that are always displayed
                ToolBase[] extraTools = this.ExtraTools;
                for ( int i = 0; i < extraTools.Length; i ++ )
                    minimumWidth = Math.Max( minimumWidth, extraTools[i].WidthResolved );

                // let's put a fixed minimum size of at least 16
                if (0 == minimumWidth)
                    minimumWidth = 16;

                return minimumWidth;
            }
        }
        #endregion // MinimumToolWidth

        #region NavigationToolbarButtonAreaHeight

        internal virtual int NavigationToolbarButtonAreaHeight
		{
			get
			{
				return 0;
			}
		}
		#endregion // NavigationToolbarButtonAreaHeight

		#region NavigationToolbarButtonAreaWidth

		internal virtual int NavigationToolbarButtonAreaWidth
		{
			get
			{
				return 0;
			}
		}
		#endregion // NavigationToolbarButtonAreaWidth

		#region NavigationToolbarRecentHistoryButtonHeight

		internal virtual int NavigationToolbarRecentHistoryButtonHeight
		{
			get
			{
				return 0;
			}
		}
		#endregion // NavigationToolbarRecentHistoryButtonHeight

		#region NavigationToolbarRecentHistoryButtonWidth   

		internal virtual int NavigationToolbarRecentHistoryButtonWidth
		{
			get
			{
				return 0;
			}
		}
		#endregion // NavigationToolbarRecentHistoryButtonWidth

		#region OwningTaskPaneToolbar

		internal virtual UltraTaskPaneToolbar OwningTaskPaneToolbar
		{
			get
			{
				return null;
			}
		}
		#endregion // OwningTaskPaneToolbar

		#region PaddingTopResolved

		internal virtual int PaddingTopResolved
		{
			get
			{
				return 0;
			}
		}
		#endregion // PaddingTopResolved

		#region PaddingBottomResolved

		internal virtual int PaddingBottomResolved
		{
			get
			{
				return 0;
			}
		}
		#endregion // PaddingBottomResolved

		#region PaddingLeftResolved

		internal virtual int PaddingLeftResolved
		{
			get
			{
				return 0;
			}
		}
		#endregion // PaddingLeftResolved

		#region PaddingRightResolved

		internal virtual int PaddingRightResolved
		{
			get
			{
				return 0;
			}
		}
		#endregion // PaddingRightResolved

        #region RestoreWindowTool

        internal virtual SystemActionTool RestoreWindowTool
        {
            get
            {
                return null;
            }
        }
        #endregion // RestoreWindowTool

        #region QuickCustomizeTool
        internal QuickCustomizeToolBase QuickCustomizeTool
        {
            get
            {
                // try to create the quickcustomize tool only once
                if (this.quickCustomizeTool == null && this.triedToCreateQuickCustomize == false)
                {
                    this.triedToCreateQuickCustomize = true;
                    this.quickCustomizeTool = this.CreateQuickCustomizeTool();
                }

                return this.quickCustomizeTool;
            }
        }
        #endregion // QuickCustomizeTool

        #region QuickCustomizeToolWidth
        internal int QuickCustomizeToolWidth
        {
            get
            {
				if ( !this.ShowQuickCustomizeTool || this.IsFloating)
					return 0;

				Size logicalSize = this.QuickCustomizeTool.CalculateLogicalSizeOfToolInstanceHelper();
				return logicalSize.Width;
            }
        }
        #endregion // QuickCustomizeToolWidth
		
		#region QuickCustomizeToolMinHeight
		internal virtual int QuickCustomizeToolMinHeight
		{
			get
			{
				if (!this.ShowQuickCustomizeTool || this.IsFloating)
					return 0;                

				return 22;
			}
		}
		#endregion //QuickCustomizeToolMinHeight

		#region RestrictToolToToolbarWidth
		internal virtual bool RestrictToolToToolbarWidth
		{
			get
			{
				return false;
			}
		}

		#endregion // RestrictToolToToolbarWidth

		#region RibbonPinButtonTool
		
		internal virtual RibbonPinButtonTool RibbonPinButtonTool
		{
			get
			{
				return null;
			}
		}

		#endregion // RibbonPinButtonTool

		#region RootToolbars

		internal virtual UltraToolbarBase[] RootToolbars
		{
			get
			{
				return null;
			}
		}
		#endregion // RootToolbars

		#region ShouldReparentContainedControlsOnMerge

        internal virtual bool ShouldReparentContainedControlsOnMerge
		{
			get
			{
				return this.VisibleResolved;
			}
		}

		#endregion // ShouldReparentContainedControlsOnMerge

		#region ShowAddRemoveButtonsInQuickCustomize

		internal virtual bool ShowAddRemoveButtonsInQuickCustomize
		{
			get
			{
				return false;
			}
		}
		#endregion // ShowAddRemoveButtonsInQuickCustomize

		#region ShowFloatingWindowCaption

		internal virtual bool ShowFloatingWindowCaption
		{
			get
			{
				return false;
			}
		}
		#endregion // ShowFloatingWindowCaption

		#region ShowQuickCustomizeTool

		internal virtual bool ShowQuickCustomizeTool
		{
			get
			{
                if ( this.QuickCustomizeTool == null )
                    return false;

                if (this.ToolbarsManager != null && this.ToolbarsManager.Customizing &&
                    this.ToolbarsManager.MSColors == null)
                    return false;

                // We don't want to show the QuickCustomize tool in the task pane's toolbar.
                //
				if ( this.OwningTaskPaneToolbar != null )
					return false;

				if (this is UltraTaskPaneToolbar)
					return false;

				if ( null != this.TearawayToolOwnerInternal )
				{
					if ( this.Tools.Count == 1 && null != this.Tools[ 0 ].UnderlyingTool 
						&& this.Tools[ 0 ].UnderlyingTool is PopupControlContainerToolBase ) 
						return false;
                    
					if ( this.TearawayToolOwnerInternal is PopupToolBase && ( (PopupToolBase)this.TearawayToolOwnerInternal ).HasPopupToolbar )
					{
						// Do not display the quick customize tool in the popup toolbar of the owning tool.
						//
						if ( object.ReferenceEquals( ( (PopupToolBase)this.TearawayToolOwnerInternal ).PopupToolbar, this ) )
							return false; 
					}
				}

				if ( this.IsBumpedToolsToolbar )
					return false;

				if ( ! this.AllowCustomizeResolved || ! this.ToolbarsManager.ShowQuickCustomizeButton )
				{
					// Without customizing, the button still shows on a docked toolbar that has
					// bumped tools, so those tools stay reachable.
					if ( this.IsFloating || ! this.toolsHaveBeenBumped )
						return false;
				}

				if ( this.IsMainMenuBarInternal == false )
					return true;

				// A main menu bar shows the button only when floating and the style is not
				// Office2000.
				return this.ToolbarsManager.IsNonOffice2000Style
                    ? this.IsFloating : false;
			}
		}
		#endregion // ShowQuickCustomizeTool

		#region ShowSystemMenu

		internal virtual bool ShowSystemMenu
		{
			get
			{
				return false;
			}
		}
		#endregion // ShowSystemMenu

		#region ShowToolTipsResolved

		internal virtual bool ShowToolTipsResolved
		{
			get
			{
				return true;
			}
		}

		#endregion // ShowToolTipsResolved

		#region SortToolsByIndex

		internal virtual bool SortToolsByIndex
		{
			get
			{
				return true;
			}
		}
		#endregion // SortToolsByIndex

		#region SystemMenuToolSize

		internal virtual Size SystemMenuToolSize
		{
			get
			{
				return Size.Empty;
			}
		} 
		#endregion // SystemMenuToolSize
		
		#region TargetPositionInDockedRow

		internal virtual int TargetPositionInDockedRow
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}
		#endregion // TargetPositionInDockedRow

		#region TearawayToolOwnerInternal

		internal virtual ToolBase TearawayToolOwnerInternal
		{
			get
			{
				return null;
			}
		}
		#endregion // TearawayToolOwnerInternal

		#region ToolDisplayStyleResolved

		internal virtual Infragistics.Win.UltraWinToolbars.ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				return Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
			}
		}
		#endregion // ToolDisplayStyleResolved

		#region ToolOrientationResolved

		internal virtual Infragistics.Win.UltraWinToolbars.ToolOrientation ToolOrientationResolved
		{
			get
			{
				return Infragistics.Win.UltraWinToolbars.ToolOrientation.BaseOnToolbarOrientation;
			}
		}
		#endregion // ToolOrientationResolved

		#region ToolSpacingResolved

		internal virtual int ToolSpacingResolved
		{
			get
			{
				return 0;
			}
		}
		#endregion // ToolSpacingResolved

		#region MaxToolHeight

		internal int MaxToolHeight
		{
			get
			{
				return this.GetMaxToolHeight( true );
			}
		}
		#endregion // MaxToolHeight
		
		#region ToolsHaveBeenBumped

		internal bool ToolsHaveBeenBumped
		{
			get
			{
				return this.toolsHaveBeenBumped;
			}
		}
		#endregion // ToolsHaveBeenBumped

		#region UnderlyingToolbar

        /// <summary>
        /// Returns the underlying toolbar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual UltraToolbar UnderlyingToolbar
		{
			get
			{
				return null;
			}
		}
		#endregion // UnderlyingToolbar

		#region UseLargeImagesResolved

		internal virtual bool UseLargeImagesResolved
		{
			get
			{
				return false;
			}
		}
		#endregion // UseLargeImagesResolved

		#region WrapTools

        internal virtual bool WrapTools
		{
			get
			{
				if ( this.IsMainMenuBarInternal )
					return true;
				else if ( this.ToolbarType == ToolbarType.Popup )
					return true;

                return false;
			}
        }
        #endregion // WrapTools

        #endregion // Internal Properties

        #region Private Properties

		#region IsVisible

		/// <summary>
		/// Indicates whether the toolbar is visible or not.
		/// </summary>
		protected virtual bool IsVisible
		{
			get
			{
				return true;
			}
        }
        #endregion // IsVisible

        #endregion // Private Properties

        #endregion // Properties

		#region Methods

		#region Public Methods
			
		#region Reset

		/// <summary>
		/// Resets the object back to its initial state
		/// </summary>
		/// <remarks>
		/// <p class="body">
        /// This method will reset all of the properties of the UltraToolbar object to their
        /// default, including the collection properties and their contents.
        /// </p>
		/// </remarks>
		public virtual void Reset()
		{
			this.ResetTag();
			this.ResetAccessibleDescription();
			this.ResetAccessibleName();
			this.ResetNotificationBadgeSettings();
		}
		#endregion // Reset

		#endregion // Public Methods

		#region Protected Methods

		#region OnDispose

		/// <summary>
		/// Performs cleanup prior to the object being actually released.
		/// This is invoked from the Dispose( bool ) method.
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.tools != null )
			{
                this.tools.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				// Dispose the tools only when this is not the bumped tools toolbar.
				//
				if ( this.IsBumpedToolsToolbar == false )
				{
					// A bumped-tools toolbar does not own its tools, so it only unhooks from them
					// and leaves them undisposed.
					this.tools.Dispose( );
					this.tools = null;
				}
			}

			if ( quickCustomizeTool != null )
			{
				this.quickCustomizeTool.Dispose();
				this.quickCustomizeTool = null;
			}

			if (this.notificationBadgeSettings != null)
			{
				this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.notificationBadgeSettings.Dispose();
			}

			// call the base class
			base.OnDispose();
		}
		#endregion // OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub item notifies us that a prop has changed
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Only changes from this toolbar's own tools or badge settings are passed on.
			if ( object.ReferenceEquals( propChange.Source, this.tools ) )
				this.NotifyPropChange( PropertyIds.Tools, propChange );
			else if (this.notificationBadgeSettings == propChange.Source)
				this.NotifyPropChange(PropertyIds.NotificationBadgeSettings, propChange);
		}
		#endregion // OnSubObjectPropChanged

		#region Toolbars that stand once in their owner

		// The navigation, quick access and application menu footer toolbars: each owns its settings, tells the
		// accessibility clients of its one dock area about its events and takes its role from its manager.

		[NonSerialized]
		private SubObjectPropChangeEventHandler settingsPropChangeHandler;

		/// <summary>
		/// Hooks settings the toolbar owns (null is passed over): a change of them is reported as a change of the
		/// toolbar's Settings.
		/// </summary>
		internal T HookSettings<T>( T settings ) where T : SubObjectBase
		{
			if ( this.settingsPropChangeHandler == null )
				this.settingsPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSettingsPropChanged );

			if ( settings != null )
				settings.SubObjectPropChanged += this.settingsPropChangeHandler;

			return settings;
		}

		private void OnSettingsPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropertyIds.Settings, propChange );
		}

		/// <summary>
		/// Hooks another sub object the toolbar owns (null is passed over) to <see cref="OnSubObjectPropChanged"/>.
		/// </summary>
		internal T HookSubObject<T>( T subObject ) where T : SubObjectBase
		{
			if ( subObject != null )
				subObject.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			return subObject;
		}

		/// <summary>
		/// Hands the toolbar's own settings (if it has any yet) to the toolbar once it has its owner.
		/// </summary>
		internal void InitializeSettings( SettingsBase settings )
		{
			if ( settings != null )
				settings.Initialize( this );
		}

		/// <summary>
		/// Unhooks a sub object the toolbar owns and disposes it.
		/// </summary>
		internal void DisposeSubObject<T>( ref T subObject ) where T : SubObjectBase
		{
			if ( subObject == null )
				return;

			subObject.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if ( this.settingsPropChangeHandler != null )
				subObject.SubObjectPropChanged -= this.settingsPropChangeHandler;

			subObject.Dispose();
			subObject = null;
		}

		/// <summary>
		/// Tells the accessibility clients of the dock area the toolbar is shown in about an event; nothing without one.
		/// </summary>
		internal static void AccessibilityNotifyClients( UltraToolbarsDockArea dockArea, AccessibleEvents accEvent, int childID )
		{
			if ( dockArea != null )
				dockArea.AccessibilityNotifyClientsInternal( accEvent, childID );
		}

		/// <summary>
		/// The toolbar's role in the style library of its manager; null without a manager.
		/// </summary>
		internal UIRole GetRole( StyleUtils.Role role )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			return manager != null ? StyleUtils.GetRole( manager, role ) : null;
		}

		#endregion // Toolbars that stand once in their owner

		#region GetObjectData

		/// <summary>
		/// This is provided for derived classes of UltraToolbarBase so they can serialize additional properties and use the deserialization constructor.
		/// </summary>
		/// <param name="info">The data information.</param>
		/// <param name="context">The streaming context.</param>
        [SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}
		#endregion // GetObjectData

        #region GetNotificationSettingsParent

        /// <summary>
        /// Method to get an instance of the notification settings parent for the object.
        /// </summary>
        /// <returns>The notification settings parent for the object.</returns>
        protected virtual INotificationBadgeSettingsOwner GetNotificationSettingsOwnerParent()
        {
            return this.ToolbarsManager;
        }

        #endregion //GetNotificationSettingsParent

		#endregion // Protected Methods

		#region Internal Methods

		#region AdjustToolWidths
		
		/// <summary>
		/// Fits the docked tools into extent pixels. Spring tools are first grown to fill spare
		/// width, or shrunk toward their minimum width; if the toolbar is still too wide, tools are
		/// then bumped off in comparer order until it fits. Does nothing while customizing unless
		/// BumpToolsWhenCustomizing is true.
		/// </summary>
		internal void AdjustToolWidths( int extent )
		{
			int maxWidth = 0;
			int numSpringTools = 0;
			// range of min-max width that we can make the spring tools to
			int range = 0;

            // Only continue the measuring if we are not in customize mode or BumpToolsWhenCustomizing is true.
            //
            if ( this.ToolbarsManager.Customizing && !this.BumpToolsWhenCustomizing )
                return;

			// Every tool's bumped flag and spring width are cleared here, so each call recomputes
			// the layout from the tools' natural widths.
			numSpringTools = 0;	// reset
            range = 0;

			int nDockedTools = this.Tools.Count;
			ToolBase[ ] extraTools = this.ExtraTools;
			nDockedTools += extraTools.Length;

			if ( nDockedTools < 1 )
				return;

			int[] toolSizes = new int[ nDockedTools ];
			int[] minwidth = new int[ nDockedTools ];
			ToolBase[ ] toolList = new ToolBase[ nDockedTools ];

			List<ToolBase> springTools = null;

			try
			{
				this.Tools.CopyTo( toolList, 0 );				
				int index = this.Tools.Count;
				for ( int i = 0; i < extraTools.Length; i++ )
					toolList[index++] = extraTools[i];

				for ( int i = 0; i < toolList.Length; i ++ )
				{
					ToolBase tool = toolList[i];

					tool.BumpedFromToolbar = false;
					tool.SpringWidth = 0;

					if ( tool.VisibleResolved )
						toolSizes[i] = tool.WidthResolved;
					else
						toolSizes[i] = 0;

					// range is the total amount the spring tools can shrink. Example: two spring
					// tools 120 and 80 wide with minimums 50 and 60 give a range of 70 + 20 = 90.
					if ( toolSizes[i] > 0 && tool.SpringResolved )
					{
						numSpringTools++;
						minwidth[i] = tool.MinWidthResolved;
						
						int difference = Math.Max(0, toolSizes[i] - minwidth[i]);

						if ( difference > 0 )
						{
							if ( null == springTools )
								springTools = new List<ToolBase>( 5 );

							springTools.Add( tool );
							range += difference;
						}
					}
				}

				// assign the widths again
				maxWidth = this.Width;

				// For the bumped tools toolbar, let the toolbar do the resizing.
				// 
				if ( maxWidth == extent || this.IsBumpedToolsToolbar )
					return;
				
				if ( maxWidth < extent )
				{
					// fit the spring tools to fill the empty space
					if ( this.FillEntireRowResolved && numSpringTools > 0 )
					{
						// extra is the amount of space to fill based on the difference between
						// the current and requested maximum size
						int extra = extent - maxWidth;

						// Include the quick customize width since that tool is drawn as well.
						//
						if (this.toolsHaveBeenBumped)
						{
							Size size = this.QuickCustomizeTool.CalculateLogicalSizeOfToolInstanceHelper();
							extra += size.Width;
						}

						// share - the average amount to distribute to each spring tool - we'll use
						// this to distribute the space in as equal a manner as possible
						int share = Math.Min(extra, (extra / numSpringTools) + 1);

						do
						{
							int numSpringToolsAffected = 0;
							for ( int i = 0; i < toolList.Length; i ++ )
							{
								ToolBase tool = toolList[i];

								if ( tool.VisibleResolved == false || ! tool.SpringResolved )
									continue;
								
								int newWidth;
								if ( toolList[i].SpringWidth == 0 )
									newWidth = toolSizes[i] + Math.Min( share, extra );
								else
									newWidth = toolList[i].SpringWidth + Math.Min( share, extra );

								// A spring tool that has reached its MaxWidthResolved no longer
								// counts as affected. When no tool counts, the loop ends even if
								// some extra space is left over.
								if ( toolList[i].LimitSpringUsingMaxWidth )
								{
									int maxWidth_ = toolList[i].MaxWidthResolved;
									if ( maxWidth_ > 0 )
									{
										if ( toolList[i].SpringWidth == maxWidth_ )
											continue;

										newWidth = Math.Max( toolSizes[i], Math.Min( newWidth, maxWidth_ ) );

										if ( newWidth < maxWidth_ )
											numSpringToolsAffected++;
									}
									else
										numSpringToolsAffected++;
								}
								else
									numSpringToolsAffected ++;

								// decrement how much more we have to distribute
								extra -= newWidth - toolSizes[i];

								tool.SpringWidth = newWidth;
							}

							// when we no longer have any spring tools to affect, stop.
							if ( numSpringToolsAffected == 0 )
								return;

							if (extra > 0)
								share = Math.Min(extra, (extra / numSpringToolsAffected) + 1);
						}
						while ( extra > 0 );
					}

					return;
				}
			}
			finally
			{
				// Measures the width the quick customize tool needs by setting toolsHaveBeenBumped
				// and reading ShowQuickCustomizeTool. The flag is always cleared again afterwards,
				// so only the bumping steps below can leave it true.
				if ( ! this.ShowQuickCustomizeTool )
				{
					this.toolsHaveBeenBumped = true;

					// Make space for the quick customize tool.
					if ( this.ShowQuickCustomizeTool )
						maxWidth += this.QuickCustomizeToolWidth;
				}

				this.toolsHaveBeenBumped = false;
			}

            // get the contraction amount.
            int contraction = maxWidth - extent;

			// number of group separators that were removed with bumped tools
			int totalSeparatorWidth = 0;

            // If the WrapTools is true then we want to display all the tools in multiple rows, so
            // there is no need to bump the tools that are wider than the extent.
            //
            bool wrapTools = this.WrapTools;

            // Only when tools are not wrapped and not sorted by index is any single tool wider
            // than the whole extent bumped off straight away. A spring tool is bumped this way
            // only if even its minimum width does not fit.
            if ( ! wrapTools && ! this.SortToolsByIndex )
            {
				for (int i = 0; i < toolList.Length; i ++ )
				{
					if ( toolSizes[i] > extent )
					{
						ToolBase tool = toolList[i];

						if ( tool.SpringResolved )
						{
							if ( minwidth[i] > extent )
							{
								// mark as bumped and register as such
								this.toolsHaveBeenBumped = true;
								tool.BumpedFromToolbar = true;

								if ( tool.IsFirstInGroupResolved )
									totalSeparatorWidth++;

								contraction -= toolSizes[i];
							}
						}
						else
						{
							this.toolsHaveBeenBumped = true;

							if ( tool.IsFirstInGroupResolved )
								totalSeparatorWidth++;

							tool.BumpedFromToolbar = true;
							contraction -= toolSizes[i];
						}
					}
				}
            }

			if ( contraction <= 0 )
				return;

			// shrink the spring tools first
			if ( null != springTools )
			{
				if ( springTools.Count > 1 )
				{
					// Use the comparer so we can easily parametrize it. By default it should
					// sort tools by index.
					// 
					springTools.Sort( this.DefaultToolComparer );
				}

				// The sharing needs to be limited by the size of the contraction, not the actual
				// width.
				//
				int share = Math.Min(range, contraction);

				foreach ( ToolBase tool in springTools )
				{
					if( tool.BumpedFromToolbar )
						continue;

					int i;
					// An extra tool is not in Tools and has a negative Index, so it is looked up
					// in toolList after the Tools section to find its width slots.
					if ( tool.Index < 0 )
						i = Array.IndexOf( toolList, tool, this.Tools.Count );
					else
						i = tool.Index;

					int availableShrinkRange = toolSizes[i] - minwidth[i];
					int actualShrink = Math.Min( share, availableShrinkRange );

					tool.SpringWidth = toolSizes[i] - actualShrink;
					toolSizes[i] = tool.SpringWidth;

					share -= actualShrink;
					contraction -= actualShrink;

					if ( share < 1 )
						break;
				}
			}

			// After shrinking the spring tools, if the width is still too wide, bump them off
			// since the spring tools are at their min width. We only want to consider removing
			// tools if the toolbar is not wrapping.
			// 
			if ( contraction < 1 || this.WrapTools )
				return;

			// Use the comparer so we can easily parametrize it. By default it should
			// sort tools by index.
			List<ToolBase> sortedList = new List<ToolBase>( toolList );
			sortedList.Sort( this.DefaultToolComparer );

            // we need to get the usual spacing so that the widths we use 
            // include the padding between the tools in the toolbar
            int toolSpacing = this.ToolSpacingResolved;

			foreach ( ToolBase tool in sortedList )
			{
				if ( ! tool.VisibleResolved )
					continue;
		
				if( tool.BumpedFromToolbar )
					continue;

				int i;
				
                if ( tool.Index < 0 )
                    i = Array.IndexOf( toolList, tool, this.Tools.Count );
                else
                    i = tool.Index;

				// Account for the tool width + spacing otherwise 
				// we'll prematurely stop.
				//
				int actualWidth = toolSizes[i] + toolSpacing;

				this.toolsHaveBeenBumped = true;
				tool.BumpedFromToolbar = true;

				// also remove the tool width
				contraction -= actualWidth;

				// if the tool being removed is the start of a new group
				// then count the separator as well.
				//
				if ( tool.IsFirstInGroupResolved )
					totalSeparatorWidth++;

				// Once the separators removed along with bumped tools add up to at least the
				// remaining contraction, the contraction is measured again from the real Width,
				// because the running subtraction does not count the separators.
				if ( totalSeparatorWidth * UltraToolbarBase.VERTICAL_SEPARATOR_WIDTH >= Math.Abs( contraction ) )
					contraction = this.Width - extent;

				if ( contraction < 1 )
					break;
			}
		}

		#endregion // AdjustToolWidths

		#region CalcHeight

		internal int CalcHeight( bool considerBumpedStatus )
		{
			try
			{
				DrawUtility.BeginGraphicsCaching();

				// A docked toolbar that wraps, or that keeps all its tools while customizing, gets
				// its height from a real row layout in its dock area.
				if ( ! this.IsFloating && this.OwningTaskPaneToolbar == null && this.ToolbarsManager != null &&
                    ( this.WrapTools == true || ( this.ToolbarsManager.Customizing && this.BumpToolsWhenCustomizing == false) ) )
				{
					// get the height from the dockarea
					UltraToolbarsDockArea area3 = this.ToolbarsManager.GetToolbarDockArea( this );

					if ( area3 != null )
					{
						UltraToolbarBase.ToolAreaInformation metrics = UltraToolbarBase.ToolAreaInformation.FromToolbar( this,
							area3.ClientAreaRect );
						return metrics.ToolbarMetrics.Size.Height;
					}
				}

				int height = 0;

				if ( ! this.IsFloating )
				{
					UIElementBorderWidths borders = this.CalculateBorderWidths(
						this.BorderStyleDockedResolved, Border3DSide.Top | Border3DSide.Bottom );
					height += borders.Top + borders.Bottom;
				}

				// Otherwise it uses one row: borders + tallest tool + padding.
				return height + this.GetMaxToolHeight( considerBumpedStatus ) +
					this.PaddingTopResolved + this.PaddingBottomResolved;
			}
			finally
			{
				DrawUtility.EndGraphicsCaching();
			}
		}
		#endregion // CalcHeight

		#region CalculateBorderWidths
		
		internal UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style )
		{
			return this.CalculateBorderWidths( style, Border3DSide.All );
		}

		internal UIElementBorderWidths CalculateBorderWidths( UIElementBorderStyle style, Border3DSide sides )
		{
			if ( null != this.ToolbarsManager )
				return this.ToolbarsManager.CalculateBorderWidths( style, sides );
			else
				return DrawUtility.CalculateBorderWidths( style, sides );
		}
		#endregion // CalculateBorderWidths

		#region CancelPendingSubmenuDropDowns
		
		internal virtual void CancelPendingSubmenuDropDowns()
		{
			if ( this is UltraTaskPaneToolbar && ((UltraTaskPaneToolbar)this).NavigationMenuTool.IsMenuAgentCreated )
				((UltraTaskPaneToolbar)this).NavigationMenuTool.MenuAgent.CancelPendingDropDown( );

            if ( this.quickCustomizeTool != null )
			{
				this.quickCustomizeTool.CancelPendingDropDowns();
			}

			UltraToolbar toolbar = this as UltraToolbar;
			if (toolbar != null && toolbar.ShowSystemMenu && toolbar.ToolbarsManager.SystemMenu != null && toolbar.ToolbarsManager.SystemMenu.IsMenuAgentCreated)
				toolbar.ToolbarsManager.SystemMenu.MenuAgent.CancelPendingDropDown();

			foreach ( ToolBase tool in this.Tools )
			{
				if ( tool.PopupTool != null )
				{
					PopupToolBase popupTool = tool.PopupTool;

					if ( popupTool.IsMenuAgentCreated )
						popupTool.MenuAgent.CancelPendingDropDown();
				}
			}
		}
		#endregion // CancelPendingSubmenuDropDowns

		#region CloseOpenSubmenuTools

		internal void CloseOpenSubmenuTools( ToolBase excludeTool )
		{
			this.CloseOpenSubmenuTools( excludeTool, false );
		}

		// The "delay" parameter specifies whether or not to do the notification
		// on another thread.
		//
		internal virtual void CloseOpenSubmenuTools( ToolBase excludeTool, bool delay )
		{
			if ( this is UltraTaskPaneToolbar && 
					! object.ReferenceEquals( excludeTool, ((UltraTaskPaneToolbar)this).NavigationMenuTool )
					&& ((UltraTaskPaneToolbar)this).NavigationMenuTool.IsMenuAgentCreated
				)
				((UltraTaskPaneToolbar)this).NavigationMenuTool.CloseDropDown( delay );

            if ( this.OwningTaskPaneToolbar != null  
					&& ! object.ReferenceEquals( excludeTool, this.OwningTaskPaneToolbar.NavigationMenuTool )
					&& this.OwningTaskPaneToolbar.NavigationMenuTool.IsMenuAgentCreated
				)
				this.OwningTaskPaneToolbar.NavigationMenuTool.CloseDropDown( delay );

            if (this.quickCustomizeTool != null && object.ReferenceEquals(this.quickCustomizeTool, excludeTool) == false)
			{
				if ( this.quickCustomizeTool.IsOpen )
					this.quickCustomizeTool.MenuAgent.CloseDropDown( delay );
			}

			UltraToolbar toolbar = this as UltraToolbar;
			if (toolbar != null && toolbar.ShowSystemMenu && toolbar.ToolbarsManager.SystemMenu != null
				&& !object.ReferenceEquals(excludeTool, toolbar.ToolbarsManager.SystemMenu)
				&& toolbar.ToolbarsManager.SystemMenu.IsOpen
				)
				toolbar.ToolbarsManager.SystemMenu.MenuAgent.CloseDropDown( delay );

			foreach ( ToolBase tool in this.Tools )
			{
				// Don't close the excluded tool's popup.
				//
                if ( ! tool.Equals( excludeTool ) && tool.PopupTool != null )
				{
					PopupToolBase popupTool = tool.PopupTool;

					if ( popupTool.IsMenuAgentCreated )
						popupTool.MenuAgent.CloseDropDown( delay );
				}
			}
		}
		#endregion // CloseOpenSubmenuTools

		#region CreateQuickCustomizeTool
		internal virtual QuickCustomizeToolBase CreateQuickCustomizeTool()
		{
			return null;
		}

		#endregion // CreateQuickCustomizeTool

		#region DisconnectMergedItems
		internal void DisconnectMergedItems()
		{
			if ( this.HasTools )
				this.Tools.DisconnectMergedTools( );
		}

		#endregion // DisconnectMergedItems

		#region GetMetrics
		internal UltraToolbarBase.ToolbarMetrics GetMetrics(Size cachedSize, Size delta)
		{
			return new UltraToolbarBase.ToolbarMetrics( this, cachedSize, delta );
		}
		#endregion // GetMetrics

		#region GetBumpedToolsToolbar

		internal UltraToolbar GetBumpedToolsToolbar( )
		{
			// For Office2000 or floating toolbars, the bumped tools menu is built from this
			// toolbar alone and only when tools were bumped.
			if ( ToolbarStyle.Office2000 == this.ToolbarsManager.StyleResolved || this.IsFloating )
			{
                // Only return this toolbar if there are any bumped tools.
                //
                if ( ! this.ToolsHaveBeenBumped )
                    return null;

				return new UltraToolbar( this, new UltraToolbarBase[] { this } );
			}
			else 
			{
				// Only bump tools off of the root toolbars.
				if ( null != this.TearawayToolOwnerInternal )
					return null;

				if ( this.IsBumpedToolsToolbar )
					return null;

				UltraToolbarBase[] rootToolbars = null;
				UltraToolbar toolbar = null;

				try
				{
					rootToolbars = this.GetToolbarPickerRootToolbars( );
					if ( null == rootToolbars )
						return null;

					toolbar = new UltraToolbar( this, rootToolbars );

					if ( null != toolbar )
					{
						if ( toolbar.Tools.Count > 0 )
							return toolbar;

						toolbar.Dispose( );
					}
				}
				catch ( Exception )
				{
					if ( null == this.ToolbarsManager )
						throw;
				}

				return null;
			}
		}

		#endregion // GetBumpedToolsToolbar

		#region GetMinimumFloatingSize

		internal virtual Size GetMinimumFloatingSize()
		{
			Size size;
            Size buttonSize = SystemInformation.ToolWindowCaptionButtonSize;

            // Room for three caption buttons plus 6 pixels, and a fixed 24-pixel height.
            size = new Size( buttonSize.Width * 3 + 6, 24 );

			if ( this.ShowFloatingWindowCaption )
				size.Height += this.ToolbarsManager.FloatingToolbarCaptionHeight;

			return size;
		}
		#endregion // GetMinimumFloatingSize
		
		#region GetMaxToolHeight

		internal int GetMaxToolHeight(bool considerBumpedStatus)
		{
			int height = 0;

			foreach( ToolBase tool in this.Tools )
			{
				if (tool.IsVisible(considerBumpedStatus))
					height = Math.Max( height, tool.Height );
			}

			ToolBase[] extraTools = this.ExtraTools;
			for ( int i = 0; i < extraTools.Length; i ++ )
				height = Math.Max( height, extraTools[i].Height );

            // Include the size of the close window tool too when figuring out the height,
            // otherwise the close tool could get clipped.
            // 
            if ( null != this.CloseWindowTool )
            {
                Size toolSize = this.CloseWindowTool.CalculateLogicalSizeOfToolInstance( );
                height = Math.Max( height, toolSize.Height );
            }

			// consider the nav toolbar button if it is displayed
			if ( this.NavigationToolbarButtonAreaHeight > 0 )
				height = Math.Max( height, this.NavigationToolbarButtonAreaHeight + 4 + 3 );

			// Never returns less than 16, or less than the quick customize minimum of 22 when it
			// is shown.
			if ( height == 0 )
				return Math.Max(this.QuickCustomizeToolMinHeight, 16);

			return Math.Max(this.QuickCustomizeToolMinHeight, height);
		}
		#endregion // GetMaxToolHeight

		#region GetToolbarPickerRootToolbars

		internal virtual UltraToolbarBase[] GetToolbarPickerRootToolbars( )
		{
			return null;
		}

		#endregion // GetToolbarPickerRootToolbars

		#region GetToolsThatMatchMnemonic

		internal virtual void GetToolsThatMatchMnemonic( char charCode, List<IProcessMnemonic> toolsForThisMnemonic )
		{
			foreach ( ToolBase tool in this.Tools )
			{
				if ( tool.IsMnemonic( charCode ) )
					toolsForThisMnemonic.Add( tool );
			}
		}

		#endregion // GetToolsThatMatchMnemonic

		#region HookupTools

		internal virtual void HookupTools( )
		{
			this.Tools.HookUpTools( );
		}

		#endregion // HookupTools

		#region Initialize
		internal virtual void Initialize( object owner )
		{
			// Set the UltraToolbars object as the parent collection
			ToolbarsCollection toolbarsCollection = owner is ToolbarsCollection ? (ToolbarsCollection)owner : null;
			this.InternalSetParentCollection( toolbarsCollection );

			// Setup events
			if ( null != this.tools )
			{
				this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this.tools.Initialize( this );
			}

            if (this.notificationBadgeSettings != null)
                this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
        }
		#endregion // Initialize

        #region InitializeFrom
        internal virtual void InitializeFrom(UltraToolbarBase toolbar)
        {
            if (toolbar == null)
                return;

            if (toolbar != null && toolbar.notificationBadgeSettings != null)
            {
                this.notificationBadgeSettings = (ToolNotificationBadgeSettings)toolbar.notificationBadgeSettings.Clone();
                this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            this.accessibleDescription = toolbar.accessibleDescription;
            // Goes through the property setter, unlike the description, so it can throw through
            // VerifyCanBeModified and raises a change notification.
            this.AccessibleName = toolbar.accessibleName;
        }
        #endregion // InitializeFrom

        #region InternalClearBumpedFlag
        internal void InternalClearBumpedFlag()
		{
			this.toolsHaveBeenBumped = false;
		}
		#endregion // InternalClearBumpedFlag

		#region InternalSetDockedColumn

		internal void InternalSetDockedColumn( int dockedColumn )
		{
			this.InternalSetDockedColumn( dockedColumn, true );
		}

		#endregion // InternalSetDockedColumn

		#region InternalSetDockedRow

		internal virtual void InternalSetDockedRow( int dockedRow, bool clearSnapShotValues )
		{
		}

		internal void InternalSetDockedRow( int dockedRow )
		{
			this.InternalSetDockedRow( dockedRow, true );
		}
		#endregion // InternalSetDockedRow

		#region InternalSetDockedColumn

        internal virtual void InternalSetDockedColumn( int dockedColumn, bool clearSnapShotValues )
		{
        }
       
		#endregion // InternalSetDockedColumn

		#region InternalSetParentCollection
		internal void InternalSetParentCollection(ToolbarsCollection parentCollection)
		{
			this.PrimaryCollection = parentCollection;
		}
		#endregion // InternalSetParentCollection

		#region IsMainMenuBarInternal
		internal virtual bool IsMainMenuBarInternal
		{
			get
			{
				return false;
			}
		}
		#endregion // IsMainMenuBarInternal

		#region MergeMdiChildToolbar

		internal virtual void MergeMdiChildToolbar( UltraToolbarBase toolbar )
		{
			// A null toolbar means the merge is undone and the MDI child tools are taken out.
			if ( null == toolbar )
			{
				// First merge the tools
				this.Tools.MergeMdiChildTools( null );
			}
			else
			{
				// First merge the tools
				if ( this.HasTools || toolbar.HasTools )
                    this.Tools.MergeMdiChildTools( toolbar.Tools );
			}

            // Ensure that the popup and tearaway toolbars are reattached to their owning tools.
            // 
            if ( null != this.TearawayToolOwnerInternal && null != this.TearawayToolOwnerInternal.PopupTool )
            {
                switch ( this.ToolbarType )
                {
                    case ToolbarType.Popup:
                        this.TearawayToolOwnerInternal.PopupTool.ReattachPopupToolbarOnMerge( (UltraToolbar)this );
                        break;
                    case ToolbarType.Tearaway:
                        ( (TearawayToolBase)this.TearawayToolOwnerInternal.PopupTool ).ReattachTearawayToolbar( (UltraToolbar)this );
                        break;
                }
            }

			if ( this.ShouldReparentContainedControlsOnMerge  )
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if ( manager == null )
					return;

				UltraToolbarsDockArea area = manager.GetToolbarDockArea( this );
				if ( area != null )
					area.ReparentContainedControls( this, true );
			}
			
			// notify the individual toolbar of the tools being merged so it can do any
			// "after the fact" work
			this.OnAfterMdiMergeChildTools( );
		}
		#endregion // MergeMdiChildToolbar

		#region OnAfterMdiMergeChildTools
		internal virtual void OnAfterMdiMergeChildTools()
		{
		}
		#endregion // OnAfterMdiMergeChildTools

		#region OnBeforeToolRemovedFromCollection
		internal virtual void OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
		}
		#endregion // OnBeforeToolRemovedFromCollection

		#region OnCustomizeModeBegin

		internal virtual void OnCustomizeModeBegin()
		{
		}
		#endregion // OnCustomizeModeBegin

		#region OnCustomizeModeEnd
		internal virtual void OnCustomizeModeEnd()
		{
		}
		#endregion // OnCustomizeModeEnd

		#region OnResizeBegin

		internal virtual void OnResizeBegin()
		{
		}
		#endregion // OnResizeBegin

		#region OnResizeEnd

		internal virtual void OnResizeEnd()
		{
		}
		#endregion // OnResizeEnd

		#region OnToolActivated

		internal virtual void OnToolActivated(ToolBase tool)
		{
		}
		#endregion // OnToolActivated

        #region OnToolAddedToCollection
        internal virtual void OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
        }
        #endregion // OnToolAddedToCollection

		#region PreventMouseInputNotification

        // This allows the toolbar to intercept mouse input off of its capture area except for clicks
        //
        internal virtual bool PreventMouseInputNotification(UIElementInputType inputType)
        {
            switch (inputType)
            {
                case UIElementInputType.MouseEnterLeave:
                case UIElementInputType.MouseHover:
                case UIElementInputType.MouseMove:
					UltraToolbarsManager manager = this.ToolbarsManager;
					if (manager != null && 
						!manager.IsDesignMode && 
						!manager.IsInResize && 
						this.AreTransitionsEnabled)
					{
						// Decides by toolbar type whether mouse move, enter, leave and hover are
						// blocked while transitions are on.
						switch ( this.ToolbarType )
                        {
                            case Infragistics.Win.UltraWinToolbars.ToolbarType.Standard:
                            case Infragistics.Win.UltraWinToolbars.ToolbarType.Tearaway:
                                if ( null != manager.CurrentPopupControl )
                                    return !object.ReferenceEquals( manager.ToolOwnerWithCapture, this );

                                return false;

                            // cant have capture
                            case Infragistics.Win.UltraWinToolbars.ToolbarType.Popup:
                            case Infragistics.Win.UltraWinToolbars.ToolbarType.ApplicationMenuFooterToolbar:
                                return false;

                            case Infragistics.Win.UltraWinToolbars.ToolbarType.TaskPaneHeader:
                                return manager.CurrentPopupControl != null;

                            case Infragistics.Win.UltraWinToolbars.ToolbarType.QuickAccessToolbar:
                            case Infragistics.Win.UltraWinToolbars.ToolbarType.TabItemAreaToolbar:
                                return manager.CurrentPopupControl != null;

                            default:
                                return true;
						}
					}
					break;
            }

            return false;
        }
		#endregion // PreventMouseInputNotification
		
		#region ProcessNavigationKey

		internal bool ProcessNavigationKey( ToolBase toolWithFocus, Keys keyCode )
		{
			return this.ProcessNavigationKey( toolWithFocus, keyCode, true );
		}
		/// <summary>
		/// Processes navigation key.
		/// </summary>
		/// <param name="toolWithFocus">Tool that is selected in the toolbar</param>
		/// <param name="keyCode">Navigation Key</param>
		/// <param name="wrapAround">Specifies whether to wrap around left most/right most tools.</param>
		/// <returns></returns>
		internal bool ProcessNavigationKey( ToolBase toolWithFocus, Keys keyCode, bool wrapAround )
		{
			// If a tab key is hit inside a popup tool, we don't want
			// to focus a different tool in the outside toolbar.
			//
			UltraToolbar thisToolbar = this as UltraToolbar;
			if (thisToolbar != null)
			{
				// Focus on the owning tool of a popup toolbar counts as no focus inside it, so
				// navigation starts at the first tool.
				if (toolWithFocus != null && toolWithFocus.Equals(thisToolbar.TearawayToolOwner))
					toolWithFocus = null;

				// A tool owned by another toolbar is left alone, so Tab inside a popup does not
				// move focus in the outer toolbar.
				if (toolWithFocus != null && toolWithFocus.OwnerInternal != this &&
					!object.ReferenceEquals(toolWithFocus.OwnerInternal, thisToolbar.TearawayToolOwner))
					return false;
			}

			Keys origKeyCode = keyCode;

			// Tab moves to the left/right
			//
			if (keyCode == Keys.Tab)
			{
				// if control is pressed then skip
				if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
					return false;

				// if shift is pressed then bump left
				if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
					keyCode = Keys.Left;
				else
					keyCode = Keys.Right;

				// Exit edit mode if the user is entering data.
				if (toolWithFocus != null && toolWithFocus.Editor != null &&
					toolWithFocus.Editor.IsInEditMode)
				{
					UltraToolbarsManager mgr = this.ToolbarsManager;
					// Capture release is turned off while leaving edit mode and the old setting is
					// put back in the finally block. If leaving edit mode fails, the key is
					// consumed and focus stays.
					bool keepCapture = mgr != null ? mgr.AllowToolbarCaptureRelease : false;
					try
					{
						if (mgr != null)
							mgr.AllowToolbarCaptureRelease = false;

						if (toolWithFocus.ExitEditMode(false, true) == false)
							return true;
					}
					finally
					{
						if (mgr != null)
							mgr.AllowToolbarCaptureRelease = keepCapture;
					}
				}
			}

			ToolBase nextTool = null;

			switch (keyCode)
			{
				case Keys.Return:
				{
					if (toolWithFocus != null && toolWithFocus.EnabledResolved)
						return toolWithFocus.OnEnterKeyPressed();

					break;
				}

				case Keys.Left:
				case Keys.Right:
				{
					// A vertical toolbar is rotated: Left and Right move between rows, and Up and
					// Down move between tools.
					if (this.IsVertical)
					{
						// If the current tool has a popup open it
						if (toolWithFocus != null && toolWithFocus.PopupTool != null)
							return OpenPopupViaKey(toolWithFocus.PopupTool);

						return this.ActivateToolAboveOrBelowViaKey(toolWithFocus, keyCode == Keys.Right);
					}
					else
					{
						bool processedKey = this.ActivateToolLeftOrRightViaKey(toolWithFocus, keyCode == Keys.Left, wrapAround);

						// when tabbing into a tool that can be edited, enter edit mode
						if (processedKey && origKeyCode == Keys.Tab && this.ToolbarsManager.ActiveTool != null &&
							!object.ReferenceEquals(this.ToolbarsManager.ActiveTool, toolWithFocus) && this.ToolbarsManager.ActiveTool.CanEnterEditMode)
							this.ToolbarsManager.ActiveTool.EnterEditMode();

						return processedKey;
					}
				}

				case Keys.Up:
				case Keys.Down:
				{
					if (this.IsVertical)
					{
						// Move to the previous/next tool
						//
						if (keyCode == Keys.Up)
							nextTool = this.Tools.GetPreviousTool(toolWithFocus, true, true, false, true);
						else
							nextTool = this.Tools.GetNextTool(toolWithFocus, true, true, false, true);
					}
					else
					{
						// If the current tool has a popup open it
						if (toolWithFocus != null && toolWithFocus.PopupTool != null)
							return OpenPopupViaKey(toolWithFocus.PopupTool);

						if (toolWithFocus != null && toolWithFocus.CanEnterEditMode && toolWithFocus.EnterEditMode())
						{
							if (toolWithFocus.Editor.IsInEditMode && toolWithFocus.Editor.SupportsDropDown)
								toolWithFocus.Editor.DropDown();
							return true;
						}

						// Attempt to move to the new tool up or down first
						if (this.ActivateToolAboveOrBelowViaKey(toolWithFocus, keyCode == Keys.Up))
							return true;

						// Otherwise transition to the next control thru the toolbars manager.
						//
						return this.ToolbarsManager.ActivateNextControl( keyCode == Keys.Up );
					}

					break;
				}
			}

			// ACTIVATION CALL
			if (nextTool != null)
				return this.ActivateToolViaKey(toolWithFocus, nextTool);

			// otherwise take no action
			return false;
		}

		#endregion // ProcessNavigationKey

		#region RefreshDockAreaContents

		internal virtual void RefreshDockAreaContents()
		{
		}

		#endregion // RefreshDockAreaContents
	
		#region ResolveDefaultAppearance

		internal virtual void ResolveDefaultAppearance( 
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps )
		{
		}

		#endregion // ResolveDefaultAppearance

		#region SaveDockedPosition

		internal virtual void SaveDockedPosition()
		{
		}
		#endregion // SaveDockedPosition
		
		#region SetDockedPosition
		
		internal virtual void SetDockedPosition( DockedPosition newDockedPosition, bool calledFromDockAreaAddToolbar )
		{
		}
		#endregion

		#region ShouldSerialize
		/// <summary>
		/// Returns true if the object has been modified from its default settings and needs to be serialized.
		/// </summary>
		public virtual bool ShouldSerialize()
		{
            if ( this.ShouldSerializeAccessibleDescription( ) 
                || this.ShouldSerializeAccessibleName( )
                || this.ShouldSerializeTag( )
                || this.ShouldSerializeTools()
                || this.ShouldSerializeNotificationBadgeSettings())
            {
                return true;
            }

            return false;
		}
		#endregion // ShouldSerialize

        #region VerifyCanBeModified

        internal void VerifyCanBeModified()
        {
            if ( !this.CanBeModified )
                throw new NotSupportedException(Shared.SR.GetString("LE_V2_Exception_113"));
        }

        #endregion // VerifyCanBeModified

		#region ActivateToolViaKey

		internal bool ActivateToolViaKey( ToolBase toolWithFocus, ToolBase toolToFocus )
		{
			if ( toolToFocus != null && ! object.ReferenceEquals( toolToFocus, toolWithFocus ) )
			{
				// Capture release and menu animation are both off while focus moves, and are
				// turned back on afterwards even if an error occurs.
				this.ToolbarsManager.AllowToolbarCaptureRelease = false;
				this.ToolbarsManager.MenuAnimationEnabled = false;

				try
				{
					// close the popup of the tool that loses the focus
					PopupToolBase oldPopupTool = null;
					if ( toolWithFocus != null )
						oldPopupTool = toolWithFocus.PopupTool;

					if ( oldPopupTool != null && oldPopupTool.IsOpen )
						oldPopupTool.CloseDropDown();

					this.ToolbarsManager.InternalSetActiveTool( toolToFocus, true, true );

					if ( this.AutoDropDownMode && toolToFocus.IsActiveTool &&
						object.ReferenceEquals( this, this.ToolbarsManager.ToolbarWithCapture ) &&
						toolToFocus.PopupTool != null )
					{
						toolToFocus.PopupTool.DropDown();

						if ( toolToFocus.PopupTool.IsOpen )
							toolToFocus.PopupTool.MenuAgent.PopupControl.Update();
					}
				}
				finally
				{
					this.ToolbarsManager.AllowToolbarCaptureRelease = true;
					this.ToolbarsManager.MenuAnimationEnabled = true;
				}

				return true;
			}

			return false;
		}

		#endregion // ActivateToolViaKey

		#endregion // Internal Methods

		#region Private Methods

		#region ActivateToolAboveOrBelowViaKey
		
		private bool ActivateToolAboveOrBelowViaKey( ToolBase toolWithFocus, bool above )
		{
			UltraToolbar toolbar = this as UltraToolbar;
			// Moving between rows only applies to floating toolbars; docked ones return false.
			if ( toolbar == null || !toolbar.IsFloating )
				return false;

			ToolBase toolToFocus = null;

			ToolbarMetrics tbm = this.GetMetrics(toolbar.FloatingSize, Size.Empty);
			if (tbm != null)
			{
				// With a focused tool, a single row offers no other row to move to.
				if ( tbm.GetToolRows().Length > 0 && ( toolWithFocus == null || tbm.GetToolRows().Length > 1 ) )
				{
					if ( above )
					{
						toolToFocus = tbm.GetToolAbove( toolWithFocus, true, false );
					}
					else
					{
						toolToFocus = tbm.GetToolBelow( toolWithFocus, true, false );
					}
				}

				// If no row fits, an open quick customize menu of a root toolbar takes focus
				// first; otherwise the search starts again from the first or last row.
				if ( toolToFocus == null )
				{
				    if (toolbar.RootToolbars != null)
				    {
						foreach (UltraToolbarBase rootToolbar in toolbar.RootToolbars)
						{
							if ( rootToolbar.QuickCustomizeTool != null && rootToolbar.QuickCustomizeTool.IsOpen )
							{
								if ( rootToolbar.QuickCustomizeTool.MenuAgent.MenuItems.Count > 0 )
								{
									this.ToolbarsManager.InternalSetActiveTool( null, false, true );
									rootToolbar.QuickCustomizeTool.MenuAgent.MenuItems[0].Activate();
								}

                                return true;
							}
						}
                    }

					if ( above )
					{
						toolToFocus = tbm.GetToolAbove( null, true, false );
					}
					else
					{
						toolToFocus = tbm.GetToolBelow( null, true, false );
					}
				}
			}

			if (toolToFocus != null)
				// ACTIVATION CALL
				return this.ActivateToolViaKey(toolWithFocus, toolToFocus);
			else
				return false;
		}
		#endregion // ActivateToolAboveOrBelowViaKey

		#region ActivateToolLeftOrRightViaKey

		private bool ActivateToolLeftOrRightViaKey( ToolBase toolWithFocus, bool left, bool wrapAround )
		{
			ToolBase toolToFocus = null;

			if ( left )
				toolToFocus = this.Tools.GetPreviousTool( toolWithFocus, true, true, false, false );
			else
				toolToFocus = this.Tools.GetNextTool( toolWithFocus, true, true, false, false );

			// Without wrapping, reaching the end stops here and the key is left unhandled.
			if ( toolToFocus == null && ! wrapAround )
				return false;

			if ( toolToFocus == null )
			{
				// an open quick customize menu of a root toolbar takes the focus first
				UltraToolbar toolbar = this as UltraToolbar;
				if ( toolbar != null && toolbar.RootToolbars != null )
				{
					foreach ( UltraToolbarBase rootToolbar in toolbar.RootToolbars )
					{
						if ( rootToolbar.QuickCustomizeTool != null && rootToolbar.QuickCustomizeTool.IsOpen )
						{
							if ( rootToolbar.QuickCustomizeTool.MenuAgent.MenuItems.Count > 0 )
							{
								this.ToolbarsManager.InternalSetActiveTool( null, false, true );
								rootToolbar.QuickCustomizeTool.MenuAgent.MenuItems[0].Activate();
							}

							return true;
						}
					}
				}

				// wrap around to the last or first tool
				if ( left )
					toolToFocus = this.Tools.GetPreviousTool( null, true, true, false, false );
				else
					toolToFocus = this.Tools.GetNextTool( null, true, true, false, false );
			}

			if ( toolToFocus != null )
				return this.ActivateToolViaKey( toolWithFocus, toolToFocus );

			return false;
		}

		#endregion // ActivateToolLeftOrRightViaKey

		#region AddRequiredToolbarWidth

		private void AddRequiredToolbarWidth( ref int width )
		{
			// Adds the width used by items other than tools. The quick customize width is 0 unless
			// the button is shown.
			width += GrabHandleWidth + this.SystemMenuToolSize.Width + this.QuickCustomizeToolWidth 
				+ this.PaddingLeftResolved + this.PaddingRightResolved
				+ this.NavigationToolbarButtonAreaWidth;
		}

		#endregion // AddRequiredToolbarWidth

		#region OpenPopupViaKey

		private static bool OpenPopupViaKey( PopupToolBase popupTool )
		{
			if ( null != popupTool && ! popupTool.IsOpen )
			{
				PopupControlContainerTool pcct = popupTool as PopupControlContainerTool;
				// A container tool shown as a drop-down control is not opened from the keyboard.
				if ( null != pcct && pcct.ShowAsDropDownControl )
					return false;

				popupTool.DropDown();

				bool gotFocus = popupTool.IsOpen;
				if ( gotFocus )
				{
					// Only activate the container if it should be activated. If it contains an
					// active x control, activating it would destroy the active x control.
					//
					if ( ! ( popupTool.UnderlyingTool is PopupMenuTool ) && UltraToolbarsManager.ShouldActivateToolControlAndForm( popupTool ) )
					{
						try
						{
							System.Security.Permissions.UIPermission permission = null;

							// UI permission is asserted only for popup types signed with the same
							// public key.
							if ( DisposableObject.HasSamePublicKey( popupTool.GetType( ) ) )
							{
								permission = new System.Security.Permissions.UIPermission( System.Security.Permissions.UIPermissionWindow.AllWindows );
								
								if ( Utilities.CanAssert )
									permission.Assert();
							}

                            Form form = UltraToolbarsManager.FindFormHelper( popupTool.MenuAgent.PopupControl );
                            if ( form != null )
                                ToolbarsManagerUtilities.ActivateForm( form );

							if ( popupTool.IsControlContainer && popupTool.Control != null )
							{
								ToolbarsManagerUtilities.FocusControl( popupTool.Control );
							}
						}
						catch ( System.Security.SecurityException )
						{
						}
					}

					return true;
				}
			}
            
			return false;
		}

		#endregion // OpenPopupViaKey

		#endregion // Private Methods

		#endregion // Methods

		#region IToolsCollectionOwner Members

		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection( ToolsCollectionBase toolsCollection )
		{ 
			// A toolbar allows duplicate keys but no empty keys.
			return AllowDuplicates.Always;
		}

		bool IToolsCollectionOwner.AllowEmptyKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			return false;
		}

		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection( ToolsCollectionBase toolsCollection )
		{
			return true;
        }

		bool IToolsCollectionOwner.CollectionIsReadOnly( ToolsCollectionBase toolsCollection )
		{
            return false;
		}

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
		{
			get
			{
				return this.ToolbarsManager;
			}
		}

		object IToolsCollectionOwner.Object
		{
			get
			{
				return this;
			}
		}

		void IToolsCollectionOwner.OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			this.OnToolAddedToCollection( tool, toolsCollection );
		}

        void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
            // Clear the control container tool's reference
            //
            ControlContainerTool ccTool = tool.UnderlyingTool as ControlContainerTool;
            // Only cleared when this very instance holds the control.
            if (ccTool != null && ccTool.ToolWithContainedControl == tool)
            {
                tool.SetToolWithContainedControl(false, null);
            }

			this.OnBeforeToolRemovedFromCollection( tool, toolsCollection );
		}

        void IToolsCollectionOwner.OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
        {
        }

		bool IToolsCollectionOwner.CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			return tool != null;
		}

		#endregion

		#region INotificationBadgeSettingsOwner Members

		INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent { get { return this.GetNotificationSettingsOwnerParent(); } }
        NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings { get { return this.notificationBadgeSettings; } }
        bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings { get { return this.notificationBadgeSettings != null; } }

        #endregion

        #region IProvideUIAutomation Implementation

        private bool HasValidUiaProvider
        {
            get
            {
                //If we don't have an object or the elements are different, recreate our reference
                if (null == this.uiaProviderStub)
                    return false;

                UltraToolbarBaseUiaProviderStub uiaProviderStub = this.uiaProviderStub as UltraToolbarBaseUiaProviderStub;
                // A stub bound to an older UIElement is replaced so automation follows the current
                // element.
                if (uiaProviderStub != null && uiaProviderStub.UIElement != this.UIElement )
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Returns the associated UiaProviderStub		
        /// </summary>
        protected virtual UltraToolbarBaseUiaProviderStub CreateUIAutomationStub(UIElement element)
        {
            return new UltraToolbarBaseUiaProviderStub(element);
        }

        /// <summary>
        /// Returns the associated UiaProviderStub		
        /// </summary>
        protected virtual FragmentUIAProviderStub GetAutomationProvider()
        {
            UIElement element = this.UIElement;
            
            if (null != element)
                return this.CreateUIAutomationStub(element);

            return null;
        }

        IRawElementProviderFragment IProvideUIAutomation.UIAutomationProvider
        {
            get
            {
                if (!this.HasValidUiaProvider)
                    this.uiaProviderStub = this.GetAutomationProvider();

                if (null == this.uiaProviderStub)
                    return null;

                return this.uiaProviderStub.Provider;
            }
        }

        #endregion //IProvideUIAutomation Implementation
	}

    #endregion //UltraToolbarBase
}
