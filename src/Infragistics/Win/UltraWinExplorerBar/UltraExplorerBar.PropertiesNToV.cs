using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.Reflection;

namespace Infragistics.Win.UltraWinExplorerBar
{
    #region UltraExplorerBar

    public partial class UltraExplorerBar
    {
        #region NavigationOverflowButtonAreaUIElement

        /// <summary>
        /// Gets the NavigationOverflowButtonAreaUIElement.(UltraExplorerBar.NavigationOverflowButtonAreaUIElement)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraExplorerBar_P_NavigationOverflowButtonAreaUIElement")]
        public NavigationOverflowButtonAreaUIElement NavigationOverflowButtonAreaUIElement
        {
            // Each level of the element tree may be missing, for example before the first layout,
            // and any missing level gives null.
            get
            {
                GroupAreaUIElement groupAreaElem = this.ControlUIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;
                if (groupAreaElem != null)
                {
                    NavigationAreaUIElement navAreaElem = groupAreaElem.GetDescendant(typeof(NavigationAreaUIElement)) as NavigationAreaUIElement;
                    if (navAreaElem != null)
                        return navAreaElem.GetDescendant(typeof(NavigationOverflowButtonAreaUIElement)) as NavigationOverflowButtonAreaUIElement;
                }

                return null;
            }
        }

        #endregion // NavigationOverflowButtonAreaUIElement

        #region NavigationOverflowQuickCustomizeButtonUIElement

        /// <summary>
        /// Gets the NavigationOverflowQuickCustomizeButtonUIElement.(UltraExplorerBar.NavigationOverflowQuickCustomizeButtonUIElement)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_UltraExplorerBar_P_NavigationOverflowQuickCustomizeButtonUIElement")]
        public NavigationOverflowQuickCustomizeButtonUIElement NavigationOverflowQuickCustomizeButtonUIElement
        {
            get
            {
                NavigationOverflowButtonAreaUIElement overflowButtonAreaUIElement = this.NavigationOverflowButtonAreaUIElement;
                if (overflowButtonAreaUIElement != null)
                    return overflowButtonAreaUIElement.GetDescendant(typeof(NavigationOverflowQuickCustomizeButtonUIElement)) as NavigationOverflowQuickCustomizeButtonUIElement;

                return null;
            }
        }

        #endregion // NavigationOverflowQuickCustomizeButtonUIElement

        #region NavigationSplitterAppearance

        /// <summary>
        ///  Determines the settings used to display splitters on NavigationAreaUIElement.(UltraExplorerBar.NavigationSplitterAppearance)
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_P_NavigationSplitterAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase NavigationSplitterAppearance
        {
            // The holder is created on first read and is re-pointed at the current Appearances
            // collection on every read, so it follows any replacement of that collection.
            get
            {
                if (this.navigationSplitterAppearanceHolder == null)
                {
                    this.navigationSplitterAppearanceHolder = new AppearanceHolder();
                    this.navigationSplitterAppearanceHolder.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                this.navigationSplitterAppearanceHolder.Collection = this.Appearances;

                return this.navigationSplitterAppearanceHolder.Appearance;
            }
            set
            {
                // Assigning an appearance equal to the current one is ignored only when one is
                // already set. When none is set, the assignment always goes through and raises a
                // change notification.
                if (!this.HasNavigationSplitterAppearance || value != this.navigationSplitterAppearanceHolder.Appearance)
                {
                    if (this.navigationSplitterAppearanceHolder == null)
                    {
                        this.navigationSplitterAppearanceHolder = new AppearanceHolder();
                        this.navigationSplitterAppearanceHolder.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    this.navigationSplitterAppearanceHolder.Collection = this.Appearances;
                    this.navigationSplitterAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(PropertyIds.NavigationSplitterAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the NavigationSplitterAppearance property has been set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasNavigationSplitterAppearance
        {
            get { return this.navigationSplitterAppearanceHolder != null ? this.navigationSplitterAppearanceHolder.HasAppearance : false; }
        }
        
        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeNavigationSplitterAppearance()
        {
            return this.HasNavigationSplitterAppearance && this.navigationSplitterAppearanceHolder.ShouldSerialize();
        }
        
        /// <summary>
        /// Resets the NavigationSplitterAppearance to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNavigationSplitterAppearance()
        {
            if (this.HasNavigationSplitterAppearance)
            {
                this.navigationSplitterAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.NavigationSplitterAppearance);
            }
        }
        #endregion // NavigationSplitterAppearance

        #region SaveSettingsFormat

        /// <summary>
        /// Determines the format used to save/load user level settings.
        /// </summary>
        /// <remarks>
        /// <para class="body">This property determines the format that is used to save user level settings. The default format is binary.</para>
        /// </remarks>
        [DefaultValue(SaveSettingsFormat.Binary)]
        [LocalizedDescription("LD_UltraExplorerBar_P_SaveSettingsFormat")]
        [LocalizedCategory("LC_Serialization")]
        public SaveSettingsFormat SaveSettingsFormat
        {
            // The setter does no validation and raises no change notification.
            get
            {
                return this.saveSettingsFormat;
            }
            set
            {
                this.saveSettingsFormat = value;
            }
        }

        #endregion //SaveSettingsFormat

        #region Scrollbars

        /// <summary>
        /// Returns/sets whether scrolling is allowed.
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_P_Scrollbars")]
        [LocalizedCategory("LC_Appearance")]
        public ScrollbarStyle Scrollbars
        {
            get
            {
                return this.scrollbars;
            }
            set
            {
                // The value is checked only when it differs from the current one. Enum.IsDefined
                // rejects undefined numeric casts.
                if (this.scrollbars != value)
                {
                    if (!Enum.IsDefined(typeof(ScrollbarStyle), value))
                        throw new ArgumentOutOfRangeException(SR.GetString("LE_V2_Exception_34"));

                    this.scrollbars = value;

                    // Scrollbars affect group layout, so group positions are always recomputed.
                    // Child elements are dirtied only in explorer bar style.
                    this.VisibleGroupsManager.GroupPositionsDirty = true;

                    if (this.IsExplorerBarStyle)
                        this.DirtyChildElements();

                    this.NotifyPropChange(PropertyIds.Scrollbars);

                }
            }
        }

        
        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeScrollbars()
        {
            // Automatic is the default, and ResetScrollbars restores the same value.
            return scrollbars != ScrollbarStyle.Automatic;
        }

        /// <summary>
        /// Resets the Scrollbars to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollbars()
        {
            this.Scrollbars = ScrollbarStyle.Automatic;
        }

        #endregion //Scrollbars

        #region ScrollBarLook

        /// <summary>
        /// Provides access to properties for customizing the appearance of scrollbars embedded in the UltraExplorerBar.(UltraExplorerBar.ScrollBarLook)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExplorerBar_P_ScrollBarLook")]
        public Infragistics.Win.UltraWinScrollBar.ScrollBarLook ScrollBarLook
        {
            // A disposed look is treated as missing and replaced by a new one. The new look is
            // hooked for change events and pushed to an existing scroll bar, so the bar never
            // keeps a reference to a disposed look.
            get
            {
                if (this.scrollBarLook == null || this.scrollBarLook.Disposed)
                {
                    this.scrollBarLook = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook(this.Appearances);
                    this.scrollBarLook.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

                    this.scrollBarLook.InitializeAppearances(this.Appearances);

                    if (this.scrollBar != null)
                        this.scrollBar.ScrollBarLook = this.scrollBarLook;
                }

                return this.scrollBarLook;
            }
            set
            {
                // The old look is unhooked before it is replaced, so its later changes no longer
                // reach this control. Null is accepted and simply clears the look.
                if (this.scrollBarLook == value)
                    return;

                if (this.scrollBarLook != null)
                    this.scrollBarLook.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

                this.scrollBarLook = value;

                if (this.scrollBar != null)
                    this.scrollBar.ScrollBarLook = this.scrollBarLook;

                if (this.scrollBarLook != null)
                {
                    this.scrollBarLook.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

                    this.scrollBarLook.InitializeAppearances(this.Appearances);
                }

                this.NotifyPropChange(PropertyIds.ScrollBarLook, null);
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeScrollBarLook()
        {
            return this.scrollBarLook != null && this.scrollBarLook.ShouldSerialize();
        }

        /// <summary>
        /// Resets the ScrollBarLook to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollBarLook()
        {
            // Nothing happens when no look was ever created, and the look object itself is kept
            // rather than replaced.
            if (this.scrollBarLook != null)
                this.scrollBarLook.Reset();
        }

        #endregion // ScrollBarLook

        #region SelectedGroup

        /// <summary>
        /// Returns or sets the selected group.(UltraExplorerBar.SelectedGroup)
        /// </summary>
        /// <value>
        /// An UltraExplorerBarGroup object representing the selected group.
        /// </value>
        /// <remarks>
        /// <p class="body">When the <b>Style</b> property is set <b>ExplorerBar</b> this property will always return <b>null</b>(Nothing in Visual Basic) and setting this property will result in the control throwing an <b>InvalidOperationException</b>.</p>
        /// </remarks>
        /// <seealso cref="UltraExplorerBar.Style"/>
        /// <seealso cref="UltraExplorerBarGroup"/>
        /// <seealso cref="UltraExplorerBarGroupsCollection"/>
        /// <seealso cref="UltraExplorerBarItemsCollection"/>
        /// <seealso cref="UltraExplorerBarItem"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraExplorerBarGroup SelectedGroup
        {
            // When nothing is selected, the first group is picked and stored on first read. An
            // empty Groups collection gives null.
            get
            {
                if (this.IsExplorerBarStyle)
                    return null;

                if (this.selectedGroup == null && Groups.Count > 0)
                    selectedGroup = Groups[0];

                return this.selectedGroup;
            }

            // Order matters. The style check comes first, then the argument checks, and the
            // selection change comes last. Setting the group already selected returns before
            // StopAnimation, so it does not interrupt a running animation or raise the Changing
            // event.
            set
            {
                if (this.IsExplorerBarStyle)
                    throw new System.InvalidOperationException(SR.GetString("LE_V2_Exception_35"));

                if (value == null)
                    throw new System.ArgumentException(SR.GetString("LE_V2_Exception_36"));

                UltraExplorerBarGroup newGroup = value;
                if (newGroup == null)
                    throw new System.ArgumentException(SR.GetString("LE_V2_Exception_37"));

                // The group must belong to this control and must also be in its Groups collection,
                // so a group removed from the collection is rejected even if it still points back
                // here.
                if (newGroup.ExplorerBar != this || this.Groups.IndexOf(newGroup) < 0)
                    throw new System.ArgumentException(SR.GetString("LE_V2_Exception_38"));

                if (this.SelectedGroup == value)
                    return;

                this.StopAnimation();

                CancelableGroupEventArgs e = new CancelableGroupEventArgs(newGroup, false);

                this.FireEvent(UltraExplorerBarEventIds.SelectedGroupChanging, e);

                // A handler that cancels the Changing event leaves the selection as it was and
                // raises no accessibility notification.
                if (!e.Cancel)
                {
                    // Animation runs only when it is enabled and the control is visible. A hidden
                    // control changes group at once.
                    bool animateSelect = this.AnimationEnabledResolved && this.Visible;

                    this.AnimateGroupSelection(newGroup, animateSelect);

                    AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents.Reorder, -1);
                }
            }
        }

        #endregion // SelectedGroup

        #region ShowDefaultContextMenu

        /// <summary>
        /// Determines whether the default context menu is shown.(UltraExplorerBar.ShowDefaultContextMenu)
        /// </summary>
        /// <remarks>
        /// <para class="body">Default value is <b>true</b>.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBar_P_ShowDefaultContextMenu")]
        [LocalizedCategory("LC_Behavior")]
        public bool ShowDefaultContextMenu
        {
            get
            {
                return this.showDefaultContextMenu;
            }
            set
            {
                if (value != this.showDefaultContextMenu)
                {
                    this.showDefaultContextMenu = value;
                    this.NotifyPropChange(PropertyIds.ShowDefaultContextMenu);
                }
            }
        }

        
        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeShowDefaultContextMenu()
        {
            return !this.showDefaultContextMenu;
        }

        /// <summary>
        /// Resets the ShowDefaultContextMenu to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowDefaultContextMenu()
        {
            this.ShowDefaultContextMenu = true;
        }

        #endregion // ShowDefaultContextMenu

        #region StateButtonCheckStyle

        /// <summary>
        /// Determines the check behavior of items defined for a StateButton validator. (UltraExplorerBar.StateButtonCheckStyle)
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_P_StateButtonCheckStyle")]
        [LocalizedCategory("LC_Behavior")]
        public StateButtonCheckStyle StateButtonCheckStyle
        {
            get
            {
                return this.stateButtonCheckStyle;
            }
            // Changing the check style clears every item's checked state, so earlier checks are
            // lost even when switching back.
            set
            {
                if (value != this.stateButtonCheckStyle)
                {
                    if (!Enum.IsDefined(typeof(StateButtonCheckStyle), value))
                        throw new ArgumentOutOfRangeException(SR.GetString("LE_V2_Exception_39"));

                    this.stateButtonCheckStyle = value;
                    this.NotifyPropChange(PropertyIds.StateButtonCheckStyle);

                    this.UncheckAllItems();
                    this.DirtyChildElements();
                }
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeStateButtonCheckStyle()
        {
            return stateButtonCheckStyle != StateButtonCheckStyle.DefaultForControlStyle;
        }

        /// <summary>
        /// Resets the StateButtonCheckStyle to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetStateButtonCheckStyle()
        {
            this.StateButtonCheckStyle = StateButtonCheckStyle.DefaultForControlStyle;
        }

        #endregion StateButtonCheckStyle

        #region Style

        /// <summary>
        /// Returns or sets the style of the control.(UltraExplorerBar.Style) 
        /// </summary>
        /// <value>An enum value representing the control style</value>
        [LocalizedDescription("LD_UltraExplorerBar_P_Style")]
        [LocalizedCategory("LC_Behavior")]
        public UltraExplorerBarStyle Style
        {
            get
            {
                return this.style;
            }
            // Every cached layout value that depends on Style is invalidated before the
            // notification, so listeners see consistent metrics when the change is reported.
            set
            {
                if (value != this.style)
                {
                    if (!Enum.IsDefined(typeof(UltraExplorerBarStyle), value))
                        throw new ArgumentOutOfRangeException(SR.GetString("LE_V2_Exception_40"));

                    this.style = value;

                    this.marginsResolvedDirty = true;
                    this.cachedGroupHeaderImageSizeDirty = true;
                    this.VisibleGroupsManager.VisibleGroupsDirty = true;

                    this.BumpItemHeightVersion();

                    this.VisibleItemsVersion++;

                    this.Metrics.ResetCachedMetrics();

                    this.VerifySelectableControlStyleSetting();

                    this.DirtyChildElements();

					// The VisualStudio2005Toolbox style also rebuilds the visible group list
					// straight away and marks positions and items dirty again. The root element is
					// dirtied only if it exists.
					if (value == UltraExplorerBarStyle.VisualStudio2005Toolbox)
					{
						this.VisibleGroupsManager.VisibleGroupsDirty = true;
						this.VisibleGroupsManager.VerifyVisibleGroups();
						this.VisibleGroupsManager.GroupPositionsDirty = true;
						this.VisibleItemsVersion++;

						if (this.UIElement != null)
							this.UIElement.DirtyChildElements();
					}

                    this.NotifyPropChange(PropertyIds.Style);

                    AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents.Reorder, -1);
                }
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeStyle()
        {
            return style != UltraExplorerBarStyle.ExplorerBar;
        }

        /// <summary>
        /// Resets the Style to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetStyle()
        {
            this.Style = UltraExplorerBarStyle.ExplorerBar;
        }

        #endregion // Style

        #region Text
        /// <summary>
        /// (Control Property Not Supported)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        #endregion // Text
        #region UIElement

        /// <summary>
        /// Gets the control's UIElement.(UltraExplorerBar.UIElement)
        /// </summary>
        /// <remarks>
        /// <p class="body">This member is intended for advanced user only!</p>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraExplorerBarUIElement UIElement
        {
            // The cached element is returned when present. Otherwise the value comes from
            // ControlUIElement, and this is null if that element is not an
            // UltraExplorerBarUIElement.
            get
            {
                if (this.controlUIElement != null)
                    return this.controlUIElement;

				return this.ControlUIElement as UltraExplorerBarUIElement;
            }
        }

        #endregion UIElement

        #region UseLargeGroupHeaderImages

        /// <summary>
        /// Indicates whether the group header images will be resized to 32x32.(UltraExplorerBar.UseLargeGroupHeaderImages)
        /// </summary>
        /// <remarks>
        /// <p class="body">Setting this property to a new value will cause the UltraExplorerBar to dirty its metrics and cause images to be redrawn at the new size.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBar_P_UseLargeGroupHeaderImages")]
        [LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean UseLargeGroupHeaderImages
        {
            get
            {
                return useLargeGroupHeaderImages;
            }
            set
            {
                if (value != this.useLargeGroupHeaderImages)
                {
                    this.useLargeGroupHeaderImages = value;
                    this.cachedGroupHeaderImageSizeDirty = true;
                    this.DirtyEverything(true);
                    this.NotifyPropChange(PropertyIds.UseLargeGroupHeaderImages);
                }
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeUseLargeGroupHeaderImages()
        {
            return this.useLargeGroupHeaderImages != DefaultableBoolean.Default;
        }

        /// <summary>
        /// Resets the UseLargeGroupHeaderImages to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetUseLargeGroupHeaderImages()
        {
            this.UseLargeGroupHeaderImages = DefaultableBoolean.Default;
        }

        /// <summary>
        /// Returns a boolean indicating whether to use 24x24 (false) or 32x32 (true) size images on the GroupHeader or NavigationAreaSmallImages.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseLargeGroupHeaderImagesResolved
        {
            // Default resolves to large images in explorer bar style and in Outlook navigation
            // pane style, and to small images in every other style.
            get
            {
                switch (this.UseLargeGroupHeaderImages)
                {
                    case DefaultableBoolean.Default:
                        return this.IsExplorerBarStyle ? true : this.IsOutlookNavigationPaneStyle;
                    case DefaultableBoolean.True:
                        return true;
                    case DefaultableBoolean.False:
                        return false;
                    default:
                        return false;
                }
            }
        }

        #endregion // UseLargeGroupHeaderImages

        #region UseLargeNavigationOverflowButtonImages

        /// <summary>
        /// Indicates whether to resize the Navigation area overflow button/quick customize images to 32x32.(UltraExplorerBar.UseLargeNavigationOverflowButtonImages)
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_P_UseLargeNavigationOverflowButtonImages")]
        [LocalizedCategory("LC_Appearance")]
        public bool UseLargeNavigationOverflowButtonImages
        {
            get
            {
                return this.useLargeNavigationOverflowButtonImages;
            }
            // The cached overflow and quick-customize image sizes are always invalidated. Group
            // visibility and child elements are redone only in navigation pane style.
            set
            {
                if (value != this.useLargeNavigationOverflowButtonImages)
                {
                    this.useLargeNavigationOverflowButtonImages = value;
                    this.cachedNavigationOverflowButtonImageSizeDirty = true;
                    this.cachedNavigationQuickCustomizeButtonImageSizeDirty = true;

                    if (this.IsOutlookNavigationPaneStyle)
                    {
                        this.VisibleGroupsManager.VisibleGroupsDirty = true;
                        this.DirtyChildElements();
                    }

                    this.NotifyPropChange(PropertyIds.UseLargeNavigationOverflowButtonImages);
                }
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeUseLargeNavigationOverflowButtonImages()
        {
            // The default is false, so only true is serialized.
            return this.useLargeNavigationOverflowButtonImages;
        }

        /// <summary>
        /// Resets the UseLargeNavigationOverflowButtonImages to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetUseLargeNavigationOverflowButtonImages()
        {
            this.UseLargeNavigationOverflowButtonImages = false;
        }

        #endregion // UseLargeNavigationOverflowButtonImages

        #region ViewStyle

        /// <summary>
        /// Returns or sets the style that is applied to the UltraExplorerBar.(UltraExplorerBar.ViewStyle)
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBar_P_ViewStyle")]
        [LocalizedCategory("LC_Appearance")]
        public UltraExplorerBarViewStyle ViewStyle
        {
            get
            {
                return this.viewStyle;
            }
            // An undefined value throws InvalidEnumArgumentException, unlike the other enum
            // setters here, which throw ArgumentOutOfRangeException.
            set
            {
                if (value != this.viewStyle)
                {
                    if (!Enum.IsDefined(typeof(UltraExplorerBarViewStyle), value))
                        throw new System.ComponentModel.
                            InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_41"));

                    this.viewStyle = value;

                    this.VisibleGroupsManager.VisibleGroupsDirty = true;
                    this.BumpItemHeightVersion();

                    this.Metrics.ResetCachedMetrics();

                    this.SetScrollBarStyle();

                    this.DirtyChildElements();

                    this.NotifyPropChange(PropertyIds.ViewStyle);
                }
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected internal bool ShouldSerializeViewStyle()
        {
            return viewStyle != UltraExplorerBarViewStyle.Default;
        }

        /// <summary>
        /// Resets the ViewStyle to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetViewStyle()
        {
            this.ViewStyle = UltraExplorerBarViewStyle.Default;
        }

        /// <summary>
        /// Returns a resolved <see cref="UltraExplorerBarViewStyle"/>.
        /// </summary>
        /// <returns>A <see cref="UltraExplorerBarViewStyle"/>.</returns>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraExplorerBarViewStyle ViewStyleResolved
        {
            // The order of the checks decides precedence. An application style applied before the
            // control's own setting wins, then the control's ViewStyle, then an application style
            // applied after it. If all three still give Default, the value comes from Style.
            get
            {
                ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this);
                Infragistics.Win.AppStyling.ViewStyle controlAppViewStyle = this.ComponentRole.ViewStyle;

                UltraExplorerBarViewStyle resolvedViewStyle = UltraExplorerBarViewStyle.Default;

                //Check AppStyling Info first
                if (roi.UseStyleBefore)
                    resolvedViewStyle = this.ControlViewStyleFromAppViewStyle(controlAppViewStyle);

                if (this.ViewStyle != UltraExplorerBarViewStyle.Default && resolvedViewStyle == UltraExplorerBarViewStyle.Default && roi.UseControlInfo)
                    resolvedViewStyle = this.ViewStyle;

                if (resolvedViewStyle == UltraExplorerBarViewStyle.Default && roi.UseStyleAfter)
                    resolvedViewStyle = this.ControlViewStyleFromAppViewStyle(controlAppViewStyle);


                if (resolvedViewStyle == UltraExplorerBarViewStyle.Default)
                {
                    switch (this.Style)
                    {
                        case UltraExplorerBarStyle.ExplorerBar:
                            { return UltraExplorerBarViewStyle.XPExplorerBar; }
                        case UltraExplorerBarStyle.Listbar:
                        case UltraExplorerBarStyle.Toolbox:
                            { return UltraExplorerBarViewStyle.XP; }
                        case UltraExplorerBarStyle.OutlookNavigationPane:
                            { return UltraExplorerBarViewStyle.Office2003; }
                        case UltraExplorerBarStyle.VisualStudio2005Toolbox:
                            { return UltraExplorerBarViewStyle.VisualStudio2005; }
                    }
                }

                // This covers any Style value the switch above does not list, so the resolved view
                // style is never Default.
                if (resolvedViewStyle == UltraExplorerBarViewStyle.Default)
                    resolvedViewStyle = UltraExplorerBarViewStyle.XPExplorerBar;


                return resolvedViewStyle;
            }
        }

        #endregion // ViewStyle

        #region Navigation pane expansion and selection (Style==OutlookNavigationPane)

        #region NavigationPaneExpansionMode

        /// <summary>
        /// Indicates whether the Outlook navigation pane can be expanded and collapsed.(UltraExplorerBar.NavigationPaneExpansionMode)
        /// </summary>
        /// <value>
        /// A value from the NavigationPaneExpansionMode enumeration.
        /// </value>
        /// <remarks>
        /// <para class="body">The NavigationPaneExpansionMode property determines whether the user can expand and collapse the Outlook navigation pane. If set to <b>None</b>, then the Outlook navigation pane is put into its expanded state (<see cref="UltraExplorerBar.NavigationPaneExpandedState">NavigationPaneExpandedState</see>).</para>
        /// <para class="body"><b>None</b> - The Outlook navigation pane cannot expand or collapse.</para>
        /// <para class="body"><b>OnButtonClick</b> - A button appears on the Outlook navigation pane, which can be clicked by the user to expand or collapse it.</para>
        /// <para class="body"><b>OnAreaDoubleClick</b> - Double-clicking the Outlook navigation pane expands and collapses it.</para>
        /// <para class="body"><b>OnButtonClickOrAreaDoubleClick</b> - This provides access to both techniques for expanding and collapsing the Outlook navigation pane.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBar_P_NavigationPaneExpansionMode")]
        [LocalizedCategory("LC_Behavior")]
        public NavigationPaneExpansionMode NavigationPaneExpansionMode
        {
            get
            {
                return this.navigationPaneExpansionMode;
            }
            // During initialization a mode of None does not force the pane open, so a serialized
            // Collapsed state loaded in the same block is kept.
            set
            {
                if (value != this.navigationPaneExpansionMode)
                {
                    this.navigationPaneExpansionMode = value;

                    if (this.IsInitializing == false)
                    {
                        // A pane that can no longer be expanded or collapsed is put into the
                        // expanded state, so it cannot stay stuck collapsed.
                        if (this.navigationPaneExpansionMode == NavigationPaneExpansionMode.None)
                            this.NavigationPaneExpandedState = NavigationPaneExpandedState.Expanded;
                    }

                    this.NotifyPropChange(PropertyIds.NavigationPaneExpansionMode);
                }
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeNavigationPaneExpansionMode()
        {
            return this.navigationPaneExpansionMode != defaultNavigationPaneExpansionMode;
        }

        /// <summary>
        /// Resets the NavigationPaneExpansionMode to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNavigationPaneExpansionMode()
        {
            this.NavigationPaneExpansionMode = defaultNavigationPaneExpansionMode;
        }

        /// <summary>
        /// Indicates whether the navigation pane expansion button should be visible in Outlook Navigation Pane Style.
        /// </summary>
        internal bool NavigationPaneExpansionButtonVisibleResolved
        {
            get
            {
                // The mode is treated as flags. Any mode that includes the OnButtonClick bit shows
                // the button, including the combined button-or-double-click mode.
                if (this.Style == UltraExplorerBarStyle.OutlookNavigationPane)
                    return (this.NavigationPaneExpansionMode & NavigationPaneExpansionMode.OnButtonClick) == NavigationPaneExpansionMode.OnButtonClick;

                return false;
            }
        }
        #endregion //[NavigationPaneExpansionMode]

        #region NavigationPaneExpandedState

        /// <summary>
        /// Indicates whether the Outlook navigation pane displays as collapsed or expanded.(UltraExplorerBar.NavigationPaneExpandedState)
        /// </summary>
        /// <value>
        /// A value from the NavigationPaneExpandedState enumeration.
        /// </value>
        /// <remarks>
        /// <para class="body"><b>Expanded</b> - Indicates the Outlook navigation pane should display in its expanded state. Setting the <see cref="UltraExplorerBar.NavigationPaneExpansionMode"/> property to None will display the Outlook navigation pane in its expanded state.</para>
        /// <para class="body"><b>Collapsed</b> - Indicates the Outlook navigation pane should display in its collapsed state.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBar_P_NavigationPaneExpandedState")]
        [LocalizedCategory("LC_Behavior")]
        public NavigationPaneExpandedState NavigationPaneExpandedState
        {
            get
            {
                return this.navigationPaneExpandedState;
            }
            // In Outlook navigation pane style, once initialization is over, the expansion manager
            // does the work. The field is written here only when ExpandNavigationPane returns
            // false; when it returns true, the field is left as it was by this setter. Outside
            // that style, or during initialization, the value is just stored.
            set
            {
                if (value != this.navigationPaneExpandedState)
                {
                    if (this.IsInitializing == false && this.IsOutlookNavigationPaneStyle)
                    {
                        bool expanded = this.NavigationPaneExpansionManager.ExpandNavigationPane(value == NavigationPaneExpandedState.Expanded);

                        if (expanded == false)
                            this.navigationPaneExpandedState = value;
                    }
                    else
                        this.navigationPaneExpandedState = value;

                    // The change is announced even when the expansion manager handled it and the
                    // field was not written here.
                    this.NotifyPropChange(PropertyIds.NavigationPaneExpandedState);
                }
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeNavigationPaneExpandedState()
        {
            return this.navigationPaneExpandedState != defaultNavigationPaneExpandedState;
        }

        /// <summary>
        /// Resets the NavigationPaneExpandedState to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNavigationPaneExpandedState()
        {
            this.NavigationPaneExpandedState = defaultNavigationPaneExpandedState;
        }

        /// <summary>
        /// Indicates whether the navigation pane is collapsed
        /// </summary>
        internal bool IsNavigationPaneCollapsed
        {
            // Only a navigation-pane-style control whose expansion mode is not None can report
            // collapsed. Any other setup gives false, whatever state is stored.
            get
            {
                if (this.Style == UltraExplorerBarStyle.OutlookNavigationPane &&
                    this.NavigationPaneExpansionMode != NavigationPaneExpansionMode.None)
                    return this.NavigationPaneExpandedState == NavigationPaneExpandedState.Collapsed;

                return false;
            }
        }

        #endregion //[NavigationPaneExpandedState]

        #region NavigationPaneExpansionThreshold

        /// <summary>
        /// Gets/sets the expansion threshold of the Outlook NavigationPane when it is collapsed.(UltraExplorerBar.NavigationPaneExpansionThreshold)
        /// </summary>
        /// <remarks>
        /// <para class="body">Value may not be negative. If zero, twice the collapsed width of the navigation pane is used.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBar_P_NavigationPaneExpansionThreshold")]
        [LocalizedCategory("LC_Behavior")]
        public int NavigationPaneExpansionThreshold
        {
            get
            {
                return this.navigationPaneExpansionThreshold;
            }
            // A negative value throws, and zero is allowed because it means the derived default.
            // The check is skipped when the value is unchanged.
            set
            {
                if (value != this.navigationPaneExpansionThreshold)
                {
                    if (value < 0)
                        throw new Exception(SR.GetString("UltraExplorerBar_Exception_NavigationPaneExpansionThreshold"));

                    this.navigationPaneExpansionThreshold = value;

                    this.NotifyPropChange(PropertyIds.NavigationPaneExpansionThreshold);
                }
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeNavigationPaneExpansionThreshold()
        {
            return this.navigationPaneExpansionThreshold != defaultNavigationPaneExpansionThreshold;
        }

        /// <summary>
        /// Resets the NavigationPaneExpansionThreshold to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNavigationPaneExpansionThreshold()
        {
            this.NavigationPaneExpansionThreshold = defaultNavigationPaneExpansionThreshold;
        }
        /// <summary>
        /// Returns the resolved NavigationPaneExpansionThreshold.
        /// </summary>
        /// <remarks>
        /// If <see cref="UltraExplorerBar.NavigationPaneExpansionThreshold"/> is not set (0), twice the collapsed width is returned;
        /// otherwise the user-defined value.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int NavigationPaneExpansionThresholdResolved
        {
            // Zero or less means unset, so the threshold falls back to twice the collapsed width;
            // for example a collapsed width of 30 gives 60, while a set value of 100 is returned
            // unchanged.
            get
            {
                int threshold = this.NavigationPaneExpansionThreshold;

                // The default threshold is twice the collapsed width
                return threshold > 0 ? threshold : this.NavigationPaneExpansionManager.CollapsedWidth * 2;
            }
        }

        /// <summary>
        /// Returns the collapsed width of the navigation pane.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int NavigationPaneCollapsedWidth
        {
            get
            {
                return this.NavigationPaneExpansionManager.CollapsedWidth;
            }
        }

        #endregion //[NavigationPaneExpansionThreshold]

        #region NavigationPaneFlyoutMinimumSize

        /// <summary>
        /// Defines the smallest size of the expanded Outlook navigation pane when the <b>NavigationPaneExpandedState</b> is <b>Collapsed</b>.(UltraExplorerBar.NavigationPaneFlyoutMinimumSize)
        /// </summary>
        /// <remarks>
        /// <i>(Width and Height).</i>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBar_P_NavigationPaneFlyoutMinimumSize")]
        [LocalizedCategory("LC_Behavior")]
        public System.Drawing.Size NavigationPaneFlyoutMinimumSize
        {
            get
            {
                return this.navigationPaneFlyoutMinimumSize;
            }
            // No range check is made. Zero or negative dimensions are stored and are treated as
            // unset when the size is resolved.
            set
            {
                if (value != this.navigationPaneFlyoutMinimumSize)
                {
                    this.navigationPaneFlyoutMinimumSize = value;
                    this.NotifyPropChange(PropertyIds.NavigationPaneFlyoutMinimumSize);
                }
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeNavigationPaneFlyoutMinimumSize()
        {
            // An empty size (0, 0) counts as the default, so a size such as (0, 200) is still
            // serialized.
            return !this.navigationPaneFlyoutMinimumSize.IsEmpty;
        }

        /// <summary>
        /// Resets the NavigationPaneFlyoutMinimumSize to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNavigationPaneFlyoutMinimumSize()
        {
            this.NavigationPaneFlyoutMinimumSize = System.Drawing.Size.Empty;
        }

        /// <summary>
        /// Returns the resolved NavigationPaneFlyoutMinimumSize.
        /// </summary>
        /// <value>
        /// For each dimension that is not set: Width = twice the collapsed width and Height = CurrentGroupAreaHeight; otherwise, the user-specified <see cref="UltraExplorerBar.NavigationPaneFlyoutMinimumSize"/> value.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Size NavigationPaneFlyoutMinimumSizeResolved
        {
            // Each dimension resolves on its own: a width or height of zero or less takes its
            // fallback and the other keeps the set value. With a collapsed width of 30 and a group
            // area height of 400, a setting of (0, 250) resolves to (60, 250).
            get
            {
                System.Drawing.Size size = this.NavigationPaneFlyoutMinimumSize;

                return new System.Drawing.Size(
                    size.Width <= 0 ? this.NavigationPaneExpansionManager.CollapsedWidth * 2 : size.Width,
                    size.Height <= 0 ? this.Metrics.NavigationPane.CurrentGroupAreaHeight : size.Height);
            }
        }

        #endregion //[NavigationPaneFlyoutMinimumSize]

        #region NavigationPaneFlyoutMaximumSize

        /// <summary>
        /// Defines the maximum size of the expanded Outlook navigation pane when the <b>NavigationPaneExpandedState</b> is <b>Collapsed</b>.(UltraExplorerBar.NavigationPaneFlyoutMaximumSize)
        /// </summary>
        /// <remarks>
        /// <i>(Width and Height)</i>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBar_P_NavigationPaneFlyoutMaximumSize")]
        [LocalizedCategory("LC_Behavior")]
        public System.Drawing.Size NavigationPaneFlyoutMaximumSize
        {
            get
            {
                return this.navigationPaneFlyoutMaximumSize;
            }
            set
            {
                if (value != this.navigationPaneFlyoutMaximumSize)
                {
                    this.navigationPaneFlyoutMaximumSize = value;
                    this.NotifyPropChange(PropertyIds.NavigationPaneFlyoutMaximumSize);
                }
            }
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeNavigationPaneFlyoutMaximumSize()
        {
            return !this.navigationPaneFlyoutMaximumSize.IsEmpty;
        }

        /// <summary>
        /// Resets the NavigationPaneFlyoutMaximumSize to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNavigationPaneFlyoutMaximumSize()
        {
            this.NavigationPaneFlyoutMaximumSize = System.Drawing.Size.Empty;
        }

        /// <summary>
        /// Returns the resolved NavigationPaneFlyoutMaximumSize.
        /// </summary>
        /// <value>
        /// For each dimension that is not set: Width = 32767 and Height = Height of the UltraExplorerBar; otherwise, the user-specified <see cref="UltraExplorerBar.NavigationPaneFlyoutMaximumSize"/> value.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Size NavigationPaneFlyoutMaximumSizeResolved
        {
            // A width of zero or less resolves to 32767, the largest value a signed 16-bit number
            // can hold, and a height of zero or less resolves to the control's current Height. A
            // setting of (500, 0) on a control 600 high resolves to (500, 600).
            get
            {
                System.Drawing.Size size = this.NavigationPaneFlyoutMaximumSize;

                return new System.Drawing.Size(
                    size.Width <= 0 ? 32767 : size.Width,
                    size.Height <= 0 ? this.Height : size.Height);
            }
        }

        #endregion //[NavigationPaneFlyoutMaximumSize]

        #region NavigationPaneFlyoutSize

        /// <summary>
        /// Gets/Sets the size of the expanded Outlook NavigationPane when it is collapsed.(UltraExplorerBar.NavigationPaneFlyoutSize)
        /// </summary>
        /// <remarks>
        /// <p class="body"><i>(Width and Height)</i>.</p>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBar_P_NavigationPaneFlyoutSize")]
        [LocalizedCategory("LC_Behavior")]
        public System.Drawing.Size NavigationPaneFlyoutSize
        {
            get
            {
                return this.navigationPaneFlyoutSize;
            }
            set
            {
                if (value != this.navigationPaneFlyoutSize)
                {
                    this.navigationPaneFlyoutSize = value;
                    this.NotifyPropChange(PropertyIds.NavigationPaneFlyoutSize);
                }
            }
        }

        /// <summary>
        /// Resets the NavigationPaneFlyoutSize to its default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void ResetNavigationPaneFlyoutSize()
        {
            // This reset is protected, unlike the public resets of the other fly-out sizes.
            this.NavigationPaneFlyoutSize = System.Drawing.Size.Empty;
        }

        /// <summary>
        /// Used by the designer serialization.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeNavigationPaneFlyoutSize()
        {
            return !this.navigationPaneFlyoutSize.IsEmpty;
        }

        #endregion //[NavigationPaneFlyoutSize]

        #endregion // Navigation pane expansion and selection (Style==OutlookNavigationPane)
    }

    #endregion // UltraExplorerBar
}
