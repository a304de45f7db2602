namespace Infragistics.Win.UltraWinExplorerBar
{
	using System;
	using System.ComponentModel; 
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Windows.Automation;
	using System.Windows.Automation.Provider;
	using Infragistics.Win.UIAutomation;
	using Infragistics.Win.UIAutomation.Stubs;
	using Infragistics.Win;
	using Infragistics.Shared;
	using Infragistics.Win.Touch;

	#region UltraExplorerBar Class

    public partial class UltraExplorerBar : UltraControlBase, Infragistics.Shared.IUltraLicensedComponent, IImageListProvider, System.ComponentModel.ISupportInitialize, Infragistics.Shared.Serialization.ICodeDomSerializableEX, ISelectionManager, IItemContainer, System.Configuration.IPersistComponentSettings, IValidatorClient, IGestureConsumer, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        #region UltraExplorerBarUIAProviderStub Class

        /// <summary>
        /// Provides a UIAutomation provider stub implementation for the <see cref="UltraExplorerBar"/>
        /// </summary>
        protected internal partial class UltraExplorerBarUIAProviderStub : UltraControlBase.UltraControlUIAProviderStub
        {
            #region Methods

            internal NavigationSplitterBarUiaProviderStub GetNavigationSplitterBarProviderStub(bool createIfNeeded)
            {
                if (this.navigationSplitterBarUiaProviderStub == null && createIfNeeded)
                    this.navigationSplitterBarUiaProviderStub = new NavigationSplitterBarUiaProviderStub(this.ExplorerBar);

                return this.navigationSplitterBarUiaProviderStub;
            }

            internal NavigationOverflowButtonAreaUiaProviderStub GetNavigationOverflowButtonAreaUiaProviderStub()
            {
                return this.GetNavigationOverflowButtonAreaUiaProviderStub(true);
            }
            internal NavigationOverflowButtonAreaUiaProviderStub GetNavigationOverflowButtonAreaUiaProviderStub(bool createIfNeeded)
            {
                if (this.navigationOverflowButtonAreaUiaProviderStub == null && createIfNeeded)
                    this.navigationOverflowButtonAreaUiaProviderStub = new NavigationOverflowButtonAreaUiaProviderStub(this.ExplorerBar);

                return this.navigationOverflowButtonAreaUiaProviderStub;
            }

            internal ConfigureButtonsUiaProviderStub GetConfigureButtonsUiaProviderStub()
            {
                return this.GetConfigureButtonsUiaProviderStub(true);
            }
            internal ConfigureButtonsUiaProviderStub GetConfigureButtonsUiaProviderStub(bool createIfNeeded)
            {
                if (this.configureButtonsUiaProviderStub == null && createIfNeeded)
                    this.configureButtonsUiaProviderStub = new ConfigureButtonsUiaProviderStub(this.ExplorerBar, this.GetNavigationOverflowButtonAreaUiaProviderStub());

                return this.configureButtonsUiaProviderStub;
            }

            internal UltraExplorerBarGroup.GroupNavigationOverflowButtonUiaProviderStub GetRelatedNavigationOverflowButtonUiaProviderStub(UltraExplorerBarGroup.GroupNavigationOverflowButtonUiaProviderStub overflowGroupStub, bool forward)
            {
                UltraExplorerBarGroup group = overflowGroupStub.Group;

                UltraExplorerBarGroup firstOverflowGroup = this.ExplorerBar.GetFirstOverflowGroup();
                UltraExplorerBarGroup lastOverflowGroup = this.ExplorerBar.GetLastOverflowGroup();

                int firstIndex = -1;
                int tempVisibleIndex = -1;
                int lastIndex = -1;
                if (firstOverflowGroup != null)
                    firstIndex = firstOverflowGroup.VisibleIndex;

                if (group != null)
                    tempVisibleIndex = group.VisibleIndex;

                if (lastOverflowGroup != null)
                    lastIndex = lastOverflowGroup.VisibleIndex;

                if (forward)
                {
                    if (tempVisibleIndex == lastIndex)
                        return null;

                    return this.ExplorerBar.VisibleGroups[++tempVisibleIndex].GetNavigationOverflowButtonUiaProviderStub(this.GetNavigationOverflowButtonAreaUiaProviderStub());
                }
                else
                {
                    if (tempVisibleIndex == firstIndex)
                        return null;

                    return this.ExplorerBar.VisibleGroups[--tempVisibleIndex].GetNavigationOverflowButtonUiaProviderStub(this.GetNavigationOverflowButtonAreaUiaProviderStub());
                }
            }

            internal NavigationPaneExpansionButtonUiaProviderStub GetNavigationPaneExpansionButtonProviderStub()
            {
                return this.GetNavigationPaneExpansionButtonProviderStub(true);
            }
            internal NavigationPaneExpansionButtonUiaProviderStub GetNavigationPaneExpansionButtonProviderStub(bool createIfNeeded)
            {
                if (this.navigationPaneExpansionButtonUiaProviderStub == null && createIfNeeded)
                    this.navigationPaneExpansionButtonUiaProviderStub = new NavigationPaneExpansionButtonUiaProviderStub(this.ExplorerBar);

                return this.navigationPaneExpansionButtonUiaProviderStub;
            }

            internal NavigationPaneCollapsedGroupAreaUiaProviderStub GetNavigationPaneCollapsedGroupAreaUiaProviderStub()
            {
                return this.GetNavigationPaneCollapsedGroupAreaUiaProviderStub(true);
            }
            internal NavigationPaneCollapsedGroupAreaUiaProviderStub GetNavigationPaneCollapsedGroupAreaUiaProviderStub(bool createIfNeeded)
            {
                if (this.navigationPaneCollapsedGroupAreaUiaProviderStub == null && createIfNeeded)
                    this.navigationPaneCollapsedGroupAreaUiaProviderStub = new NavigationPaneCollapsedGroupAreaUiaProviderStub(this.ExplorerBar.SelectedGroup);

                return this.navigationPaneCollapsedGroupAreaUiaProviderStub;
            }


            #endregion //Methods
        }
        #endregion //UltraExplorerBarUIAProviderStub Class

        #region NavigationSplitterBarUiaProviderStub Class

        internal class NavigationSplitterBarUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub
        {
            #region Constructor

            internal NavigationSplitterBarUiaProviderStub(UltraExplorerBar explorerBar)
                : base(explorerBar)
            {
            }
            #endregion //Constructor

            #region Private Properties

            private NavigationSplitterBarUIElement NavigationSplitterBarUIElement
            {
                get { return this.ExplorerBar.NavigationSplitterBarUIElement; }
            }
            #endregion // Private Properties

            #region Base Overrides

            #region ExplorerBar

            /// <summary>
            /// Returns the <see cref="UltraExplorerBar"/> control that 
            /// this UIAutomation provider stub is providing access to.
            /// </summary>
            public UltraExplorerBar ExplorerBar
            {
                get { return this.Context as UltraExplorerBar; }
            }

            #endregion //ExplorerBar

            #region CreateAutomationId
            protected override string CreateAutomationId()
            {
                return "ExplorerBar.NavigationSplitterBar";
            }
            #endregion //CreateAutomationId

            #region GetBoundingRectangle
            /// <summary>
            /// Returns the bounding rectangle for the UIAutomation element.
            /// </summary>
            /// <returns>A <see cref="System.Drawing.Rectangle"/> indicating the bounding rectangle of the UIAutomation element.</returns>
            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                NavigationSplitterBarUIElement e = this.NavigationSplitterBarUIElement;

                if (e != null)
                {
                    Control control = e.Control;

                    if (control != null && !control.Disposing && !control.IsDisposed)
                    {
                        Rectangle rectInScreen = e.Rect;

                        return control.RectangleToScreen(rectInScreen);
                    }
                }

                return Rectangle.Empty;
            }
            #endregion //GetBoundingRectangle

            #region GetControlType
            /// <summary>
            /// Returns the control type for the UIAutomation element.
            /// </summary>
            public override ControlType GetControlType()
            {
                return ControlType.Button;
            }
            #endregion //GetControlType

            #region GetDefaultName
            /// <summary>
            /// Returns default name of the UIA element if it has one or an empty string.
            /// This default name is typically the text displayed in the element.
            /// </summary>
            /// <returns>Default name of this element</returns>
            protected internal override string GetDefaultName()
            {
                return GetDefaultName(this.ExplorerBar);
            }
            internal static string GetDefaultName(UltraExplorerBar explorerBar)
            {
                return "NavigationSplitterBar";
            }
            #endregion //GetDefaultName

            #region GetFirstChild
            /// <summary>
            /// Returns child element
            /// </summary>
            /// <returns>child element</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                return null;
            }
            #endregion //GetFirstChild

            #region GetLastChild
            /// <summary>
            /// Returns last child element
            /// </summary>
            /// <returns>last child element</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                return null;
            }
            #endregion //GetLastChild

            #region GetFragmentRoot
            /// <summary>
            /// For UIAutomation. The root of this element in the fragment tree.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                UltraExplorerBar explorerBar = this.ExplorerBar;

                if (explorerBar == null)
                    return null;

                return UIAutomation.Utilities.GetFragmentRootFromUIElement(explorerBar.UIElement);
            }
            #endregion //GetFragmentRoot

            #region GetIsEnabled
            protected override bool GetIsEnabled()
            {
                return this.ExplorerBar.Enabled;
            }
            #endregion //GetIsEnabled

            #region GetIsKeyboardFocusable
            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }
            #endregion //GetIsKeyboardFocusable

            #region GetMarshallingControl
            protected override Control GetMarshallingControl()
            {
                return this.ExplorerBar;
            }
            #endregion //GetMarshallingControl

            #region GetParent
            /// <summary>
            /// Returns the element in the UIAutomation tree.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                return this.ExplorerBar.UIAutomationProvider;
            }
            #endregion //GetParent

            #region NavigateChildren
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                return null;
            }
            #endregion //NavigateChildren

            #endregion //Base Overrides
        }
        #endregion

        #region NavigationOverflowButtonAreaUiaProviderStub Class

        internal class NavigationOverflowButtonAreaUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub
        {
            #region Constructor

            internal NavigationOverflowButtonAreaUiaProviderStub(UltraExplorerBar explorerBar)
                : base(explorerBar)
            {
            }
            #endregion //Constructor

            #region Private Properties

            private NavigationOverflowButtonAreaUIElement NavigationOverflowButtonAreaUIElement
            {
                get { return this.ExplorerBar.NavigationOverflowButtonAreaUIElement; }
            }
            #endregion // Private Properties

            #region Base Overrides

            #region ExplorerBar

            /// <summary>
            /// Returns the <see cref="UltraExplorerBar"/> control that 
            /// this UIAutomation provider stub is providing access to.
            /// </summary>
            public UltraExplorerBar ExplorerBar
            {
                get { return this.Context as UltraExplorerBar; }
            }

            #endregion //ExplorerBar

            #region IsDelegatingProvider
            public override bool IsDelegatingProvider
            {
                get { return false; }
            }
            #endregion //IsDelegatingProvider

            #region CreateAutomationId
            protected override string CreateAutomationId()
            {
                return "ExplorerBar.NavigationOverflowButtonArea";
            }
            #endregion //CreateAutomationId

            #region GetBoundingRectangle
            /// <summary>
            /// Returns the bounding rectangle for the UIAutomation element.
            /// </summary>
            /// <returns>A <see cref="System.Drawing.Rectangle"/> indicating the bounding rectangle of the UIAutomation element.</returns>
            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                NavigationOverflowButtonAreaUIElement e = this.NavigationOverflowButtonAreaUIElement;

                if (e != null)
                {
                    Control control = e.Control;

                    if (control != null && !control.Disposing && !control.IsDisposed)
                    {
                        Rectangle rectInScreen = e.Rect;

                        return control.RectangleToScreen(rectInScreen);
                    }
                }

                return Rectangle.Empty;
            }
            #endregion //GetBoundingRectangle

            #region GetControlType
            /// <summary>
            /// Returns the control type for the UIAutomation element.
            /// </summary>
            public override ControlType GetControlType()
            {
                return ControlType.Pane;
            }
            #endregion //GetControlType

            #region GetDefaultName
            /// <summary>
            /// Returns default name of the UIA element if it has one or an empty string.
            /// This default name is typically the text displayed in the element.
            /// </summary>
            /// <returns>Default name of this element</returns>
            protected internal override string GetDefaultName()
            {
                return GetDefaultName(this.ExplorerBar);
            }
            internal static string GetDefaultName(UltraExplorerBar explorerBar)
            {
                return "NavigationOverflowButtonArea";
            }
            #endregion //GetDefaultName

            #region GetFirstChild
            /// <summary>
            /// Returns child element
            /// </summary>
            /// <returns>child element</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                UltraExplorerBarGroup firstOverflowGroup = this.ExplorerBar.GetFirstOverflowGroup();

                if (firstOverflowGroup != null)
                    return firstOverflowGroup.GetNavigationOverflowButtonUiaProviderStub(this).Provider;

                UltraExplorerBar.UltraExplorerBarUIAProviderStub explorerBarStub = UIAutomation.Utilities.GetStub(this.ExplorerBar.UIAutomationProvider) as UltraExplorerBar.UltraExplorerBarUIAProviderStub;

                if (explorerBarStub != null)
                {
                    FragmentUIAProviderStub configureButtonStub = explorerBarStub.GetConfigureButtonsUiaProviderStub();

                    if (configureButtonStub != null)
                        return configureButtonStub.Provider;
                }


                return null;
            }
            #endregion //GetFirstChild

            #region GetLastChild
            /// <summary>
            /// Returns last child element
            /// </summary>
            /// <returns>last child element</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                UltraExplorerBar.UltraExplorerBarUIAProviderStub explorerBarStub = UIAutomation.Utilities.GetStub(this.ExplorerBar.UIAutomationProvider) as UltraExplorerBar.UltraExplorerBarUIAProviderStub;

                if (explorerBarStub != null)
                {
                    FragmentUIAProviderStub configureButtonStub = explorerBarStub.GetConfigureButtonsUiaProviderStub();

                    if (configureButtonStub != null)
                        return configureButtonStub.Provider;
                }
                UltraExplorerBarGroup lastOverflowGroup = this.ExplorerBar.GetLastOverflowGroup();

                if (lastOverflowGroup != null)
                    return lastOverflowGroup.GetNavigationOverflowButtonUiaProviderStub(this).Provider;

                return null;
            }
            #endregion //GetLastChild

            #region GetFragmentRoot
            /// <summary>
            /// For UIAutomation. The root of this element in the fragment tree.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                UltraExplorerBar explorerBar = this.ExplorerBar;

                if (explorerBar == null)
                    return null;

                return UIAutomation.Utilities.GetFragmentRootFromUIElement(explorerBar.UIElement);
            }
            #endregion //GetFragmentRoot

            #region GetIsEnabled
            protected override bool GetIsEnabled()
            {
                return this.ExplorerBar.NavigationOverflowButtonAreaVisible;
            }
            #endregion //GetIsEnabled

            #region GetIsKeyboardFocusable
            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }
            #endregion //GetIsKeyboardFocusable

            #region GetMarshallingControl
            protected override Control GetMarshallingControl()
            {
                return this.ExplorerBar;
            }
            #endregion //GetMarshallingControl

            #region GetParent
            /// <summary>
            /// Returns the element in the UIAutomation tree.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                return this.ExplorerBar.UIAutomationProvider;
            }
            #endregion //GetParent

            #region NavigateChildren
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                UltraExplorerBarGroup.GroupNavigationOverflowButtonUiaProviderStub navigationOverflowButtonStub = childStub as UltraExplorerBarGroup.GroupNavigationOverflowButtonUiaProviderStub;

                if (navigationOverflowButtonStub != null)
                {
                    if (forward)
                    {
                        UltraExplorerBar.UltraExplorerBarUIAProviderStub explorerBarStub = UIAutomation.Utilities.GetStub(this.ExplorerBar.UIAutomationProvider) as UltraExplorerBar.UltraExplorerBarUIAProviderStub;

                        if (explorerBarStub != null)
                        {
                            UltraExplorerBarGroup.GroupNavigationOverflowButtonUiaProviderStub nextOverflowGroupStub = explorerBarStub.GetRelatedNavigationOverflowButtonUiaProviderStub(navigationOverflowButtonStub, true);

                            if (nextOverflowGroupStub != null)
                                return nextOverflowGroupStub.Provider;

                            FragmentUIAProviderStub configureButtonsStub = explorerBarStub.GetConfigureButtonsUiaProviderStub();

                            if (configureButtonsStub != null)
                                return configureButtonsStub.Provider;
                        }
                    }
                    else
                    {
                        UltraExplorerBar.UltraExplorerBarUIAProviderStub explorerBarStub = UIAutomation.Utilities.GetStub(this.ExplorerBar.UIAutomationProvider) as UltraExplorerBar.UltraExplorerBarUIAProviderStub;

                        if (explorerBarStub != null)
                        {
                            UltraExplorerBarGroup.GroupNavigationOverflowButtonUiaProviderStub nextOverflowGroupStub = explorerBarStub.GetRelatedNavigationOverflowButtonUiaProviderStub(navigationOverflowButtonStub, false);

                            if (nextOverflowGroupStub != null)
                                return nextOverflowGroupStub.Provider;
                        }
                    }
                }

                UltraExplorerBar.ConfigureButtonsUiaProviderStub configureButtonsStubClicked = childStub as UltraExplorerBar.ConfigureButtonsUiaProviderStub;

                if (configureButtonsStubClicked != null)
                {
                    if (forward)
                        return null;

                    UltraExplorerBarGroup lastOverflowGroup = this.ExplorerBar.GetLastOverflowGroup();

                    if (lastOverflowGroup != null)
                        return lastOverflowGroup.GetNavigationOverflowButtonUiaProviderStub(this).Provider;
                }

                return null;
            }
            #endregion //NavigateChildren

            #endregion //Base Overrides
        }
        #endregion

        #region ConfigureButtonsUiaProviderStub Class

        internal class ConfigureButtonsUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStubWithParent
        {
            #region Constructor

            internal ConfigureButtonsUiaProviderStub(UltraExplorerBar explorerBar, FragmentUIAProviderStub parentStub)
                : base(explorerBar, parentStub)
            {
            }
            #endregion //Constructor

            #region Private Properties

            private NavigationOverflowQuickCustomizeButtonUIElement NavigationOverflowQuickCustomizeButtonUIElement
            {
                get { return this.ExplorerBar.NavigationOverflowQuickCustomizeButtonUIElement; }
            }
            #endregion // Private Properties

            #region Base Overrides

            #region ExplorerBar

            /// <summary>
            /// Returns the <see cref="UltraExplorerBar"/> control that 
            /// this UIAutomation provider stub is providing access to.
            /// </summary>
            public UltraExplorerBar ExplorerBar
            {
                get { return this.Context as UltraExplorerBar; }
            }

            #endregion //ExplorerBar

            #region CreateAutomationId
            protected override string CreateAutomationId()
            {
                return "ExplorerBar.ConfigureButtons";
            }
            #endregion //CreateAutomationId

            #region GetBoundingRectangle
            /// <summary>
            /// Returns the bounding rectangle for the UIAutomation element.
            /// </summary>
            /// <returns>A <see cref="System.Drawing.Rectangle"/> indicating the bounding rectangle of the UIAutomation element.</returns>
            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                NavigationOverflowQuickCustomizeButtonUIElement e = this.NavigationOverflowQuickCustomizeButtonUIElement;

                if (e != null)
                {
                    Control control = e.Control;

                    if (control != null && !control.Disposing && !control.IsDisposed)
                    {
                        Rectangle rectInScreen = e.Rect;

                        return control.RectangleToScreen(rectInScreen);
                    }
                }

                return Rectangle.Empty;
            }
            #endregion //GetBoundingRectangle

            #region GetControlType
            /// <summary>
            /// Returns the control type for the UIAutomation element.
            /// </summary>
            public override ControlType GetControlType()
            {
                return ControlType.Button;
            }
            #endregion //GetControlType

            #region GetDefaultName
            /// <summary>
            /// Returns default name of the UIA element if it has one or an empty string.
            /// This default name is typically the text displayed in the element.
            /// </summary>
            /// <returns>Default name of this element</returns>
            protected internal override string GetDefaultName()
            {
                return GetDefaultName(this.ExplorerBar);
            }
            internal static string GetDefaultName(UltraExplorerBar explorerBar)
            {
                return "NavigationConfigureButtons";
            }
            #endregion //GetDefaultName

            #region GetFirstChild
            /// <summary>
            /// Returns child element
            /// </summary>
            /// <returns>child element</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                return null;
            }
            #endregion //GetFirstChild

            #region GetLastChild
            /// <summary>
            /// Returns last child element
            /// </summary>
            /// <returns>last child element</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                return null;
            }
            #endregion //GetLastChild

            #region GetFragmentRoot
            /// <summary>
            /// For UIAutomation. The root of this element in the fragment tree.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                UltraExplorerBar explorerBar = this.ExplorerBar;

                if (explorerBar == null)
                    return null;

                return UIAutomation.Utilities.GetFragmentRootFromUIElement(explorerBar.UIElement);
            }
            #endregion //GetFragmentRoot

            #region GetIsEnabled
            protected override bool GetIsEnabled()
            {
                return this.ExplorerBar.Enabled;
            }
            #endregion //GetIsEnabled

            #region GetIsKeyboardFocusable
            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }
            #endregion //GetIsKeyboardFocusable

            #region GetMarshallingControl
            protected override Control GetMarshallingControl()
            {
                return this.ExplorerBar;
            }
            #endregion //GetMarshallingControl

            #region NavigateChildren
            /// <summary>
            /// Not used.
            /// </summary>
            /// <param name="childStub">Not used.</param>
            /// <param name="forward">Not used.</param>
            /// <returns>Always returns null.</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                return null;
            }
            #endregion //NavigateChildren

            #endregion //Base Overrides
        }
        #endregion //ConfigureButtonsUiaProviderStub Class

        #region NavigationPaneExpansionButtonUiaProviderStub Class

        internal class NavigationPaneExpansionButtonUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub
        {
            #region Constructor

            internal NavigationPaneExpansionButtonUiaProviderStub(UltraExplorerBar explorerBar)
                : base(explorerBar)
            {
            }
            #endregion //Constructor

            #region Private Properties

            private NavigationPaneExpansionButtonUIElement NavigationPaneExpansionButtonUIElement
            {
                get { return this.ExplorerBar.UIElement.GetDescendant(typeof(NavigationPaneExpansionButtonUIElement)) as NavigationPaneExpansionButtonUIElement; }
            }
            #endregion // Private Properties

            #region Base Overrides

            #region ExplorerBar

            /// <summary>
            /// Returns the <see cref="UltraExplorerBar"/> control that 
            /// this UIAutomation provider stub is providing access to.
            /// </summary>
            public UltraExplorerBar ExplorerBar
            {
                get { return this.Context as UltraExplorerBar; }
            }

            #endregion //ExplorerBar

            #region CreateAutomationId
            protected override string CreateAutomationId()
            {
                return "ExplorerBar.NavigationPaneExpansionButton";
            }
            #endregion //CreateAutomationId

            #region GetBoundingRectangle
            /// <summary>
            /// Returns the bounding rectangle for the UIAutomation element.
            /// </summary>
            /// <returns>A <see cref="System.Drawing.Rectangle"/> indicating the bounding rectangle of the UIAutomation element.</returns>
            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                NavigationPaneExpansionButtonUIElement e = this.NavigationPaneExpansionButtonUIElement;

                if (e != null)
                {
                    Control control = e.Control;

                    if (control != null && !control.Disposing && !control.IsDisposed)
                    {
                        Rectangle rectInScreen = e.Rect;

                        return control.RectangleToScreen(rectInScreen);
                    }
                }

                return Rectangle.Empty;
            }
            #endregion //GetBoundingRectangle

            #region GetControlType
            /// <summary>
            /// Returns the control type for the UIAutomation element.
            /// </summary>
            public override ControlType GetControlType()
            {
                return ControlType.Button;
            }
            #endregion //GetControlType

            #region GetDefaultName
            /// <summary>
            /// Returns default name of the UIA element if it has one or an empty string.
            /// This default name is typically the text displayed in the element.
            /// </summary>
            /// <returns>Default name of this element</returns>
            protected internal override string GetDefaultName()
            {
                return GetDefaultName(this.ExplorerBar);
            }
            internal static string GetDefaultName(UltraExplorerBar explorerBar)
            {
                return "NavigationPaneExpansionButton";
            }
            #endregion //GetDefaultName

            #region GetFirstChild
            /// <summary>
            /// Returns child element
            /// </summary>
            /// <returns>child element</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                return null;
            }
            #endregion //GetFirstChild

            #region GetLastChild
            /// <summary>
            /// Returns last child element
            /// </summary>
            /// <returns>last child element</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                return null;
            }
            #endregion //GetLastChild

            #region GetFragmentRoot
            /// <summary>
            /// For UIAutomation. The root of this element in the fragment tree.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                UltraExplorerBar explorerBar = this.ExplorerBar;

                if (explorerBar == null)
                    return null;

                return UIAutomation.Utilities.GetFragmentRootFromUIElement(explorerBar.UIElement);
            }
            #endregion //GetFragmentRoot

            #region GetIsEnabled
            protected override bool GetIsEnabled()
            {
                return this.ExplorerBar.Enabled;
            }
            #endregion //GetIsEnabled

            #region GetIsKeyboardFocusable
            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }
            #endregion //GetIsKeyboardFocusable

            #region GetMarshallingControl
            protected override Control GetMarshallingControl()
            {
                return this.ExplorerBar;
            }
            #endregion //GetMarshallingControl

            #region GetParent
            /// <summary>
            /// Returns the element in the UIAutomation tree.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                return this.ExplorerBar.UIAutomationProvider;
            }
            #endregion //GetParent

            #region NavigateChildren
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                return null;
            }
            #endregion //NavigateChildren

            #endregion //Base Overrides
        }
        #endregion

        #region NavigationPaneCollapsedGroupAreaUiaProviderStub Class

        internal class NavigationPaneCollapsedGroupAreaUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub
        {
            #region Constructor

            internal NavigationPaneCollapsedGroupAreaUiaProviderStub(UltraExplorerBarGroup selectedGroup)
                : base(selectedGroup)
            {
            }
            #endregion //Constructor

            #region Private Properties

            private NavigationPaneCollapsedGroupAreaUIElement NavigationPaneCollapsedGroupAreaUIElement
            {
                get { return this.SelectedGroup.ExplorerBar.UIElement.GetDescendant(typeof(NavigationPaneCollapsedGroupAreaUIElement)) as NavigationPaneCollapsedGroupAreaUIElement; }
            }
            #endregion // Private Properties

            #region Base Overrides

            #region SelectedGroup

            /// <summary>
            /// Returns the <see cref="UltraExplorerBarGroup"/> control that 
            /// this UIAutomation provider stub is providing access to.
            /// </summary>
            public UltraExplorerBarGroup SelectedGroup
            {
                get { return this.Context as UltraExplorerBarGroup; }
            }

            #endregion //SelectedGroup

            #region CreateAutomationId
            protected override string CreateAutomationId()
            {
                return string.Concat("NavigationPaneCollapsedGroupArea ", this.SelectedGroup.Index, " ", this.SelectedGroup.Text);
            }
            #endregion //CreateAutomationId

            #region GetBoundingRectangle
            /// <summary>
            /// Returns the bounding rectangle for the UIAutomation element.
            /// </summary>
            /// <returns>A <see cref="System.Drawing.Rectangle"/> indicating the bounding rectangle of the UIAutomation element.</returns>
            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                NavigationPaneCollapsedGroupAreaUIElement e = this.NavigationPaneCollapsedGroupAreaUIElement;

                if (e != null)
                {
                    Control control = e.Control;

                    if (control != null && !control.Disposing && !control.IsDisposed)
                    {
                        Rectangle rectInScreen = e.Rect;

                        return control.RectangleToScreen(rectInScreen);
                    }
                }

                return Rectangle.Empty;
            }
            #endregion //GetBoundingRectangle

            #region GetControlType
            /// <summary>
            /// Returns the control type for the UIAutomation element.
            /// </summary>
            public override ControlType GetControlType()
            {
                return ControlType.Button;
            }
            #endregion //GetControlType

            #region GetDefaultName
            /// <summary>
            /// Returns default name of the UIA element if it has one or an empty string.
            /// This default name is typically the text displayed in the element.
            /// </summary>
            /// <returns>Default name of this element</returns>
            protected internal override string GetDefaultName()
            {
                return GetDefaultName(this.SelectedGroup);
            }
            internal static string GetDefaultName(UltraExplorerBarGroup selectedGroup)
            {
                return "ExplorerBar.NavigationPaneCollapsedGroupArea";
            }
            #endregion //GetDefaultName

            #region GetFirstChild
            /// <summary>
            /// Returns child element
            /// </summary>
            /// <returns>child element</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                return null;
            }
            #endregion //GetFirstChild

            #region GetLastChild
            /// <summary>
            /// Returns last child element
            /// </summary>
            /// <returns>last child element</returns>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                return null;
            }
            #endregion //GetLastChild

            #region GetFragmentRoot
            /// <summary>
            /// For UIAutomation. The root of this element in the fragment tree.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                UltraExplorerBar explorerBar = this.SelectedGroup.ExplorerBar;

                if (explorerBar == null)
                    return null;

                return UIAutomation.Utilities.GetFragmentRootFromUIElement(explorerBar.UIElement);
            }
            #endregion //GetFragmentRoot

            #region GetIsEnabled
            protected override bool GetIsEnabled()
            {
                return this.SelectedGroup.EnabledResolved;
            }
            #endregion //GetIsEnabled

            #region GetIsKeyboardFocusable
            protected override bool GetIsKeyboardFocusable()
            {
                return true;
            }
            #endregion //GetIsKeyboardFocusable

            #region GetMarshallingControl
            protected override Control GetMarshallingControl()
            {
                return this.SelectedGroup.ExplorerBar;
            }
            #endregion //GetMarshallingControl

            #region GetParent
            /// <summary>
            /// Returns the element in the UIAutomation tree.
            /// </summary>
            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                return this.SelectedGroup.ExplorerBar.UIAutomationProvider;
            }
            #endregion //GetParent

            #region NavigateChildren
            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                return null;
            }
            #endregion //NavigateChildren


            #endregion //Base Overrides
        }
        #endregion //NavigationPaneCollapsedGroupAreaUiaProviderStub

	#region AnimationTypes Enum

		internal enum AnimationTypes
		{
			None				= 0,

			ListbarSlideUp		= 1,

			ListbarSlideDown	= 2,

			ExplorerBarExpand	= 3,

			ExplorerBarCollapse	= 4,

		}

	#endregion //AnimationTypes Enum

    #region Private Delegates

        private delegate void EnsureActiveControlInViewHandler(bool fullyInView);

    #endregion //Private Delegates
	}
	#endregion // UltraExplorerBar Class


	#region AnimationStage Class

	internal class AnimationStage
	{
		private short alphaLevel;
		private System.Drawing.Image image;
		private System.Drawing.Rectangle destination;
		private System.Drawing.Rectangle source;

		internal AnimationStage(System.Drawing.Image img)
		{
			this.image = img;
		}

		internal void Initialize(short alphaLevel, System.Drawing.Rectangle source, System.Drawing.Rectangle destination)
		{
			this.alphaLevel = alphaLevel;
			this.source = source;
			this.destination = destination;
		}

		internal void Draw(System.Drawing.Graphics g)
		{
            DrawUtility.DrawImage(g, this.image, this.alphaLevel, this.destination, this.source, this.destination, null, false);
		}
	}


	#endregion // AnimationStage Class
}
