using System;
using System.Drawing;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.Layout;

using System.Windows.Forms;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Notifications;
using Infragistics.Win.AppStyling.Runtime;using System.Security.Permissions;

namespace Infragistics.Win.UltraWinTabControl
{
    #region UltraTabControlBase Class


    /// <summary>
    /// The UltraTabControlBase class is the base class for both UltraTabControl and UltraTabPageControl. It includes code and properties common to both of these classes.
    /// </summary>
    public abstract partial class UltraTabControlBase : UltraControlBase, IImageListProvider, ISupportInitialize, INotificationBadgeSettingsOwner
    {
        #region NewTabButtonLocation
        /// <summary>
        /// Determines the position of the new tab button.
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraWinTabs.NewTabButtonLocation"/>
        /// <seealso cref="ShowNewTabButtonWithoutTabs"/>		
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraTabControlBase_P_NewTabButtonLocation")]
        [DefaultValue(NewTabButtonLocation.None)]
        public NewTabButtonLocation NewTabButtonLocation
        {
            get
            {
                return this.newTabButtonLocation;
            }
            set
            {
                // Changed values alone are validated and notified. Assigning the current value is
                // silently ignored and raises no property change.
                if (this.NewTabButtonLocation != value)
                {
                    // Casting any int to an enum compiles, so undefined values are rejected here
                    // rather than stored.
                    if (!(Enum.IsDefined(typeof(NewTabButtonLocation), value)))
                        throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_8"), (int)value, typeof(NewTabButtonLocation));

                    this.newTabButtonLocation = value;

                    this.NotifyPropChange(UltraTabControlPropertyId.NewTabButtonLocation);
                }
            }
        }
        #endregion NewTabButtonLocation

        #region ShowNewTabButtonWithoutTabs

        /// <summary>
        /// Indicates whether the new tab button is displayed if there are no tabs.
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraWinTabs.NewTabButtonLocation"/>
        /// <seealso cref="NewTabButtonLocation"/>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraTabControlBase_P_ShowNewTabButtonWithoutTabs")]
        [DefaultValue(false)]
        public bool ShowNewTabButtonWithoutTabs
        {
            get
            {
                return this.showNewTabButtonWithoutTabs;
            }
            set
            {
                if (this.showNewTabButtonWithoutTabs != value)
                {
                    this.showNewTabButtonWithoutTabs = value;
                    // Any bool is valid, so no validation is needed; only a real change is stored
                    // and notified.
                    this.NotifyPropChange(UltraTabControlPropertyId.ShowNewTabButtonWithoutTabs);
                }
            }
        }
        #endregion //ShowNewTabButtonWithoutTabs

        #region ShowTabListButton

        /// <summary>
        /// Gets/sets a value indicating whether to show a tab list button which can be used to 
        /// display the list of tabs in the tab selection menu. The default value of <b>UltraTabControl.ShowTabListButton</b> is <b>False</b>.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraTabControlBase_P_ShowTabListButton")]
        public DefaultableBoolean ShowTabListButton
        {
            get
            {
                return this.showTabListButton;
            }
            set
            {
                if (this.showTabListButton != value)
                {
                    // DefaultableBoolean has three states; Default is the unset state and is not
                    // serialized.
                    if (!(Enum.IsDefined(typeof(DefaultableBoolean), value)))
                        throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_8"), (int)value,
                                                               typeof(DefaultableBoolean));

                    this.showTabListButton = value;

                    this.NotifyPropChange(UltraTabControlPropertyId.ShowTabListButton);
                }
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeShowTabListButton()
        {
            // Only an explicit True or False is written by the designer. Default is left out, and
            // ShowTabListButtonResolved then decides.
            return (this.ShowTabListButton != DefaultableBoolean.Default);
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowTabListButton()
        {
            // Going through the property setter keeps validation and the change notification in
            // one place.
            this.ShowTabListButton = DefaultableBoolean.Default;
        }

        /// <summary>
        /// Resolves the value of the UltraTabControl.ShowTabListButton property
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowTabListButtonResolved
        {
            get
            {
                // An explicit True or False always wins. With Default, the tab list button shows
                // only when the resolved view style is VisualStudio2005. Example:
                // ShowTabListButton Default with ViewStyle VisualStudio2005 resolves to true; with
                // Standard it resolves to false.
                if (this.ShouldSerializeShowTabListButton())
                    return this.ShowTabListButton == DefaultableBoolean.True;
                else
                    return this.ViewStyleResolved == ViewStyle.VisualStudio2005;
                        
            }
        }

        #endregion //ShowTabListButton

        #region ShowToolTips

        /// <summary>
        /// Indicates whether to display tooltips for the tabs in the tab area.
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraTabControlBase_P_ShowToolTips")]
        public bool ShowToolTips
        {
            get
            {
                return this.showToolTips;
            }
            set
            {
                if (value != this.showToolTips)
                {
                    // Stored and notified only when the value changes; ShouldSerializeShowToolTips
                    // treats false as the non-default state.
                    this.showToolTips = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.ShowToolTips);
                }
            }
        }

        /// <summary>
        /// Returns true if the property has been configured to not show tooltips (ShowToolTips = false).
        /// </summary>
        protected bool ShouldSerializeShowToolTips()
        {
            // The default is true, so only an explicit false is written by the designer.
            // ResetShowToolTips must restore the same true value.
            return showToolTips != true;
        }

        /// <summary>
        /// Resets the <b>ShowToolTips</b> property to its default value of <b>true</b>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowToolTips()
        {
            this.ShowToolTips = true;
        }

        #endregion ShowToolTips

        #region SpaceAfterTabs

        /// <summary>
        /// The amount of space, in pixels, between each tab.
        /// </summary>
        /// <seealso cref="Infragistics.Win.DefaultableInteger"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_SpaceAfterTabs")]
        [DefaultValue(typeof(DefaultableInteger), "")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DefaultableInteger SpaceAfterTabs
        {
            get
            {
                return this.spaceAfterTabs;
            }
            set
            {
                if (this.SpaceAfterTabs != value)
                {
                    // The cast reads the integer the DefaultableInteger holds. Negative spacing is
                    // rejected. The check runs after the equality test, so reassigning the current
                    // value never throws.
                    if ((int)value < 0)
                    {
                        throw new System.ArgumentOutOfRangeException();
                    }

                    this.spaceAfterTabs = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.SpaceAfterTabs);
                }
            }
        }
        #endregion SpaceAfterTabs

        #region SpaceBeforeTabs

        /// <summary>
        /// The amount of space, in pixels, between the first tab and the edge of the control, or window element, containing the tabs.
        /// </summary>
        /// <seealso cref="Infragistics.Win.DefaultableInteger"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_SpaceBeforeTabs")]
        [DefaultValue(typeof(DefaultableInteger), "")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DefaultableInteger SpaceBeforeTabs
        {
            get
            {
                return this.spaceBeforeTabs;
            }
            set
            {
                if (this.SpaceBeforeTabs != value)
                {
                    // Same rule as SpaceAfterTabs: negative spacing is rejected, and only for a
                    // value that differs from the current one.
                    if ((int)value < 0)
                    {
                        throw new System.ArgumentOutOfRangeException();
                    }

                    this.spaceBeforeTabs = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.SpaceBeforeTabs);
                }
            }
        }
        #endregion SpaceBeforeTabs

        #region Style

        /// <summary>
        /// Determines whether the control is a regular control, or contains no tab scrolling or tab image functionality. (See remarks)
        /// </summary>
        /// <value>The Style property determines how the control will behave. The Default property value (constant) is UltraTabControlStyle.Default, which uses the default standard mode of the control.</value>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraTabControlBase_P_Style")]
        public UltraTabControlStyle Style
        {
            get
            {
                return this.style;
            }
            set
            {
                if (value != this.style)
                {
                    if (!Enum.IsDefined(typeof(UltraTabControlStyle), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(UltraTabControlStyle));

                    this.style = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.Style);
                }
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeStyle()
        {
            return (this.style != UltraTabControlStyle.Default);
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetStyle()
        {
            this.Style = UltraTabControlStyle.Default;
        }

        /// <summary>
        /// Resolved Style property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraTabControlStyle StyleResolved
        {
            get
            {
                UltraTabControlStyle propVal = this.Style;

                // Button, Invisible and Wizard are returned as set and never go through the style
                // cache. AreTabsDisplayed treats the same three values as tab-less, so the two
                // lists must stay in step.
                switch (propVal)
                {
                    case UltraTabControlStyle.Button:
                    case UltraTabControlStyle.Invisible:
                    case UltraTabControlStyle.Wizard:
                        return propVal;
                }

                object resolvedPropVal;
                // Every other Style value is resolved through the style cache.
                // DefaultStyleForCurrentViewStyle is the candidate passed last, after the explicit
                // Style and the Default marker.
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.Style, out resolvedPropVal))
                    resolvedPropVal = StyleUtils.CachePropertyValue(
                        this,
                        StyleUtils.CachedProperty.Style,
                        this.Style,
                        UltraTabControlStyle.Default,
                        this.DefaultStyleForCurrentViewStyle);

                return (UltraTabControlStyle) resolvedPropVal;
            }
        }
        #endregion Style

        #region TabButtonStyle

        /// <summary>
        /// Determines the appearance of the close buttons and navigation buttons for tabs.
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility"/>
        /// <seealso cref="Infragistics.Win.UltraWinTabs.TabCloseButtonAlignment"/>
        /// <seealso cref="Infragistics.Win.UltraWinTabs.UIElementButtonStyle"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabButtonStyle")]
        public UIElementButtonStyle TabButtonStyle
        {
            get
            {
                return this.tabButtonStyle;
            }
            set
            {
                if (value != this.tabButtonStyle)
                {
                    if (!Enum.IsDefined(typeof(UIElementButtonStyle), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(UIElementButtonStyle));

                    this.tabButtonStyle = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.TabButtonStyle);
                }
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeTabButtonStyle()
        {
            return (this.tabButtonStyle != UIElementButtonStyle.Default);
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabButtonStyle()
        {
            this.TabButtonStyle = UIElementButtonStyle.Default;
        }
        #endregion TabButtonStyle

        #region TabCloseButtonAlignment

        /// <summary>
        /// The alignment of the close button inside the tab. 
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraWinTabs.TabCloseButtonVisibility"/>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabCloseButtonAlignment")]
        public TabCloseButtonAlignment TabCloseButtonAlignment
        {
            get
            {
                return this.tabCloseButtonAlignment;
            }
            set
            {
                // Returning early for an equal value means it is neither validated nor notified,
                // matching the other setters.
                if (this.tabCloseButtonAlignment == value)
                    return;

                if (!Enum.IsDefined(typeof(TabCloseButtonAlignment), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(TabCloseButtonAlignment));

                this.tabCloseButtonAlignment = value;
                this.NotifyPropChange(UltraTabControlPropertyId.TabCloseButtonAlignment);
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        public bool ShouldSerializeTabCloseButtonAlignment()
        {
            return this.tabCloseButtonAlignment != TabCloseButtonAlignment.Default;
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabCloseButtonAlignment()
        {
            this.TabCloseButtonAlignment = TabCloseButtonAlignment.Default;
        }
        #endregion TabCloseButtonAlignment

        #region TabCloseButtonVisibility

        /// <summary>
        /// Determines when the close button is visible.
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraWinTabs.TabCloseButtonAlignment"/>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabCloseButtonVisibility")]
        public TabCloseButtonVisibility TabCloseButtonVisibility
        {
            get
            {
                return this.tabCloseButtonVisibility;
            }
            set
            {
                // Equal values return early, before validation and notification.
                if (this.tabCloseButtonVisibility == value)
                    return;

                if (!Enum.IsDefined(typeof(TabCloseButtonVisibility), value))
                    throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(TabCloseButtonVisibility));

                this.tabCloseButtonVisibility = value;
                this.NotifyPropChange(UltraTabControlPropertyId.TabCloseButtonVisibility);
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        public bool ShouldSerializeTabCloseButtonVisibility()
        {
            return this.tabCloseButtonVisibility != TabCloseButtonVisibility.Default;
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabCloseButtonVisibility()
        {
            this.TabCloseButtonVisibility = TabCloseButtonVisibility.Default;
        }
        #endregion TabCloseButtonVisibility

        #region TabHeaderAreaAppearance

        /// <summary>
        /// Determines the visual attributes of the Tab Header Area.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabHeaderAreaAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase TabHeaderAreaAppearance
        {
            get
            {
                // The holder is created lazily on first read. Its SubObjectPropChanged is hooked
                // up at once, so edits made inside the appearance reach
                // SubObjectPropChangeHandler.
                if (null == this.tabHeaderAreaAppearanceHolder)
                {
                    this.tabHeaderAreaAppearanceHolder = new AppearanceHolder();

                    // Hook up notifications
                    this.tabHeaderAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // Collection is reassigned on every read, so the holder always works against the
                // control's current Appearances collection.
                this.tabHeaderAreaAppearanceHolder.Collection = this.Appearances;

                return this.tabHeaderAreaAppearanceHolder.Appearance;
            }
            set
            {
                // The setter proceeds when no holder exists yet, when the holder holds no
                // appearance, or when a different appearance is assigned. Reassigning the
                // appearance already held is therefore a no-op.
                if (null == this.tabHeaderAreaAppearanceHolder ||
                    false == this.tabHeaderAreaAppearanceHolder.HasAppearance ||
                    value != this.tabHeaderAreaAppearanceHolder.Appearance)
                {
                    // The holder may still be missing here, because a null holder is one of the
                    // conditions that lead into this block.
                    if (null == this.tabHeaderAreaAppearanceHolder)
                    {
                        this.tabHeaderAreaAppearanceHolder = new AppearanceHolder();

                        // Hook up notifications
                        this.tabHeaderAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // Set our collection
                    this.tabHeaderAreaAppearanceHolder.Collection = this.Appearances;

                    // Collection is set before Appearance, so the appearance is assigned against
                    // this control's Appearances.
                    this.tabHeaderAreaAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.TabHeaderAreaAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the tab scroll area appearance contains non-default values and therefore
        /// requires serialization.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasTabHeaderAreaAppearance
        {
            get { return null != this.tabHeaderAreaAppearanceHolder && this.tabHeaderAreaAppearanceHolder.HasAppearance; }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeTabHeaderAreaAppearance()
        {
            // The && order matters: the holder is dereferenced only after
            // HasTabHeaderAreaAppearance has shown it exists.
            return this.HasTabHeaderAreaAppearance && this.tabHeaderAreaAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabHeaderAreaAppearance()
        {
            // A reset notifies only when an appearance was actually present. With no holder or no
            // appearance, nothing happens.
            if (this.HasTabHeaderAreaAppearance)
            {
                this.tabHeaderAreaAppearanceHolder.Reset();
                this.NotifyPropChange(UltraTabControlPropertyId.TabHeaderAreaAppearance);
            }
        }

        #endregion TabHeaderAreaAppearance

        #region TabLayoutStyle

        /// <summary>
        /// Determines how the tabs and tab buttons are laid out within the control.
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraWinTabs.TabLayoutStyle"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabLayoutStyle")]
        public TabLayoutStyle TabLayoutStyle
        {
            get
            {
                return this.tabLayoutStyle;
            }
            set
            {
                if (value != this.tabLayoutStyle)
                {
                    if (!Enum.IsDefined(typeof(TabLayoutStyle), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(TabLayoutStyle));

                    this.tabLayoutStyle = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.TabLayoutStyle);
                }
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeTabLayoutStyle()
        {
            // TabLayoutStyle has no Default member in use here. SingleRowAutoSize is the default,
            // and this check and ResetTabLayoutStyle must name the same value.
            return (this.tabLayoutStyle != TabLayoutStyle.SingleRowAutoSize);
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabLayoutStyle()
        {
            this.TabLayoutStyle = TabLayoutStyle.SingleRowAutoSize;
        }
        #endregion TabLayoutStyle

        #region TabListButtonAppearance

        /// <summary>
        /// Determines the visual attributes of the tab list button.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_UltraTabControlBase_P_ScrollButtonAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase TabListButtonAppearance
        {
            get
            {
                if (null == this.tabListButtonAppearanceHolder)
                {
                    // Created lazily on first read and wired to SubObjectPropChangeHandler like
                    // the header area holder.
                    this.tabListButtonAppearanceHolder = new AppearanceHolder();

                    // Hook up notifications
                    this.tabListButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                this.tabListButtonAppearanceHolder.Collection = this.Appearances;

                return this.tabListButtonAppearanceHolder.Appearance;
            }
            set
            {
                // The object casts make this a reference comparison, so an appearance that merely
                // looks equal still counts as a change.
                if (null == this.tabListButtonAppearanceHolder ||
                    false == this.tabListButtonAppearanceHolder.HasAppearance ||
                    value != this.tabListButtonAppearanceHolder.Appearance)
                {
                    if (null == this.tabListButtonAppearanceHolder)
                    {
                        this.tabListButtonAppearanceHolder = new AppearanceHolder();

                        // Hook up notifications
                        this.tabListButtonAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    // Set our collection
                    this.tabListButtonAppearanceHolder.Collection = this.Appearances;

                    this.tabListButtonAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.TabListButtonAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the tab list button appearance has been created.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasTabListButtonAppearance
        {
            get { return null != this.tabListButtonAppearanceHolder && this.tabListButtonAppearanceHolder.HasAppearance; }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeTabListButtonAppearance()
        {
            // Short-circuits before touching the holder when no tab list button appearance exists.
            return this.HasTabListButtonAppearance && this.tabListButtonAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabListButtonAppearance()
        {
            // Resets in place and notifies only when an appearance was present; otherwise the call
            // does nothing.
            if (this.HasTabListButtonAppearance)
            {
                this.tabListButtonAppearanceHolder.Reset();
                this.NotifyPropChange(UltraTabControlPropertyId.TabListButtonAppearance);
            }
        }

        #endregion TabListButtonAppearance

        #region TabOrientation

        /// <summary>
        /// The tab orientation determines the location of the tabs within the control as well as how the tabs will be displayed.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabOrientation")]
        public TabOrientation TabOrientation
        {
            get
            {
                return this.tabOrientation;
            }
            set
            {
                if (value != this.tabOrientation)
                {
                    if (!Enum.IsDefined(typeof(TabOrientation), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(TabOrientation));

                    this.tabOrientation = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.TabOrientation);
                }
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeTabOrientation()
        {
            return (this.tabOrientation != TabOrientation.Default);
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabOrientation()
        {
            this.TabOrientation = TabOrientation.Default;
        }
        #endregion TabOrientation

        #region TabPadding

        /// <summary>
        /// The padding inside each tab, in pixels. The value of this property is used for both the horizontal and vertical padding.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabPadding")]
        public Size TabPadding
        {
            get
            {
                return this.tabPadding;
            }
            set
            {
                // No range check is made on padding. Any Size that differs from the current one is
                // stored and notified.
                if (value != this.tabPadding)
                {
                    this.tabPadding = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.TabPadding);
                }
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeTabPadding()
        {
            // DefaultTabPadding is the single reference for both serialization and reset, so the
            // two cannot disagree.
            return this.tabPadding != UltraTabControlBase.DefaultTabPadding;
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabPadding()
        {
            this.TabPadding = UltraTabControlBase.DefaultTabPadding;
        }
        #endregion TabPadding

        #region TabPageMargins

        /// <summary>
        /// The margins that will be displayed in each tab.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabPageMargins")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Margins TabPageMargins
        {
            get
            {
                // The margins object is created on first read and kept for the life of the
                // control; the property has no setter. Because it is serialized as Content, its
                // own members are written, not a new instance.
                if (null == this.tabPageMargins)
                {
                    this.tabPageMargins = new Margins(-1, -1, -1, -1, false);

                    // Hook up notifications
                    this.tabPageMargins.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.tabPageMargins;
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeTabPageMargins()
        {
            // Tested on the field so that asking about serialization never creates the margins
            // object.
            return null != this.tabPageMargins && this.tabPageMargins.ShouldSerialize();
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabPageMargins()
        {
            // Margins that were never read are never created, so there is nothing to reset and no
            // notification.
            if (null != this.tabPageMargins)
            {
                // Resets the existing object in place; handlers attached to it stay attached.
                this.tabPageMargins.Reset();
                this.NotifyPropChange(UltraTabControlPropertyId.TabPageMargins);
            }
        }
        #endregion TabPageMargins

        #region TabPageSize

        /// <summary>
        /// Determines the size of the TabPage which will display the contents of each selected tab.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedCategory("LC_Layout")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabPageSize")]
        public Size TabPageSize
        {
            get
            {
                // TabPageSize is not stored. It is derived from TabPageRect each time, so it
                // follows every resize of the control and every change to the tab area's layout.
                Rectangle tabPageRect = this.TabPageRect;
                return tabPageRect.Size;
            }

            set
            {
                // The setter resizes the whole control by the difference between the requested and
                // the current page size. Whatever surrounds the page keeps its size. Example: a
                // 300x200 control with a 280x150 page, asked for a 300x150 page, becomes 320x200.
                Rectangle tabPageRect = this.TabPageRect;
                Size dimensions = tabPageRect.Size;

                // When the requested size equals the current page size, the control's Size is left
                // alone and no resize happens.
                if (dimensions != value)
                {
                    // Size is a struct, so this is a copy. It is adjusted here and then written
                    // back; without the assignment the control would not change.
                    Size size = this.Size;
                    size.Width += value.Width - dimensions.Width;
                    size.Height += value.Height - dimensions.Height;

                    this.Size = size;
                }
            }
        }
        #endregion TabPageSize

        #region Tabs

        /// <summary>
        /// Collection of tabs for this control.  
        /// </summary>
        [LocalizedCategory("LC_Misc")]
        [LocalizedDescription("LD_UltraTabControlBase_P_Tabs")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraTabsCollection Tabs
        {
            get
            {
                if (null == this.tabs)
                {
                    // The collection is created on first read with this control as its owner. Its
                    // SubObjectPropChanged is hooked up so that changes to tabs reach
                    // SubObjectPropChangeHandler.
                    this.tabs = new UltraTabsCollection(this);

                    // Hook up notifications
                    this.tabs.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.tabs;
            }
        } //end Tabs

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the event. Returns true if any tabs are visible and
        /// the control is not bound to a DataSource.
        /// </summary>
        /// <returns>True if the property has been set to a non-default value and the property should be serialized</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeTabs()
        {
            // A bound control takes its tabs from the data source, so they are never written out.
            // The field is tested rather than the property, so the check does not create an empty
            // collection. Past this point tabs is non-null, so reading Tabs creates nothing.
            if (this.tabs == null || this.IsBound)
                return false;

            return this.Tabs.Count > 0;
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabs()
        {
            // When the collection was never created there is nothing to clear, and no change
            // notification is raised.
            if (this.tabs != null)
            {
                // Clear empties the existing collection in place, so anything holding the
                // reference sees it empty rather than losing the reference.
                this.tabs.Clear();
                this.NotifyPropChange(UltraTabControlPropertyId.Tabs);
            }
        }
        #endregion Tabs

        #region TabSize

        /// <summary>
        /// The width and height for each tab, in pixels.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabSize")]
        public Size TabSize
        {
            get
            {
                return this.tabSize;
            }
            set
            {
                if (value != this.tabSize)
                {
                    this.tabSize = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.TabSize);
                }
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeTabSize()
        {
            // Size.Empty (0 by 0) is the unset value. Any other size, including one with a single
            // zero dimension, is serialized.
            return !this.tabSize.IsEmpty;
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabSize()
        {
            // Resetting to Size.Empty marks the tab size as unset, which ShouldSerializeTabSize
            // treats as the default.
            this.TabSize = Size.Empty;
        }
        #endregion TabSize

        #region TabsPerRow

        /// <summary>
        /// The number of tabs to display in each row, column, or 'page' when the tabs are multi-rowed. The default is 3.
        /// </summary>
        /// <seealso cref="TabLayoutStyle"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TabsPerRow")]
        public int TabsPerRow
        {
            get
            {
                return this.tabsPerRow;
            }
            set
            {
                if (value != this.tabsPerRow)
                {
                    // At least one tab per row is required; zero or a negative count throws. The
                    // check follows the equality test, so it applies only to a changed value.
                    if (value < 1)
                        throw new ArgumentOutOfRangeException();

                    this.tabsPerRow = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.TabsPerRow);
                }
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeTabsPerRow()
        {
            // 3 is the default here and in ResetTabsPerRow; both must change together.
            return (this.tabsPerRow != 3);
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabsPerRow()
        {
            this.TabsPerRow = 3;
        }
        #endregion TabsPerRow

        #region TextOrientation

        /// <summary>
        /// Determines the text orientation of the tabs.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_TextOrientation")]
        public TextOrientation TextOrientation
        {
            get
            {
                return this.textOrientation;
            }
            set
            {
                if (value != this.textOrientation)
                {
                    if (!Enum.IsDefined(typeof(TextOrientation), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(TextOrientation));

                    this.textOrientation = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.TextOrientation);
                }
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeTextOrientation()
        {
            return (this.textOrientation != TextOrientation.Default);
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTextOrientation()
        {
            this.TextOrientation = TextOrientation.Default;
        }
        #endregion TextOrientation

        #region UIElement

        /// <summary>
        /// Retrieves a reference to the root UI element.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraTabControlUIElement UIElement
        {
            get { return this.mainElement; }
        }
        #endregion UIElement

        #region UseMnemonics

        /// <summary>
        /// Specifies whether ampersands in tab text are considered mnemonic characters indicating the next character will be used as a keyboard shortcut.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_UseMnemonics")]
        public DefaultableBoolean UseMnemonics
        {
            get
            {
                return this.useMnemonics;
            }
            set
            {
                if (value != this.useMnemonics)
                {
                    // DefaultableBoolean values outside its three defined members are rejected
                    // here.
                    if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

                    this.useMnemonics = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.UseMnemonics);
                }
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeUseMnemonics()
        {
            // Default means mnemonic handling is left unresolved here, so it is not serialized.
            return (this.useMnemonics != DefaultableBoolean.Default);
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetUseMnemonics()
        {
            this.UseMnemonics = DefaultableBoolean.Default;
        }
        #endregion UseMnemonics

        #region VisibleTabs
        /// <summary>
        /// Returns a collection containing all tabs that are either invisible or currently within view.  
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VisibleTabsCollection VisibleTabs
        {
            get
            {
                // The collection is owned by VisibleTabsWrapper; this property only hands it out.
                return this.VisibleTabsWrapper.VisibleTabsCollection;
            }
        }
        #endregion VisibleTabs

        #region ViewStyle
		
		/// <summary>
        /// Returns or sets the view style.
        /// </summary>
        /// <remarks>
        /// <para class="body">Use this property to determine the appearance of the control consistent with the control's parent container.  This is used to insure that the look and feel of the tab control is consistent with a surrounding window or form.  For example, if this property is set to view style <b>Office2003</b> on a portion of a form that is displayed consistent with the <b>Windows XP</b> operating system then this form would appear consistent with other Office XP applications though the rest of the form may appear as a Windows XP application.</para>
        /// <para class="body">Whether the view style is determined directly or indirectly through inheritance the tab area will display according to the corresponding system color settings in addition to the view style setting.</para>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraTabControlBase_P_ViewStyle")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ViewStyle ViewStyle
        {
            get
            {
                return this.viewStyle;
            }

            set
            {
                // Undefined ViewStyle values are rejected before anything is stored or repainted.
                if (value != this.viewStyle)
                {
                    if (!Enum.IsDefined(typeof(ViewStyle), value))
                        throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(ViewStyle));

                    this.viewStyle = value;
                    this.NotifyPropChange(UltraTabControlPropertyId.ViewStyle);

                    // A view style change affects tab metrics and fonts. Besides notifying, the
                    // setter therefore marks the tab manager dirty, has the font recomputed and
                    // repaints. These steps run only when the value really changed.
                    this.TabManager.Dirty(false, false, true);
                    this.TabManager.DirtyFont();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Resolved ViewStyle property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewStyle ViewStyleResolved
        {
            get
            {
                object resolvedPropVal;
                // The resolved view style is computed once and cached under
                // CachedProperty.ViewStyle; later reads return the cached object.
                // ShowTabListButtonResolved and StyleResolved's cached default both depend on this
                // value.
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.ViewStyle, out resolvedPropVal))
                {        
                    ComponentRole componentRole = StyleUtils.GetComponentRole(this);

                    // The application-styling value comes first. ViewStyle.Default here means
                    // styling supplies no value of its own.
                    ViewStyle customViewStyle = (ViewStyle)StyleUtils.GetCustomPropertyValue(this, 
                        StyleUtils.CachedProperty.ViewStyle, ViewStyle.Default);

                    // The component role's view style is used only when styling gave no custom
                    // value and a role exists. ViewStyleToViewStyle converts it to this control's
                    // ViewStyle enum.
                    if (customViewStyle == ViewStyle.Default && componentRole != null)
                        customViewStyle = StyleUtils.ViewStyleToViewStyle(componentRole.ViewStyle);

                    // The styling or role value is passed ahead of the control's own viewStyle
                    // field. ViewStyle.Default and ViewStyle.Standard follow them as the remaining
                    // arguments.
                    resolvedPropVal = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.ViewStyle,
                        customViewStyle,
                        this.viewStyle,
                        ViewStyle.Default,
                        ViewStyle.Standard);
                }

                return (ViewStyle)resolvedPropVal;
            }
        }

        /// <summary>
        /// Used internally by the designers to determine if it should generate 
        /// code for the property. Returns true if the property value
        /// has been modified from its default.
        /// </summary>
        /// <returns>True if the property value is non-default</returns>
        protected bool ShouldSerializeViewStyle()
        {
            // Only an explicit view style is serialized; Default leaves the choice to
            // ViewStyleResolved.
            return (this.viewStyle != ViewStyle.Default);
        }

        /// <summary>
        /// Resets the value of this property to its default value. A default value is typically
        /// the value of the resolved property when no property is set.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetViewStyle()
        {
            this.ViewStyle = ViewStyle.Default;
        }
        #endregion ViewStyle

        #region AreTabsDisplayed

        internal bool AreTabsDisplayed
        {
            get
            {
                // Tabs are hidden exactly for the three styles that StyleResolved passes through
                // unchanged. A new tab-less style has to be added to both switches.
                switch (this.StyleResolved)
                {
                    case UltraTabControlStyle.Button:
                    case UltraTabControlStyle.Invisible:
                    case UltraTabControlStyle.Wizard:
                        return false;
                    default:
                        return true;
                }
            }
        }

        #endregion // AreTabsDisplayed

        #region ArrowLeftImage
        internal Image ArrowLeftImage
        {
            get
            {
                // The arrow images come from the control's image cache rather than being created
                // on each read.
                return this.GetCachedImage(CachedImageIndex.ArrowLeft);
            }
        }
        #endregion //ArrowLeftImage

        #region ArrowRightImage
        internal Image ArrowRightImage
        {
            get
            {
                // Read from the same image cache as ArrowLeftImage, under its own index.
                return this.GetCachedImage(CachedImageIndex.ArrowRight);
            }
        }
        #endregion //ArrowRightImage

        #region BackColorInternal
        /// <summary>
        /// Hidden from the property grid and from code editors, yet still serialized by the
        /// designer. An empty Color counts as the default and is not written.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(Color), "")]
        public Color BackColorInternal
        {
            get
            {
                return this.backColorInternal;
            }

            set
            {
                // Only a changed color is stored. SyncBackColor is then called to carry the new
                // value over, so an equal assignment triggers no sync.
                if (value != this.backColorInternal)
                {
                    this.backColorInternal = value;
                    this.SyncBackColor();
                }
            }
        }
        #endregion //BackColorInternal
    }
    #endregion //UltraTabControlBase Class
}
