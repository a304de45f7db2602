/*
 * Holds the ribbon's property surface. Public designer-visible properties validate enum input,
 * ignore assignments that change nothing, and enforce compatibility limits based on the owning
 * toolbars manager's resolved style. They close any open file menu before a change that affects
 * it, then pass a PropertyIds value to NotifyPropChange; each has Reset and ShouldSerialize
 * methods that share its default. Internal resolved and state properties combine the ribbon's own
 * fields with the manager's style, glass support, dock container form and MDI state to decide
 * visibility, border styles and tab-area insets. Several helpers (metrics, key tip manager,
 * callbacks, tab item toolbar, badge settings) are created on first read and cached, and the Has
 * properties test those fields without creating anything.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;
using System.Drawing;
using Infragistics.Win.UIAutomation;
using Infragistics.Win;
using Infragistics.Win.Notifications;
using SubObjectPropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;
using Infragistics.Win.UltraWinTabs;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// A subcomponent of the <see cref="UltraToolbarsManager"/> class that manages and displays a collection of <see cref="RibbonTab"/>s in <see cref="ToolbarsManager"/> user interface.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// In Microsoft® Office Fluent the <b>ribbon</b> replaces the traditional menu and toolbar interface.  It contains a collection of <see cref="Tabs"/>, 
    /// where each tab contains a collection of <see cref="RibbonGroup"/> objects. Each <see cref="RibbonGroup"/> can contain  tools
    /// of possibly different types both simple, <see cref="ButtonTool"/> and complex, <see cref="ComboBoxTool"/> within a fluid layout.  This allows 
    /// the user to quickly find the command he is looking for.
    /// </para>
    /// </remarks>
    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, INotificationBadgeSettingsOwner, IProvideUIAutomation
    {
		#region FileMenuButtonCaption

        /// <summary>
        /// Serializes the <see cref="FileMenuButtonCaption"/> property when it has changed.
        /// </summary>
        /// <returns>True if it the property has changed.</returns>
        protected bool ShouldSerializeFileMenuButtonCaption() { return this.fileMenuButtonCaption != null; }

        #endregion // FileMenuButtonCaption

        #region FileMenuButtonCaptionVisible

        /// <summary>
        /// Indicates whether the caption on the file menu button element is drawn in addition to the image.
        /// </summary>
        [LocalizedDescription("LD_Ribbon_P_FileMenuButtonCaptionVisible")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool FileMenuButtonCaptionVisible
		{
			get
			{
				return this.fileMenuButtonCaptionVisible;
			}
			set
			{
                // Assigning the current value returns without notifying, so listeners only hear
                // about real changes.
                if (this.fileMenuButtonCaptionVisible != value)
                {
                    this.fileMenuButtonCaptionVisible = value;

                    this.NotifyPropChange(PropertyIds.FileMenuButtonCaptionVisible);
                }
			}
		}

        /// <summary>
        /// Resets the value of the <see cref="FileMenuButtonCaptionVisible"/> property back to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFileMenuButtonCaptionVisible()
        {
            // True is the default, matching ShouldSerializeFileMenuButtonCaptionVisible, which
            // persists only a false value.
            this.FileMenuButtonCaptionVisible = true;
        }

        /// <summary>
        /// Serializes the <see cref="FileMenuButtonCaptionVisible"/> property when it has changed.
        /// </summary>
        /// <returns>True if it the property has changed.</returns>
        protected bool ShouldSerializeFileMenuButtonCaptionVisible() { return false == this.fileMenuButtonCaptionVisible; }

        /// <summary>
        /// Returns the <see cref="FileMenuButtonCaption"/> or the default caption for the current ribbon style if the caption is empty and the style requires
        /// a caption on the file menu button (<b>readonly</b>).
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Returns null when <see cref="FileMenuButtonCaptionVisible"/> is false. When the ribbon is displayed with the Office 2010 or Office 2013 style and
        /// the value of the <see cref="FileMenuButtonCaption"/> is empty, a predefined string localized as the word <i>“File”</i> is used.
        /// </para>
        /// </remarks>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public string FileMenuButtonCaptionResolved
        {
            get
            {
                // A hidden caption resolves to null rather than an empty string, so callers must
                // handle null separately from an empty caption.
                if ( this.FileMenuButtonCaptionVisible == false )
                    return null;

                string fileMenuButtonCaption = this.FileMenuButtonCaption;

                RibbonStyle style = this.Style;
                // Only Office2010 and Office2013 replace a null or empty caption with the
                // localized DefaultCaptionForFileMenuButton resource. Scenic, Fluent and any other
                // style return the caption exactly as set, including null or empty. For example,
                // Style Office2013 with caption "" returns the resource string, while Style Scenic
                // with "" returns "".
                switch ( style )
                {
                    case RibbonStyle.Scenic:
                        break;
                    case RibbonStyle.Office2010:
                    case RibbonStyle.Office2013:
                        if ( string.IsNullOrEmpty( fileMenuButtonCaption ) )
                            fileMenuButtonCaption = SR.GetString( "DefaultCaptionForFileMenuButton" );
                        break;
                }

                return fileMenuButtonCaption;
            }
        }
        #endregion // FileMenuButtonCaptionVisible

        #region FileMenuStyle

        /// <summary>
        /// Indicates the style and caption of the file menu button.
        /// </summary>
        [LocalizedDescription("LD_Ribbon_P_FileMenuStyle")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public FileMenuStyle FileMenuStyle
		{
			get
			{
				return this.fileMenuStyle;
			}
			set
			{
                // IsDefined rejects integers cast into the enum that name no member, and this
                // check runs before the no-op comparison.
                if (false == System.Enum.IsDefined(typeof(FileMenuStyle), value))
                {
                    throw new InvalidEnumArgumentException(
                        "value", (int)value, typeof(FileMenuStyle));
                }

                if (this.fileMenuStyle == value)
                    return;

                UltraToolbarsManager tbManager = this.ToolbarsManager;

                // The compatibility limits apply only once the manager is initialized and
                // EnforceOffice2007Resolution is set, so values loaded during initialization are
                // stored unchecked. Under those limits None always throws. ApplicationMenu2010 is
                // accepted only when the resolved toolbar style is Office2010 or Office2013.
                // ApplicationMenu passes for every style.
                if ( tbManager != null && tbManager.Initialized && tbManager.EnforceOffice2007Resolution )
                {
                    switch ( value )
                    {
                        case FileMenuStyle.None:
                            throw new InvalidOperationException( SR.GetString( "LE_CannotUseNoneFileMenuStyleWhenCompatibilityIsEnabled" ) );
                        case FileMenuStyle.ApplicationMenu2010:
                            ToolbarStyle styleResolved = tbManager.StyleResolved;
                            switch ( styleResolved )
                            {
                                case ToolbarStyle.Office2010:
                                case ToolbarStyle.Office2013:
                                    break;
                                default:
                                    throw new InvalidOperationException( SR.GetString( "LE_MustUseApplicationMenu2010FileMenuStyleWhenCompatibilityIsEnabledAndStyleIsOffice2010" ) );
                            }
                            break;
                    }
                }

                // The file menu is resolved before the field changes, so this is the menu of the
                // old style; if it is open, its drop-down is closed before the switch.
                ApplicationMenuBase fileMenu = this.GetResolvedFileMenu();

                if ( fileMenu != null && fileMenu.IsOpen )
                {
                    MenuAgentBase menuAgent = fileMenu.MenuAgent;

                    if ( menuAgent != null )
                        menuAgent.CloseDropDown( false );
                }

                this.fileMenuStyle = value;

                this.NotifyPropChange( PropertyIds.FileMenuStyle );

                // After the switch, if the customize dialog is open and has the old file menu
                // selected, OnApplicationMenuButtonClicked is called on the dialog again so its
                // selection handling runs under the new style.
                if ( fileMenu != null &&
                     tbManager != null &&
                     tbManager.Customizing &&
                     tbManager.CustomizeDialog != null &&
                     fileMenu == tbManager.CustomizeDialog.SelectedObject )
                {
                    tbManager.CustomizeDialog.OnApplicationMenuButtonClicked();
                }
			}
		}

        /// <summary>
        /// Resets the value of the <see cref="FileMenuStyle"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFileMenuStyle()
        {
            // ApplicationMenu is the default, the same value ShouldSerializeFileMenuStyle treats
            // as unchanged.
            this.FileMenuStyle = FileMenuStyle.ApplicationMenu;
        }

        /// <summary>
        /// Returns whether the <see cref="FileMenuStyle"/> has been changed from its default value.
        /// </summary>
        /// <seealso cref="FileMenuStyle"/>
        protected bool ShouldSerializeFileMenuStyle()
        {
            return this.fileMenuStyle != Infragistics.Win.UltraWinToolbars.FileMenuStyle.ApplicationMenu;
        }
	    #endregion // FileMenuStyle

        #region AllowAutoHide

        /// <summary>
        /// Indicates whether the ribbon may be displayed in auto-hide mode.
        /// </summary>
        /// <seealso cref="DisplayMode"/>
        [LocalizedDescription("LD_Ribbon_P_AllowAutoHide")]
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public DefaultableBoolean AllowAutoHide
        {
            get
            {
                return this.allowAutoHide;
            }
            set
            {
                if (this.allowAutoHide != value)
                {
                    // Enum validation runs only for a value that differs from the current one;
                    // reassigning the same value never throws.
                    if (false == System.Enum.IsDefined(typeof(DefaultableBoolean), value))
                        throw new InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

                    this.allowAutoHide = value;

                    // If auto-hide is no longer allowed after the change and the ribbon is in
                    // AutoHide, it is moved back to Full through the DisplayMode setter, so that
                    // setter's side effects and notifications run before the AllowAutoHide
                    // notification. For example, setting False while DisplayMode is AutoHide
                    // yields DisplayMode Full, then the AllowAutoHide change.
                    if (false == this.AllowAutoHideResolved && this.DisplayMode == RibbonDisplayMode.AutoHide)
                        this.DisplayMode = RibbonDisplayMode.Full;

                    this.NotifyPropChange(PropertyIds.AllowAutoHide);
                }
            }
        }

        /// <summary>
        /// Resets the value of the <see cref="AllowAutoHide"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowAutoHide()
        {
            // Default is the unset value, the only one ShouldSerializeAllowAutoHide does not
            // persist.
            this.AllowAutoHide = DefaultableBoolean.Default;
        }

        /// <summary>
        /// Returns whether the <see cref="AllowAutoHide"/> has been changed from its default value.
        /// </summary>
        /// <seealso cref="AllowAutoHide"/>
        protected bool ShouldSerializeAllowAutoHide()
        {
            return this.allowAutoHide != DefaultableBoolean.Default;
        }
        #endregion // AllowAutoHide

        #region DisplayMode

        /// <summary>
        /// Indicates the display mode of the Ribbon.
        /// </summary>
        /// <seealso cref="RibbonDisplayMode"/>
        /// <seealso cref="AllowAutoHide"/>
        [LocalizedDescription("LD_Ribbon_P_DisplayMode")]
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public RibbonDisplayMode DisplayMode
        {
            get
            {
                return this.displayMode;
            }
            set
            {
                if (false == System.Enum.IsDefined(typeof(RibbonDisplayMode), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(RibbonDisplayMode));
                
                // AutoHide is vetted only when AllowAutoHideResolved is false, a manager is
                // attached and it is not initializing; during initialization or without a manager,
                // any defined mode is stored.
                if ( value == RibbonDisplayMode.AutoHide
                    && this.AllowAutoHideResolved == false 
                    && this.toolbarsManager != null 
                    && this.toolbarsManager.Initializing == false )
                {
                    // The check starts from glass support, then a hidden ribbon or allowAutoHide
                    // False always marks the mode invalid. Default replaces the glass result
                    // entirely: only a resolved Office2013 style passes. True keeps the glass
                    // result. For example, Default with style Office2010 throws even with glass,
                    // and Default with Office2013 is accepted.
                    bool invalidAutoHideMode = false == this.toolbarsManager.IsGlassSupportedResolved;

                    if ( this.Visible == false )
                        invalidAutoHideMode = true;
                    else switch ( this.allowAutoHide )
                    {
                        case DefaultableBoolean.Default:
                            invalidAutoHideMode = this.toolbarsManager.StyleResolved != ToolbarStyle.Office2013;
                            break;
                        case DefaultableBoolean.False:
                            invalidAutoHideMode = true;
                            break;
                    }

                    if ( invalidAutoHideMode )
                        throw new InvalidOperationException( SR.GetString( "Ribbon_CannotSetToAutoHide_Exception" ) );
                }

                if (this.displayMode != value)
                {
                    // The legacy minimized state is sampled before the field changes, so
                    // IsMinimized can be reported when leaving a minimized state as well as when
                    // entering TabsOnly.
                    bool wasMinimized = this.IsMinimized_Legacy;

                    // Any move to a non-Full mode first asks the manager to leave edit mode; if
                    // ExitEditMode returns false, the assignment is abandoned silently and the old
                    // mode stays.
                    if (value != RibbonDisplayMode.Full &&
                        this.ToolbarsManager != null &&
                        this.ToolbarsManager.ExitEditMode() == false)
                        return;

                    this.displayMode = value;

                    // Flags the metrics so the ribbon layout is recomputed for the new minimized
                    // state.
                    this.Metrics.Dirty(RibbonMetricsFlags.RibbonMinimizedChanged);

                    // Clear the item with the focus so when we exit the minimized 
                    // state, we don't draw the focus around the item with the focus.
                    // 
                    this.ClearItemWithFocus();                    

                    // The branch is chosen by DisplayModeResolved, not the raw field. A collapsed
                    // ribbon hides the selected tab's contained controls and clears the active
                    // tool and capture owner, so nothing stays active inside a group area that is
                    // no longer shown.
                    if (this.DisplayModeResolved != RibbonDisplayMode.Full)
                    {
                        if (this.selectedTab != null)
                            this.selectedTab.HideContainedControls();

                        this.ToolbarsManager.InternalSetActiveTool(null, false, true);

                        this.ToolbarsManager.ToolOwnerWithCapture = null;

                        // TabsOnly leaves the tab manager with no selected tab, while any other
                        // collapsed mode keeps the tab manager's selection in step with
                        // selectedTab.
                        if (this.displayMode == RibbonDisplayMode.TabsOnly)
                            this.InitializeTabManagerSelectedTab(null, true);
                        else if (this.TabManager.SelectedTabItem != this.selectedTab)
                            this.InitializeTabManagerSelectedTab(this.selectedTab, true);
                    }
                    else
                    {
                        // Returning to Full closes the tab popup and the auto-hide popup if either
                        // is open, then resynchronizes the tab manager's selected item with
                        // selectedTab.
                        if (this.IsTabPopupOpen)
                            this.TabMenuAgent.CloseDropDown(false);

                        if (this.IsAutoHidePopupOpen)
                            this.AutoHideMenuAgent.CloseDropDown(false);

                        if (this.TabManager.SelectedTabItem != this.selectedTab)
                            this.InitializeTabManagerSelectedTab(this.selectedTab, true);
                    }

                    // IsMinimized is raised when leaving a minimized state or when entering
                    // TabsOnly; the DisplayMode notification always follows it.
                    if (wasMinimized ||
                        this.displayMode == RibbonDisplayMode.TabsOnly)
                    {
                        this.NotifyPropChange(PropertyIds.IsMinimized);
                    }

                    this.NotifyPropChange(PropertyIds.DisplayMode);
                }
            }
        }

        /// <summary>
        /// Resets the value of the <see cref="DisplayMode"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDisplayMode()
        {
            // Full is the default, the value ShouldSerializeDisplayMode treats as unchanged.
            this.DisplayMode = RibbonDisplayMode.Full;
        }

        /// <summary>
        /// Returns whether the <see cref="DisplayMode"/> property has been changed from its default value.
        /// </summary>
        /// <seealso cref="DisplayMode"/>
        protected bool ShouldSerializeDisplayMode()
        {
            return this.displayMode != RibbonDisplayMode.Full;
        }
        #endregion // DisplayMode

        #region TabItemAreaDisplayStyle

        /// <summary>
        /// Indicates whether the tab area will be visible.
        /// </summary>
        /// <seealso cref="TabItemAreaDisplayStyle"/>
        [LocalizedDescription("LD_Ribbon_P_TabItemAreaDisplayStyle")]
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public TabItemAreaDisplayStyle TabItemAreaDisplayStyle
        {
            get
            {
                return this.tabItemAreaDisplayStyle;
            }
            set
            {
                if (false == Enum.IsDefined(typeof(TabItemAreaDisplayStyle), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(TabItemAreaDisplayStyle));

                if (this.tabItemAreaDisplayStyle == value)
                    return;

                UltraToolbarsManager tbManager = this.ToolbarsManager;

                // Only non-Visible values are restricted. With an initialized manager that
                // enforces compatibility, each style listed below throws, so hiding the tab item
                // area is allowed only for styles outside the list, such as Office2010 and
                // Office2013. Setting Visible is never blocked.
                if (tbManager != null && tbManager.Initialized && tbManager.EnforceOffice2007Resolution && value != Infragistics.Win.UltraWinToolbars.TabItemAreaDisplayStyle.Visible)
                {
                    switch (tbManager.StyleResolved)
                    {
                        case ToolbarStyle.Default:
                        case ToolbarStyle.Office2000:
                        case ToolbarStyle.Office2003:
                        case ToolbarStyle.VisualStudio2005:
                        case ToolbarStyle.OfficeXP:
                        case ToolbarStyle.Office2007:
                        case ToolbarStyle.WindowsVista:
                        case ToolbarStyle.ScenicRibbon:
                            throw new InvalidOperationException(SR.GetString("Ribbon_CannotSetTabItemAreaDisplayStyle_Exception"));
                    }
                }

                // An open file menu is closed before the change, as in the FileMenuStyle setter.
                ApplicationMenuBase fileMenu = this.GetResolvedFileMenu();

                if (fileMenu != null && fileMenu.IsOpen)
                {
                    MenuAgentBase menuAgent = fileMenu.MenuAgent;

                    if (menuAgent != null)
                        menuAgent.CloseDropDown(false);
                }

                this.tabItemAreaDisplayStyle = value;

                // The tab item area contributes to the ribbon's height, so that metric is
                // invalidated before listeners are notified.
                this.Metrics.Dirty(RibbonMetricsFlags.RibbonHeight);

                this.NotifyPropChange(PropertyIds.TabItemAreaDisplayStyle);
            }
        }

        /// <summary>
        /// Resets the value of the <see cref="TabItemAreaDisplayStyle"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabItemAreaDisplayStyle()
        {
            this.TabItemAreaDisplayStyle = Infragistics.Win.UltraWinToolbars.TabItemAreaDisplayStyle.Visible;
        }

        /// <summary>
        /// Returns whether the <see cref="TabItemAreaDisplayStyle"/> property has been changed from its default value.
        /// </summary>
        /// <seealso cref="TabItemAreaDisplayStyle"/>
        protected bool ShouldSerializeTabItemAreaDisplayStyle()
        {
            return this.tabItemAreaDisplayStyle != TabItemAreaDisplayStyle.Visible;
        }

        /// <summary>
        /// Resolution order: a ribbon that is not VisibleResolved, or whose metrics hide the ribbon
        /// area, reports Hidden. Under Office2007UICompatibility, only ScenicRibbon, Office2010 and
        /// Office2013 honor the stored value, and every other style forces Visible. Without
        /// compatibility, the stored value is returned. For example, with compatibility on, style
        /// Office2007 and stored Hidden, the result is Visible.
        /// </summary>
        internal TabItemAreaDisplayStyle TabItemAreaDisplayStyleResolved
        {
            get
            {
                if ( this.VisibleResolved == false )
                    return TabItemAreaDisplayStyle.Hidden;

                if ( this.Metrics.HideRibbonArea )
                    return TabItemAreaDisplayStyle.Hidden;

                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
                if ( toolbarsManager != null && toolbarsManager.Office2007UICompatibility )
                {
                    switch ( toolbarsManager.StyleResolved )
                    {
                        case ToolbarStyle.ScenicRibbon:
                        case ToolbarStyle.Office2010:
                        case ToolbarStyle.Office2013:
                            {
                                return this.TabItemAreaDisplayStyle;
                            }
                        default:
                            return TabItemAreaDisplayStyle.Visible;
                    }
                }

                return this.TabItemAreaDisplayStyle;
            }
        }
        #endregion // TabItemAreaDisplayStyle 

        #region NotificationBadgeSettings

        /// <summary>
        /// Provides an object that can be used to configure the appearance of a notification badge
        /// that is displayed on a tool in the ribbon.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_Ribbon_P_NotificationBadgeSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolNotificationBadgeSettings NotificationBadgeSettings
        {
            get
            {
                // The settings object is created on first read and hooked to
                // SubObjectPropChangeHandler, so property changes inside it are forwarded through
                // the ribbon.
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
                    // The handler is removed from the old object before the new one is hooked, so
                    // a replaced settings object stops forwarding changes here. Null is accepted,
                    // and the getter builds a fresh default on the next read.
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
        /// Determines if the NotificationBadgeSettings property should be persisted.
        /// </summary>
        /// <returns>True if it should be persisted.</returns>
        public bool ShouldSerializeNotificationBadgeSettings()
        {
            // A null field means the settings were never read or were reset, so nothing is
            // persisted; otherwise the settings object decides.
            return null == this.notificationBadgeSettings
                ? false
                : this.notificationBadgeSettings.ShouldSerialize();
        }

        /// <summary>
        /// Resets the NotificationBadgeSettings property to its default settings.
        /// </summary>
        public void ResetNotificationBadgeSettings()
        {
            // Setting null detaches the handler and drops the object; the next read of the getter
            // builds a new default instance.
            this.NotificationBadgeSettings = null;
        }
        #endregion //NotificationBadgeSettings

        #region MultiMonitorDropDownBehavior

        /// <summary>
        /// Only a changed value is validated and stored. Default here defers to the toolbars
        /// manager through MultiMonitorDropDownBehaviorResolved.
        /// </summary>
        [LocalizedDescription("LD_Ribbon_P_MultiMonitorDropDownBehavior")]
		[LocalizedCategory("LC_Behavior")]
		public MultiMonitorDropDownBehavior MultiMonitorDropDownBehavior
		{
			get
			{
				return this.multiMonitorDropDownBehavior;
			}
			set
			{
				if (value != this.multiMonitorDropDownBehavior)
				{
					if (!System.Enum.IsDefined(typeof(MultiMonitorDropDownBehavior), value))
					{
						throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_129"));
					}

					this.multiMonitorDropDownBehavior = value;

					this.NotifyPropChange(PropertyIds.MultiMonitorDropDownBehavior);
				}
			}
		}

		/// <summary>
		/// Returns whether the <see cref="MultiMonitorDropDownBehavior"/> has been changed from its default.
		/// </summary>
		/// <seealso cref="MultiMonitorDropDownBehavior"/>
		protected bool ShouldSerializeMultiMonitorDropDownBehavior( )
		{
			return MultiMonitorDropDownBehavior.Default != this.multiMonitorDropDownBehavior;
		}

		/// <summary>
		/// Resets the value of the <see cref="MultiMonitorDropDownBehavior"/> property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMultiMonitorDropDownBehavior( )
		{
			MultiMonitorDropDownBehavior = MultiMonitorDropDownBehavior.Default;
		}

        /// <summary>
        /// A non-Default ribbon value wins. Default falls back to the manager's own setting, which
        /// may itself be Default. With no manager, Default is returned.
        /// </summary>
        internal MultiMonitorDropDownBehavior MultiMonitorDropDownBehaviorResolved
		{
			get
			{
				if ( this.multiMonitorDropDownBehavior != MultiMonitorDropDownBehavior.Default )
					return this.multiMonitorDropDownBehavior;
				else if ( null != this.toolbarsManager )
					return this.toolbarsManager.MultiMonitorDropDownBehavior;
				else
					return MultiMonitorDropDownBehavior.Default;
			}
		}
		#endregion // MultiMonitorDropDownBehavior

		#region (private) AppearanceManager

		/// <summary>
		/// The appearances manager is created on first use. On every read it is pointed at the
		/// manager's current Appearances collection, so it follows that collection even if the
		/// manager's reference changes.
		/// </summary>
		private AppearancesManager AppearanceManager
		{
			get
			{
				if (null == this.appearances)
					this.CreateAppearancesManager();

				if ( null != this.toolbarsManager )
					this.appearances.Appearances = this.toolbarsManager.Appearances;

				return this.appearances;
			}
		}

		#endregion // (private) AppearanceManager

		#region (private) AppearanceManagerPropIds

		/// <summary>
		/// A new array is allocated on each read, listing the seven appearance property ids: the
		/// ribbon area, the tab area, two caption-area states and three file-menu-button states.
		/// </summary>
		private static System.Enum[] AppearanceManagerPropIds
		{
			get
			{
                return new System.Enum[] { 
					PropertyIds.RibbonAreaAppearance, 
					PropertyIds.TabAreaAppearance, 
					PropertyIds.CaptionAreaAppearance,
                    PropertyIds.CaptionAreaActiveAppearance,

                    PropertyIds.FileMenuButtonAppearance,
                    PropertyIds.FileMenuButtonHotTrackAppearance, 
                    PropertyIds.FileMenuButtonActiveAppearance,
				};
			}
		}

		#endregion // (private) AppearanceManagerPropIds

		#region (private) Initializing

		/// <summary>
		/// A ribbon with no manager counts as initializing.
		/// </summary>
		private bool Initializing
		{
			get
			{
				return ( null == this.toolbarsManager ) || this.toolbarsManager.Initializing;
			} 
		}

		#endregion // (private) Initializing

		#region (private) IsOnInactiveMdiChild

		/// <summary>
		/// True only when the dock container is an MDI child form with a parent whose active child
		/// is some other form. A missing manager, a non-form container or a top-level form gives
		/// false.
		/// </summary>
		private bool IsOnInactiveMdiChild
		{
			get
			{
				Form dockWithinForm = this.ToolbarsManager == null ? null : this.ToolbarsManager.DockWithinContainer as Form;

				if (dockWithinForm != null && 
					dockWithinForm.IsMdiChild && 
					dockWithinForm.MdiParent != null)
				{
					return dockWithinForm.MdiParent.ActiveMdiChild != dockWithinForm;
				}

				return false;
			}
		}

		#endregion // (private) IsOnInactiveMdiChild

		#region (private) NeedsTabLineIndent

		/// <summary>
		/// The indent is needed only when the resolved tab item area is Visible and the ribbon is
		/// not minimized by the legacy test.
		/// </summary>
		private bool NeedsTabLineIndent
		{
			get
			{
                if (this.TabItemAreaDisplayStyleResolved != TabItemAreaDisplayStyle.Visible)
					return false;

				return this.IsMinimized_Legacy == false;
			}
		}

		#endregion // (private) NeedsTabLineIndent

		#region (internal) RibbonContainer

        /// <summary>
        /// The ribbon lives in the manager's top dock area; GetValidDockArea supplies it, and the
        /// result is null when no manager is attached.
        /// </summary>
        internal UltraToolbarsDockArea RibbonContainer
        {
            get
            {
                if (this.toolbarsManager == null)
                    return null;
				
				return this.toolbarsManager.GetValidDockArea( DockedPosition.Top );
			}
        }

		#endregion // (internal) RibbonContainer

		#region (private) ContainingFormSize

		/// <summary>
		/// Returns the dock container's Size, which for a form includes its borders and caption,
		/// not just the client area.
		/// </summary>
		private Size ContainingFormSize
		{
			get
			{
				Control container = this.toolbarsManager.DockWithinContainer;

				// default to MaxValue so the ribbon isn't autocollapsed.
				if ( container == null )
				{
					return new Size( int.MaxValue, int.MaxValue );
				}
				else
					return container.Size;
			}
		}

		#endregion // (private) ContainingFormSize

		#region (internal) AreTransitionsEnabled

		/// <summary>
		/// Tests the Ribbon bit of the manager's resolved transition-area flags; without a manager,
		/// transitions are off.
		/// </summary>
		internal bool AreTransitionsEnabled
		{
			get
			{
				if ( this.toolbarsManager != null )
					return ( this.toolbarsManager.TransitionAreasResolved & ToolbarTransitionAreas.Ribbon ) != 0;

				return false;
			}
		}

		#endregion // (internal) AreTransitionsEnabled

		#region (internal) ActiveApplicationMenu

        /// <summary>
        /// ApplicationMenu is returned only for the ApplicationMenu style; every other resolved
        /// style, None included, yields ApplicationMenu2010.
        /// </summary>
        internal ApplicationMenuBase ActiveApplicationMenu
		{
			get
			{
				if (this.FileMenuStyleResolved == FileMenuStyle.ApplicationMenu)
					return this.ApplicationMenu;

				return this.ApplicationMenu2010;
			}
		}

		#endregion // (internal) ActiveApplicationMenu

		#region (internal) CurrentGroupAreaScrollPosition

		internal int CurrentGroupAreaScrollPosition
		{
			get
			{
				// With no selected tab, the group area is treated as unscrolled.
				if (this.SelectedTab == null)
					return 0;

				return this.SelectedTab.ScrollPosition;
			}
		}

		#endregion // (internal) CurrentGroupAreaScrollPosition

		#region (internal) Customizing

		internal bool Customizing
		{
			get
			{
				return this.toolbarsManager != null ? this.toolbarsManager.Customizing : false;
			}
		}

		#endregion // (internal) Customizing

		#region (internal) DesignerAddTab

		internal RibbonTab DesignerAddTab
		{
			get
			{
				// The placeholder tab exists only at design time while customizing with a dialog
				// that shows ribbon add buttons. On first need it is built once with key AddTab
				// and an empty caption, OnAddedToCollection is called with Tabs, and the tab is
				// cached. Later reads that meet the conditions reuse the same instance, and the
				// conditions failing only hides it by returning null.
				if (null != this.toolbarsManager && this.toolbarsManager.IsDesignMode && 
					this.toolbarsManager.Customizing && this.toolbarsManager.CustomizeDialog.ShouldDisplayRibbonAddButtons)
				{
					if (null == this.designerAddTab)
					{
						this.designerAddTab = new RibbonTab("AddTab");
						this.designerAddTab.Caption = string.Empty;
						((IKeyedSubObject)this.designerAddTab).OnAddedToCollection(this.Tabs);
					}

					return this.designerAddTab;
				}

				return null;
			}
		}

		#endregion // (internal) DesignerAddTab

		#region (internal) DrawCaptionAsActive
		
		internal bool DrawCaptionAsActive
		{
			get
			{
				if ( null != this.toolbarsManager )
					return this.toolbarsManager.DrawCaptionAsActive;

				return false;
			}
		}

		#endregion // (internal) DrawCaptionAsActive

		#region (internal) DrawCaptionTextWithGlow

		internal bool DrawCaptionTextWithGlow
		{
			get
			{
				// Glow requires the ribbon to sit on the glass area and be docked in a form. Where
				// IsWindows7OrLater holds, it always glows; otherwise it glows only when the form
				// is not maximized.
				if (this.IsOnGlassArea == false)
					return false;

				Form dockWithinForm = this.ToolbarsManager == null ? null : this.ToolbarsManager.DockWithinContainer as Form;

				if ( dockWithinForm == null )
					return false;

    			if ( ToolbarsManagerUtilities.IsWindows7OrLater )
					return true;

				return dockWithinForm.WindowState != FormWindowState.Maximized;
			}
		}

		#endregion // (internal) DrawCaptionTextWithGlow

		#region (internal) GroupButtonBorderStyleResolved

		internal UIElementBorderStyle GroupButtonBorderStyleResolved
		{
			get
			{
				// ScenicRibbon group buttons get Rounded1 borders, Office2010 and Office2013 get
				// none, and every other style reuses the group border style.
				ToolbarStyle currentStyle = this.ToolbarsManager.StyleResolved;

				switch (currentStyle)
				{
                    case ToolbarStyle.ScenicRibbon:
                        return UIElementBorderStyle.Rounded1;
					case ToolbarStyle.Office2010:
                    case ToolbarStyle.Office2013:
						return UIElementBorderStyle.None;
					default:
						return this.GroupBorderStyleResolved;
				}
			}
		}

		#endregion // (internal) GroupButtonBorderStyleResolved

		#region (internal) HasTabMenuAgent

		internal bool HasTabMenuAgent
		{
			get
			{
				// Reads the field directly, so it reports whether an agent already exists without
				// creating one through TabMenuAgent.
				return null != this.tabMenuAgent;
			}
		}

		#endregion // (internal) HasTabMenuAgent

		#region (internal) ImageList

		internal ImageList ImageList
		{
			get
			{
				return this.ToolbarsManager.ImageListSmallResolved;
			}
		}

		#endregion // (internal) ImageList

		#region (internal) ImageSize

		internal Size ImageSize
		{
			get
			{
				return this.ToolbarsManager.ImageSizeSmallResolved;
			}
		}

		#endregion // (internal) ImageSize

		#region (internal) IsCaptionAreaVisible

		internal bool IsCaptionAreaVisible
		{
			get
			{
				if (null == this.toolbarsManager)
					return false;
				
                // A visible ribbon always shows the caption area when it has contextual tab
                // groups, an orb file button or the QAT above it. Otherwise, a tabbed MDI child
                // never shows it, and a rounded form shows it unless it is a maximized MDI child.
                // For example, with no contextual groups, a TabShaped button, the QAT below and a
                // rounded non-MDI form, the result is true.
                if (this.VisibleResolved && 
                    (this.ContextualTabGroups.Count > 0 || this.FileMenuButtonStyleResolved == Infragistics.Win.UltraWinToolbars.FileMenuButtonStyle.Orb || IsQatAboveRibbon))
                    return true;

				if (this.toolbarsManager.IsTabbedMdiChild)
					return false;
				
				if ( this.toolbarsManager.IsFormRounded )
				{
					Form frm = this.toolbarsManager.DockWithinContainer as Form;

					if ( null != frm && frm.IsMdiChild )
						return frm.WindowState != FormWindowState.Maximized;

					return true;
				}

				return false;
			}
		}

		#endregion // IsCaptionAreaVisible

		#region (internal) IsDesignMode

		internal bool IsDesignMode
		{
			get
			{
				if (this.toolbarsManager != null)
					return this.toolbarsManager.IsDesignMode;

				return false;
			}
		}

		#endregion // (internal) IsDesignMode

		#region (internal) FileMenuButtonStyleResolved

		/// <summary>
		/// Determines the style and caption of the file menu button.
		/// </summary>
		internal FileMenuButtonStyle FileMenuButtonStyleResolved
		{
			get
			{
				// A None file menu style gives no button regardless of toolbar style; otherwise
				// the toolbar style picks the button shape.
				switch (this.FileMenuStyleResolved)
				{
					case FileMenuStyle.None:
						return FileMenuButtonStyle.None;
				}

		        // Office2010, ScenicRibbon and Office2013 get a tab-shaped button; every other
		        // toolbar style gets the orb.
		        switch (this.toolbarsManager.StyleResolved)
		        {
                    case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010:
                    case Infragistics.Win.UltraWinToolbars.ToolbarStyle.ScenicRibbon:
                    case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013:
						return FileMenuButtonStyle.TabShaped;

					default:
						return FileMenuButtonStyle.Orb;
				}
			}
		}

		#endregion // (internal) FileMenuButtonStyleResolved 

		#region (internal) IsOnGlassArea

		internal bool IsOnGlassArea
		{
			get
			{
				// Every condition must hold: a manager is attached, glass is supported, the form
				// display style needs custom glass rendering, the ribbon is visible, a top dock
				// area exists, and that area reports a transparent region through ISupportGlass.
				if (this.toolbarsManager != null &&
					this.toolbarsManager.IsGlassSupportedResolved &&
					ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea(this.toolbarsManager.FormDisplayStyleResolved) &&
					this.VisibleResolved &&
					this.RibbonContainer != null &&
                    this.RibbonContainer != null &&
					((ISupportGlass)this.RibbonContainer).HasTransparentRegion)
					return true;

				return false;
			}
		}

		#endregion // (internal) IsOnGlassArea

		#region (internal) IsTabAreaVisible

		internal bool IsTabAreaVisible
		{
			get
			{
				// The tab area needs a visible ribbon whose metrics do not hide the ribbon area;
				// minimized state is not considered here.
				return this.VisibleResolved && this.Metrics.HideRibbonArea == false;
			}
		}

		#endregion // IsTabAreaVisible

        #region (internal) IsTabItemToolbarVisible

        internal bool IsTabItemToolbarVisible
        {
            get
            {
                if (!this.IsTabAreaVisible)
                    return false;

                // A resolved Hidden style suppresses the toolbar even when it holds tools or a pin
                // button.
                if (this.TabItemAreaDisplayStyleResolved == TabItemAreaDisplayStyle.Hidden)
                    return false;

                // Any tool, or the designer's new-tool placeholder, is enough to make the toolbar
                // visible.
                if (this.TabItemToolbar.Tools.Count > 0 || this.TabItemToolbar.Tools.NewToolPlaceHolder != null)
                    return true;

                // if we're showing the pin button, then we need to show that area
                //
                if (this.TabItemToolbar.RibbonPinButtonTool != null)
                    return true;

                // only if maximized should we show the caption buttons for the mdi child
                // otherwise the child is handling it
                // 
                Form frm = this.toolbarsManager != null ? 
                    this.toolbarsManager.DockWithinContainer as Form : null;

                if (null != frm && frm.IsMdiContainer && null != frm.ActiveMdiChild)
                    return frm.ActiveMdiChild.WindowState == FormWindowState.Maximized;

                return false;
            }
        }
        #endregion // (internal) IsTabItemToolbarVisible

		#region (internal) IsTabPageVisibleInTabArea

		internal bool IsTabPageVisibleInTabArea
		{
			get
			{
				// Besides visibility and an unhidden ribbon area, the tab page needs an
				// unminimized ribbon and at least one visible tab.
				return this.VisibleResolved && 
						this.IsMinimized_Legacy == false &&
						this.Tabs.VisibleTabsCount > 0 && 
						this.Metrics.HideRibbonArea == false;
			}
		}

		#endregion // IsTabPageVisibleInTabArea

		#region (internal) IsTabPopupOpen

		internal bool IsTabPopupOpen
		{
			get
			{
				if (null != this.tabMenuAgent)
					return this.tabMenuAgent.IsOpen;

				return false;
			}
		}

		#endregion // (internal) IsTabPopupOpen

        #region (internal) IsQatAboveRibbon

        /// <summary>
        /// Returns true if the Quick Access Toolbar exists and is above the ribbon.
        /// </summary>
        internal bool IsQatAboveRibbon
        {
            get
            {
                // A hidden Quick Access Toolbar reports false for both positions, so
                // IsQatAboveRibbon and IsQatBelowRibbon can both be false but are never both true.
                if ( this.QuickAccessToolbar.VisibleResolved == false )
                    return false;

                return this.QuickAccessToolbar.Location == QuickAccessToolbarLocation.AboveRibbon;
            }
        }

        /// <summary>
        /// Returns true if the Quick Access Toolbar exists and is below the ribbon.
        /// </summary>
        internal bool IsQatBelowRibbon
        {
            get
            {
                if (this.QuickAccessToolbar.VisibleResolved == false)
                    return false;

                return this.QuickAccessToolbar.Location == QuickAccessToolbarLocation.BelowRibbon;
            }
        }

        #endregion //IsAccessToolbarAboveRibbon
        
        #region (internal) IsTabPageInView

		internal bool IsTabPageInView
		{
			get
			{
				if ( this.VisibleResolved == false )
					return false;

				// An unminimized visible ribbon always shows its tab page; a minimized one shows
				// it only while the tab popup is open.
				if ( this.IsMinimized_Legacy == false )
					return true;

				return this.IsTabPopupOpen;
			}
		}

		#endregion // (internal) IsTabPageInView

		#region (internal) ItemWithFocus

		internal RibbonItem ItemWithFocus
		{
			get
			{
				return this.itemWithFocus;
			}
		}

		#endregion // (internal) ItemWithFocus

		#region (internal) KeyTipManager

		internal KeyTipManager KeyTipManager
		{
			get
			{
				// The key tip manager is created on first read with the manager attached at that
				// moment, and that reference is kept for the object's lifetime.
				if (null == this.keyTipManager)
					this.keyTipManager = new KeyTipManager(this, this.ToolbarsManager);

				return this.keyTipManager;
			}
		}

		#endregion // (internal) KeyTipManager

		#region (internal) HasKeyTipManager

		internal bool HasKeyTipManager
		{
			get
			{
				return null != this.keyTipManager;
			}
		}

		#endregion // (internal) HasKeyTipManager

		#region (internal) Metrics

		internal Ribbon.RibbonMetrics Metrics
		{
			get
			{
				// Metrics are created on first read and cached, so every dirty flag set through
				// this property accumulates on the same object.
				if ( null == this.metrics )
					this.metrics = new Ribbon.RibbonMetrics( this );

				return this.metrics;
			}
		}

		#endregion // (internal) Metrics

		#region (internal) MSColors

        internal MicrosoftColorTable MSColors
        {
            get
            {
                return this.ToolbarsManager.MSColors;
            }
        }

		#endregion // (internal) MSColors

		#region (internal) NonAutogenerateMergeTabKeys

		internal System.Collections.Generic.List<string> NonAutogenerateMergeTabKeys
		{
			get
			{
				// The list is allocated on first read; HasNonAutogenerateMergeTabKeys avoids that
				// allocation.
				if (this.nonAutogenerateMergeTabKeys == null)
					this.nonAutogenerateMergeTabKeys = new List<string>();

				return this.nonAutogenerateMergeTabKeys;
			}
		}

		internal bool HasNonAutogenerateMergeTabKeys
		{
			get
			{
				// A list that was created but is empty counts the same as no list.
				return this.nonAutogenerateMergeTabKeys != null &&
						this.nonAutogenerateMergeTabKeys.Count > 0;
			}
		}

		#endregion // NonAutogenerateMergeTabKeys

		#region (internal) RibbonContainerExtent

		internal int RibbonContainerExtent
		{
			get
			{
				UltraToolbarsDockArea container = this.RibbonContainer;

				if ( container == null )
					return 0;

				// Width comes from the top dock area's client rectangle; with no dock area the
				// extent is 0.
				Rectangle clientAreaRect = container.ClientAreaRect;

				return clientAreaRect.Width;
			}
		}

		#endregion // (internal) RibbonContainerExtent

		#region (internal) ScrollPositionChangedCallback

		internal RibbonPagerAreaUIElement.ScrollPositionCallback ScrollPositionChangedCallback
		{
			get
			{
				// One delegate instance is created on first read and returned on every later read.
				if ( null == this.scrollPositionChangedCallback )
					this.scrollPositionChangedCallback = new RibbonPagerAreaUIElement.ScrollPositionCallback( OnGroupAreaScrollPositionChanged );

				return this.scrollPositionChangedCallback;
			}
		}

		#endregion // (internal) ScrollPositionChangedCallback

		#region (internal) Style

		internal RibbonStyle Style
		{
			get
			{
				UltraToolbarsManager tbManager = this.ToolbarsManager;

				if ( tbManager != null )
				{
					// ScenicRibbon, Office2010 and Office2013 map to their own ribbon styles;
					// every other toolbar style, and a missing manager, yields Fluent.
					switch ( tbManager.StyleResolved )
					{
						case Infragistics.Win.UltraWinToolbars.ToolbarStyle.ScenicRibbon:
							return RibbonStyle.Scenic;
						case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010:
							return RibbonStyle.Office2010;
						case Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013:
							return RibbonStyle.Office2013;
					}
				}

				return RibbonStyle.Fluent;
			}
		}

		#endregion // (internal) Style

		#region (public) TabItemToolbar

		/// <summary>
		/// Provides a collection of tools that represent the group of buttons that form the caption area.
		/// </summary>
		[LocalizedDescription("LD_Ribbon_P_TabItemToolbar")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonTabItemToolbar TabItemToolbar
		{
			get
			{
				if (null == this.tabItemToolbar)
				{
					// The toolbar is created on first read and hooked to
					// SubObjectPropChangeHandler. The property has no setter, so this instance and
					// its subscription stay for the ribbon's lifetime.
					this.tabItemToolbar = new RibbonTabItemToolbar(this);
					this.tabItemToolbar.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.tabItemToolbar;
			}
		}

       	/// <summary>
		/// Returns true if the TabItemToolbar property has been set
		/// </summary>
        internal bool HasTabItemToolbar
		{
			get
			{
                return null != this.tabItemToolbar;
			}
		}

		/// <summary>
		/// Determines if the TabItemToolbar property should be persisted (because it's not at its default setting).
		/// </summary>
		/// <returns>True if the property has been changed and is not at its default setting, false otherwise.</returns>
		public bool ShouldSerializeTabItemToolbar()
		{	
			// A toolbar that was never created has nothing to persist.
			if ( null != this.tabItemToolbar )
				return this.tabItemToolbar.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resets the TabItemToolbar to its default state. 
		/// </summary>
		public void ResetTabItemToolbar()
		{
			// Reset keeps the same instance and subscription, and does nothing if the toolbar was
			// never created.
			if ( null != this.tabItemToolbar )
				this.tabItemToolbar.Reset();
		}

		#endregion // (public) TabItemToolbar

		#region (internal) TabItemAreaButtons

		internal FormCaptionButtons TabItemAreaButtons
		{
			get
			{
				Form frm = this.ToolbarsManager.DockWithinContainer as Form;

				// Unless we're on a container, we don't want to show the buttons because
				// the ribbon is transparent - displaying our buttons for a child form over
				// our ribbon will look weird.
				FormCaptionButtons buttons = 0;

				// Buttons come only from a maximized active MDI child: ControlBox adds Close,
				// MaximizeBox adds Restore and MinimizeBox adds Minimize. For example, a maximized
				// child with ControlBox and MinimizeBox but no MaximizeBox yields Close and
				// Minimize. A non-container form, or no child or a child that is not maximized,
				// leaves the value 0.
				if (null != frm && frm.IsMdiContainer)
				{
					Form child = frm.ActiveMdiChild;

					if (null != child)
					{
						if (child.WindowState == FormWindowState.Maximized)
						{
							if (child.ControlBox)
								buttons |= FormCaptionButtons.Close;

							if (child.MaximizeBox)
								buttons |= FormCaptionButtons.Restore;

							if (child.MinimizeBox)
								buttons |= FormCaptionButtons.Minimize;
						}
					}
				}

				return buttons;
			}
		}

		#endregion // (internal) TabItemAreaButtons

		#region (internal) TabItemAreaScrolledCallback

		internal RibbonPagerAreaUIElement.ScrollPositionCallback TabItemAreaScrolledCallback
		{
			get
			{
				// One delegate instance is created on first read and returned on every later read.
				if ( null == this.tabItemAreaScrolledCallback )
					this.tabItemAreaScrolledCallback = new RibbonPagerAreaUIElement.ScrollPositionCallback( OnTabItemAreaScrollPositionChanged );

				return this.tabItemAreaScrolledCallback;
			}
		}

		#endregion // (internal) TabItemAreaScrolledCallback

		#region (internal) TabItemElementHorizontalInsetLeft

		/// <summary>
		/// Returns the horizontal inset of the tab item area element on the left.
		/// </summary>
		internal int TabItemElementHorizontalInsetLeft
		{
			get
			{
				int width;

				// An orb uses the fixed application menu button width, a tab-shaped button uses
				// the scenic button width from the metrics, and no button falls back to the
				// expanded tab-area inset.
				switch (this.FileMenuButtonStyleResolved)
				{
					case FileMenuButtonStyle.Orb:
						width = RibbonMetrics.ApplicationMenuButtonSize.Width;
						break;

                    case FileMenuButtonStyle.TabShaped:
						width = this.Metrics.ScenicApplicationMenuButtonWidth;
						break;

					default:
						width = this.Metrics.TabItemAreaHorizontalInsetExpanded;
						break;
				}

				return width;
			}
		}

		#endregion // (internal) TabItemElementHorizontalInsetLeft

		#region (internal) TabItemElementHorizontalInsetRight

		/// <summary>
		/// Returns the horizontal inset of the tab item area element on the right.
		/// </summary>
		internal int TabItemElementHorizontalInsetRight
		{
			get
			{
                int width;

				// The right side reserves the tab item toolbar's width when that toolbar is
				// visible; otherwise it uses the same expanded inset the left side uses when there
				// is no file button.
				if (this.IsTabItemToolbarVisible)
					width = this.Metrics.TabItemToolbarWidth;
				else
					width = this.Metrics.TabItemAreaHorizontalInsetExpanded;

				return width;
			}
		}

		#endregion // TabItemElementHorizontalInsetRight
    }
}
