using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// A class that has the resolved settings for an <see cref="UltraExplorerBarGroup"/> instance.
	/// </summary>
    public class UltraExplorerBarGroupSettingsResolved
    {
        #region Private Data

        /// <summary>
        /// Default control container height at 96 DPI. A group without a control gets this raw
        /// value; once attached, DefaultContainerHeight scales it to the control's vertical DPI.
        /// </summary>
        private const int defaultContainerHeight96Dpi = 150;

        /// <summary>
        /// Set once by the constructor and never null-checked by the public getters. Every resolved
        /// property reads group.Settings, so a null group fails on the first property read.
        /// </summary>
        private UltraExplorerBarGroup group = null;
        /// <summary>
        /// Created lazily by NotificationBadgeSettingsResolved and then kept for the life of this
        /// instance.
        /// </summary>
        private NotificationBadgeSettingsResolved notificationSettingsResolved = null;

        #endregion Private Data

        #region Public Properties

		/// <summary>
		/// A class that has the resolved settings for an <see cref="UltraExplorerBarGroup"/> instance.
		/// </summary>
		/// <remarks>
		/// <para class="body">This class is instantiated by the <see cref="UltraExplorerBarGroup.SettingsResolved"/> property.</para>
		/// </remarks>
		/// <seealso cref="UltraExplorerBarGroup.SettingsResolved"/>
        public UltraExplorerBarGroupSettingsResolved(UltraExplorerBarGroup group)
        {
            // No validation here. The group's Settings must be reachable before any resolved
            // property is read.
            this.group = group;
        }

        /// <summary>
        /// Determines whether the user may drag the group around within the UltraExplorerBar. 
        /// Returns a Boolean value
        /// </summary>
        public bool AllowDrag
        {
            // Resolution order is: design mode, then group setting, then control GroupSettings,
            // then true. In the designer dragging is always allowed, whatever the settings say.
            get
            {
                if (group.ExplorerBar != null && group.ExplorerBar.IsDesignMode)
                    return true;

                // Without a control, only an explicit False turns dragging off, so Default behaves
                // as True.
                if (group.ExplorerBar == null)
                {
                    if (group.Settings.AllowDrag != DefaultableBoolean.False)
                        return true;
                    return false;
                }

                return UltraExplorerBarUtility.ResolveDefaultableBoolean(group.Settings.AllowDrag,
                    group.ExplorerBar.GroupSettings.AllowDrag,
                    true);
            }
        }

        /// <summary>
        /// Determines whether the user may drag items over this group.
        /// </summary>
        public bool AllowItemDrop
        {
            get
            {
                // Checked before design mode, so a ControlContainer group never accepts item
                // drops, not even in the designer.
                if (this.Style == GroupStyle.ControlContainer)
                    return false;

                if (group.ExplorerBar != null && group.ExplorerBar.IsDesignMode)
                    return true;

                // Without a control, Default behaves as True; only an explicit False blocks drops.
                if (group.ExplorerBar == null)
                {
                    if (group.Settings.AllowItemDrop != DefaultableBoolean.False)
                        return true;
                    return false;
                }

                return UltraExplorerBarUtility.ResolveDefaultableBoolean(group.Settings.AllowItemDrop,
                    group.ExplorerBar.GroupSettings.AllowItemDrop,
                    true);
            }
        }
		/// <summary>
		/// Determines whether user may uncheck items by clicking on them which have their Checked property set to true.
		/// </summary>
		/// <remarks>
		/// <para class="body">If true, items which are currenttly checked may be unchecked.</para>
		/// <para class="body">If false, items which are currenttly checked may NOT be unchecked. The standard behavior is that when one radio item is checked then any other radio items in the group are unchecked. A check item can't be unchecked.</para>
		/// <para class="body">This default to False.</para>
		/// </remarks>
        public bool AllowItemUncheck
        {
            get
            {
                // Unlike most flags here, this defaults to false. Without a control only an
                // explicit True allows unchecking, and the attached fallback is also false.
                if (group.ExplorerBar == null)
                {
					if (group.Settings.AllowItemUncheck != DefaultableBoolean.True)
						return false;
					return true;
                }
                return UltraExplorerBarUtility.ResolveDefaultableBoolean(group.Settings.AllowItemUncheck,
                    group.ExplorerBar.GroupSettings.AllowItemUncheck,
                    false);
            }
        }

        /// <summary>
        /// ContainerHeight determines the height of the ControlContainer
        /// when it is displayed. It defaults to -1 which means the container
        /// will be as tall as it's content. You can set the ContainerHeight
        /// and the container will be that tall. 
        /// </summary>
        public int ContainerHeight
        {
            get
            {
                // A value of -1 means unset. Without a control the fallback is the unscaled 150.
                // With a control the order is group, then control GroupSettings, then the
                // DPI-scaled default.
                if (group.ExplorerBar == null)
                {
                    if (group.Settings.ContainerHeight != -1)
                        return group.Settings.ContainerHeight;
                    return defaultContainerHeight96Dpi;
                }

                if (group.Settings.ContainerHeight != -1)
                    return group.Settings.ContainerHeight;
                if (group.ExplorerBar.GroupSettings.ContainerHeight != -1)
                    return group.ExplorerBar.GroupSettings.ContainerHeight;
                return DefaultContainerHeight;
            }
        }

        /// <summary>
        /// Determines the button style used for the header of this group instance. By default, the GroupHeaderButtonStyle property is set to Default. This means the GroupHeaderButtonStyle property of the UltraExplorerBar is used.
        /// </summary>
        /// <remarks>
        /// <para class="body">The HeaderButtonStyle property determines the button style that will be used to draw the headers of all the groups in the collection.</para>
        /// <para class="body">Set HeaderButtonStyle to one of the settings of the UIElementButtonStyle enumeration to set the style for owner collection.</para>
        /// </remarks>
        public UIElementButtonStyle HeaderButtonStyle
        {
            get
            {
                // Order is set by the app-styling resolution info. With UseStyleBefore, a
                // non-Default role button style beats both settings levels. With UseStyleAfter,
                // the role is consulted only when both settings levels are Default.
                Infragistics.Win.AppStyling.ResolutionOrderInfo resOrder =
                    StyleUtils.GetResolutionOrder(group.ExplorerBar);

                if (resOrder.UseStyleBefore)
                {
                    Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(
                        group.ExplorerBar,
                        StyleUtils.Role.GroupHeader);

                    UIElementButtonStyle roleButtonStyle = role.GetButtonStyle(null);

                    if (roleButtonStyle != UIElementButtonStyle.Default)
                        return roleButtonStyle;
                }

                if (resOrder.UseControlInfo)
                {
                    UIElementButtonStyle result = group.Settings.HeaderButtonStyle;

                    // Without a control, a Default setting resolves here to FlatBorderless. The
                    // Borderless fallback further down is reached only when control info is not
                    // used.
                    if (group.ExplorerBar == null)
                    {
                        if (result != UIElementButtonStyle.Default)
                            return result;
                        return UIElementButtonStyle.FlatBorderless;
                    }

                    if (result != UIElementButtonStyle.Default)
                        return result;

                    result = group.ExplorerBar.GroupSettings.HeaderButtonStyle;

                    if (result != UIElementButtonStyle.Default)
                        return result;
                }

                if (resOrder.UseStyleAfter)
                {
                    Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(
                        group.ExplorerBar,
                        StyleUtils.Role.GroupHeader);

                    UIElementButtonStyle roleButtonStyle = role.GetButtonStyle(null);

                    if (roleButtonStyle != UIElementButtonStyle.Default)
                        return roleButtonStyle;
                }

                // View-style fallbacks, first match wins: Office2000 gives ButtonSoft, XP gives
                // WindowsXPCommandButton, and Office2003, VisualStudio2005 and Office2007 give
                // Flat. Anything else gives Borderless.
                if (group.ExplorerBar == null)
                    return UIElementButtonStyle.Borderless;

                if (group.ExplorerBar.IsViewStyleOffice2000)
                {
                    return UIElementButtonStyle.ButtonSoft;
                }

                if (group.ExplorerBar.IsViewStyleXP)
                {
                    return UIElementButtonStyle.WindowsXPCommandButton;
                }

                if (group.ExplorerBar.IsViewStyleOffice2003)
                {
                    return UIElementButtonStyle.Flat;
                }
                
				if (group.ExplorerBar.IsViewStyleVisualStudio2005)
				{
					return UIElementButtonStyle.Flat;
				}

				if (group.ExplorerBar.IsViewStyleOffice2007)
				{
					return UIElementButtonStyle.Flat;
				}

                return UIElementButtonStyle.Borderless;
            }
        }

        /// <summary>
        /// This property is used if the group .ExplorerBar style is ExplorerBar. 
        /// The valid values are BorderStyle.None and BorderStyle.RaisedSoft, with Raised as the default, if the style is ExplorerBar. 
        /// </summary>
        /// <remarks>
        /// <para class="body">This property is ignored when the explorer bar view style is Listbar; in this case the border style of the children buttons determines the border style of this group.</para>
        /// </remarks>
        public UIElementBorderStyle BorderStyleItemArea
        {
            get
            {
                // Same layering as HeaderButtonStyle: role before, then group setting, then
                // control GroupSettings, then role after, then the view-style default. The role
                // used is GroupItemAreaOuter.
                Infragistics.Win.AppStyling.ResolutionOrderInfo resOrder =
                    StyleUtils.GetResolutionOrder(group.ExplorerBar);

                if (resOrder.UseStyleBefore)
                {
                    Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(
                        group.ExplorerBar,
                        StyleUtils.Role.GroupItemAreaOuter);

                    UIElementBorderStyle roleBorderStyle = role.BorderStyle;
                    
                    if (roleBorderStyle != UIElementBorderStyle.Default)
                        return roleBorderStyle;
                }

                if (resOrder.UseControlInfo)
                {
                    UIElementBorderStyle result = group.Settings.BorderStyleItemArea;

                    // Without a control, a Default setting resolves to None here.
                    if (group.ExplorerBar == null)
                    {
                        if (result != UIElementBorderStyle.Default)
                            return result;
                        return UIElementBorderStyle.None;
                    }
                    
                    if (result != UIElementBorderStyle.Default)
                        return result;
                    
                    result = group.ExplorerBar.GroupSettings.BorderStyleItemArea;

                    if (result != UIElementBorderStyle.Default)
                        return result;
                }

                if (resOrder.UseStyleAfter)
                {
                    Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(
                        group.ExplorerBar,
                        StyleUtils.Role.GroupItemAreaOuter);

                    UIElementBorderStyle roleBorderStyle = role.BorderStyle;

                    if (roleBorderStyle != UIElementBorderStyle.Default)
                        return roleBorderStyle;
                }

                // RaisedSoft is the fallback only for explorer-bar style with the Office2000 or XP
                // view style. Every other combination gets None.
                if (group.ExplorerBar.IsExplorerBarStyle)
                {
                    if (group.ExplorerBar.IsViewStyleOffice2000 || group.ExplorerBar.IsViewStyleXP)
                        return UIElementBorderStyle.RaisedSoft;
                }

                return UIElementBorderStyle.None;
            }
        }

        /// <summary>
        /// If Visible is False, the group's header will not be displayed. If Visible is True, it will.
        /// </summary>
        public bool HeaderVisible
        {
            get
            {
                // The header is shown unless explicitly hidden. Default resolves to true both with
                // and without a control.
                if (group.ExplorerBar == null)
                {
                    if (group.Settings.HeaderVisible != DefaultableBoolean.False)
                        return true;

                    return false;
                }
                return UltraExplorerBarUtility.ResolveDefaultableBoolean(group.Settings.HeaderVisible,
                    group.ExplorerBar.GroupSettings.HeaderVisible,
                    true);
            }
        }

        /// <summary>
        /// Returns the spacing of the outer item are of the group.
        /// </summary>
        public Margins ItemAreaOuterMargins
        {
            get
            {
                // Each side is resolved on its own, and -1 means unset. The order is group, then
                // control GroupSettings, then the group's ItemAreaOuterMarginsResolved. Example:
                // group (-1, 4, -1, -1) with control (2, -1, -1, 6) gives left 2, top 4, bottom 6,
                // and right from the resolved margins.
                int left = group.Settings.ItemAreaOuterMargins.Left;
                int top = group.Settings.ItemAreaOuterMargins.Top;
                int right = group.Settings.ItemAreaOuterMargins.Right;
                int bottom = group.Settings.ItemAreaOuterMargins.Bottom;

                if (group.ExplorerBar != null)
                {
                    if (left == -1)
                        left = group.ExplorerBar.GroupSettings.ItemAreaOuterMargins.Left;
                    if (top == -1)
                        top = group.ExplorerBar.GroupSettings.ItemAreaOuterMargins.Top;
                    if (right == -1)
                        right = group.ExplorerBar.GroupSettings.ItemAreaOuterMargins.Right;
                    if (bottom == -1)
                        bottom = group.ExplorerBar.GroupSettings.ItemAreaOuterMargins.Bottom;
                }

                if (left == -1)
                    left = group.Settings.ItemAreaOuterMarginsResolved.Left;
                if (top == -1)
                    top = group.Settings.ItemAreaOuterMarginsResolved.Top;
                if (right == -1)
                    right = group.Settings.ItemAreaOuterMarginsResolved.Right;
                if (bottom == -1)
                    bottom = group.Settings.ItemAreaOuterMarginsResolved.Bottom;

                // A new Margins is built on every read from the four resolved sides.
                Margins margins = new Margins(0, 0, 0, 0, false);

                margins.Left = left;
                margins.Top = top;
                margins.Right = right;
                margins.Bottom = bottom;

                return margins;
            }
        }

        /// <summary>
        /// Returns the spacing of the inner item are of the group.
        /// </summary>
        public Margins ItemAreaInnerMargins
        {
            get
            {
                // Same per-side rule as ItemAreaOuterMargins: -1 falls through from group to
                // control GroupSettings to ItemAreaInnerMarginsResolved.
                int left = group.Settings.ItemAreaInnerMargins.Left;
                int top = group.Settings.ItemAreaInnerMargins.Top;
                int right = group.Settings.ItemAreaInnerMargins.Right;
                int bottom = group.Settings.ItemAreaInnerMargins.Bottom;

                if (group.ExplorerBar != null)
                {
                    if (left == -1)
                        left = group.ExplorerBar.GroupSettings.ItemAreaInnerMargins.Left;
                    if (top == -1)
                        top = group.ExplorerBar.GroupSettings.ItemAreaInnerMargins.Top;
                    if (right == -1)
                        right = group.ExplorerBar.GroupSettings.ItemAreaInnerMargins.Right;
                    if (bottom == -1)
                        bottom = group.ExplorerBar.GroupSettings.ItemAreaInnerMargins.Bottom;
                }

                if (left == -1)
                    left = group.Settings.ItemAreaInnerMarginsResolved.Left;
                if (top == -1)
                    top = group.Settings.ItemAreaInnerMarginsResolved.Top;
                if (right == -1)
                    right = group.Settings.ItemAreaInnerMarginsResolved.Right;
                if (bottom == -1)
                    bottom = group.Settings.ItemAreaInnerMarginsResolved.Bottom;

                Margins margins = new Margins(0, 0, 0, 0, false);

                margins.Left = left;
                margins.Top = top;
                margins.Right = right;
                margins.Bottom = bottom;

                return margins;
            }
        }

		/// <summary>
		/// Used to automatically sort the items of the group when they are added to the group.
		/// </summary>
		/// <remarks>
		/// <para>Use this property to change the sorting behavior of the items of the group when they are added using the <see cref="UltraExplorerBarItemsCollection.Add(UltraExplorerBarItem)"/> method or the items have their <see cref="UltraExplorerBarItem.Text"/> property updated. By default, this property is set to 'ItemSortType.Default', meaning the items will be sorted according to the setting of the group or control.</para>
		/// </remarks>
        public ItemSortType ItemSort
        {
            get
            {
                // Default falls through from group to control GroupSettings, and ends at None, so
                // items are not sorted unless some level asks for it.
                ItemSortType result = group.Settings.ItemSort;

                if (group.ExplorerBar == null)
                {
                    if (result != ItemSortType.Default)
                        return result;
                    return ItemSortType.None; 
                }

                if (result != ItemSortType.Default)
                    return result;

                result = group.ExplorerBar.GroupSettings.ItemSort;

                if (result != ItemSortType.Default)
                    return result;
                return ItemSortType.None; 
            }
        }

        /// <summary>
        /// When the <see cref="ItemSort"/> 
        /// property is set to Custom an IComparer object 
        /// implementation must be set as the 
        /// ItemSortComparer.
        /// </summary>
        public System.Collections.IComparer ItemSortComparer
        {
            get
            {
                // Without a control the group's comparer is returned as is, which may be null. A
                // Custom sort with no comparer at either level resolves to null.
                System.Collections.IComparer result = group.Settings.ItemSortComparer; 

                if (group.ExplorerBar == null)
                    return result;

                if (result != null)
                    return result;

                result = group.ExplorerBar.GroupSettings.ItemSortComparer; 

                if (result != null)
                    return result;
                return null; 
            }
        }

        /// <summary>
        /// Determines whether the Hide button appears at the top right corner of the pane.
        /// </summary>
        /// <remarks>
        /// <para class="body">The NavigationAllowHide setting specifies whether the user is able to hide the expanded navigation pane by clicking the Hide button at the top right corner of the pane. Hidden panes can be restored from the root group of the UltraExplorerBar control.</para>
        /// </remarks>
        public bool NavigationAllowHide
        {
            get
            {
                // Without a control, only an explicit True shows the Hide button. With a control,
                // Default at both levels resolves to true.
                if (group.ExplorerBar == null)
                {
					if (group.Settings.NavigationAllowHide != DefaultableBoolean.True)
						return false;
					return true;
                }
                return UltraExplorerBarUtility.ResolveDefaultableBoolean(group.Settings.NavigationAllowHide,
                    group.ExplorerBar.GroupSettings.NavigationAllowHide,
                    true);
            }
        }

        /// <summary>
        /// Gets or sets the label that appears in the group button when the navigation pane is collapsed. 
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// To make it easy to quickly locate a shortcut in a collapsed navigation pane or its configure button, you can add a text label under the button's image. 
        /// The NavigationPaneCollapsedGroupAreaText property allows you to change the label string. The default value is the group text, however, the text automatically changes when you select a different pane or use the navigation pane menu.
        /// </para>
        /// </remarks>
        public string NavigationPaneCollapsedGroupAreaText
        {
            get
            {
                // Each level is used only when its Has flag reports the text as set. Otherwise it
                // falls through to the control level and then to the localized resource string.
                // The control may be null here.
                UltraExplorerBar ebar = this.group.ExplorerBar;

                // groupSetting.<property> -> ExplorerBarSetting.<property> -> Default for property
                string groupPropVal = (group.Settings.HasNavigationPaneCollapsedGroupAreaText == false) ?
                    null : group.Settings.NavigationPaneCollapsedGroupAreaText;

                if (groupPropVal != null)
                    return groupPropVal;

                string exBarPropVal = (ebar == null || !ebar.GroupSettings.HasNavigationPaneCollapsedGroupAreaText) ?
                    null : ebar.GroupSettings.NavigationPaneCollapsedGroupAreaText;

                if (exBarPropVal != null)
                    return exBarPropVal;

                return Shared.SR.GetString("UltraExplorerBarGroupSettings_NavigationPaneCollapsedGroupAreaText_DefaultValue");
            }
        }

        #region NotificationIndicatorSettingsResolved

        /// <summary>
        /// Returns the resolved settings for the Notification Indicator.
        /// </summary>
        internal NotificationBadgeSettingsResolved NotificationBadgeSettingsResolved
        {
            get
            {
                // The display area and UI role name defaults are applied only when the cached
                // instance is first created.
                if (this.notificationSettingsResolved == null)
                {
                    this.notificationSettingsResolved = new NotificationBadgeSettingsResolved(group);
                    this.notificationSettingsResolved.DefaultPreferredDisplayArea = DisplayArea.TextArea;
                    this.notificationSettingsResolved.DefaultUIRoleName = "ExplorerBarGroupNotificationBadge";
                }

                return this.notificationSettingsResolved;
            }
        }

        #endregion // NotificationIndicatorSettingsResolved

        /// <summary>
        /// Determines whether the group's header area and items will display large icons, small icons and text, or just text.
        /// </summary>
        /// <remarks>
        /// The default style for group's 'Style' property is determined by the UltraExplorerBar control. When the ViewStyle of an UltraExplorerBar is set to Outlook, the default style for the group is 'LargeImagesWithText'.<br/>
        /// <br/>
        /// To achieve the Toolbox appearance for the items set the 'Style' property to 'SmallImagesOnly'.
        /// </remarks>
        public GroupStyle Style
        {
            get
            {
                // Without a control, Default resolves to SmallImagesWithText. With a control, the
                // last fallback is UltraExplorerBarUtility.GetDefaultGroupStyle for this group.
                GroupStyle result = group.Settings.Style;

                if (group.ExplorerBar == null)
                {
                    if (result != GroupStyle.Default)
                        return result;
                    return GroupStyle.SmallImagesWithText;
                }

                if (result != GroupStyle.Default)
                    return result;

                result = group.ExplorerBar.GroupSettings.Style;

                if (result != GroupStyle.Default)
                    return result;
                return UltraExplorerBarUtility.GetDefaultGroupStyle(group);
            }
        }

        /// <summary>
        /// Returns whether the group will show an expansion indicator or not in
        /// its header. This property is only applicable when the group is
        /// in a collapsible state.
        /// </summary>
        public bool ShowExpansionIndicator
        {
            get 
            {
                // The indicator is shown unless explicitly turned off. Default resolves to true
                // both with and without a control.
                if (group.ExplorerBar == null)
                {
                    if (group.Settings.ShowExpansionIndicator != DefaultableBoolean.False)
                        return true;
                    return false; 
                }

                return UltraExplorerBarUtility.ResolveDefaultableBoolean(group.Settings.ShowExpansionIndicator,
                    group.ExplorerBar.GroupSettings.ShowExpansionIndicator,
                    true);
            }
        }

        /// <summary>
        /// Gets the resolved value for <see cref="UltraExplorerBarGroup.ShowInkButton"/>.
        /// </summary>
        public Infragistics.Win.ShowInkButton ShowInkButton
        {
            get
            {
                // Without a control, Default becomes Always. With a control, Default at both
                // levels is returned unchanged as Default, leaving the final choice to the caller.
                if (group.ExplorerBar == null)
                {
                    if (group.Settings.ShowInkButton != Infragistics.Win.ShowInkButton.Default)
                        return group.Settings.ShowInkButton;
                    
                    return Infragistics.Win.ShowInkButton.Always;
                }

                if (group.Settings.ShowInkButton != ShowInkButton.Default)
                        return group.Settings.ShowInkButton;
                
                if (group.ExplorerBar.GroupSettings.ShowInkButton != Infragistics.Win.ShowInkButton.Default)
                    return group.ExplorerBar.GroupSettings.ShowInkButton;
               
                return Infragistics.Win.ShowInkButton.Default;  
            }
        }

        #endregion Public Properties

        #region Private Properties

        private int DefaultContainerHeight
        {
            get
            {
                // Example: at 120 DPI the factor is 1.25, so 150 becomes 187.5, rounded up to 188.
                // At 96 DPI or with no control the result is 150. A Graphics is created and
                // disposed on every read.
                float dpiConversionFactor = 1.0f;

                UltraExplorerBar ebar = group == null ? null : group.ExplorerBar;
                if (ebar != null)
                {
                    using (Graphics g = ebar.CreateGraphics())
                    {
                        dpiConversionFactor = g.DpiY / 96f;
                    }
                }

                // Control Container of height for just under 7 button rows
                float defaultHeight = defaultContainerHeight96Dpi * dpiConversionFactor;
                return (int)Math.Ceiling(defaultHeight);
            }
        }

        #endregion Private Properties

        #region Added: obsolete properties, moving from UltraExplorerBarGroup

        /// <summary>
        /// Determines whether the user can edit the Group's text 
        /// at run time by clicking in the header. Only works in ExplorerBar view. 
        /// </summary>
        public bool AllowEdit
        {
            get
            {
                // Without a control, Default behaves as True. With a control, Default resolves to
                // false in explorer-bar style and to true in every other style.
                if (group.ExplorerBar == null)
                {
                    if (group.Settings.AllowEdit != DefaultableBoolean.False)
                        return true;
                    return false; 
                }

                if (group.ExplorerBar.IsExplorerBarStyle)
                {
                    return UltraExplorerBarUtility.ResolveDefaultableBoolean(group.Settings.AllowEdit,
                        group.ExplorerBar.GroupSettings.AllowEdit,
                        false);
                }

                return UltraExplorerBarUtility.ResolveDefaultableBoolean(group.Settings.AllowEdit,
                    group.ExplorerBar.GroupSettings.AllowEdit,
                    true);
            }
        }

        /// <summary>
        /// Returns the EmbeddableEditorBase object to use for creating embedded editors for elements within the group. 
        /// The edtor returned is the first one found in the following order:
        /// A. Group.Editor
        /// B. Object that implements IProvidesEmbeddableEditor on Group.EditorBaseComponent
        /// C. UltraExplorerbar.GroupSettings.Editor
        /// D. Object that implements IProvidesEmbeddableEditor on UltraExplorerBar.GroupSettings.EditorComponent
        /// E. UltraExplorerBar.DefaultEditor
        /// </summary>
        public EmbeddableEditorBase Editor
        {
            get
            {
                // Group.Editor
                EmbeddableEditorBase result = group.Settings.Editor;

                if (group.ExplorerBar == null)
                    return null;

                if (result != null)
                    return result;

                // Object that implements IProvidesEmbeddableEditor on Group.EditorBaseComponent
                IProvidesEmbeddableEditor provides = group.Settings.EditorComponent as IProvidesEmbeddableEditor;
                // A component that provides an editor ends the search, even if its Editor is null.
                // The control-level settings are not consulted after that.
                if (provides != null)
                    return provides.Editor;

                // UltraExplorerBar.GroupSettings.Editor
                result = group.ExplorerBar.GroupSettings.Editor;
                if (result != null)
                    return result;

                // Object that implements IProvidesEmbeddableEditor on UltraExplorerBar.GroupSettings.EditorComponent
				provides = group.ExplorerBar.GroupSettings.EditorComponent as IProvidesEmbeddableEditor;
                if (provides != null)
                    return provides.Editor;

                return group.ExplorerBar.DefaultEditor;
            }
        }

        /// <summary>
        /// If HotTracking is set to true, an item will be highlighted when its appearance is moused over.
        /// </summary>
		/// <remarks>
		/// <para class="body">This property is exposed to end users at design-time through the member editor for this property. When viewing an <see cref="UltraExplorerBar"/> in a <see cref="DesignerDialog"/>, you can navigate its property hierarchy in the <b>Property Pane</b>, by selecting the '<b>Explorer Bar</b>' node in the <b>Commands and Settings Pane</b> and then clicking on the member editor button for this property.</para>
		/// </remarks>
        public bool HotTracking
        {
            get
            {
                // An explicit group value wins, then an explicit control value. With both Default,
                // the Office2000 view style resolves to false and all others to true.
                if (group.ExplorerBar == null)
                {
                    if (group.Settings.HotTracking != DefaultableBoolean.False)
                        return true;
                    return false;
                }

                if (group.Settings.HotTracking != DefaultableBoolean.Default)
                {
                    if (group.Settings.HotTracking != DefaultableBoolean.True)
                        return false;
                    return true;
                }
                if (group.ExplorerBar.GroupSettings.HotTracking != DefaultableBoolean.Default)
                {
                    if (group.ExplorerBar.GroupSettings.HotTracking != DefaultableBoolean.True)
                        return false;
                    return true;
                }
                if (group.ExplorerBar.IsViewStyleOffice2000)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Controls how the item captions are displayed
        /// when they overflow the boundaries of the item. This
        /// property works in conjunction with <see cref="UltraExplorerBarItem.Height"/> property.
        /// </summary>
		/// <remarks>
		/// <para class="body">This property is exposed to end users at design-time through the member editor for this property. When viewing an <see cref="UltraExplorerBar"/> in a <see cref="DesignerDialog"/>, you can navigate its property hierarchy in the <b>Property Pane</b>, by selecting the '<b>Explorer Bar</b>' node in the <b>Commands and Settings Pane</b> and then clicking on the member editor button for this property.</para>
		/// </remarks>
        public int MaxLines
        {
            get
            {
                // A value of 0 means unset. Without a control the raw group value is returned, so
                // it can be 0. With a control the last fallback is 1.
                int val = group.Settings.MaxLines;

                if (group.ExplorerBar == null)
                    return val;

                if (val != 0)
                    return val;

                val = group.ExplorerBar.GroupSettings.MaxLines;

                if (val != 0)
                    return val;
                return 1;
            }
        }

        /// <summary>
        /// If ShowToolTips is true, the tool tips for the buttons will be shown. If ShowToolTips is false, no tool tips will be shown.
        /// </summary>
		/// <remarks>
		/// <para class="body">This property is exposed to end users at design-time through the member editor for this property. When viewing an <see cref="UltraExplorerBar"/> in a <see cref="DesignerDialog"/>, you can navigate its property hierarchy in the <b>Property Pane</b>, by selecting the '<b>Explorer Bar</b>' node in the <b>Commands and Settings Pane</b> and then clicking on the member editor button for this property.</para>
		/// </remarks>
        public bool ShowToolTips
        {
            get
            {
                // Tooltips are shown unless explicitly turned off. Default resolves to true both
                // with and without a control.
                if (group.ExplorerBar == null)
                {
                    if (group.Settings.ShowToolTips != DefaultableBoolean.False)
                        return true;
                    return false; 
                }

                return UltraExplorerBarUtility.ResolveDefaultableBoolean(group.Settings.ShowToolTips,
                    group.ExplorerBar.GroupSettings.ShowToolTips,
                    true);
            }
        }

        /// <summary>
        /// Determines whether or not mnemonics in the text of an UltraExplorerBarGroup is evaluated.
        /// </summary>
        /// <remarks>
		/// <para class="body">This property is exposed to end users at design-time through the member editor for this property. When viewing an <see cref="UltraExplorerBar"/> in a <see cref="DesignerDialog"/>, you can navigate its property hierarchy in the <b>Property Pane</b>, by selecting the '<b>Explorer Bar</b>' node in the <b>Commands and Settings Pane</b> and then clicking on the member editor button for this property.</para>
		/// </remarks>
        public bool UseMnemonics
        {
            get
            {
                // Without a control, Default behaves as True. With a control, Default at both
                // levels resolves to false.
                if (group.ExplorerBar == null)
                {
                    if (group.Settings.UseMnemonics != DefaultableBoolean.False)
                        return true;

                    return false;
                }

                return UltraExplorerBarUtility.ResolveDefaultableBoolean(group.Settings.UseMnemonics,
                    group.ExplorerBar.GroupSettings.UseMnemonics,
                    false);
            }
        }

        #endregion Added: obsolete properties, moving from UltraExplorerBarGroup

    }
}
