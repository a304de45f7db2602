#region Using directives

using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Misc;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.Notifications;

#endregion Using directives 
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
    /// Main object comprising a surface for laying out <see cref="Infragistics.Win.UltraWinToolbars.RibbonGroup"/>s that are contained in <see cref="Infragistics.Win.UltraWinToolbars.RibbonTab"/>s that are contained in <see cref="Infragistics.Win.UltraWinToolbars.RibbonTabCollection"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <b>Ribbon</b> is the primary band of the Office 2007-style User Interface featuring tabs across the top with groups beneath and then tools, and associated controls in the groups. The Ribbon can display one or more tabs, each containing one or more groups, each containing one or more tools. In addition, the Ribbon can contain one or more <see cref="Infragistics.Win.UltraWinToolbars.ContextualTabGroup"/>s. </p>
    /// 
    /// <p class="body">The Ribbon is at the top of the hierarchy of objects relating to Ribbons together with the <see cref="RibbonTabCollection"/>, the <see cref="RibbonTab"/>s and the <see cref="RibbonGroup"/>s that make up the <b>Ribbon</b>. The hierarchy is:</p>
    /// 
    /// <list type="bullet">
    /// <item><description><see cref="UltraToolbarsManager"/> - The <see cref="UltraToolbarsManager"/> control is used to interact with the Ribbon.</description></item>
    /// <item><description><see cref="Ribbon"/> - The <b>Ribbon</b> is the overall object that contains the Ribbon User Interface that resembles the Office 2007-style Ribbon.</description></item>
    /// <item><description><see cref="RibbonTabCollection"/> - This contains the Tabs of the Ribbon that appear at the top of the <b>Ribbon</b>.</description></item>
    /// <item><description><see cref="RibbonTab"/> - A Tab is the object that contains the one or more Groups. </description></item>
    /// <item><description><see cref="RibbonGroupCollection"/> - This contains the Groups of a Tab.</description></item>
    /// <item><description><see cref="RibbonGroup"/> - A Group is the object that contains the tools.</description></item>
    /// </list>
    /// 
    /// <p class="note"><b>Note:</b> A tool must be in either the <see cref="UltraToolbarsManager.Tools"/> collection or the <see cref="ToolbarBase.Tools"/> collection, but not both.</p> 
    /// </remarks>
    /// <seealso cref="UltraToolbarsManager"/>
    /// <seealso cref="Ribbon"/>
    /// <seealso cref="RibbonTabCollection"/>
    /// <seealso cref="RibbonTab"/>
    /// <seealso cref="RibbonGroupCollection"/>
    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class Ribbon : SubObjectBase, ISerializable, IDeserializationCallback, IKeyTipContainer, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner, IProvideUIAutomation
    {
        private const string DefaultCaption = null;
        private const bool DefaultVisible = false;
        internal const DockedPosition RibbonDockedPosition = DockedPosition.Top;
        internal const int GroupPaddingVertical = 1;
        internal const int GroupPaddingHorizontal = 1;		
        internal const int PreDialogBoxLauncherPadding = 2;

		internal const RibbonLayoutItemDirection NoDirection = ( RibbonLayoutItemDirection )( -1 );

        private const int OfficeAutoCollapseThresholdVertical = 250;
        private const int OfficeAutoCollapseThresholdHorizontal = 300;
		
        private const bool DefaultReserveMenuBarKeyTips = true;
		private const string DefaultReservedKeyTipToolTipText = null;
		private const string DefaultReservedKeyTipToolTipTitle = null;				
		private const TabItemAreaDisplayStyle DefaultTabItemAreaDisplayStyle = TabItemAreaDisplayStyle.Visible;

        private string caption;
        private string captionInactive;
        private bool visible;
        private int autoCollapseThresholdVertical = -1;
        private int autoCollapseThresholdHorizontal = -1;

        private ContextualTabGroupCollection contextualTabGroups;
        private ApplicationMenu applicationMenu;
        private QuickAccessToolbar quickAccessToolbar;
        private RibbonGroupSettings groupSettings;
        private RibbonTabCollection tabs;
        private RibbonTabSettings tabSettings;
        private UIElementBorderStyle groupBorderStyle;
        private System.Drawing.Image applicationMenuButtonImage;
        private const int DefaultAutoCollapseThreshold = -1;
        private string accessibleDescription;
        private System.Windows.Forms.AccessibleObject accessibleObject;
        private System.Windows.Forms.AccessibleObject ribbonCaptionAreaAccessibilityObject;
        private System.Windows.Forms.AccessibleObject ribbonCaptionMinimizeButtonAccessibilityObject;
        private System.Windows.Forms.AccessibleObject ribbonCaptionMaximizeButtonAccessibilityObject;
        private System.Windows.Forms.AccessibleObject ribbonCaptionCloseButtonAccessibilityObject;        
        private System.Windows.Forms.AccessibleObject ribbonTabItemAreaAccessibilityObject;
        private System.Windows.Forms.AccessibleObject ribbonGroupAreaAccessibilityObject;
        private System.Windows.Forms.AccessibleObject ribbonTabPagerButtonLeftAccessibilityObject;
        private System.Windows.Forms.AccessibleObject ribbonTabPagerButtonRightAccessibilityObject;
        private System.Windows.Forms.AccessibleObject ribbonGroupAreaPagerButtonLeftAccessibilityObject;
        private System.Windows.Forms.AccessibleObject ribbonGroupAreaPagerButtonRightAccessibilityObject;
        private string reservedKeyTipToolTipText = DefaultReservedKeyTipToolTipText;
		private string reservedKeyTipToolTipTitle = DefaultReservedKeyTipToolTipTitle;
		
        private bool reserveMenuBarKeyTips = DefaultReserveMenuBarKeyTips;

		private FileMenuStyle fileMenuStyle = FileMenuStyle.ApplicationMenu;
        private NonInheritedRibbonTabs nonInheritedRibbonTabs;
        private NonInheritedContextualTabGroups nonInheritedContextualTabGroups;        
        private ApplicationMenu2010 applicationMenu2010;
		private string fileMenuButtonCaption;
		private bool fileMenuButtonCaptionVisible = true;
        private IRibbonCustomizationProvider ribbonCustomizationProvider;
        private List< String > nonAutogenerateMergeTabKeys;
        
        private DefaultableBoolean allowAutoHide;
        private RibbonDisplayMode displayMode;

        private MultiMonitorDropDownBehavior multiMonitorDropDownBehavior = MultiMonitorDropDownBehavior.Default;
        private RibbonDisplayOptionsMenuAgent ribbonDisplayOptionsMenuAgent;
        private RibbonAutoHideMenuAgent autoHideMenuAgent;

        internal bool bForTA_MinimizeQatInMenu;
        
        private TabItemAreaDisplayStyle tabItemAreaDisplayStyle;

        private ToolNotificationBadgeSettings notificationBadgeSettings;

        internal const int DEFAULT_CAPTIONBUTTONSAPPEARANCES_INDEX = 0;
        internal const int STANDARD_CAPTIONBUTTONSAPPEARANCES_INDEX = 1;
        internal const int MAXIMIZEDMDICHILD_CAPTIONBUTTONSAPPEARANCES_INDEX = 2;
        internal const int CAPTIONBUTTONSAPPEARANCES_PROPERTY_COUNT = 3;
        private CaptionButtonsAppearances[] captionButtonsAppearancesHolder;
        private Dictionary<SystemButtonId, bool> suppressGlowDictionary;
        private FragmentUIAProviderStub uiaProviderStub;
                
        #region Private Vars
        private int lastRibbonContainerExtent = -1;
		private RibbonMetrics metrics;
        private UltraToolbarsManager toolbarsManager;
        private ITabProvider tabProvider;
        private TabManager tabManager;
        private RibbonTab selectedTab;
        private bool isSettingSelectingTab;
        private AppearancesManager appearances;
        private bool wasHiddenOnLastContainerExtentChange;
        private SplitMonitorAction pendingDropDownSplitMonitorAction = SplitMonitorAction.UseMonitorWithLargerDropRectPortion;
        private bool allowMinimizeRibbonDropDown = true;
        private RibbonTabMenuAgent tabMenuAgent;
		private RibbonTab designerAddTab;
        private RibbonTabItemToolbar tabItemToolbar;
        private bool suppressTabManagerSelectEvents;
        private bool refreshingDockAreaSize;
        private RibbonPagerAreaUIElement.ScrollPositionCallback scrollPositionChangedCallback;
        private RibbonPagerAreaUIElement.ScrollPositionCallback tabItemAreaScrolledCallback;
        private int tabItemAreaScrollPos;
        private RibbonItem itemWithFocus;
        private string lastDockWithinContainerText;
        private KeyTipManager keyTipManager;
		private bool hasInheritedTabs;
        private bool hasInheritedContextualTabGroups;

        #endregion Private Vars            

        internal Ribbon( UltraToolbarsManager toolbarsManager )
        {
            this.toolbarsManager = toolbarsManager;
        }

        /// <summary>
		/// Deserializes Ribbon from an info object
		/// </summary>
		/// <param name="info">An Info object instance</param>
		/// <param name="context">A StreamingContext object instance</param>
        protected Ribbon(SerializationInfo info, StreamingContext context)
		{
			// Entries are read in whatever order the stream holds them, and unknown names are
			// ignored, so data holding extra entries still loads.
			SerializationInfoEnumerator infoValues = info.GetEnumerator();
			while ( infoValues.MoveNext() )
			{
				SerializationEntry objentry = infoValues.Current;
                switch (objentry.Name)
				{
					case "AccessibleDescription":
						this.accessibleDescription = (string)Utils.DeserializeProperty( objentry, typeof(string), null );
						break;
					case "Appearances":
                        this.appearances = (AppearancesManager)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(AppearancesManager), this.appearances);
						break;
					case "AutoCollapseThresholdHorizontal":
                        this.autoCollapseThresholdHorizontal = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(int), this.autoCollapseThresholdHorizontal);
						break;
					case "AutoCollapseThresholdVertical":
                        this.autoCollapseThresholdVertical = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(int), this.autoCollapseThresholdVertical);
						break;
                    case "ApplicationMenu2010":
                        this.applicationMenu2010 = (ApplicationMenu2010)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(ApplicationMenu2010), this.applicationMenu2010);
                        break;
                    case "Caption":
						// Each entry is read with the current field as its fallback, so a missing
						// or unreadable entry leaves the field at its construction value.
						this.caption = (string)Utils.DeserializeProperty( objentry, typeof(string), this.caption );
						break;
					case "CaptionInactive":
                        this.captionInactive = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(string), this.captionInactive);
						break;
					case "ContextualTabGroups":
						this.contextualTabGroups = (ContextualTabGroupCollection)Utils.DeserializeProperty( objentry, typeof(ContextualTabGroupCollection), this.contextualTabGroups );
						break;
					case "ApplicationMenu":
                        this.applicationMenu = (ApplicationMenu)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(ApplicationMenu), this.applicationMenu);
						break;
					case "ApplicationMenuButtonImage":
                        this.applicationMenuButtonImage = (System.Drawing.Image)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(System.Drawing.Image), this.applicationMenuButtonImage);
						break;
					case "GroupBorderStyle":
						this.groupBorderStyle = ( UIElementBorderStyle )Utils.DeserializeProperty( objentry, typeof( UIElementBorderStyle ), this.groupBorderStyle );
						break;
					case "GroupSettings":
						this.groupSettings = (RibbonGroupSettings)Utils.DeserializeProperty( objentry, typeof( RibbonGroupSettings ), this.groupSettings );
						break;
					case "IsMinimized":
						bool isMinimized = ( bool )Utils.DeserializeProperty(objentry, typeof(bool), false);

						// An old IsMinimized flag maps to TabsOnly only while displayMode is still
						// Default, so if DisplayMode was read earlier in the stream its value
						// wins; if IsMinimized comes first, a later DisplayMode entry overwrites
						// the mapped value.
						if ( isMinimized && this.displayMode == RibbonDisplayMode.Default )
							this.displayMode = RibbonDisplayMode.TabsOnly;
                        
						break;
					case "QuickAccessToolbar":
						this.quickAccessToolbar = (QuickAccessToolbar)Utils.DeserializeProperty( objentry, typeof( QuickAccessToolbar ), this.quickAccessToolbar );
						break;
					case "ReservedKeyTipToolTipText":
                        this.reservedKeyTipToolTipText = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(string), this.reservedKeyTipToolTipText);
						break;
					case "ReservedKeyTipToolTipTitle":
                        this.reservedKeyTipToolTipTitle = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(string), this.reservedKeyTipToolTipTitle);
						break;
					case "ReserveMenuBarKeyTips":
                        this.reserveMenuBarKeyTips = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry,	typeof(bool), this.reserveMenuBarKeyTips);
						break;
					case "SelectedTab":
						this.selectedTab = (RibbonTab)Utils.DeserializeProperty( objentry, typeof( RibbonTab ), this.selectedTab );
						break;
					case "TabItemToolbar":
						this.tabItemToolbar = (RibbonTabItemToolbar)Utils.DeserializeProperty( objentry, typeof( RibbonTabItemToolbar ), this.tabItemToolbar );
						break;
					case "Tabs":
						this.tabs = (RibbonTabCollection)Utils.DeserializeProperty( objentry, typeof( RibbonTabCollection ), this.tabs );
						break;
					case "TabSettings":
						this.tabSettings = (RibbonTabSettings)Utils.DeserializeProperty( objentry, typeof( RibbonTabSettings ), this.tabSettings );
						break;
					case "Visible":
						this.visible = ( bool )Utils.DeserializeProperty( objentry, typeof( bool ), this.visible );
						break;
					case "FileMenuStyle":
                        this.fileMenuStyle = (FileMenuStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(FileMenuStyle), this.fileMenuStyle);
						break;
					case "FileMenuButtonCaption":
						this.fileMenuButtonCaption = (string)Utils.DeserializeProperty( objentry, typeof( string ), this.fileMenuButtonCaption );
						break;
					case "FileMenuButtonCaptionVisible":
                        this.fileMenuButtonCaptionVisible = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(bool), this.fileMenuButtonCaptionVisible);
						break;
					case "NonAutogenerateMergeTabKeys":
                        // The key list is stored as a List<string> in the binary format and as a
                        // string array otherwise, so each format is read back into a List<string>
                        // differently.
                        if (UltraToolbarsManager.UsingBinaryFormat)
                        {
                            this.nonAutogenerateMergeTabKeys = (List<string>)Infragistics.Shared.Serialization.Utils.DeserializeObjectProperty(objentry);
                        }
						else
                        {
                            // The array is copied into a new list so the field has the same type
                            // as it would have from a binary stream.
                            this.nonAutogenerateMergeTabKeys = new List<string>( (string [])Infragistics.Shared.Serialization.Utils.DeserializeObjectProperty(objentry) );                                                        
                        }
                        
						break;
					case "AllowAutoHide":
                        this.allowAutoHide = (DefaultableBoolean)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(DefaultableBoolean), this.allowAutoHide);
						break;
					case "DisplayMode":
                        this.displayMode = (RibbonDisplayMode)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(RibbonDisplayMode), this.displayMode);
						break;
					case "TabItemAreaDisplayStyle":
                        this.tabItemAreaDisplayStyle = (TabItemAreaDisplayStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry, typeof(TabItemAreaDisplayStyle), this.tabItemAreaDisplayStyle);
						break;					
					case TagSerializationName:						
						this.DeserializeTag( objentry );
						break;
                    case "NotificationBadgeSettings":
                        // The default passed here is null, so if the entry yields no object, the
                        // subscription below would throw.
                        this.notificationBadgeSettings = (ToolNotificationBadgeSettings)Utils.DeserializeProperty(objentry,
                            typeof(ToolNotificationBadgeSettings),
                            null);
                        // The settings object read from the stream is new, so it has to be hooked
                        // to the property-change handler here; otherwise its later changes would
                        // not reach this Ribbon.
                        this.notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                        break;
                    case "CaptionButtonsAppearances":
                        CaptionButtonsAppearances standardCaptionButtonAppearance = (CaptionButtonsAppearances)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry,
                            typeof(CaptionButtonsAppearances), null);
                        // A null entry leaves the holder untouched, so the array is only created
                        // when at least one caption-button appearance was actually saved.
                        if (standardCaptionButtonAppearance != null)
                        {
                            // The three caption-button entries can arrive in any order, so
                            // whichever comes first creates the array with room for all three
                            // slots.
                            if (this.captionButtonsAppearancesHolder == null)
                                this.CreateCaptionButtonsAppearancesHolderArray(CAPTIONBUTTONSAPPEARANCES_PROPERTY_COUNT);

                            this.captionButtonsAppearancesHolder[STANDARD_CAPTIONBUTTONSAPPEARANCES_INDEX] = standardCaptionButtonAppearance;
                        }
                        break;
                    case "DefaultCaptionButtonsAppearances":
                        CaptionButtonsAppearances defaultCaptionButtonAppearance = (CaptionButtonsAppearances)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry,
                            typeof(CaptionButtonsAppearances), null);
                        if (defaultCaptionButtonAppearance != null)
                        {
                            if (this.captionButtonsAppearancesHolder == null)
                                this.CreateCaptionButtonsAppearancesHolderArray(CAPTIONBUTTONSAPPEARANCES_PROPERTY_COUNT);

                            this.captionButtonsAppearancesHolder[DEFAULT_CAPTIONBUTTONSAPPEARANCES_INDEX] = defaultCaptionButtonAppearance;
                        }
                        break;
                    case "MaximizedMdiChildFormCaptionButtonsAppearances":
                        CaptionButtonsAppearances maximizedMdiChildCaptionButtonAppearance = (CaptionButtonsAppearances)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry,
                            typeof(CaptionButtonsAppearances), null);
                        if (maximizedMdiChildCaptionButtonAppearance != null)
                        {
                            if (this.captionButtonsAppearancesHolder == null)
                                this.CreateCaptionButtonsAppearancesHolderArray(CAPTIONBUTTONSAPPEARANCES_PROPERTY_COUNT);

                            this.captionButtonsAppearancesHolder[MAXIMIZEDMDICHILD_CAPTIONBUTTONSAPPEARANCES_INDEX] = maximizedMdiChildCaptionButtonAppearance;
                        }
                        break;

                    case "MultiMonitorDropDownBehavior":
                        this.multiMonitorDropDownBehavior = (MultiMonitorDropDownBehavior)Infragistics.Shared.Serialization.Utils.DeserializeProperty(objentry,
                            typeof(MultiMonitorDropDownBehavior),
                            multiMonitorDropDownBehavior);
                        break;
				}
			}

			// If the file menu style is set to Application Menu
			// and the ApplicationMenu is no longer visible then set the
			// FileMenuStyle to none
			if ( this.FileMenuStyleResolved == FileMenuStyle.ApplicationMenu
				&& this.HasApplicationMenu
				&& ! this.ApplicationMenu.deserializedVisible )
				this.fileMenuStyle = FileMenuStyle.None;
        }
        
        #region AccessibleDescription
		/// <summary>
		/// Gets or sets a string used by accessibility aid applications to identify this Ribbon.
		/// </summary>
        [LocalizedDescription("LD_Ribbon_P_AccessibleDescription")]
        [LocalizedCategory("LC_Accessibility")]
		public string AccessibleDescription
		{
			get
			{
				return this.accessibleDescription;
			}
			set
			{
				if ( value != this.accessibleDescription )
				{
					this.accessibleDescription = value;
					this.NotifyPropChange( PropertyIds.AccessibleDescription );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="AccessibleDescription"/> property should be serialized.
		/// </summary>
		/// <returns>True if the AccessibleDescription property should be serialized; false otherwise</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAccessibleDescription()
		{
			// An empty string is treated like null, so neither one is written out.
			return (this.accessibleDescription != null && this.accessibleDescription.Length > 0);
		}

		/// <summary>
		/// Clears the value assigned to the <see cref="AccessibleDescription"/> property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAccessibleDescription()
		{
			// The reset goes through the property setter, so a property-change notice is raised
			// only when a value was actually set.
			this.AccessibleDescription = null;
		}
		#endregion //AccessibleDescription
        
        #region AccessibleObject
		/// <summary>
		/// Gets the accessible object which is assigned to this Ribbon.
		/// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Windows.Forms.AccessibleObject AccessibilityObject
		{            
            get
            {
                // When a toolbars manager exists, its accessible object is created once and
                // stored in the field; otherwise the fallback object is kept.
                if (this.accessibleObject == null)
                {                    
                    if (this.ToolbarsManager != null)
                    {
                        this.accessibleObject = this.ToolbarsManager.CreateAccessibilityInstance(this);
                    }
                    else
                        this.accessibleObject = new RibbonAccessibleObject( this ).AccessibleObject;                        
                }                

                return this.accessibleObject;
            }
		}
		#endregion //AccessibleObject

        #region AutoCollapseThresholdHorizontal

        /// <summary>
        /// Returns or sets the horizontal threshold at which to collapse the Ribbon. 
        /// </summary>
        /// <remarks>
        /// <p class="body">Setting the property to -1 allows this value to be determined by the system. When the <see cref="UltraToolbarsManager.DockWithinContainer"/> is a form this will be 300; otherwise the system value will be 0.</p>
        /// <p class="body">When <see cref="UltraToolbarsManager.EnforceOffice2007Resolution"/> is <b>true</b> and the container is a form, the <see cref="AutoCollapseThresholdHorizontalResolved"/> property returns 300.</p>
        /// </remarks>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if the AutoCollapseThreshold is set less than -1.</exception>
        [LocalizedDescription("LD_Ribbon_P_AutoCollapseThresholdHorizontal")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DefaultAutoCollapseThreshold)]
        public int AutoCollapseThresholdHorizontal
        {
            get
            {
                return this.autoCollapseThresholdHorizontal;
            }
            set
            {
                if (value != this.autoCollapseThresholdHorizontal)
                {
                    // Values below -1 are rejected, so -1 means "let the system decide" and 0 or
                    // more is an explicit pixel threshold.
                    if (value < DefaultAutoCollapseThreshold)
                    {
                        throw new System.ArgumentOutOfRangeException(SR.GetString("Ribbon_MinimumThreshold_Exception"));                       
                    }

                    this.autoCollapseThresholdHorizontal = value;
                    // The collapse state is checked again right away, so a new threshold takes
                    // effect without waiting for a resize.
                    this.VerifyAutoCollapseState();
                    this.NotifyPropChange(PropertyIds.AutoCollapseThresholdHorizontal);
                }
            }
        }

        #region AutoCollapseThresholdHorizontalResolved

        /// <summary>
        /// Gets the resolved <see cref="AutoCollapseThresholdHorizontal"/> value used for comparison.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AutoCollapseThresholdHorizontalResolved
        {
            get
            {
                // Resolution order: forced Office threshold first, then an explicit value, then
                // the form default, and finally 0 for non-form containers. For example, with a
                // UserControl container and the value left at -1 the result is 0, and with a Form
                // container it is 300.
                bool dockWithinContainerIsForm = 
                    this.toolbarsManager != null &&
                    this.toolbarsManager.DockWithinContainer is Form;
                bool officeResolution =
                    dockWithinContainerIsForm == true &&
                    this.toolbarsManager.EnforceOffice2007Resolution;

                if (officeResolution)
                    return Ribbon.OfficeAutoCollapseThresholdHorizontal;
                else if (this.autoCollapseThresholdHorizontal != Ribbon.DefaultAutoCollapseThreshold)
                    return autoCollapseThresholdHorizontal;
                else if (dockWithinContainerIsForm)
                    return Ribbon.OfficeAutoCollapseThresholdHorizontal;
                else 
                    return 0;
            }
        }

        #endregion //AutoCollapseThresholdHorizontalResolved
        
        #endregion // AutoCollapseThresholdHorizontal

        #region AutoCollapseThresholdVertical

        /// <summary>
        /// Returns or sets the vertical threshold at which to collapse the Ribbon. 
        /// </summary>
        /// <remarks>
        /// <p class="body">Setting the property to -1 allows this value to be determined by the system. When the <see cref="UltraToolbarsManager.DockWithinContainer"/> is a form this will be 250; otherwise the system value will be 0.</p>
        /// <p class="body">When <see cref="UltraToolbarsManager.EnforceOffice2007Resolution"/> is <b>true</b> and the container is a form, the <see cref="AutoCollapseThresholdVerticalResolved"/> property returns 250.</p>
        /// </remarks>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown if the AutoCollapseThreshold is set less than -1.</exception>
        /// <exception cref="System.InvalidOperationException">Thrown if the value is changed to anything other than 250 or -1 while <see cref="UltraToolbarsManager.EnforceOffice2007Resolution"/> is <b>true</b>.</exception>
        [LocalizedDescription("LD_Ribbon_P_AutoCollapseThresholdVertical")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DefaultAutoCollapseThreshold)]
        public int AutoCollapseThresholdVertical
        {
            get
            {
                return this.autoCollapseThresholdVertical;
            }
            set
            {
                if (value != this.autoCollapseThresholdVertical)
                {
                    if (value < DefaultAutoCollapseThreshold)
                    {
                        throw new System.ArgumentOutOfRangeException(SR.GetString("Ribbon_MinimumThreshold_Exception"));
                    }

                    // While Office 2007 resolution is enforced, only 250 or -1 may be set, because
                    // the resolved value is fixed at 250 in that mode anyway.
                    if (value != OfficeAutoCollapseThresholdVertical &&
                        value != DefaultAutoCollapseThreshold &&
                        this.toolbarsManager != null && 
                        this.toolbarsManager.EnforceOffice2007Resolution)
                    {
                        throw new System.InvalidOperationException(SR.GetString("CannotChangeAutoThresholdWhenCompatibilityIsEnabled"));
                    }
                    
                    this.autoCollapseThresholdVertical = value;
                    this.VerifyAutoCollapseState();
                    this.NotifyPropChange(PropertyIds.AutoCollapseThresholdVertical);
                }
            }
        }

        #region AutoCollapseThresholdVerticalResolved

        /// <summary>
        /// Gets the resolved the <see cref="AutoCollapseThresholdVertical"/> value used for comparison.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AutoCollapseThresholdVerticalResolved
        {
            get
            {
                // Resolution order matches the horizontal one, but the form default is 250. For
                // example, with a Form container and enforcement on, an explicit value of 400 is
                // ignored and 250 is returned.
                bool dockWithinContainerIsForm = 
                    this.toolbarsManager != null &&
                    this.toolbarsManager.DockWithinContainer is Form;
                bool officeResolution =
                    dockWithinContainerIsForm == true &&
                    this.toolbarsManager.EnforceOffice2007Resolution;

                if (officeResolution)
                    return Ribbon.OfficeAutoCollapseThresholdVertical;                
                else if (this.autoCollapseThresholdVertical != Ribbon.DefaultAutoCollapseThreshold)
                    return this.autoCollapseThresholdVertical;
                else if (dockWithinContainerIsForm)
                    return Ribbon.OfficeAutoCollapseThresholdVertical;                
                else
                    return 0;
            }
        }

        #endregion //AutoCollapseThresholdVerticalResolved

        #endregion //AutoCollapseThresholdVertical

        #region Caption
		/// <summary>
        /// Returns or sets a value which used as the caption portion of the <see cref="Ribbon"/>.
		/// </summary>
		/// <remarks>
        /// <p class="body">When the <see cref="Caption"/> is not set, the <see cref="CaptionInactive"/> is used, and if that is not set either, the caption of the <see cref="UltraToolbarsManager.DockWithinContainer"/> is used when it is a form.</p>
        /// </remarks>
        [LocalizedDescription("LD_Ribbon_P_Caption")]
		[LocalizedCategory("LC_Appearance")]
		[Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue(DefaultCaption)]
        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                if ( value != this.caption )
                {
                    this.caption = value;
					// Both captions share one metrics flag, so changing either one causes both
					// parsed captions to be rebuilt.
					this.Metrics.Dirty(RibbonMetricsFlags.RibbonCaptionChanged);
                    this.NotifyPropChange( PropertyIds.Caption );
                }
            }
        }
        #endregion //Caption

        #region CaptionInactive
		/// <summary>
        /// Returns or sets a value used as the text used in the caption of the <see cref="Ribbon"/> instead of the text in <see cref="Ribbon.Caption"/> when the <see cref="UltraToolbarsManager.DockWithinContainer"/> of the parent <see cref="UltraToolbarsManager"/> is a <see cref="Form"/> and the <see cref="Form"/> is deactivated (that is, not the foreground window).
		/// </summary>
		/// <remarks>
        /// <p class="body">When <see cref="Ribbon.CaptionInactive"/> is not set the <see cref="Caption"/> is used, and if that is not set either, the caption of the <see cref="UltraToolbarsManager.DockWithinContainer"/> is used.</p>
		/// </remarks>
        [LocalizedDescription("LD_Ribbon_P_CaptionInactive")]
		[LocalizedCategory("LC_Appearance")]
		[Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [DefaultValue(DefaultCaption)]
		public string CaptionInactive
        {
            get
            {
                return this.captionInactive;
            }
            set
            {
                if ( value != this.captionInactive )
                {
                    this.captionInactive = value;
                    this.Metrics.Dirty( RibbonMetricsFlags.RibbonCaptionChanged );
                    this.NotifyPropChange( PropertyIds.CaptionInactive );
                }
            }
        }

        #region CaptionActiveResolved

		/// <summary>
		/// Gets the resolved <see cref="Caption"/> value used when caption is drawn as the form is active.
		/// </summary>
		internal string CaptionActiveResolved
		{
			get
			{
                // Only null falls through to the next source; an empty string is kept as a caption
                // and hides the container's text.
                string formattedCaptionText = this.caption;

                if ( formattedCaptionText == null )
                    formattedCaptionText = this.captionInactive;

                if ( formattedCaptionText == null )
                    formattedCaptionText = this.DockWithinContainerCaption;

                return formattedCaptionText;
			}
		} 

        #endregion //CaptionActiveResolved

        #region CaptionInactiveResolved

		/// <summary>
		/// Gets the resolved <see cref="CaptionInactive"/> value used when caption is drawn as the form is inactive.
		/// </summary>
		internal string CaptionInactiveResolved
		{
			get
			{
                // This is the mirror of the active resolution: the inactive text is tried first,
                // then the active caption, then the container caption.
                string formattedCaptionText = this.captionInactive;

                if ( formattedCaptionText == null )
                    formattedCaptionText = this.caption;

                if ( formattedCaptionText == null )
                    formattedCaptionText = this.DockWithinContainerCaption;
                
                return formattedCaptionText;
			}
		} 
        #endregion //CaptionInactiveResolved


        #region DockWithinContainerCaption

		/// <summary>
		/// Gets the caption as indicated by the <see cref="UltraToolbarsManager.DockWithinContainer"/>.
		/// </summary>
        internal string DockWithinContainerCaption
        {
            get
            {
                // With no container, a container that is not a form, or a maximized MDI child, the
                // result stays empty rather than null.
                string caption = string.Empty;

                if ( this.toolbarsManager != null &&
					 this.toolbarsManager.DockWithinContainer != null )
                {				   
                    Form form = this.toolbarsManager.DockWithinContainer as Form;

                    // When in design mode the Text is obtained via the TypeDescriptor 
                    // because a Form being designed by the Visual Studio designer
                    // only sees a shell window and returns string.Empty for the Text
                    if ( this.toolbarsManager.IsDesignMode && ( null != form ) && this.toolbarsManager.FormDisplayStyle != FormDisplayStyle.Standard )
                    {
						PropertyDescriptor descriptor = TypeDescriptor.GetProperties( this.toolbarsManager.DockWithinContainer )[ "Text" ];
						
						if ( descriptor != null )
							caption = descriptor.GetValue( this.toolbarsManager.DockWithinContainer ) as string;
					}
					else if ( this.toolbarsManager.IsFormRounded && form != null )
					{
						// The form's text is only used when the form is not a maximized MdiChild
                        if ( ! (form.IsMdiChild && form.WindowState == FormWindowState.Maximized) )
                            caption = this.toolbarsManager.DockWithinContainer.Text;
					}
                }

                // Every read records the text it found, so the last container text seen is
                // remembered even when the caption comes from somewhere else.
                this.lastDockWithinContainerText = caption;
                return caption;
            }
        } 
        #endregion //DockWithinContainerCaption

		#region CurrentCaptionValue
		/// <summary>
		/// Gets the parsed caption value used for drawing based on <see cref="DrawCaptionAsActive"/>.
		/// </summary>
		internal ParsedFormattedTextValue CurrentCaptionValue
		{
			get
			{
				// The inactive parsed caption is used whenever the caption should not be drawn as
				// active.
				if ( !this.DrawCaptionAsActive )
					return this.Metrics.ParsedRibbonCaptionInactive;

				return this.Metrics.ParsedRibbonCaption;
			}
		}  
		#endregion //CurrentCaptionValue

        #endregion //CaptionInactive
	}
}
