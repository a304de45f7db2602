/*
 * Works out the effective settings of an explorer bar item by checking, in order, the item's own
 * Settings, its group's ItemSettings, the control-wide ItemSettings, and finally a computed
 * default. A level counts as unset when it holds a Default enum member,
 * DefaultableBoolean.Default, zero or -1, depending on the property. When the item has no
 * ExplorerBar, most properties read only the item's own setting and return a fixed fallback. Some
 * properties read others: the drag, edit and hot-tracking defaults read Style, Height reads
 * MaxLines, and GetHotTrackBorderStyle reads Enabled and HotTrackStyle. The notification badge
 * settings object is created on first use and then reused.
 */
namespace Infragistics.Win.UltraWinExplorerBar
{
    using Infragistics.Win;
    using Infragistics.Win.Notifications;

    /// <summary>
    /// Read-only view over one item's settings: each property recomputes its value on every read
    /// instead of storing it, so a change at any level shows up on the next read.
    /// </summary>
    public class UltraExplorerBarItemSettingsResolved
    {
        /// <summary>
        /// The item whose settings are resolved. Every property reads through it without a null
        /// check, so the constructor must receive a non-null item.
        /// </summary>
        private UltraExplorerBarItem item;
        /// <summary>
        /// Holds the badge settings after the first read of NotificationBadgeSettingsResolved;
        /// stays null until then.
        /// </summary>
        private NotificationBadgeSettingsResolved notificationSettingsResolved;

        public UltraExplorerBarItemSettingsResolved(UltraExplorerBarItem item)
        {
            this.item = item;
        }

        /// <summary>
        /// At design time every item can be drag-copied within and across groups, whatever its
        /// settings. Otherwise the first level that is not Default wins; for example, item Default
        /// and group None gives None without reading the control level.
        /// </summary>
        public ItemDragStyle AllowDragCopy
        {
            get
            {
                if ((this.item.ExplorerBar != null) && this.item.ExplorerBar.IsDesignMode)
                {
                    return ItemDragStyle.WithinAndAcrossGroups;
                }
                ItemDragStyle allowDragCopy = this.item.Settings.AllowDragCopy;
                if (this.item.ExplorerBar == null)
                {
                    if (allowDragCopy == ItemDragStyle.Default)
                    {
                        return ItemDragStyle.WithinAndAcrossGroups;
                    }
                    return allowDragCopy;
                }
                if (allowDragCopy != ItemDragStyle.Default)
                {
                    return allowDragCopy;
                }
                allowDragCopy = this.item.Group.ItemSettings.AllowDragCopy;
                if (allowDragCopy != ItemDragStyle.Default)
                {
                    return allowDragCopy;
                }
                allowDragCopy = this.item.ExplorerBar.ItemSettings.AllowDragCopy;
                if (allowDragCopy != ItemDragStyle.Default)
                {
                    return allowDragCopy;
                }
                // When all three levels are Default, labels and separators cannot be dragged.
                // Style is resolved through this object's own Style chain.
                if ((this.Style == ItemStyle.Label) || (this.Style == ItemStyle.Separator))
                {
                    return ItemDragStyle.None;
                }
                return ItemDragStyle.WithinAndAcrossGroups;
            }
        }

        /// <summary>
        /// Same resolution as AllowDragCopy, applied to the move settings: the design-mode
        /// override, then item, group and control levels, then the style-based default.
        /// </summary>
        public ItemDragStyle AllowDragMove
        {
            get
            {
                if ((this.item.ExplorerBar != null) && this.item.ExplorerBar.IsDesignMode)
                {
                    return ItemDragStyle.WithinAndAcrossGroups;
                }
                ItemDragStyle allowDragMove = this.item.Settings.AllowDragMove;
                if (this.item.ExplorerBar == null)
                {
                    if (allowDragMove == ItemDragStyle.Default)
                    {
                        return ItemDragStyle.WithinAndAcrossGroups;
                    }
                    return allowDragMove;
                }
                if (allowDragMove != ItemDragStyle.Default)
                {
                    return allowDragMove;
                }
                allowDragMove = this.item.Group.ItemSettings.AllowDragMove;
                if (allowDragMove != ItemDragStyle.Default)
                {
                    return allowDragMove;
                }
                allowDragMove = this.item.ExplorerBar.ItemSettings.AllowDragMove;
                if (allowDragMove != ItemDragStyle.Default)
                {
                    return allowDragMove;
                }
                if ((this.Style == ItemStyle.Label) || (this.Style == ItemStyle.Separator))
                {
                    return ItemDragStyle.None;
                }
                return ItemDragStyle.WithinAndAcrossGroups;
            }
        }

        /// <summary>
        /// When unattached, any value other than False allows editing, so Default counts as
        /// allowed. When attached, the first explicit True or False among item, group and control
        /// wins.
        /// </summary>
        public bool AllowEdit
        {
            get
            {
                if (this.item.ExplorerBar == null)
                {
                    return (this.item.Settings.AllowEdit != DefaultableBoolean.False);
                }
                switch (this.item.Settings.AllowEdit)
                {
                    case DefaultableBoolean.False:
                        return false;

                    case DefaultableBoolean.True:
                        return true;
                }
                switch (this.item.Group.ItemSettings.AllowEdit)
                {
                    case DefaultableBoolean.False:
                        return false;

                    case DefaultableBoolean.True:
                        return true;
                }
                switch (this.item.ExplorerBar.ItemSettings.AllowEdit)
                {
                    case DefaultableBoolean.False:
                        return false;

                    case DefaultableBoolean.True:
                        return true;
                }
                // With every level Default, editing is off in explorer-bar view style and for
                // separators and labels, and on otherwise.
                if ((this.item.ExplorerBar.IsExplorerBarStyle || (this.Style == ItemStyle.Separator)) || (this.Style == ItemStyle.Label))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// When unattached, only an explicit False disables the item.
        /// </summary>
        public bool Enabled
        {
            get
            {
                DefaultableBoolean enabled = this.item.Settings.Enabled;
                if (this.item.ExplorerBar == null)
                {
                    return (enabled != DefaultableBoolean.False);
                }
                // At design time items always report enabled, so they stay selectable whatever
                // their settings.
                if (this.item.ExplorerBar.IsDesignMode)
                {
                    return true;
                }
                // A disabled group overrides even an explicit True on the item. For example, item
                // True with a group whose EnabledResolved is false gives false.
                if ((this.item.Group != null) && !this.item.Group.EnabledResolved)
                {
                    return false;
                }
                switch (enabled)
                {
                    case DefaultableBoolean.False:
                        return false;

                    case DefaultableBoolean.True:
                        return true;
                }
                // The item's own setting is Default here, so the group and control Enabled
                // settings are passed to the shared resolver with true as the fallback.
                return UltraExplorerBarUtility.ResolveDefaultableBoolean(this.item.Group.ItemSettings.Enabled, this.item.ExplorerBar.ItemSettings.Enabled, true);
            }
        }

        /// <summary>
        /// Each level checks its Editor property first, then its EditorComponent if that implements
        /// IProvidesEmbeddableEditor. The first non-null result ends the search, and DefaultEditor
        /// is the last resort.
        /// </summary>
        public EmbeddableEditorBase Editor
        {
            get
            {
                EmbeddableEditorBase editor = this.item.Settings.Editor;
                if (this.item.ExplorerBar == null)
                {
                    return editor;
                }
                if (editor != null)
                {
                    return editor;
                }
                // The item's EditorComponent is consulted only when its Editor is null; the
                // component's own Editor is returned as is, even if it is null.
                if (this.item.Settings.EditorComponent is IProvidesEmbeddableEditor)
                {
                    return ((IProvidesEmbeddableEditor) this.item.Settings.EditorComponent).Editor;
                }
                // With no group, the local editor (null at this point) is returned, and neither
                // the control-wide settings nor DefaultEditor is consulted.
                if (this.item.Group == null)
                {
                    return editor;
                }
                editor = this.item.Group.ItemSettings.Editor;
                if (editor != null)
                {
                    return editor;
                }
                if (this.item.Group.ItemSettings.EditorComponent is IProvidesEmbeddableEditor)
                {
                    return ((IProvidesEmbeddableEditor) this.item.Group.ItemSettings.EditorComponent).Editor;
                }
                editor = this.item.ExplorerBar.ItemSettings.Editor;
                if (editor != null)
                {
                    return editor;
                }
                if (this.item.ExplorerBar.ItemSettings.EditorComponent is IProvidesEmbeddableEditor)
                {
                    return ((IProvidesEmbeddableEditor) this.item.ExplorerBar.ItemSettings.EditorComponent).Editor;
                }
                // Reached only when no level supplied an editor directly or through a component.
                return this.item.ExplorerBar.DefaultEditor;
            }
        }

        /// <summary>
        /// When unattached, only an explicit False turns hot tracking off.
        /// </summary>
        public bool HotTracking
        {
            get
            {
                if (this.item.ExplorerBar == null)
                {
                    return (this.item.Settings.HotTracking != DefaultableBoolean.False);
                }
                switch (this.item.Settings.HotTracking)
                {
                    case DefaultableBoolean.False:
                        return false;

                    case DefaultableBoolean.True:
                        return true;
                }
                // Hot tracking defaults to on only for Button and StateButton styles; for example,
                // a Label item with Default at all levels gives false.
                bool defaultValue = (this.Style == ItemStyle.Button) || (this.Style == ItemStyle.StateButton);
                return UltraExplorerBarUtility.ResolveDefaultableBoolean(this.item.Group.ItemSettings.HotTracking, this.item.ExplorerBar.ItemSettings.HotTracking, defaultValue);
            }
        }

        /// <summary>
        /// Passes false so the enabled state is respected: a disabled item always gets no hot-track
        /// border.
        /// </summary>
        public UIElementBorderStyle HotTrackBorderStyle
        {
            get
            {
                return this.GetHotTrackBorderStyle(false);
            }
        }

        /// <summary>
        /// When unattached, Default maps to NoHighlight. When attached, the application-style value
        /// and the control settings are combined in the order given by the style resolution order.
        /// </summary>
        public ItemHotTrackStyle HotTrackStyle
        {
            get
            {
                ItemHotTrackStyle hotTrackStyle = this.item.Settings.HotTrackStyle;
                Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar explorerBar = this.item.ExplorerBar;
                if (explorerBar == null)
                {
                    if (hotTrackStyle == ItemHotTrackStyle.Default)
                    {
                        return ItemHotTrackStyle.NoHighlight;
                    }
                    return hotTrackStyle;
                }
                // The resolution order decides whether a value from the application style role
                // comes before the control settings, after them, or not at all.
                Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(explorerBar);
                ItemHotTrackStyle defaultValue = ItemHotTrackStyle.Default;
                object property;
                if (resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter)
                {
                    // The role's ItemHotTrackStyle property is used only if it really is an
                    // ItemHotTrackStyle value; anything else leaves the style value at Default.
                    property = explorerBar.ComponentRole.GetProperty("ItemHotTrackStyle");
                    if (property is ItemHotTrackStyle)
                    {
                        defaultValue = (ItemHotTrackStyle) property;
                    }
                }
                // With style-before ordering, a non-Default role value wins over every control
                // setting.
                if (resolutionOrder.UseStyleBefore && (defaultValue != ItemHotTrackStyle.Default))
                {
                    return defaultValue;
                }
                ItemHotTrackStyle controlStyle = ItemHotTrackStyle.Default;
                // Item, group and control settings are checked in that order; the first
                // non-Default value is returned.
                if (resolutionOrder.UseControlInfo)
                {
                    controlStyle = this.item.Settings.HotTrackStyle;
                    if (controlStyle == ItemHotTrackStyle.Default)
                    {
                        controlStyle = this.item.Group.ItemSettings.HotTrackStyle;
                    }
                    if (controlStyle == ItemHotTrackStyle.Default)
                    {
                        controlStyle = explorerBar.ItemSettings.HotTrackStyle;
                    }
                    if (controlStyle != ItemHotTrackStyle.Default)
                    {
                        return controlStyle;
                    }
                }
                // With style-after ordering, the role value is used only when no control setting
                // was found.
                if (resolutionOrder.UseStyleAfter && (defaultValue != ItemHotTrackStyle.Default))
                {
                    return defaultValue;
                }
                // hotTrackStyle holds the item's own setting. It can only be non-Default here when
                // control info was skipped, because otherwise the check above would already have
                // returned it.
                if (hotTrackStyle != ItemHotTrackStyle.Default)
                {
                    return hotTrackStyle;
                }
                return Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarUtility.GetDefaultItemHotTrackStyle(this.item);
            }
        }

        /// <summary>
        /// In images-only display, buttons, state buttons and vertical separators take the metrics
        /// height, and configured heights are ignored; other styles fall through to the normal
        /// chain.
        /// </summary>
        public int Height
        {
            get
            {
                if (this.item.IsDisplayingImagesOnly)
                {
                    if ((this.item.SettingsResolved.Style == ItemStyle.Button) || (this.item.SettingsResolved.Style == ItemStyle.StateButton))
                    {
                        return this.item.ExplorerBar.Metrics.Item.GetHeight(this.item);
                    }
                    if ((this.item.SettingsResolved.Style == ItemStyle.Separator) && (this.item.SettingsResolved.SeparatorStyle == SeparatorStyle.Vertical))
                    {
                        return this.item.ExplorerBar.Metrics.Item.GetHeight(this.item);
                    }
                }
                // A height of zero at a level means unset, and -1 marks that no level has supplied
                // one yet. When unattached, the height is 0.
                if (this.item.ExplorerBar != null)
                {
                    int height = this.item.Settings.Height;
                    int resolvedHeight = -1;
                    if (height != 0)
                    {
                        resolvedHeight = height;
                    }
                    height = this.item.Group.ItemSettings.Height;
                    if ((resolvedHeight == -1) && (height != 0))
                    {
                        resolvedHeight = height;
                    }
                    height = this.item.ExplorerBar.ItemSettings.Height;
                    if ((resolvedHeight == -1) && (height != 0))
                    {
                        resolvedHeight = height;
                    }
                    // With no configured height at any level, the layout metrics decide the
                    // height.
                    if (resolvedHeight == -1)
                    {
                        return this.item.ExplorerBar.Metrics.Item.GetHeight(this.item);
                    }
                    int metricsHeight = this.item.ExplorerBar.Metrics.Item.GetHeight(this.item);
                    // A configured height is raised to the metrics height when wrapped text needs
                    // more room. For example, configured 20, metrics 34, MaxLines 2 and multi-line
                    // text gives 34; with MaxLines 1 it stays 20.
                    if (((this.MaxLines > 1) && this.item.TextRequiresMultipleLines) && (resolvedHeight < metricsHeight))
                    {
                        return metricsHeight;
                    }
                    return resolvedHeight;
                }
                return 0;
            }
        }

        /// <summary>
        /// -1 means unset at every level. When unattached, the indent is always 0, even if the item
        /// sets its own Indent.
        /// </summary>
        public int Indent
        {
            get
            {
                int indent = this.item.Settings.Indent;
                if (this.item.ExplorerBar == null)
                {
                    return 0;
                }
                if (indent != -1)
                {
                    return indent;
                }
                indent = this.item.Group.ItemSettings.Indent;
                if (indent != -1)
                {
                    return indent;
                }
                indent = this.item.ExplorerBar.ItemSettings.Indent;
                if (indent != -1)
                {
                    return indent;
                }
                // With all levels unset, the metrics supply the default indentation for this item.
                return this.item.ExplorerBar.Metrics.Item.GetDefaultIndentation(this.item);
            }
        }

        /// <summary>
        /// Zero means unset. When unattached, the item's raw value is returned, zero included; when
        /// attached and all levels are zero, the result is 1.
        /// </summary>
        public int MaxLines
        {
            get
            {
                int maxLines = this.item.Settings.MaxLines;
                if (this.item.ExplorerBar == null)
                {
                    return maxLines;
                }
                if (maxLines != 0)
                {
                    return maxLines;
                }
                maxLines = this.item.Group.ItemSettings.MaxLines;
                if (maxLines != 0)
                {
                    return maxLines;
                }
                maxLines = this.item.ExplorerBar.ItemSettings.MaxLines;
                if (maxLines != 0)
                {
                    return maxLines;
                }
                return 1;
            }
        }

        /// <summary>
        /// Created on first read for this item, with the whole-area display area and the badge role
        /// name as defaults; later reads return the same instance.
        /// </summary>
        internal NotificationBadgeSettingsResolved NotificationBadgeSettingsResolved
        {
            get
            {
                if (this.notificationSettingsResolved == null)
                {
                    this.notificationSettingsResolved = new NotificationBadgeSettingsResolved(this.item) { DefaultPreferredDisplayArea = Infragistics.Win.Notifications.DisplayArea.WholeArea, DefaultUIRoleName = "ExplorerBarItemNotificationBadge" };
                }
                return this.notificationSettingsResolved;
            }
        }

        /// <summary>
        /// When unattached, only an explicit False stops image space from being reserved.
        /// </summary>
        public bool ReserveImageSpace
        {
            get
            {
                if (this.item.ExplorerBar == null)
                {
                    return (this.item.Settings.ReserveImageSpace != DefaultableBoolean.False);
                }
                // When the group style is neither LargeImagesWithText nor SmallImagesWithText,
                // this returns true before any item setting is read, so an explicit False on the
                // item has no effect there.
                if (this.item.Group != null)
                {
                    GroupStyle style = this.item.Group.SettingsResolved.Style;
                    if ((style != GroupStyle.LargeImagesWithText) && (style != GroupStyle.SmallImagesWithText))
                    {
                        return true;
                    }
                }
                switch (this.item.Settings.ReserveImageSpace)
                {
                    case DefaultableBoolean.False:
                        return false;

                    case DefaultableBoolean.True:
                        return true;
                }
                // The default is false only for label items in Outlook navigation pane style; for
                // example, a button in that style gives true.
                bool defaultValue = !this.item.ExplorerBar.IsOutlookNavigationPaneStyle || !this.item.IsLabel;
                return UltraExplorerBarUtility.ResolveDefaultableBoolean(this.item.Group.ItemSettings.ReserveImageSpace, this.item.ExplorerBar.ItemSettings.ReserveImageSpace, defaultValue);
            }
        }

        /// <summary>
        /// Tooltips default to on: unattached, only an explicit False disables them; attached, the
        /// first explicit value wins, then true.
        /// </summary>
        public bool ShowToolTips
        {
            get
            {
                if (this.item.ExplorerBar == null)
                {
                    return (this.item.Settings.ShowToolTips != DefaultableBoolean.False);
                }
                switch (this.item.Settings.ShowToolTips)
                {
                    case DefaultableBoolean.False:
                        return false;

                    case DefaultableBoolean.True:
                        return true;
                }
                return UltraExplorerBarUtility.ResolveDefaultableBoolean(this.item.Group.ItemSettings.ShowToolTips, this.item.ExplorerBar.ItemSettings.ShowToolTips, true);
            }
        }

        /// <summary>
        /// Unlike most properties, this one can return Default when attached and every level is
        /// Default; when unattached, Default maps to Always.
        /// </summary>
        public ShowInkButton ShowInkButton
        {
            get
            {
                if (this.item.ExplorerBar == null)
                {
                    if (this.item.Settings.ShowInkButton != ShowInkButton.Default)
                    {
                        return this.item.Settings.ShowInkButton;
                    }
                    return ShowInkButton.Always;
                }
                if (this.item.Settings.ShowInkButton != ShowInkButton.Default)
                {
                    return this.item.Settings.ShowInkButton;
                }
                // The group level is skipped when the item has no group, so the control-wide
                // setting is consulted next.
                if (((this.item.Group != null) && (this.item.Group.ItemSettings.ShowInkButton != ShowInkButton.Default)))
                {
                    return this.item.Group.ItemSettings.ShowInkButton;
                }
                if (this.item.ExplorerBar.ItemSettings.ShowInkButton != ShowInkButton.Default)
                {
                    return this.item.ExplorerBar.ItemSettings.ShowInkButton;
                }
                return ShowInkButton.Default;
            }
        }

        /// <summary>
        /// In both the unattached and attached paths, an unset style falls back to the shared
        /// default-style helper for this item.
        /// </summary>
        public ItemStyle Style
        {
            get
            {
                ItemStyle style = this.item.Settings.Style;
                if (this.item.ExplorerBar == null)
                {
                    if (style == ItemStyle.Default)
                    {
                        return UltraExplorerBarUtility.GetDefaultItemStyle(this.item);
                    }
                    return style;
                }
                if (style != ItemStyle.Default)
                {
                    return style;
                }
                style = this.item.Group.ItemSettings.Style;
                if (style != ItemStyle.Default)
                {
                    return style;
                }
                style = this.item.ExplorerBar.ItemSettings.Style;
                if (style != ItemStyle.Default)
                {
                    return style;
                }
                return UltraExplorerBarUtility.GetDefaultItemStyle(this.item);
            }
        }

        /// <summary>
        /// When unattached, Default maps to Horizontal.
        /// </summary>
        public SeparatorStyle SeparatorStyle
        {
            get
            {
                SeparatorStyle separatorStyle = this.item.Settings.SeparatorStyle;
                if (this.item.ExplorerBar == null)
                {
                    if (separatorStyle == SeparatorStyle.Default)
                    {
                        return SeparatorStyle.Horizontal;
                    }
                    return separatorStyle;
                }
                if (separatorStyle != SeparatorStyle.Default)
                {
                    return separatorStyle;
                }
                separatorStyle = this.item.Group.ItemSettings.SeparatorStyle;
                if (separatorStyle != SeparatorStyle.Default)
                {
                    return separatorStyle;
                }
                separatorStyle = this.item.ExplorerBar.ItemSettings.SeparatorStyle;
                if (separatorStyle != SeparatorStyle.Default)
                {
                    return separatorStyle;
                }
                // When every level is Default, separators run vertically in the image-only group
                // styles (LargeImages, SmallImages) and horizontally otherwise.
                if ((this.item.Group.SettingsResolved.Style == GroupStyle.LargeImages) || (this.item.Group.SettingsResolved.Style == GroupStyle.SmallImages))
                {
                    return SeparatorStyle.Vertical;
                }
                return SeparatorStyle.Horizontal;
            }
        }

        /// <summary>
        /// Uses the same default rule as ReserveImageSpace: false only for labels in Outlook
        /// navigation pane style.
        /// </summary>
        public bool UseDefaultImage
        {
            get
            {
                if (this.item.ExplorerBar == null)
                {
                    return (this.item.Settings.UseDefaultImage != DefaultableBoolean.False);
                }
                switch (this.item.Settings.UseDefaultImage)
                {
                    case DefaultableBoolean.False:
                        return false;

                    case DefaultableBoolean.True:
                        return true;
                }
                bool defaultValue = !this.item.ExplorerBar.IsOutlookNavigationPaneStyle || !this.item.IsLabel;
                return UltraExplorerBarUtility.ResolveDefaultableBoolean(this.item.Group.ItemSettings.UseDefaultImage, this.item.ExplorerBar.ItemSettings.UseDefaultImage, defaultValue);
            }
        }

        /// <summary>
        /// Mnemonics default to off when attached and every level is Default; when unattached, any
        /// value other than False turns them on.
        /// </summary>
        public bool UseMnemonics
        {
            get
            {
                if (this.item.ExplorerBar == null)
                {
                    return (this.item.Settings.UseMnemonics != DefaultableBoolean.False);
                }
                switch (this.item.Settings.UseMnemonics)
                {
                    case DefaultableBoolean.False:
                        return false;

                    case DefaultableBoolean.True:
                        return true;
                }
                return UltraExplorerBarUtility.ResolveDefaultableBoolean(this.item.Group.ItemSettings.UseMnemonics, this.item.ExplorerBar.ItemSettings.UseMnemonics, false);
            }
        }

        /// <summary>
        /// Passing true skips the Enabled check, so a caller can get the border a disabled item
        /// would have. With false, a disabled item gets None.
        /// </summary>
        internal UIElementBorderStyle GetHotTrackBorderStyle(bool ignoredEnabledState)
        {
            if (!this.Enabled && !ignoredEnabledState)
            {
                return UIElementBorderStyle.None;
            }
            UIElementBorderStyle hotTrackBorderStyle = this.item.Settings.HotTrackBorderStyle;
            if (this.item.ExplorerBar == null)
            {
                // When unattached, Default maps to Solid.
                if (hotTrackBorderStyle == UIElementBorderStyle.Default)
                {
                    return UIElementBorderStyle.Solid;
                }
                return hotTrackBorderStyle;
            }
            if (hotTrackBorderStyle != UIElementBorderStyle.Default)
            {
                return hotTrackBorderStyle;
            }
            hotTrackBorderStyle = this.item.Group.ItemSettings.HotTrackBorderStyle;
            if (hotTrackBorderStyle != UIElementBorderStyle.Default)
            {
                return hotTrackBorderStyle;
            }
            hotTrackBorderStyle = this.item.ExplorerBar.ItemSettings.HotTrackBorderStyle;
            if (hotTrackBorderStyle != UIElementBorderStyle.Default)
            {
                return hotTrackBorderStyle;
            }
            // With all levels Default, separators and labels never draw a hot-track border.
            if (this.item.IsSeparatorStyle || this.item.IsLabelStyle)
            {
                return UIElementBorderStyle.None;
            }
            // The XP, Office2003, Visual Studio 2005 toolbox and Office2007 view styles all fall
            // through to Solid; every other view style is handled inside this block.
            if ((!this.item.ExplorerBar.IsViewStyleXP && !this.item.ExplorerBar.IsViewStyleOffice2003) && (!this.item.ExplorerBar.IsVisualStudio2005ToolboxStyle && !this.item.ExplorerBar.IsViewStyleOffice2007))
            {
                if (this.item.ExplorerBar.IsViewStyleExplorerBar)
                {
                    return UIElementBorderStyle.None;
                }
                // A press only counts while the item is hot-tracked, so holding the left button
                // over some other item does not press this one.
                bool isLeftMouseButtonDown = this.item.IsHotTracking && this.item.ExplorerBar.IsLeftMouseButtonDown;
                // Checked state buttons and pressed buttons draw inset; for example, an unchecked
                // state button that is not under the mouse goes on to the checks below.
                if ((this.item.IsStateButtonStyle && this.item.Checked) || (this.item.IsButtonStyle && isLeftMouseButtonDown))
                {
                    return UIElementBorderStyle.InsetSoft;
                }
                // HighlightText hot tracking shows no border under the Default control style; any
                // other case in these view styles gets a raised border.
                if ((this.HotTrackStyle == ItemHotTrackStyle.HighlightText) && (this.item.ExplorerBar.Style == Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Default))
                {
                    return UIElementBorderStyle.None;
                }
                return UIElementBorderStyle.RaisedSoft;
            }
            return UIElementBorderStyle.Solid;
        }
    }
}
