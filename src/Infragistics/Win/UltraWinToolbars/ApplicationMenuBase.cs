using System;
using System.Collections.Generic;
using Infragistics.Shared;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Notifications;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Abstract class for all ApplicationMenus
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class ApplicationMenuBase : SubObjectBase, ISerializable, IKeyTipProvider, IKeyTipContainer, INotificationBadgeSettingsOwner
    {
        #region Member Variables

        /// <summary>
        /// Internal and set by Initialize; everything that reads Ribbon or its style assumes it is
        /// not null.
        /// </summary>
        internal Ribbon ribbon;

        private Point offsetFromButton;
        private string toolTipText = String.Empty;
        private string toolTipTextFormatted = String.Empty;
        private string toolTipTitle = String.Empty;
        private ApplicationMenuAgentBase menuAgent;

        /// <summary>
        /// A null key tip is the default; an empty string is a set value for ShouldSerialize and
        /// GetObjectData but is ignored by KeyTipValue.
        /// </summary>
        private const string DefaultKeyTip = null;
        private string keyTip;
        private ToolNotificationBadgeSettings notificationBadgeSettings;

        #endregion // Member Variables

        #region Abstract Members

        internal abstract FileMenuStyle FileMenuStyle
        {
            get;
        }

        internal abstract ApplicationMenuAgentBase CreateMenuAgent();

        #endregion // Abstract Members

        #region Constructor

        internal ApplicationMenuBase(Ribbon ribbon)
        {
            this.Initialize(ribbon);
        }

        #endregion // Constructor

        #region Serialization/Deserialization Methods

		/// <summary>
        /// Constructor
		/// </summary>
        protected ApplicationMenuBase(SerializationInfo info, StreamingContext context)
		{
			// Set before reading entries so strings absent from the stream stay empty rather than
			// null, matching what the setters allow.
			this.toolTipText				= String.Empty;
			this.toolTipTextFormatted		= String.Empty;
			this.toolTipTitle				= String.Empty;


            // Iterate through the serialized values, picking out the ones we know about and
            // then deserializing them into the appropriate members.
            //
            SerializationInfoEnumerator infoEnum = info.GetEnumerator();

            while (infoEnum.MoveNext())
            {
                SerializationEntry entry = infoEnum.Current;

                switch (entry.Name)
                {
                    case "ToolTipText":
                        this.toolTipText = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.toolTipText);
                        break;
                    case "ToolTipTextFormatted":
                        this.toolTipTextFormatted = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.toolTipTextFormatted);
                        break;
                    case "ToolTipTitle":
                        this.toolTipTitle = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.toolTipTitle);
                        break;
                    case "KeyTip":
                        this.keyTip = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.keyTip);
                        break;
                    // Tag entries are delegated to the base helper, which owns how the tag is
                    // stored.
                    case TagSerializationName:
                        this.DeserializeTag(entry);
                        break;
                    case "NotificationBadgeSettings":
                        this.notificationBadgeSettings = (ToolNotificationBadgeSettings)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ToolNotificationBadgeSettings), this.notificationBadgeSettings);                                               
                        // The deserialized badge settings are subscribed here because the getter
                        // only wires up an instance it creates itself.
                        this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        break;
                }
            }
        }

        #endregion //Serialization/Deserialization Methods



        #region Base class overrides
        
        /// <summary>
        /// Cleans up the dropdowns.
        /// </summary>
        protected override void OnDispose()
        {
            // The agent is created lazily by MenuAgent; clearing it means a later access would
            // build a new one.
            if (this.menuAgent != null)
            {
                this.menuAgent.Dispose();
                this.menuAgent = null;
            }

            base.OnDispose();
        }

        #endregion //Base class overrides

        #region Properties

        /// <summary>
        /// Returns or sets the separated string of characters that the user can type to invoke the control directly from the ToolbarsManager
        /// control when the owning control has the focus.
        /// </summary>
        /// <remarks>
        /// <p class="body">When the <see cref="KeyTip"/> string is one or more characters long (not including the separator characters),  
        /// the <see cref="UltraToolbarsManager"/> displays a badge on the control (if <see cref="ToolbarsManager.UseKeyTips"/> is True), 
        /// and the user may then invoke a mouse click on the control by typing the characters to the end of the string. The exception is
        /// that the CRTL character is ignored. If a K and or shift characters are specified, the user types ctrl + K. Likewise for the C and
        /// V characters.</p>
        /// <p class="body">If two or more characters are specified sequentially with the KeyTip string, the user types these characters
        /// sequentially to invoke the mouse click.</p>
        /// <p class="body">If two or more characters are separated by a + character with the KeyTip string, the user types these characters
        /// simultaneously to invoke the mouse click. For some of the tools, in order to invoke a mouse click on the parent tool, the user has 
        /// to first invoke a child tool (for example, in the first new tool group of the Ribbon). These characters may be preceded by special
        /// characters to represent the control, shift or alt keys and should not contain spaces.</p>
        /// <p class="body">If the length of the characters in the KeyTip string is less than the number of characters typed by the user, the 
        /// level of badging is advanced to display the functionality under the KeyTip characters. For example, if the user presses alt+M, then T, 
        /// the first level of badging shows the main tools on the ribbon. If the user then presses T again, the second level shows the exits in 
        /// the Apply+On group, and so on. If the user presses T a third time, the third level shows the x+ and x- buttons to increase / decrease 
        /// the X axis ticks, and so on. In the third level, if the user presses + a fourth time, the tool mouse click is actually invoked.</p>
        /// <p class="body">For incremental search, see the <see cref="ToolbarsManager.UseKeyTips"/> property.</p>
        /// </remarks>
        /// <seealso cref="ToolbarsManager.UseKeyTips"/>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_ApplicationMenu_P_KeyTip")]
        [DefaultValue(DefaultKeyTip)]
        [Localizable(true)]
        public string KeyTip
        {
            get
            {
                return this.keyTip;
            }
            set
            {
                // Validation may rewrite the value through the ref parameter, so the comparison
                // below uses the adjusted text.
                ToolbarsManagerUtilities.ValidateKeyTip(ref value);

                if (value != this.keyTip)
                {
                    this.keyTip = value;
                    this.NotifyPropChange(PropertyIds.KeyTip);
                }
            }
        }

        /// <summary>
        /// Gets the ribbon associated with the ApplicationMenu.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Ribbon Ribbon
        {
            get { return this.ribbon; }
        }

        /// <summary>
        /// Returns or sets the tooltip title
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_ApplicationMenu_P_ToolTipTitle")]
        [DefaultValue("")]
        [Localizable(true)]
        public string ToolTipTitle
        {
            get { return this.toolTipTitle; }

            set
            {
                // Null is stored as an empty string, so the getter never returns null and reset
                // and save treat both the same.
                if (value == null)
                    value = String.Empty;

                if (value != this.toolTipTitle)
                {
                    this.toolTipTitle = value;
                    this.NotifyPropChange(PropertyIds.ToolTipTitle);
                }
            }
        }

        /// <summary>
        /// Returns or sets the ToolTip text formatted with tags
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_ApplicationMenu_P_ToolTipTextFormatted")]
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue("")]
        [Localizable(true)]
        public string ToolTipTextFormatted
        {
            get { return this.toolTipTextFormatted; }

            set
            {
                if (value == null)
                    value = String.Empty;

                if (value != this.toolTipTextFormatted)
                {
                    this.toolTipTextFormatted = value;
                    this.NotifyPropChange(PropertyIds.ToolTipTextFormatted);
                }
            }
        }

        /// <summary>
        /// Returns or sets the tooltip text
        /// </summary>
        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_ApplicationMenu_P_ToolTipText")]
        [DefaultValue("")]
        [Localizable(true)]
        public string ToolTipText
        {
            get { return this.toolTipText; }

            set
            {
                if (value == null)
                    value = String.Empty;

                if (value != this.toolTipText)
                {
                    this.toolTipText = value;
                    this.NotifyPropChange(PropertyIds.ToolTipText);
                }
            }
        }

        /// <summary>
        /// Returns or sets the settings of the notification badge shown on the application menu.
        /// </summary>
        /// <seealso cref="ToolNotificationBadgeSettings"/>
        /// <seealso cref="Reset()"/>
        /// <seealso cref="ResetNotificationBadgeSettings()"/>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_ApplicationMenu_P_NotificationBadgeSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolNotificationBadgeSettings NotificationBadgeSettings
        {
            get
            {
                // Created on first read so the badge settings object is never null to callers; the
                // private field may still be null.
                if (this.notificationBadgeSettings == null)
                {
                    this.notificationBadgeSettings = new ToolNotificationBadgeSettings();
                    this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.notificationBadgeSettings;
            }

            set
            {
                // The handler is moved from the old instance to the new one so changes in a
                // replaced object no longer raise notifications here.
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

        #region ShouldSerialize / Reset

        /// <summary>
        /// Indicates whether <see cref="NotificationBadgeSettings"/> should be serialized
        /// </summary>
        /// <seealso cref="NotificationBadgeSettings"/>
        /// <seealso cref="ToolNotificationBadgeSettings"/>
        public bool ShouldSerializeNotificationBadgeSettings()
        {
            // Reads the field, not the property, so the check never creates a settings object.
            return this.notificationBadgeSettings == null ? false : this.notificationBadgeSettings.ShouldSerialize();
        }

        /// <summary>
        /// Resets <see cref="NotificationBadgeSettings"/> to its default.
        /// </summary>
        /// <seealso cref="NotificationBadgeSettings"/>
        /// <seealso cref="ToolNotificationBadgeSettings"/>
        public void ResetNotificationBadgeSettings()
        {
            // Setting null drops the instance; the next read of the property creates a fresh
            // default one.
            this.NotificationBadgeSettings = null;
        }

        #endregion ShouldSerialize / Reset


        #endregion // Properties

        #region Internal Methods

        internal bool HasMenuAgent
        {
            get
            {
                return null != this.menuAgent;
            }
        }

        internal int HeaderHeight
        {                        
            get
            {
                // Reads Ribbon.Style before the null check below, so that check cannot guard a
                // null ribbon.
                switch(this.Ribbon.Style)
                {
                    case RibbonStyle.Fluent:                                               
                        return 14;
                    case RibbonStyle.Scenic:
                    case RibbonStyle.Office2010:
                    case RibbonStyle.Office2013:
                        // For these styles the header matches the ribbon's tab item area height,
                        // with 24 as the fallback.
                        if (null != this.Ribbon)
                            return this.Ribbon.Metrics.TabItemAreaElementHeight;
                        return 24;
                    default:
                        return 14;                    
                }                	
            }
        }

        /// <summary>
        /// Reads the field directly so checking it never creates the agent, unlike MenuAgent.
        /// </summary>
        internal bool IsMenuAgentCreated
        {
            get
            {
                return null != this.menuAgent;
            }
        }

        /// <summary>
        /// Returns false rather than creating the agent when none exists.
        /// </summary>
        internal bool IsOpening
        {
            get
            {
                return null == this.menuAgent ? false : this.menuAgent.IsOpening;
            }
        }

        internal ApplicationMenuAgentBase MenuAgent
        {
            get
            {
                if (null == this.menuAgent)
                {
                    // The agent is built on first use and its contents filled straight away, so
                    // callers always get a populated agent.
                    this.menuAgent = this.CreateMenuAgent();
                    this.RefreshDropDownContents();
                }

                return this.menuAgent;
            }
        }

        internal Point OffsetFromButton
        {
            get
            {                
                // The stored offset applies only to Scenic and Office2010; other styles ignore
                // what the setter stored.
                switch(Ribbon.Style)
                {
                    case RibbonStyle.Scenic:
                    case RibbonStyle.Office2010:
                        return offsetFromButton;
                    case RibbonStyle.Office2013:
                        return Point.Empty;
                    case RibbonStyle.Fluent:
                    default:
                        return ApplicationMenu.FluentOffsetFromButton;                    
                }                                
            }

            set
            {
                this.offsetFromButton = value;
            }
        }

        #endregion //Internal Methods

        #region Public Methods

        /// <summary>
        /// True when the application menu is currently displaying its drop down contents.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsOpen
        {
            get
            {
                // Reads the field so asking whether the menu is open never creates the agent.
                return null == this.menuAgent ? false : this.menuAgent.IsOpen;
            }
        }

        #endregion //Public Methods

        #region Internal Properties

        internal virtual bool ShouldShowToolTipOnFileMenuButton
        {
            get
            {
                return true;
            }
        }

        #endregion //Internal Properties

        #region Public Methods//Resets


        /// <summary>
        /// Resets all properties to their default values.
        /// </summary>
        public virtual void Reset()
        {
            this.ResetTag( );


            // Fields are set directly, so clearing the tooltip strings raises no property
            // notifications, unlike KeyTip below.
            this.toolTipText = this.toolTipTextFormatted = this.toolTipTitle = String.Empty;


            this.KeyTip = null;
            this.ResetNotificationBadgeSettings();
        }

        /// <summary>
        /// Returns true if any of the properties on this object have non-default values.
        /// </summary>
        /// <returns>True if any of the properties on this object contain values that differ from their defaults. Otherwise false.</returns>
        public virtual bool ShouldSerialize()
        {
            // An empty key tip still counts as set here because only null is treated as the
            // default.
            return	this.ShouldSerializeTag( ) ||


                    (this.toolTipText != null &&
                        this.toolTipText.Length > 0) ||
                    (this.toolTipTextFormatted != null &&
                        this.toolTipTextFormatted.Length > 0) ||
                    (this.toolTipTitle != null &&
                        this.toolTipTitle.Length > 0) ||


                    (null != this.keyTip) ||
                    (this.ShouldSerializeNotificationBadgeSettings());
        }


        #endregion Public Methods/Resets


        #region Public Methods//DropDown

        /// <summary>
        /// Changes the drop state of the drop down menu from closed to open.
        /// </summary>
        public virtual void DropDown()
        {
            FileMenuStyle fileMenuStyle = this.Ribbon.FileMenuStyleResolved;

            // Does nothing when the ribbon resolves to a different file menu style than this menu
            // implements.
            if (fileMenuStyle != this.FileMenuStyle)
                return;

            if (this.IsOpen == false)
                this.MenuAgent.DropDown();
        }
        /// <summary>
        /// Changes the drop state of the drop down menu from open to closed.
        /// </summary>
        public virtual void CloseUp()
        {
            FileMenuStyle fileMenuStyle = this.Ribbon.FileMenuStyleResolved;

            if (fileMenuStyle != this.FileMenuStyle)
                return;

            // Closing calls the agent's DropDown while open, so the agent's DropDown is expected
            // to toggle the drop-down state.
            if (this.IsOpen)
                this.MenuAgent.DropDown();
        }
        #endregion //Public Methods//DropDown

        internal void AddMenuItemsToCollection(MenuItemsCollection menuItems, ToolsCollection tools, MenuItemBase[] oldMenuItems)
        {
            // Does nothing until the agent exists, so items are only rebuilt for a menu that has
            // been shown.
            if (null == this.menuAgent)
                return;

            // The collection is cleared first; the old items are passed separately so they can be
            // matched while repopulating.
            menuItems.Clear();
            ToolbarsManagerUtilities.PopulateMenuItemsCollection(menuItems, tools, oldMenuItems);
        }

        internal void BringIntoView(ToolBase tool)
        {
            if (!this.IsOpen)
            {
                // Opens the menu if needed; if it still is not open afterwards, nothing is
                // activated.
                this.MenuAgent.DropDown();

                if (!this.IsOpen)
                    return;
            }

            // don't scroll ribbon tools into view
            if (tool.OwnerIsToolbarInternal == true)
                return;

            MenuItemBase menuItem = this.MenuAgent.GetMenuItemFromTool(tool);

            if (null == menuItem)
                return;

            // Skips activation when the item is already active to avoid re-running activation.
            if (menuItem == this.MenuAgent.ActiveMenuItem)
                return;

            this.MenuAgent.ActivateMenuItem(menuItem);
        }

        internal virtual void CloseDropDown()
        {
            if (this.menuAgent != null)
                this.menuAgent.CloseDropDown(false);
        }

        internal virtual System.Collections.Generic.List<IKeyTipProvider> GetKeyTipProviders()
        {
            return new System.Collections.Generic.List<IKeyTipProvider>();
        }

        internal virtual void HookupAllSubObjects()
        { }

        internal virtual void Initialize(Ribbon ribbon)
        {
            this.ribbon = ribbon;
        }

        internal virtual void RefreshDropDownContents()
        { }

        internal virtual void RefreshDropDownIfToolsWereChanged()
        { }

        internal virtual void ResetDropDownVersion()
        { }

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (this.keyTip != null)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "KeyTip", this.keyTip);

            if (this.toolTipText != null && this.toolTipText.Length > 0)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ToolTipText", this.toolTipText);
            if (this.toolTipTextFormatted != null && this.toolTipTextFormatted.Length > 0)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ToolTipTextFormatted", this.toolTipTextFormatted);
            if (this.toolTipTitle != null && this.toolTipTitle.Length > 0)
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ToolTipTitle", this.toolTipTitle);

            this.SerializeTag(info);

            if (this.ShouldSerializeNotificationBadgeSettings())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "NotificationBadgeSettings", this.notificationBadgeSettings);

        }

        /// <summary>
        /// Determines whether the specified tool should be drawn as active.
        /// </summary>
        /// <param name="tool">The tool to check.</param>
        protected bool IsToolActive(ToolBase tool)
        {
            PopupMenuTool popupMenuTool = tool as PopupMenuTool;

            if (popupMenuTool != null)
            {
                // Popup menu tools decide through their own helper; other tools need DrawAsActive
                // and either no menu item or an active one.
                if (popupMenuTool.GetDrawAsActiveHelper(false))
                    return true;

            }
            else if (tool.DrawAsActive)
            {
                // A tool with no menu item in the drop-down is still treated as active when
                // DrawAsActive is set.
                MenuItemBase menuItem = this.MenuAgent.GetMenuItemFromTool(tool);

                if (menuItem == null || menuItem.IsActive == true)
                    return true;
            }

            return false;
        }

        System.Drawing.ContentAlignment IKeyTipProvider.Alignment
        {
            get
            {
                switch (this.Ribbon.Style)
                {
                    case RibbonStyle.Scenic:
                        return ContentAlignment.TopLeft;
                    case RibbonStyle.Fluent:
                    case RibbonStyle.Office2010:
                    case RibbonStyle.Office2013:
                    default:
                        return ContentAlignment.MiddleCenter;
                }
            }
        }

        string IKeyTipProvider.AutoGeneratePrefix
        {
            get
            {
                return null;
            }
        }

        string IKeyTipProvider.Caption
        {
            get
            {
                return null;
            }
        }

        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get
            {
                return true;
            }
        }

        bool IKeyTipProvider.Equals(IKeyTipProvider provider)
        {
            return this == provider;
        }

        bool IKeyTipProvider.Activate()
        {
            // Already open counts as a successful activation without moving focus again.
            if (this.IsOpen == true)
                return true;

            // Focus moves to the application menu before dropping down so key input goes to it.
            this.Ribbon.SetItemWithFocus( new RibbonItem( RibbonItemType.ApplicationMenu, this ));
            this.MenuAgent.DropDown();

            if (this.MenuAgent.IsOpen)
                this.MenuAgent.PopupControl.Refresh();

            // Reports the actual state, since the drop-down may not open.
            return this.IsOpen;
        }

        IKeyTipContainer IKeyTipProvider.GetContainer()
        {
            return this;
        }

        bool IKeyTipProvider.IsEnabled
        {
            get
            {
                // Reading this creates the agent if it does not exist yet.
                return this.MenuAgent.OkToDropDown;
            }
        }

        bool IKeyTipProvider.IsVisible
        {
            get
            {
                return true;
            }
        }

        string IKeyTipProvider.KeyTipValue
        {
            get
            {
                // An explicit non-empty key tip wins; otherwise the localized default is used only
                // when auto-generation is on.
                if (this.keyTip != null && this.keyTip.Length > 0)
                    return this.keyTip;

                if (this.Ribbon.ToolbarsManager.AutoGenerateKeyTipsResolved)
                    return SR.GetString("ApplicationMenuDefaultKeyTip");

                return null;
            }
        }

        Point IKeyTipProvider.Location
        {
            get
            {
                // With no button element on screen the key tip is placed at the empty point.
                UIElement buttonElement = this.Ribbon.ToolbarsManager.GetUIElement(typeof(ApplicationMenuButtonUIElementBase), null);

                if (buttonElement == null)
                    return Point.Empty;

                Rectangle rect = buttonElement.Control.RectangleToScreen(buttonElement.Rect);
                RibbonStyle ribbonStyle = this.Ribbon.Style;

                // Example for a button from (100,20) to (140,60): Office2010 and Office2013 give
                // (120,60), the bottom center; other styles give (120,40), the center.
                if (ribbonStyle == RibbonStyle.Office2010 ||
                    ribbonStyle == RibbonStyle.Office2013)
                    return new Point((rect.Left + rect.Right) / 2, rect.Bottom);
                else
                    return new Point((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
            }
        }

        char IKeyTipProvider.Mnemonic
        {
            get { return '\0'; }
        }

        Control IKeyTipProvider.OwningControl
        {
            get
            {
                if (this.Ribbon == null)
                    return null;

                // While the auto-hide popup is open the key tip belongs to its dock area, not the
                // ribbon container.
                if (this.Ribbon.DisplayModeResolved == RibbonDisplayMode.AutoHide)
                    if (this.ribbon.IsAutoHidePopupOpen)
                        return this.ribbon.AutoHideMenuAgent.DockArea;

                return this.Ribbon.RibbonContainer;
            }
        }

        void IKeyTipContainer.Deactivate()
        {
            // Closing through the agent, which this property access creates if none exists yet.
            this.MenuAgent.CloseDropDown(false, false);
        }

        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            // Copies the overridable list into an array; the base list is always empty.
            List<IKeyTipProvider> toRet = new List<IKeyTipProvider>();
            toRet.AddRange(this.GetKeyTipProviders());
            return toRet.ToArray();
        }

        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get { return false; }
        }

        #region ISerializable Members

		/// <summary>
		/// For internal use only.
		/// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		#endregion

        #region INotificationBadgeSettingsOwner implementation

        bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
        {
            // Reports whether settings exist without creating them, unlike the property below.
            get { return this.notificationBadgeSettings != null; }
        }

        NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
        {
            get { return this.NotificationBadgeSettings; }
        }

        INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent
        {
            get { return this.Ribbon; }
        }

        #endregion INotificationBadgeSettingsOwner implementation
    }
}
