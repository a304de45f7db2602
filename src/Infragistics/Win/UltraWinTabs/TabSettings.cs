namespace Infragistics.Win.UltraWinTabs
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;

    #region TabSettings

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class TabSettings : SubObjectBase
    {
        private const bool ShowButtonSeparatorsDefault = true;

        private const bool HotTrackingDefault = true;
        private const bool ShowToolTipsDefault = true;
        private const bool ShowCloseButtonDefault = false;

        private const int AutoSelectDelayDefault = 250;
        private const TabLocation TabLocationDefault = TabLocation.Top;
        private const TabScrollButtons ScrollButtonsDefault = TabScrollButtons.Automatic;
        /// <summary>
        /// A value of -1 means no width is set. The setters accept -1 and any value above it.
        /// </summary>
        public const int TabWidthDefault = -1;

        public const int TabHeightDefault = -1;

        private static readonly Size ImageSizeDefault = new Size(16, 16);
        private const ScaleImage ScaleImageDefault = ScaleImage.OnlyWhenNeeded;
        private const HotkeyPrefix HotKeyPrefixDefault = HotkeyPrefix.None;
        private const ScrollArrowStyle ScrollArrowStyleDefault = ScrollArrowStyle.VisualStudio;
        private static readonly Size PaddingDefault = new Size(2, 2);
        /// <summary>
        /// Used as the TabsPerRow default. It must stay at 1 or more to satisfy the setter check.
        /// </summary>
        private const int TabsPerRowDefault = 3;
        /// <summary>
        /// Zero is the lower bound accepted by MaxTabWidth and also the value used in its error
        /// message.
        /// </summary>
        internal const int MaxTabWidthDefault = 0;

        #region Member Variables

        private AppearancesCollection appearances;
        private bool hotTracking = HotTrackingDefault;

        private AppearanceHolder tabAreaAppearanceHolder;

        private TabSizing tabSizing;
        private UIElementButtonStyle tabButtonStyle;
        private TabStyle tabStyle;
        private bool showToolTips = ShowToolTipsDefault;
        private DefaultableBoolean autoSelect;
        private int autoSelectDelay = AutoSelectDelayDefault;

        private AppearanceHolder tabAppearanceHolder;
        private AppearanceHolder selectedTabAppearanceHolder;
        private AppearanceHolder hotTrackTabAppearanceHolder;

        private TabLocation tabLocation = TabLocationDefault;
        private bool showCloseButton = ShowCloseButtonDefault;
        private TabScrollButtons scrollButtons = ScrollButtonsDefault;
        private bool showButtonSeparators = ShowButtonSeparatorsDefault;
        private DefaultableInteger interTabSpacing;
        private int tabWidth = TabWidthDefault;
        private CaptionOrientation captionOrientation;
        private UIElementButtonStyle buttonStyle;
        private int tabHeight = TabHeightDefault;
        private ScaleImage scaleImage = ScaleImageDefault;
        private Size imageSize = ImageSizeDefault;
        private HotkeyPrefix hotkeyPrefix = HotKeyPrefixDefault;
        private ImageList imageList;
        private ScrollArrowStyle scrollArrowStyle = ScrollArrowStyleDefault;
        private Size padding = PaddingDefault;
        private int tabsPerRow = TabsPerRowDefault;

        /// <summary>
        /// This field starts at zero, which equals MaxTabWidthDefault.
        /// </summary>
        private int maxTabWidth;
        #endregion // Member Variables

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TabSettings()
        {
        }

        #endregion //Constructor

        #region Properties

        #region Public Properties

        #region Appearances

        /// <summary>
        /// Determines the appearances collection that the tab appearances are taken from.
        /// </summary>
        /// <value>
        /// By default this property is null.
        /// </value>
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual AppearancesCollection Appearances
        {
            get { return this.appearances; }
            set
            {
                // Assigning the same collection again is ignored, so no change notification is
                // raised.
                if (this.appearances == value)
                    return;

                this.appearances = value;
                this.NotifyPropChange(TabPropertyIds.Appearances);
            }
        }

        #endregion Appearances

        #region HotTracking

        /// <summary>
        /// Determines whether tabs will hot track or not.
        /// </summary>
        /// <value>
        /// A value of true enables tab hot tracking. A value of false disables tab hot tracking.
        /// <p><b>Note:</b> Design-time default value is true.</p>
        /// </value>
        /// <seealso cref="HotTrackTabAppearance"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_HotTracking")]
        [DefaultValue(HotTrackingDefault)]
        public virtual bool HotTracking
        {
            get { return this.hotTracking; }
            set
            {
                if (this.hotTracking == value)
                    return;

                this.hotTracking = value;
                this.NotifyPropChange(TabPropertyIds.HotTracking);
            }
        }

        #endregion HotTracking

        #region TabAreaAppearance

        /// <summary>
        /// Cotains the look for entire tab area. <see cref="TabSettings.HasTabAreaAppearance"/>
        /// </summary>
        /// <seealso cref="Appearances"/>
        /// <seealso cref="AppearanceBase"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_TabSettings_P_TabAreaAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase TabAreaAppearance
        {
            get
            {
                // The holder is created on first read and hooked to the change handler, so changes
                // made through the returned appearance are reported by this object.
                if (this.tabAreaAppearanceHolder == null)
                {
                    this.tabAreaAppearanceHolder = new AppearanceHolder();
                    this.tabAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // The collection is refreshed on every read so the holder resolves against
                // whatever Appearances is set to now, including null.
                this.tabAreaAppearanceHolder.Collection = this.Appearances;

                return this.tabAreaAppearanceHolder.Appearance;
            }

            set
            {
                // The value is stored when no holder exists yet, when the holder has no
                // appearance, or when the new value differs from the current one. Assigning the
                // current appearance to an empty holder still stores it and raises the change.
                if (this.tabAreaAppearanceHolder == null ||
                    false == this.tabAreaAppearanceHolder.HasAppearance ||
                    value != this.tabAreaAppearanceHolder.Appearance)
                {
                    if (this.tabAreaAppearanceHolder == null)
                    {
                        this.tabAreaAppearanceHolder = new AppearanceHolder();
                        this.tabAreaAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.tabAreaAppearanceHolder.Collection = this.Appearances;
                    this.tabAreaAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(TabPropertyIds.TabAreaAppearance);
                }
            }
        }

        /// <summary>
        /// Returns a value indicating whether the TabAreaAppearance has been created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasTabAreaAppearance
        {
            // A holder can exist without an appearance, because reading the getter creates the
            // holder. Both conditions must hold.
            get { return this.tabAreaAppearanceHolder != null && this.tabAreaAppearanceHolder.HasAppearance; }
        }

        /// <summary>
        /// Called during serialization to determine if the entire appearance should be serialized.
        /// </summary>
        /// <seealso cref="TabSettings.TabAreaAppearance"/>
        /// <seealso cref="TabSettings.ResetTabAreaAppearance"/>
        protected bool ShouldSerializeTabAreaAppearance()
        {
            return this.HasTabAreaAppearance &&
                this.tabAreaAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Method to reset appearance back to its 'undefined' state.
        /// </summary>
        /// <seealso cref="TabSettings.TabAreaAppearance"/>
        /// <seealso cref="TabSettings.ShouldSerializeTabAreaAppearance"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabAreaAppearance()
        {
            // When nothing was set, nothing is reset and no change is raised.
            if (this.HasTabAreaAppearance)
            {
                this.tabAreaAppearanceHolder.Reset();
                this.NotifyPropChange(TabPropertyIds.TabAreaAppearance);
            }
        }

        #endregion TabAreaAppearance

        #region TabSizing

        /// <summary>
        /// Determines how tabs are sized in tab control area. <see cref="TabSettings.TabSizingResolved"/>
        /// </summary>
        /// <value>
        /// <p class="note"><B>Note:</B> Design-time default value is Default.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_TabSizing")]
        [DefaultValue(TabSizing.Default)]
        public virtual TabSizing TabSizing
        {
            get
            {
                return this.tabSizing;
            }

            set
            {
                if (this.tabSizing == value)
                    return;

                // Values outside the TabSizing enum are rejected before anything is stored, so an
                // invalid value never raises a change.
                if (false == Enum.IsDefined(typeof(TabSizing), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(TabSizing));

                this.tabSizing = value;
                this.NotifyPropChange(TabPropertyIds.TabSizing);
            }
        }

        /// <summary>
        /// Resolves the TabSizing setting on the basis of Default value. <see cref="TabSettings.TabSizing"/>
        /// </summary>
        /// <value>
        /// Returns AutoSize when TabSizing is set to Default.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TabSizing TabSizingResolved
        {
            get
            {
                TabSizing tabSizing;

                tabSizing = this.TabSizing;

                // Default resolves to AutoSize. Every other value is returned unchanged.
                if (tabSizing == TabSizing.Default)
                    tabSizing = TabSizing.AutoSize;

                return tabSizing;
            }
        }

        #endregion TabSizing

        #region TabButtonStyle

        /// <summary>
        /// Determines the look and feel (external appearance) of the tab buttons.
        /// </summary>
        /// <value>
        /// A UIElementButtonStyle value that defines the look of the tab buttons. 
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_TabButtonStyle")]
        [DefaultValue(UIElementButtonStyle.Default)]
        public virtual UIElementButtonStyle TabButtonStyle
        {
            get
            {
                return this.tabButtonStyle;
            }

            set
            {
                if (this.tabButtonStyle == value)
                    return;

                if (false == Enum.IsDefined(typeof(UIElementButtonStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(UIElementButtonStyle));

                this.tabButtonStyle = value;
                this.NotifyPropChange(TabPropertyIds.TabButtonStyle);
            }
        }

        #endregion TabButtonStyle

        #region TabStyle

        /// <summary>
        /// Determines the look that tabs use. <see cref="TabSettings.TabStyleResolved"/> 
        /// </summary>
        /// <value>Specifies one of the TabStyle values.</value>
        /// <seealso cref="TabSettings.TabAreaAppearance"/>
        /// <seealso cref="TabSettings.TabAppearance"/>
        /// <seealso cref="TabSettings.SelectedTabAppearance"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_TabStyle")]
        [DefaultValue(TabStyle.Default)]
        public virtual TabStyle TabStyle
        {
            get
            {
                return this.tabStyle;
            }

            set
            {
                if (this.tabStyle == value)
                    return;

                if (false == Enum.IsDefined(typeof(TabStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(TabStyle));

                this.tabStyle = value;
                this.NotifyPropChange(TabPropertyIds.TabStyle);
            }
        }

        /// <summary>
        /// Resolves the TabStyle setting on the basis of Default value. <see cref="TabSettings.TabStyle"/> 
        /// </summary>
        /// <value>
        /// Returns VisualStudio when TabStyle is set to Default.
        /// </value>
        /// <seealso cref="TabStyle"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TabStyle TabStyleResolved
        {
            get
            {
                // Default resolves to VisualStudio.
                if (this.TabStyle == TabStyle.Default)
                    return TabStyle.VisualStudio;

                return this.TabStyle;
            }
        }

        #endregion TabStyle

        #region ShowToolTips

        /// <summary>
        /// Determines whether tooltips are shown for tabs.
        /// </summary>
        /// <value>
        /// A value of true indicates that tooltips are shown. A value of false indicates tooltips are not shown.
        /// <p class="note"><B>Note:</B> Design-time default value is true.</p>
        /// </value>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_TabSettings_P_ShowToolTips")]
        [DefaultValue(ShowToolTipsDefault)]
        public virtual bool ShowToolTips
        {
            get { return this.showToolTips; }
            set
            {
                if (this.showToolTips == value)
                    return;

                this.showToolTips = value;
                this.NotifyPropChange(TabPropertyIds.ShowToolTips);
            }
        }

        #endregion ShowToolTips

        #region AutoSelect

        /// <summary>
        /// Determines whether tabs are automatically selected. <see cref="TabSettings.AutoSelectResolved"/>
        /// </summary>
        /// <value>
        /// <p class="note"><B>Note:</B> Design-time default value is Default.</p>
        /// </value>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_TabSettings_P_AutoSelect")]
        [DefaultValue(DefaultableBoolean.Default)]
        public virtual DefaultableBoolean AutoSelect
        {
            get { return this.autoSelect; }
            set
            {
                if (this.autoSelect == value)
                    return;

                this.autoSelect = value;
                this.NotifyPropChange(TabPropertyIds.AutoSelect);
            }
        }

        /// <summary>
        /// Resolves the AutoSelect setting on the basis of Default value.<see cref="TabSettings.AutoSelect"/>
        /// </summary>
        /// <value>
        /// Returns true when AutoSelect is True, or when it is Default and the resolved TabSizing is Compressed.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AutoSelectResolved
        {
            get
            {
                DefaultableBoolean autoSelect;

                autoSelect = this.AutoSelect;

                // When AutoSelect is Default, it is switched on only for compressed tabs. Because
                // TabSizingResolved maps Default to AutoSize, a TabSizing of Default leaves
                // auto-selection off.
                if (autoSelect == DefaultableBoolean.Default &&
                    this.TabSizingResolved == TabSizing.Compressed)
                {
                    autoSelect = DefaultableBoolean.True;
                }

                // Both False and an unresolved Default come out as false here.
                return autoSelect == DefaultableBoolean.True;
            }
        }

        #endregion AutoSelect

        #region AutoSelectDelay

        /// <summary>
        /// Indicates the amount of time the mouse must pause over a tab before it automatically selected
        /// </summary>
        /// <seealso cref="AutoSelect"/>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_TabSettings_P_AutoSelectDelay")]
        [DefaultValue(AutoSelectDelayDefault)]
        public virtual int AutoSelectDelay
        {
            get { return this.autoSelectDelay; }
            set
            {
                if (this.autoSelectDelay == value)
                    return;

                this.autoSelectDelay = value;
                this.NotifyPropChange(TabPropertyIds.AutoSelectDelay);
            }
        }

        #endregion AutoSelectDelay

        #region TabAppearance

        /// <summary>
        /// Cotains the look of an unselected tab. <see cref="TabSettings.HasTabAppearance"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_TabSettings_P_TabAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase TabAppearance
        {
            get
            {
                // The holder is created on first read and hooked to the change handler. The
                // collection is then re-pointed at the current Appearances.
                if (this.tabAppearanceHolder == null)
                {
                    this.tabAppearanceHolder = new AppearanceHolder();
                    this.tabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                this.tabAppearanceHolder.Collection = this.Appearances;

                return this.tabAppearanceHolder.Appearance;
            }

            set
            {
                // This setter follows the same rule as TabAreaAppearance: it stores the value when
                // the holder is missing or empty, or when the value differs, and then raises
                // TabAppearance.
                if (this.tabAppearanceHolder == null ||
                    false == this.tabAppearanceHolder.HasAppearance ||
                    value != this.tabAppearanceHolder.Appearance)
                {
                    if (this.tabAppearanceHolder == null)
                    {
                        this.tabAppearanceHolder = new AppearanceHolder();
                        this.tabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.tabAppearanceHolder.Collection = this.Appearances;
                    this.tabAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(TabPropertyIds.TabAppearance);
                }
            }
        }

        /// <summary>
        /// Returns a value indicating whether the TabAppearance has been created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasTabAppearance
        {
            get { return this.tabAppearanceHolder != null && this.tabAppearanceHolder.HasAppearance; }
        }

        /// <summary>
        /// Called during serialization to determine if the entire appearance should be serialized.
        /// </summary>
        protected bool ShouldSerializeTabAppearance()
        {
            return this.HasTabAppearance &&
                this.tabAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Method to reset appearance back to its 'undefined' state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabAppearance()
        {
            if (this.HasTabAppearance)
            {
                this.tabAppearanceHolder.Reset();
                this.NotifyPropChange(TabPropertyIds.TabAppearance);
            }
        }

        #endregion TabAppearance

        #region SelectedTabAppearance

        /// <summary>
        /// Cotains the look of selected tab. <see cref="TabSettings.HasSelectedTabAppearance"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedDescription("LD_TabSettings_P_SelectedTabAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase SelectedTabAppearance
        {
            get
            {
                // The holder is created on first read and hooked to the change handler. The
                // collection is then re-pointed at the current Appearances.
                if (this.selectedTabAppearanceHolder == null)
                {
                    this.selectedTabAppearanceHolder = new AppearanceHolder();
                    this.selectedTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                this.selectedTabAppearanceHolder.Collection = this.Appearances;

                return this.selectedTabAppearanceHolder.Appearance;
            }

            set
            {
                // This setter follows the same rule as TabAreaAppearance and raises
                // SelectedTabAppearance.
                if (this.selectedTabAppearanceHolder == null ||
                    false == this.selectedTabAppearanceHolder.HasAppearance ||
                    value != this.selectedTabAppearanceHolder.Appearance)
                {
                    if (this.selectedTabAppearanceHolder == null)
                    {
                        this.selectedTabAppearanceHolder = new AppearanceHolder();
                        this.selectedTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.selectedTabAppearanceHolder.Collection = this.Appearances;
                    this.selectedTabAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(TabPropertyIds.SelectedTabAppearance);
                }
            }
        }

        /// <summary>
        /// Returns a value indicating whether the SelectedTabAppearance has been created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasSelectedTabAppearance
        {
            get { return this.selectedTabAppearanceHolder != null && this.selectedTabAppearanceHolder.HasAppearance; }
        }

        /// <summary>
        /// Called during serialization to determine if the entire appearance should be serialized.
        /// </summary>
        protected bool ShouldSerializeSelectedTabAppearance()
        {
            return this.HasSelectedTabAppearance &&
                this.selectedTabAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Method to reset appearance back to its 'undefined' state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedTabAppearance()
        {
            if (this.HasSelectedTabAppearance)
            {
                this.selectedTabAppearanceHolder.Reset();
                this.NotifyPropChange(TabPropertyIds.SelectedTabAppearance);
            }
        }

        #endregion SelectedTabAppearance

        #region HotTrackTabAppearance

        /// <summary>
        /// Cotains the look for a tab when the mouse hovers over it. <see cref="TabSettings.HasHotTrackTabAppearance"/>
        /// </summary>
        /// <seealso cref="HotTracking"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_HotTrackTabAppearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase HotTrackTabAppearance
        {
            get
            {
                // The holder is created on first read and hooked to the change handler. The
                // collection is then re-pointed at the current Appearances.
                if (this.hotTrackTabAppearanceHolder == null)
                {
                    this.hotTrackTabAppearanceHolder = new AppearanceHolder();
                    this.hotTrackTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                this.hotTrackTabAppearanceHolder.Collection = this.Appearances;

                return this.hotTrackTabAppearanceHolder.Appearance;
            }

            set
            {
                // This setter follows the same rule as TabAreaAppearance and raises
                // HotTrackTabAppearance.
                if (this.hotTrackTabAppearanceHolder == null ||
                    false == this.hotTrackTabAppearanceHolder.HasAppearance ||
                    value != this.hotTrackTabAppearanceHolder.Appearance)
                {
                    if (this.hotTrackTabAppearanceHolder == null)
                    {
                        this.hotTrackTabAppearanceHolder = new AppearanceHolder();
                        this.hotTrackTabAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.hotTrackTabAppearanceHolder.Collection = this.Appearances;
                    this.hotTrackTabAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(TabPropertyIds.HotTrackTabAppearance);
                }
            }
        }

        /// <summary>
        /// Returns a value indicating whether the HotTrackTabAppearance has been created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasHotTrackTabAppearance
        {
            get { return this.hotTrackTabAppearanceHolder != null && this.hotTrackTabAppearanceHolder.HasAppearance; }
        }

        /// <summary>
        /// Called during serialization to determine if the entire appearance should be serialized.
        /// </summary>
        protected bool ShouldSerializeHotTrackTabAppearance()
        {
            return this.HasHotTrackTabAppearance &&
                this.hotTrackTabAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Method to reset appearance back to its 'undefined' state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetHotTrackTabAppearance()
        {
            if (this.HasHotTrackTabAppearance)
            {
                this.hotTrackTabAppearanceHolder.Reset();
                this.NotifyPropChange(TabPropertyIds.HotTrackTabAppearance);
            }
        }

        #endregion HotTrackTabAppearance

        #region TabLocation

        /// <summary>
        /// Determines where the tabs are located within the tab control area.
        /// </summary>
        /// <value>
        /// Specifies one of the TabLocation values. The default is Top. 
        /// <p class="note"><B>Note:</B> Design-time default value is Top.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_TabLocation")]
        [DefaultValue(TabLocationDefault)]
        public virtual TabLocation TabLocation
        {
            get
            {
                return this.tabLocation;
            }

            set
            {
                if (this.tabLocation == value)
                    return;

                if (false == Enum.IsDefined(typeof(TabLocation), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(TabLocation));

                this.tabLocation = value;
                this.NotifyPropChange(TabPropertyIds.TabLocation);
            }
        }

        #endregion TabLocation

        #region ShowCloseButton

        /// <summary>
        /// Determines whether a close button within a tab is showen or not. 
        /// </summary>
        /// <value>
        /// <p class="note"><B>Note:</B> Design-time default value is false.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_ShowCloseButton")]
        [DefaultValue(ShowCloseButtonDefault)]
        public virtual bool ShowCloseButton
        {
            get { return this.showCloseButton; }
            set
            {
                if (this.showCloseButton == value)
                    return;

                this.showCloseButton = value;
                this.NotifyPropChange(TabPropertyIds.ShowCloseButton);
            }
        }

        #endregion ShowCloseButton

        #region ScrollButtons

        /// <summary>
        /// Determines whether the scroll buttons should be displayed or not. 
        /// </summary>
        /// <value>
        /// <p class="note"><B>Note:</B> Design-time default value is Automatic.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_ScrollButtons")]
        [DefaultValue(ScrollButtonsDefault)]
        public virtual TabScrollButtons ScrollButtons
        {
            get
            {
                return this.scrollButtons;
            }

            set
            {
                if (this.scrollButtons == value)
                    return;

                if (false == Enum.IsDefined(typeof(TabScrollButtons), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(TabScrollButtons));

                this.scrollButtons = value;
                this.NotifyPropChange(TabPropertyIds.ScrollButtons);
            }
        }

        #endregion ScrollButtons

        #region ShowButtonSeparators

        /// <summary>
        /// Determines whether or not to draw separator between tab shells (border spacing around tabs) to make tabs look like buttons. 
        /// </summary>
        /// <value>
        /// <p class="note"><B>Note:</B> Design-time default value is true.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_ShowButtonSeparators")]
        [DefaultValue(ShowButtonSeparatorsDefault)]
        public virtual bool ShowButtonSeparators
        {
            get { return this.showButtonSeparators; }
            set
            {
                if (this.showButtonSeparators == value)
                    return;

                this.showButtonSeparators = value;
                this.NotifyPropChange(TabPropertyIds.ShowButtonSeparators);
            }
        }

        #endregion ShowButtonSeparators

        #region InterTabSpacing

        /// <summary>
        /// Sets the amount of space between tabs.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_InterTabSpacing")]
        public virtual DefaultableInteger InterTabSpacing
        {
            get { return this.interTabSpacing; }
            set
            {
                if (this.interTabSpacing == value)
                    return;

                this.interTabSpacing = value;
                this.NotifyPropChange(TabPropertyIds.InterTabSpacing);
            }
        }

        /// <summary>
        /// Called during serialization to determine if the entire value should be serialized.
        /// </summary>
        /// <seealso cref="TabSettings.InterTabSpacing"/>
        /// <seealso cref="TabSettings.ResetInterTabSpacing"/>
        protected virtual bool ShouldSerializedInterTabSpacing()
        {
            // InterTabSpacing is saved only when it holds an explicit value.
            return false == this.interTabSpacing.IsDefault;
        }

        /// <summary>
        /// Resets InterTabSpacing back to its default value.
        /// </summary>
        /// <seealso cref="TabSettings.InterTabSpacing"/>
        /// <seealso cref="TabSettings.ShouldSerializedInterTabSpacing"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetInterTabSpacing()
        {
            // Assigning through the property raises the change only if the value was not already
            // Default.
            this.InterTabSpacing = DefaultableInteger.Default;
        }

        #endregion InterTabSpacing

        #region TabWidth

        /// <summary>
        /// Determines the width for each tab. 
        /// </summary>
        /// <value>
        /// <p class="note"><B>Note:</B> Design-time default value is -1.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_TabWidth")]
        [DefaultValue(TabWidthDefault)]
        public virtual int TabWidth
        {
            get { return this.tabWidth; }
            set
            {
                if (this.tabWidth == value)
                    return;

                // A value of -1 is the default; anything below -1 is rejected. Zero and positive
                // values are accepted as they are.
                if (value < -1)
                    throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_161"));

                this.tabWidth = value;
                this.NotifyPropChange(TabPropertyIds.TabWidth);
            }
        }

        #endregion TabWidth

        #region CaptionOrientation

        /// <summary>
        /// Determines the orientation of the text caption of single tab. <see cref="TabSettings.CaptionOrientationResolved"/> 
        /// </summary>
        /// <value>Specifies one of the CaptionOrientation values.</value>
        /// <seealso cref="CaptionOrientation"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_CaptionOrientation")]
        [DefaultValue(CaptionOrientation.Default)]
        public virtual CaptionOrientation CaptionOrientation
        {
            get
            {
                return this.captionOrientation;
            }

            set
            {
                if (this.captionOrientation == value)
                    return;

                if (false == Enum.IsDefined(typeof(CaptionOrientation), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(CaptionOrientation));

                this.captionOrientation = value;
                this.NotifyPropChange(TabPropertyIds.CaptionOrientation);
            }
        }

        /// <summary>
        /// Resolves the CaptionOrientation setting on the basis of Default value. <see cref="TabSettings.CaptionOrientation"/> 
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CaptionOrientation CaptionOrientationResolved
        {
            get
            {
                // The Default and DefaultPlus values are relative to the side the tabs sit on,
                // while the Horizontal values are absolute. For example, DefaultPlus90 with tabs
                // on the Right gives Right's default of HorizontalPlus90, plus 90, which is
                // HorizontalPlus180.
                switch (this.CaptionOrientation)
                {
                    case CaptionOrientation.Default:
                        // Left and Right tabs turn their text to run along the side: 270 on the
                        // left and 90 on the right. Top and Bottom keep it horizontal.
                        switch (this.TabLocation)
                        {
                            case TabLocation.Top:
                                return CaptionOrientation.Horizontal;
                            case TabLocation.Bottom:
                                return CaptionOrientation.Horizontal;
                            case TabLocation.Left:
                                return CaptionOrientation.HorizontalPlus270;
                            case TabLocation.Right:
                                return CaptionOrientation.HorizontalPlus90;
                        }
                        break;

                    case CaptionOrientation.Horizontal:
                    case CaptionOrientation.HorizontalPlus90:
                    case CaptionOrientation.HorizontalPlus180:
                    case CaptionOrientation.HorizontalPlus270:
                        return this.CaptionOrientation;

                    case CaptionOrientation.DefaultPlus90:
                        switch (this.TabLocation)
                        {
                            case TabLocation.Top:
                                return CaptionOrientation.HorizontalPlus90;
                            case TabLocation.Bottom:
                                return CaptionOrientation.HorizontalPlus90;
                            case TabLocation.Left:
                                return CaptionOrientation.Horizontal;
                            case TabLocation.Right:
                                return CaptionOrientation.HorizontalPlus180;
                        }
                        break;

                    case CaptionOrientation.DefaultPlus180:
                        switch (this.TabLocation)
                        {
                            case TabLocation.Top:
                                return CaptionOrientation.HorizontalPlus180;
                            case TabLocation.Bottom:
                                return CaptionOrientation.HorizontalPlus180;
                            case TabLocation.Left:
                                return CaptionOrientation.HorizontalPlus90;
                            case TabLocation.Right:
                                return CaptionOrientation.HorizontalPlus270;
                        }
                        break;

                    case CaptionOrientation.DefaultPlus270:
                        switch (this.TabLocation)
                        {
                            case TabLocation.Top:
                                return CaptionOrientation.HorizontalPlus270;
                            case TabLocation.Bottom:
                                return CaptionOrientation.HorizontalPlus270;
                            case TabLocation.Left:
                                return CaptionOrientation.HorizontalPlus180;
                            case TabLocation.Right:
                                return CaptionOrientation.Horizontal;
                        }
                        break;
                }
                // Reached when TabLocation matches none of the four sides in a relative case, so
                // the caption falls back to horizontal text.
                return CaptionOrientation.Horizontal;
            }
        }

        #region IsVerticalTab

        /// <summary>
        /// Gets a value indicating if the tabs are on a vertical side of the tab control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsVerticalTab
        {
            get
            {
                TabLocation tabLocation = this.TabLocation;
                // This follows only the configured side: Left and Right are vertical, and Top and
                // Bottom are not.
                return (tabLocation == TabLocation.Left || tabLocation == TabLocation.Right);
            }
        }

        #endregion IsVerticalTab

        #region IsVerticalCaption

        /// <summary>
        /// Gets a value indicating if the text in the caption of the tabs is running vertically.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool IsVerticalCaption
        {
            get
            {
                CaptionOrientation orientation = this.CaptionOrientationResolved;
                // A 90 or 270 degree turn makes the text run up or down the tab. 180 stays
                // horizontal and only flips the text.
                return orientation == CaptionOrientation.HorizontalPlus90 ||
                    orientation == CaptionOrientation.HorizontalPlus270;
            }
        }

        #endregion IsVerticalCaption

        #region IsRotatedCaption

        /// <summary>
        /// Gets a value indicating if the text in the caption of the tabs is rotated by 180 or 270 degrees.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal bool IsRotatedCaption
        {
            get
            {
                CaptionOrientation orientation = this.CaptionOrientationResolved;
                // True for 180 and 270, the two turns in which the text reads upside down or from
                // bottom to top.
                return orientation == CaptionOrientation.HorizontalPlus180 ||
                    orientation == CaptionOrientation.HorizontalPlus270;
            }
        }

        #endregion IsRotatedCaption

        #endregion CaptionOrientation

        #region ButtonStyle

        /// <summary>
        /// Determines the look and feel (external appearance) of the buttons.
        /// </summary>
        /// <value>
        /// A UIElementButtonStyle value that defines the look of the buttons. 
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_ButtonStyle")]
        [DefaultValue(UIElementButtonStyle.Default)]
        public virtual UIElementButtonStyle ButtonStyle
        {
            get
            {
                return this.buttonStyle;
            }

            set
            {
                if (this.buttonStyle == value)
                    return;

                if (false == Enum.IsDefined(typeof(UIElementButtonStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(UIElementButtonStyle));

                this.buttonStyle = value;
                this.NotifyPropChange(TabPropertyIds.ButtonStyle);
            }
        }

        #endregion ButtonStyle

        #region TabHeight

        /// <summary>
        /// Determines the height for each tab in pixels if the set TabLocation is Top or Bottom. 
        /// The width for each tab if the set TabLocation is Left or Right. 
        /// </summary>
        /// <value>
        /// <p class="note"><B>Note:</B> Design-time default value is -1.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_TabHeight")]
        [DefaultValue(TabHeightDefault)]
        public virtual int TabHeight
        {
            get { return this.tabHeight; }
            set
            {
                if (this.tabHeight == value)
                    return;

                // As with TabWidth, -1 is the default and anything below it throws.
                if (value < -1)
                    throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_161"));

                this.tabHeight = value;
                this.NotifyPropChange(TabPropertyIds.TabHeight);
            }
        }

        internal bool IsTabHeightSet
        {
            // The height counts as set for any value other than -1, including 0.
            get { return this.TabHeight != TabHeightDefault; }
        }
        #endregion TabHeight

        #region ScaleImage

        /// <summary>
        /// Determines whether the Images are scaled to fit or not. 
        /// </summary>
        /// <value>
        /// <p class="note"><B>Note:</B> Design-time default value is ScaleImage.OnlyWhenNeeded.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_ScaleImages")]
        [DefaultValue(ScaleImageDefault)]
        public virtual ScaleImage ScaleImages
        {
            get { return this.scaleImage; }
            set
            {
                if (this.scaleImage == value)
                    return;

                if (false == Enum.IsDefined(typeof(ScaleImage), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(ScaleImage));

                this.scaleImage = value;
                this.NotifyPropChange(TabPropertyIds.ScaleImages);
            }
        }

        #endregion ScaleImage

        #region ImageSize

        /// <summary>
        /// Determines the size of the images shown within the tabs. 
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_ImageSize")]
        public virtual Size ImageSize
        {
            get { return this.imageSize; }
            set
            {
                if (this.imageSize == value)
                    return;

                if (value.Width < 0 || value.Width < 0)
                    throw new NotSupportedException(SR.GetString("LE_NotSupportedException_162"));

                this.imageSize = value;
                this.NotifyPropChange(TabPropertyIds.ImageSize);
            }
        }

        /// <summary>
        /// Called during serialization to determine if the entire value should be serialized.
        /// </summary>
        /// <seealso cref="TabSettings.ImageSize"/>
        /// <seealso cref="TabSettings.ResetImageSize"/>
        protected virtual bool ShouldSerializedImageSize()
        {
            // The size is saved only when it differs from 16 by 16.
            return this.ImageSize != ImageSizeDefault;
        }

        /// <summary>
        /// Resets the ImageSize to its default value (16,16).
        /// </summary>
        /// <seealso cref="TabSettings.ImageSize"/>
        /// <seealso cref="TabSettings.ShouldSerializedImageSize"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetImageSize()
        {
            this.ImageSize = ImageSizeDefault;
        }

        #endregion ImageSize

        #region HotkeyPrefix

        /// <summary>
        /// Determines how hotkey prefixes in the tab text are drawn.
        /// </summary>
        /// <value>
        /// Specifies one of the valid HotkeyPrefix values.
        /// <p class="note"><B>Note:</B> Design-time default value is None.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_HotkeyPrefix")]
        [DefaultValue(HotKeyPrefixDefault)]
        public virtual HotkeyPrefix HotkeyPrefix
        {
            get { return this.hotkeyPrefix; }
            set
            {
                if (this.hotkeyPrefix == value)
                    return;

                if (false == Enum.IsDefined(typeof(HotkeyPrefix), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(HotkeyPrefix));

                this.hotkeyPrefix = value;
                this.NotifyPropChange(TabPropertyIds.HotkeyPrefix);
            }
        }

        #endregion HotkeyPrefix

        #region ImageList

        /// <summary>
        /// Determines the ImageList used for the tab images.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_ImageList")]
        [DefaultValue(null)]
        public virtual ImageList ImageList
        {
            get
            {
                return this.imageList;
            }

            set
            {
                if (this.imageList == value)
                    return;

                this.imageList = value;
                this.NotifyPropChange(TabPropertyIds.ImageList);
            }
        }

        #endregion ImageList

        #region ScrollArrowStyle

        /// <summary>
        /// Determines the ScrollArrowStyle for rendering scroll buttons.
        /// </summary>
        /// <value>
        /// Specifies one of the valid ScrollArrowStyle values.
        /// <p class="note"><B>Note:</B> Design-time default value is VisualStudio.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_ScrollArrowStyle")]
        [DefaultValue(ScrollArrowStyleDefault)]
        public virtual ScrollArrowStyle ScrollArrowStyle
        {
            get { return this.scrollArrowStyle; }
            set
            {
                if (this.scrollArrowStyle == value)
                    return;

                if (false == Enum.IsDefined(typeof(ScrollArrowStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(ScrollArrowStyle));

                this.scrollArrowStyle = value;
                this.NotifyPropChange(TabPropertyIds.ScrollArrowStyle);
            }
        }

        #endregion ScrollArrowStyle

        #region Padding

        /// <summary>
        /// Determines the amount of space between the border of a tab item 
        /// and the internal elements of the tab.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_Padding")]
        public virtual Size Padding
        {
            get { return this.padding; }
            set
            {
                if (this.padding == value)
                    return;

                if (value.Width < 0 || value.Width < 0)
                    throw new NotSupportedException(SR.GetString("LE_NotSupportedException_163"));

                this.padding = value;
                this.NotifyPropChange(TabPropertyIds.Padding);
            }
        }

        /// <summary>
        /// Called during serialization to determine if the entire value should be serialized.
        /// </summary>
        protected virtual bool ShouldSerializedPadding()
        {
            // The padding is saved only when it differs from 2 by 2.
            return this.Padding != PaddingDefault;
        }

        /// <summary>
        /// Method to reset padding back to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPadding()
        {
            this.Padding = PaddingDefault;
        }

        #endregion Padding

        #region TabsPerRow

        /// <summary>
        /// Determines the number of tabs per row.
        /// </summary>
        /// <value>
        /// Integer indicates the number of tabs. 
        /// <p class="note"><B>Note:</B> Design-time default value is 3.</p>
        /// </value>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_TabsPerRow")]
        [DefaultValue(TabsPerRowDefault)]
        public virtual int TabsPerRow
        {
            get { return this.tabsPerRow; }
            set
            {
                if (this.tabsPerRow == value)
                    return;

                // At least one tab per row is required. For example, 0 throws, and 1 is the
                // smallest accepted value.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(SR.GetString("LE_ArgumentOutOfRangeException_164"));

                this.tabsPerRow = value;
                this.NotifyPropChange(TabPropertyIds.TabsPerRow);
            }
        }

        #endregion TabsPerRow

        #region MaximumTabWidth

        /// <summary>
        /// Determines the maximum width in pixels for tabs.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_TabSettings_P_MaxTabWidth")]
        [DefaultValue(MaxTabWidthDefault)]
        public virtual int MaxTabWidth
        {
            get { return this.maxTabWidth; }
            set
            {
                if (this.maxTabWidth == value)
                    return;

                // Zero is the default and is allowed; only negative widths throw.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", value, string.Format("MaxTabWidth must be at least {0}", MaxTabWidthDefault));

                this.maxTabWidth = value;
                this.NotifyPropChange(TabPropertyIds.MaxTabWidth);
            }
        }

        #endregion MaximumTabWidth

        #endregion Public Properties

        #endregion Properties

        #region Methods

        #region Public Methods

        #region Reset

        /// <summary>
        /// Resets all the tab settings to the default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual void Reset()
        {
            // Each reset goes through the property setter or a Reset method, so a change event is
            // raised only for settings that actually differ from their defaults.
            this.HotTracking = HotTrackingDefault;
            this.ResetHotTrackTabAppearance();
            this.ResetImageSize();
            this.ResetInterTabSpacing();
            this.ResetPadding();
            this.ResetSelectedTabAppearance();
            this.ResetTabAppearance();
            this.ResetTabAreaAppearance();
            this.ResetTag();

            // Enum defaults are assigned through the validating setters. The values assigned here
            // are all defined, so these setters do not throw.
            this.TabSizing = TabSizing.Default;
            this.TabButtonStyle = UIElementButtonStyle.Default;
            this.TabStyle = TabStyle.Default;
            this.AutoSelect = DefaultableBoolean.Default;
            this.AutoSelectDelay = AutoSelectDelayDefault;
            this.ShowToolTips = ShowToolTipsDefault;
            this.TabLocation = TabLocationDefault;
            this.ShowCloseButton = ShowCloseButtonDefault;
            this.ShowButtonSeparators = ShowButtonSeparatorsDefault;
            this.ScrollButtons = ScrollButtonsDefault;
            this.TabWidth = TabWidthDefault;
            this.CaptionOrientation = CaptionOrientation.Default;
            this.ButtonStyle = UIElementButtonStyle.Default;
            this.HotkeyPrefix = HotKeyPrefixDefault;
            this.ImageList = null;
            this.ScrollArrowStyle = ScrollArrowStyleDefault;
            this.TabsPerRow = TabsPerRowDefault;
            this.TabHeight = TabHeightDefault;
            this.ScaleImages = ScaleImageDefault;
            this.MaxTabWidth = MaxTabWidthDefault;
        }

        #endregion Reset

        #region ShouldSerialize

        /// <summary>
        /// Called during serialization to determine if the entire value should be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public virtual bool ShouldSerialize()
        {
            #region Setting ShouldSerialize() to return bool

            bool test = true;

            // Serialization is needed as soon as any checked setting differs from its default.
            // Appearances only count when the holder has an appearance and the holder itself
            // reports something to save.
            if (this.HotTracking == HotTrackingDefault &&
                this.ShouldSerializeTabAreaAppearance() == false &&
                this.TabSizing == TabSizing.Default &&
                this.TabButtonStyle == UIElementButtonStyle.Default &&
                this.TabStyle == TabStyle.Default &&
                this.ShowToolTips == ShowToolTipsDefault &&
                this.AutoSelect == DefaultableBoolean.Default &&
                this.AutoSelectDelay == AutoSelectDelayDefault &&
                this.ShouldSerializeTabAppearance() == false &&
                this.ShouldSerializeSelectedTabAppearance() == false &&
                this.ShouldSerializeHotTrackTabAppearance() == false &&
                this.TabLocation == TabLocationDefault &&
                this.ShowCloseButton == ShowCloseButtonDefault &&
                this.ScrollButtons == ScrollButtonsDefault &&
                this.ShowButtonSeparators == ShowButtonSeparatorsDefault &&
                this.ShouldSerializedInterTabSpacing() == false &&
                this.TabWidth == TabWidthDefault &&
                this.CaptionOrientation == CaptionOrientation.Default &&
                this.ButtonStyle == UIElementButtonStyle.Default &&
                this.TabHeight == TabHeightDefault &&
                this.ScaleImages == ScaleImageDefault &&
                this.ShouldSerializedImageSize() == false &&
                this.HotkeyPrefix == HotKeyPrefixDefault &&
                this.ImageList == null &&
                this.ScrollArrowStyle == ScrollArrowStyleDefault &&
                this.ShouldSerializedPadding() == false &&
                this.TabsPerRow == TabsPerRowDefault &&
                this.MaxTabWidth == MaxTabWidthDefault)
            {
                // Reached only when every checked setting still equals its default, so the
                // designer writes nothing for this object.
                test = false;
            }

            return test;

            #endregion //Setting ShouldSerialize() to return bool
        }

        #endregion ShouldSerialize

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Called when there is a property change on the object.
        /// </summary>
        /// <param name="propChange">The PropChangeInfo information regarding the subobject's change.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Each appearance holder raises SubObjectPropChanged into this object, so the source
            // is matched against each holder's root appearance to report the change under the
            // right property id; the original change info is passed along so listeners can see
            // what changed inside the appearance.
            if (this.HasTabAreaAppearance &&
                propChange.Source == this.tabAreaAppearanceHolder.RootAppearance)
            {
                this.NotifyPropChange(TabPropertyIds.TabAreaAppearance, propChange);
            }
            else if (this.HasHotTrackTabAppearance &&
                propChange.Source == this.hotTrackTabAppearanceHolder.RootAppearance)
            {
                this.NotifyPropChange(TabPropertyIds.HotTrackTabAppearance, propChange);
            }
            else if (this.HasSelectedTabAppearance &&
                propChange.Source == this.selectedTabAppearanceHolder.RootAppearance)
            {
                this.NotifyPropChange(TabPropertyIds.SelectedTabAppearance, propChange);
            }
            else if (this.HasTabAppearance &&
                propChange.Source == this.tabAppearanceHolder.RootAppearance)
            {
                this.NotifyPropChange(TabPropertyIds.TabAppearance, propChange);
            }

            // The base class is always notified, whether or not one of the four holders matched
            // the source.
            base.OnSubObjectPropChanged(propChange);
        }

        #endregion Protected Methods

        #endregion Methods
    }

    #endregion //TabSettings
}
