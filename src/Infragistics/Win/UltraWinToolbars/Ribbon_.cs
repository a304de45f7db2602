/*
 * Handles teardown, change routing, binary serialization, key tip discovery and accessibility
 * objects for a ribbon owned by a toolbars manager. Sub-objects such as the tabs, menus, settings
 * and appearances are wired to SubObjectPropChangeHandler. Changes arriving in
 * OnSubObjectPropChanged are tagged with a PropertyIds value by their source and forwarded through
 * NotifyPropChange. OnDispose detaches those handlers and disposes the sub-objects, and
 * deserialization attaches them again. GetObjectData writes only values that differ from their
 * defaults. Accessibility objects are built lazily through the toolbars manager and cached, and
 * the three caption button appearance sets share one holder addressed by index.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win;
    using Infragistics.Win.Notifications;
    
    
    public partial class Ribbon : Infragistics.Shared.SubObjectBase,
                                  System.Runtime.Serialization.ISerializable,
                                  System.Runtime.Serialization.IDeserializationCallback,
                                  IKeyTipContainer,
                                  INotificationBadgeSettingsOwner,
                                  Infragistics.Win.UIAutomation.IProvideUIAutomation
    {
        #region Protected Methods
        
        /// <summary>
        /// Tears down owned sub-objects one at a time. Each one that carries a SubObjectPropChanged
        /// handler is unhooked first and then disposed. The null and Has checks let disposal run
        /// even when a sub-object was never created, and base.OnDispose runs last, after every
        /// owned object is released.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.appearances != null)
            {
                // Removing the handler before Dispose means notifications raised by the
                // appearances while they are being disposed are no longer delivered to this
                // ribbon.
                this.appearances.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.appearances.Dispose();
            }
            
            // This block is gated on HasTabSettings rather than on a plain null test of the field.
            // The same unhook-then-dispose pair is applied to the settings object.
            if (this.HasTabSettings)
            {
                this.tabSettings.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.tabSettings.Dispose();
            }
            
            if (this.HasGroupSettings)
            {
                this.groupSettings.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.groupSettings.Dispose();
            }
            
            if (this.tabs != null)
            {
                this.tabs.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.tabs.Dispose();
            }

            if (this.contextualTabGroups != null)
            {
                this.contextualTabGroups.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.contextualTabGroups.Dispose();
            }
            
            if (this.applicationMenu != null)
            {
                this.applicationMenu.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.applicationMenu.Dispose();
            }
                        
            if (this.quickAccessToolbar != null)
            {
                this.quickAccessToolbar.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.quickAccessToolbar.Dispose();
            }

            // No handler is removed from the metrics object or from the two menu agents below,
            // unlike the sub-objects above; they are only disposed.
            if (this.metrics != null)
            {
                this.metrics.Dispose();
            }

            if (this.applicationMenu2010 != null)
            {
                this.applicationMenu2010.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.applicationMenu2010.Dispose();
            }
            
            if (this.ribbonDisplayOptionsMenuAgent != null)
            {
                this.ribbonDisplayOptionsMenuAgent.Dispose();
            }

            if (this.autoHideMenuAgent != null)
            {
                this.autoHideMenuAgent.Dispose();
            }

            if (this.applicationMenuButtonImage != null)
            {
                // The image is disposed and the field is cleared, so later null checks such as the
                // one in GetObjectData see no image rather than a disposed one.
                this.applicationMenuButtonImage.Dispose();
                this.applicationMenuButtonImage = null;
            }


            if (this.tabItemToolbar != null)
            {
                this.tabItemToolbar.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.tabItemToolbar.Dispose();
            }
            
            // The manager reference is dropped here. Any code that runs later in this method and
            // reaches ToolbarsManager gets null.
            this.toolbarsManager = null;

            // Detaches the five tab manager event handlers and releases the tab manager; see
            // DisposeTabManager.
            this.DisposeTabManager();

            if (this.notificationBadgeSettings != null)
            {
                this.notificationBadgeSettings.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.notificationBadgeSettings.Dispose();
            }

            if (this.suppressGlowDictionary != null)
            {
                // The dictionary is cleared before the reference is dropped, so any other holder
                // of the same instance also sees it empty.
                this.suppressGlowDictionary.Clear();
                this.suppressGlowDictionary = null;
            }
            
            // Caption button appearances are released last among the owned objects, just before
            // the base class teardown.
            this.DisposeCaptionButtonsAppearances();

            base.OnDispose();
        }

        
        /// <summary>
        /// Notifies base classes of a property change in a sub object.
        /// </summary>
        /// <param name="propChange">Identifies the property's value that was changed, as well as which property changed.</param>
        protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
        {
            // Changes that arrive after disposal are ignored, so no notification is raised from a
            // torn-down ribbon.
            if (this.Disposed)
                return;

            // ProcessPropChange runs for every change before the source is identified, including
            // changes from sources the chain below does not recognise.
            this.ProcessPropChange(propChange);

            PropertyIds propId;

            // The source object is compared by reference against each owned sub-object in turn.
            // The first match decides which PropertyIds value the outer notification carries.
            if (propChange.Source == this.tabs)
                propId = PropertyIds.Tabs;
            else if (propChange.Source == this.applicationMenu)
            {
                // The form region is refreshed only when the application menu's Visible property
                // changed and the manager is initialized with a host container whose handle
                // exists. Earlier changes skip the refresh.
                if (this.toolbarsManager != null
                    && this.toolbarsManager.Initialized
                    && this.toolbarsManager.DockWithinContainer != null
                    && this.toolbarsManager.DockWithinContainer.IsHandleCreated
                    && PropertyIds.Visible.Equals(propChange.PropId))
                {
                    this.toolbarsManager.UpdateFormRegion();
                }

                propId = PropertyIds.ApplicationMenu;
            }
            else if (propChange.Source == this.applicationMenu2010)
                propId = PropertyIds.ApplicationMenu2010;
            else if (propChange.Source == this.quickAccessToolbar)
                propId = PropertyIds.QuickAccessToolbar;
            else if (propChange.Source == this.tabSettings)
                propId = PropertyIds.TabSettings;
            else if (propChange.Source == this.groupSettings)
                propId = PropertyIds.GroupSettings;
            else if (propChange.Source == this.contextualTabGroups)
                propId = PropertyIds.ContextualTabGroups;
            else if (propChange.Source == this.tabItemToolbar)
                propId = PropertyIds.TabItemToolbar;
            else if (propChange.Source == this.appearances)
            {
                // Appearances are unwrapped one level. The inner PropId becomes the reported id
                // and its Trigger becomes the forwarded change, so listeners see the specific
                // appearance property rather than the collection. For example, a change whose
                // PropId is PropertyIds.Tabs and whose Trigger is T is forwarded as Tabs with T.
                propId = (PropertyIds)propChange.PropId;
                propChange = propChange.Trigger;
            }
                
            else if (this.notificationBadgeSettings == propChange.Source)
                propId = PropertyIds.NotificationBadgeSettings;

            else if (this.captionButtonsAppearancesHolder != null &&
                propChange.Source == this.DefaultCaptionButtonsAppearances)
            {
                propId = PropertyIds.DefaultCaptionButtonsAppearances;
            }
            else if (this.captionButtonsAppearancesHolder != null &&
                propChange.Source == this.CaptionButtonsAppearances)
            {
                propId = PropertyIds.CaptionButtonsAppearances;
            }
            else if (this.captionButtonsAppearancesHolder != null &&
                propChange.Source == this.MaximizedMdiChildFormCaptionButtonsAppearances)
            {
                propId = PropertyIds.MaximizedMdiChildFormCaptionButtonsAppearances;
            }

            else
                propId = (PropertyIds)( -1 );

            // The chosen id and the original or unwrapped change are passed on to this ribbon's
            // own listeners.
            this.NotifyPropChange( propId, propChange );
        }

        #endregion //Protected Methods

        #region ToString
        /// <summary>
        /// Returns a string representation for this control.
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // Returns an empty string for every ribbon, whatever its state.
            return string.Empty;
        }

        #endregion //ToString

        #region Private/Internal Methods
        
        #region IDeserializationCallback Interface
		/// <summary>
		/// Runs after the formatter has restored the fields. It attaches the change handler to each
		/// restored sub-object that is not null, which keeps their changes flowing into
		/// OnSubObjectPropChanged. The handlers are in place before the class's own
		/// OnDeserialization is called at the end.
		/// </summary>
		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender) 
			{
				if (this.contextualTabGroups != null)
				{
					this.contextualTabGroups.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				} 
				if (this.applicationMenu != null)
				{
					this.applicationMenu.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				} 
				if (this.applicationMenu2010 != null)
				{
					this.applicationMenu2010.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				} 
				if (this.quickAccessToolbar != null)
				{
					this.quickAccessToolbar.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				} 
				if (this.groupSettings != null)
				{
					this.groupSettings.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				} 
				if (this.tabs != null)
				{
					this.tabs.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				} 
				if (this.tabSettings != null)
				{
					this.tabSettings.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				} 
				if (this.appearances != null)
				{
					// The appearances get their handler back, and then their resolved cache is
					// rebuilt with AppearanceManagerPropIds.
					this.appearances.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

					// Reinitialize the resolved cache.
					//
					this.appearances.Initialize(null, AppearanceManagerPropIds);
				} 
				if (this.tabItemToolbar != null)
				{
					this.tabItemToolbar.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}
				if (this.captionButtonsAppearancesHolder != null)
				{
					// The holder is walked at indexes 0 to 2, the same slots the default, normal
					// and maximized MDI child caption button appearances read below. Empty slots
					// are skipped.
					for (int i = 0; i < 3; i++)
					{
						if (this.captionButtonsAppearancesHolder[i] != null)
							this.captionButtonsAppearancesHolder[i].SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}
				}

				// Hands on to the OnDeserialization overload that takes the sender, once every
				// handler above is attached.
				this.OnDeserialization(sender);
			}
			#endregion

		#region ISerializable Interface

        /// <summary>
        /// Writes each property only when it differs from its default or a ShouldSerialize method
        /// says so. Properties that are skipped fall back to their defaults when the ribbon is read
        /// back.
        /// </summary>
        [SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void System.Runtime.Serialization.ISerializable.GetObjectData( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) 
		{
			// Several defaults are encoded inline. The collapse thresholds are skipped at -1, and
			// Caption and CaptionInactive are skipped when null. For example, a horizontal
			// threshold of -1 writes nothing, while 300 writes the value 300.
			if( ShouldSerializeAccessibleDescription() )
				Utils.SerializeProperty( info, "AccessibleDescription", this.accessibleDescription );			if ( this.appearances != null && this.appearances.ShouldSerialize() )				Utils.SerializeProperty( info, "Appearances", this.appearances );			if ( this.autoCollapseThresholdHorizontal != -1 )				Utils.SerializeProperty( info, "AutoCollapseThresholdHorizontal", this.autoCollapseThresholdHorizontal );			if ( this.autoCollapseThresholdVertical != -1 )				Utils.SerializeProperty( info, "AutoCollapseThresholdVertical", this.autoCollapseThresholdVertical );			if ( this.caption != null )				Utils.SerializeProperty( info, "Caption", this.caption );			if ( this.captionInactive != null )				Utils.SerializeProperty( info, "CaptionInactive", this.captionInactive );			if (this.ShouldSerializeContextualTabGroups())				Utils.SerializeProperty( info, "ContextualTabGroups", this.contextualTabGroups );
			// The application menu and its 2010 counterpart are each written only when their own
			// ShouldSerialize method returns true, so they are decided independently.
			if (this.ShouldSerializeApplicationMenu())				Utils.SerializeProperty( info, "ApplicationMenu", this.applicationMenu );
			if (this.ShouldSerializeApplicationMenu2010())				Utils.SerializeProperty(info, "ApplicationMenu2010", this.applicationMenu2010);
			// The button image is written whenever one is set. The group border style is written
			// only when it is not UIElementBorderStyle.Default.
			if ( this.applicationMenuButtonImage != null )				Utils.SerializeProperty( info, "ApplicationMenuButtonImage", this.applicationMenuButtonImage );			if ( this.groupBorderStyle != Infragistics.Win.UIElementBorderStyle.Default )				Utils.SerializeProperty( info, "GroupBorderStyle", this.groupBorderStyle );
			if (this.ShouldSerializeGroupSettings())				Utils.SerializeProperty(info, "GroupSettings", this.groupSettings);
			// Some defaults are inverted here. ReserveMenuBarKeyTips is written only when it is
			// false, and Visible only when it is true. NonAutogenerateMergeTabKeys is written as
			// the collection itself in binary format and as an array from ToArray otherwise.
			if (this.ShouldSerializeQuickAccessToolbar())				Utils.SerializeProperty(info, "QuickAccessToolbar", this.quickAccessToolbar);			if ( this.reservedKeyTipToolTipText != null )				Utils.SerializeProperty( info, "ReservedKeyTipToolTipText", this.reservedKeyTipToolTipText );			if ( this.reservedKeyTipToolTipTitle != null )				Utils.SerializeProperty( info, "ReservedKeyTipToolTipTitle", this.reservedKeyTipToolTipTitle );			if ( this.reserveMenuBarKeyTips != true )				Utils.SerializeProperty( info, "ReserveMenuBarKeyTips", this.reserveMenuBarKeyTips );			if ( this.selectedTab != null )				Utils.SerializeProperty( info, "SelectedTab", this.selectedTab );			if (this.ShouldSerializeTabItemToolbar())				Utils.SerializeProperty( info, "TabItemToolbar", this.tabItemToolbar );			if (this.ShouldSerializeTabs())				Utils.SerializeProperty(info, "Tabs", this.tabs);			if (this.ShouldSerializeTabSettings())				Utils.SerializeProperty( info, "TabSettings", this.tabSettings );			if ( this.visible != false )				Utils.SerializeProperty( info, "Visible", this.visible );			if (this.ShouldSerializeFileMenuStyle())				Utils.SerializeProperty( info, "FileMenuStyle", this.fileMenuStyle );			if (this.ShouldSerializeFileMenuButtonCaption())				Utils.SerializeProperty( info, "FileMenuButtonCaption", this.fileMenuButtonCaption );			if (this.ShouldSerializeFileMenuButtonCaptionVisible())				Utils.SerializeProperty( info, "FileMenuButtonCaptionVisible", this.fileMenuButtonCaptionVisible );			if (this.HasNonAutogenerateMergeTabKeys)				Utils.SerializeObjectProperty( info, "NonAutogenerateMergeTabKeys", UltraToolbarsManager.UsingBinaryFormat ? this.nonAutogenerateMergeTabKeys : this.nonAutogenerateMergeTabKeys.ToArray() );			if ( this.allowAutoHide != DefaultableBoolean.Default )				Utils.SerializeProperty( info, "AllowAutoHide", this.allowAutoHide );			if ( this.ShouldSerializeDisplayMode() )				Utils.SerializeProperty( info, "DisplayMode", this.displayMode );			if ( this.ShouldSerializeTabItemAreaDisplayStyle() )				Utils.SerializeProperty( info, "TabItemAreaDisplayStyle", this.tabItemAreaDisplayStyle );			if ( this.ShouldSerializeNotificationBadgeSettings() )				Utils.SerializeProperty( info, "NotificationBadgeSettings", this.notificationBadgeSettings );
			// The three caption button appearance sets are written through their public getters,
			// guarded by the index-based ShouldSerialize methods. MultiMonitorDropDownBehavior
			// follows its own ShouldSerialize check.
			if ( this.ShouldSerializeCaptionButtonsAppearances() )				Utils.SerializeProperty( info, "CaptionButtonsAppearances", this.CaptionButtonsAppearances );			if ( this.ShouldSerializeDefaultCaptionButtonsAppearances() )				Utils.SerializeProperty( info, "DefaultCaptionButtonsAppearances", this.DefaultCaptionButtonsAppearances );			if ( this.ShouldSerializeMaximizedMdiChildFormCaptionButtonsAppearances() )				Utils.SerializeProperty( info, "MaximizedMdiChildFormCaptionButtonsAppearances", this.MaximizedMdiChildFormCaptionButtonsAppearances );			if ( this.ShouldSerializeMultiMonitorDropDownBehavior() )				Utils.SerializeProperty( info, "MultiMonitorDropDownBehavior", this.MultiMonitorDropDownBehavior );			
			// The tag is written after every named property and before the overridable
			// GetObjectData adds its entries.
			this.SerializeTag(info);

			//It's easier for subclasses to override GetObjectData than this.
			//
			this.GetObjectData(info, context);
		}
		#endregion

		#region IKeyTipContainer Members
		/// <summary>
		/// Notification that the KeyTips for the container have been deactivated.
		/// </summary>
		void IKeyTipContainer.Deactivate()
		{
			// Marks the ribbon's child elements dirty so they are rebuilt without the key tips. If
			// the ribbon has no UI element, nothing happens.
			UIElement uiElem = this.UIElement;

			if (uiElem != null)
				uiElem.DirtyChildElements(true);
		}

		/// <summary>
		/// Returns the KeyTipProvider(s) that is(are) provided by this parent
		/// </summary>
		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
		{
			// Builds the flat list of key tip targets in a fixed order: tabs, the resolved
			// application menu, visible toolbars, Quick Access Toolbar tools, then tab item
			// toolbar tools.
			List<IKeyTipProvider> relevantProviders = new List<IKeyTipProvider>();

			#region Ribbon Tabs

			// In the Normal tab item area style, every visible tab is a provider. For example,
			// three tabs with one hidden yield two tab providers. In other styles only the
			// selected tab contributes, through its own providers.
			if (this.TabItemAreaDisplayStyleResolved == TabItemAreaDisplayStyle.Normal)
			{
				if (this.tabs != null)
				{
					foreach (RibbonTab ribbonTab in this.tabs)
					{
						if (ribbonTab.VisibleResolved)
							relevantProviders.Add(ribbonTab);
					}
				}
			}
			else
			{
				// The selected tab's providers are flattened into this list rather than added as
				// one nested entry.
				if (this.selectedTab != null)
					relevantProviders.AddRange(((IKeyTipContainer)this.selectedTab).GetKeyTipProviders());
			}

			#endregion //Ribbon Tabs

			#region Application Menu

			// Only the menu returned by GetResolvedFileMenu is offered, so at most one application
			// menu provider is added.
			ApplicationMenuBase applicationMenuBase = this.GetResolvedFileMenu();

			if (applicationMenuBase != null)
				relevantProviders.Add(applicationMenuBase);

			#endregion //Application Menu

			#region Toolbars

			// Every toolbar of the manager that resolves as visible is added as a single provider.
			foreach (UltraToolbar toolbar in this.ToolbarsManager.Toolbars)
			{
				if (toolbar.VisibleResolved)
					relevantProviders.Add(toolbar);
			}

			#endregion //Toolbars

			#region Quick Access Toolbar

			// The Quick Access Toolbar contributes only when it exists and resolves as visible.
			// Its tools are then added one by one.
			if (this.quickAccessToolbar != null && this.QuickAccessToolbar.VisibleResolved)
			{
				for (int i = 0; i < this.QuickAccessToolbar.Tools.Count; i++)
				{
					ToolBase tool = this.QuickAccessToolbar.Tools[i];

					// Each tool is tested with IsVisible(false), and only tools that pass are
					// added.
					if (tool.IsVisible(false))
						relevantProviders.Add(tool);
				}

				// When tools have been bumped off the toolbar, the quick customize tool is added
				// as a provider too, after the visible tools.
				if (this.QuickAccessToolbar.ToolsHaveBeenBumped)
					relevantProviders.Add(this.QuickAccessToolbar.QuickCustomizeTool);
			}

			#endregion //Quick Access Toolbar

			#region TabItemToolbar

			// Each tool on the tab item toolbar adds whatever providers it returns, so one tool
			// can contribute several.
			if (this.IsTabItemToolbarVisible)
			{
				foreach (ToolBase tool in this.TabItemToolbar.Tools)
					relevantProviders.AddRange(tool.GetKeyTipProviders());
			}

			#endregion //TabItemToolbar

			// The list is returned as a new array. With no visible tabs, menu, toolbars or tools,
			// the array is empty.
			return relevantProviders.ToArray();			
		}

		/// <summary>
		/// Specifies whether the parent should maintain another level of KeyTips for the children.
		/// </summary>
		bool IKeyTipContainer.ReuseParentKeyTips
		{
			// Always false, so no further level of key tips is kept for this ribbon's children.
			get { return false; }
		}
		#endregion //IKeyTipContainer Members

		#region INotificationBadgeSettingsOwner
		NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
		{
			get { return this.NotificationBadgeSettings; }
		}

		/// <summary>
		/// Reports whether the badge settings hold non-default values by reusing the serialization
		/// check.
		/// </summary>
		bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
		{
			get { return this.ShouldSerializeNotificationBadgeSettings(); }
		}


		/// <summary>
		/// Exposes the toolbars manager as the next owner above this ribbon.
		/// </summary>
		INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent
		{
			get { return this.ToolbarsManager; }
		}
		#endregion //INotificationBadgeSettingsOwner

		#endregion //Private/Internal Methods

		#region IProvideUIAutomation Members

		#region Exposed Accessibility Objects

		#region RibbonCaptionAreaAccessibilityObject

		/// <summary>
		/// Gets the accessibility information about the caption area of the ribbon.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AccessibleObject RibbonCaptionAreaAccessibilityObject
		{
			// Created on first read and cached in a field. Later reads return the same instance
			// until the field is cleared.
			get
			{
				if (this.ribbonCaptionAreaAccessibilityObject == null)
				{
					// The context value tells the created object which part of the ribbon it
					// describes, and the ribbon itself is passed as the owner.
					object[] constructorParameters = new object[] {
						RibbonAccessibleObjectContext.CaptionArea, this };

					// The toolbars manager builds the object from the argument array, so the type
					// and order of the arguments must match what it expects.
					this.ribbonCaptionAreaAccessibilityObject = this.ToolbarsManager.CreateAccessibilityInstance(constructorParameters);
				}

				return this.ribbonCaptionAreaAccessibilityObject;
			}
		}
		#endregion //RibbonCaptionAreaAccessibilityObject

		#region RibbonCaptionMinimizeButtonAccessibilityObject

		/// <summary>
		/// Gets the accessibility information about the caption area's minimize button of the ribbon.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AccessibleObject RibbonCaptionMinimizeButtonAccessibilityObject
		{
			get
			{
				// Same lazy pattern as the caption area, with a third argument naming the window
				// command of this button.
				if (this.ribbonCaptionMinimizeButtonAccessibilityObject == null)
				{
					// 61472 = SC_MINIMIZE
					object[] constructorParameters = new object[] {
						RibbonAccessibleObjectContext.CaptionButton, this, 61472 };

					this.ribbonCaptionMinimizeButtonAccessibilityObject = this.ToolbarsManager.CreateAccessibilityInstance(constructorParameters);
				}

				return this.ribbonCaptionMinimizeButtonAccessibilityObject;
			}
		}

		#endregion //RibbonCaptionMinimizeButtonAccessibilityObject

		#region RibbonCaptionMaximizeButtonAccessibilityObject

		/// <summary>
		/// Gets the accessibility information about the caption area's maximize button of the ribbon.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AccessibleObject RibbonCaptionMaximizeButtonAccessibilityObject
		{
			get
			{
				// The third argument differs from the minimize button only by the command value.
				if (this.ribbonCaptionMaximizeButtonAccessibilityObject == null)
				{
					// 61488 = SC_MAXIMIZE
					object[] constructorParameters = new object[] {
						RibbonAccessibleObjectContext.CaptionButton, this, 61488 };

					this.ribbonCaptionMaximizeButtonAccessibilityObject = this.ToolbarsManager.CreateAccessibilityInstance(constructorParameters);
				}

				return this.ribbonCaptionMaximizeButtonAccessibilityObject;
			}
		}

		#endregion //RibbonCaptionMaximizeButtonAccessibilityObject

		#region RibbonCaptionCloseButtonAccessibilityObject

		/// <summary>
		/// Gets the accessibility information about the caption area's close button of the ribbon.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AccessibleObject RibbonCaptionCloseButtonAccessibilityObject
		{
			get
			{
				// The close button uses the same CaptionButton context, distinguished by its
				// command value.
				if (this.ribbonCaptionCloseButtonAccessibilityObject == null)
				{
					// 61536 = SC_CLOSE
					object[] constructorParameters = new object[] {
						RibbonAccessibleObjectContext.CaptionButton, this, 61536 };

					this.ribbonCaptionCloseButtonAccessibilityObject = this.ToolbarsManager.CreateAccessibilityInstance(constructorParameters);
				}

				return this.ribbonCaptionCloseButtonAccessibilityObject;
			}
		}

		#endregion //RibbonCaptionCloseButtonAccessibilityObject

		#region RibbonTabItemAreaAccessibilityObject

		/// <summary>
		/// Gets the accessibility information about the tab item area of the ribbon.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AccessibleObject RibbonTabItemAreaAccessibilityObject
		{
			get
			{
				// Only the context and the ribbon are passed for the tab item area, with no third
				// argument.
				if (this.ribbonTabItemAreaAccessibilityObject == null)
				{
					object[] constructorParameters = new object[] {
						RibbonAccessibleObjectContext.TabItemArea, this };

					this.ribbonTabItemAreaAccessibilityObject = this.ToolbarsManager.CreateAccessibilityInstance(constructorParameters);
				}

				return this.ribbonTabItemAreaAccessibilityObject;
			}
		}

		#endregion //RibbonTabItemAreaAccessibilityObject

		#region RibbonGroupAreaAccessibilityObject

		/// <summary>
		/// Gets the accessibility information about the group area of the ribbon.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AccessibleObject RibbonGroupAreaAccessibilityObject
		{
			get
			{
				// The group area is built like the tab item area, with its own context value.
				if (this.ribbonGroupAreaAccessibilityObject == null)
				{
					object[] constructorParameters = new object[] {
						RibbonAccessibleObjectContext.GroupArea, this };

					this.ribbonGroupAreaAccessibilityObject = this.ToolbarsManager.CreateAccessibilityInstance(constructorParameters);
				}

				return this.ribbonGroupAreaAccessibilityObject;
			}
		}

		#endregion //RibbonGroupAreaAccessibilityObject

		#region RibbonTabPagerButtonLeftAccessibilityObject

		/// <summary>
		/// Gets the accessibility information about the left scroll button of pager buttons within the tab item area of the ribbon.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AccessibleObject RibbonTabPagerButtonLeftAccessibilityObject
		{
			get
			{
				// Pager buttons pass a ScrollButton value as the third argument to mark the scroll
				// direction.
				if (this.ribbonTabPagerButtonLeftAccessibilityObject == null)
				{
					object[] constructorParameters = new object[] {
						RibbonAccessibleObjectContext.TabItemAreaPagerButton, this, ScrollButton.Left };

					this.ribbonTabPagerButtonLeftAccessibilityObject = this.ToolbarsManager.CreateAccessibilityInstance(constructorParameters);
				}

				return this.ribbonTabPagerButtonLeftAccessibilityObject;
			}
		}

		#endregion //RibbonTabPagerButtonLeftAccessibilityObject

		#region RibbonTabPagerButtonRightAccessibilityObject

		/// <summary>
		/// Gets the accessibility information about the right scroll button of pager buttons within the tab item area of the ribbon.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AccessibleObject RibbonTabPagerButtonRightAccessibilityObject
		{
			get
			{
				// The right pager button of the tab item area is the same as the left one except
				// for ScrollButton.Right.
				if (this.ribbonTabPagerButtonRightAccessibilityObject == null)
				{
					object[] constructorParameters = new object[] {
						RibbonAccessibleObjectContext.TabItemAreaPagerButton, this, ScrollButton.Right };

					this.ribbonTabPagerButtonRightAccessibilityObject = this.ToolbarsManager.CreateAccessibilityInstance(constructorParameters);
				}

				return this.ribbonTabPagerButtonRightAccessibilityObject;
			}
		}

		#endregion //RibbonTabPagerButtonRightAccessibilityObject

		#region RibbonGroupAreaPagerButtonLeftAccessibilityObject

		/// <summary>
		/// Gets the accessibility information about the left scroll button of pager buttons within the group area of the ribbon.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AccessibleObject RibbonGroupAreaPagerButtonLeftAccessibilityObject
		{
			get
			{
				// The group area pager buttons use a separate context from the tab item area pager
				// buttons.
				if (this.ribbonGroupAreaPagerButtonLeftAccessibilityObject == null)
				{
					object[] constructorParameters = new object[] {
						RibbonAccessibleObjectContext.GroupAreaPagerButton, this, ScrollButton.Left };

					this.ribbonGroupAreaPagerButtonLeftAccessibilityObject = this.ToolbarsManager.CreateAccessibilityInstance(constructorParameters);
				}

				return this.ribbonGroupAreaPagerButtonLeftAccessibilityObject;
			}
		}

		#endregion //RibbonGroupAreaPagerButtonLeftAccessibilityObject

		#region RibbonGroupAreaPagerButtonRightAccessibilityObject

		/// <summary>
		/// Gets the accessibility information about the right scroll button of pager buttons within the group area of the ribbon.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public AccessibleObject RibbonGroupAreaPagerButtonRightAccessibilityObject
		{
			get
			{
				// Right-hand counterpart of the group area pager button above.
				if (this.ribbonGroupAreaPagerButtonRightAccessibilityObject == null)
				{
					object[] constructorParameters = new object[] {
						RibbonAccessibleObjectContext.GroupAreaPagerButton, this, ScrollButton.Right };

					this.ribbonGroupAreaPagerButtonRightAccessibilityObject = this.ToolbarsManager.CreateAccessibilityInstance(constructorParameters);
				}

				return this.ribbonGroupAreaPagerButtonRightAccessibilityObject;
			}
		}

		#endregion //RibbonGroupAreaPagerButtonRightAccessibilityObject

		#endregion //Exposed AccessibilityObjects

		#region Internal Methods

		/// <summary>
		/// Treats the child item enum value as an index into the ribbon accessibility object's
		/// children. Next adds one and Previous subtracts one. Spatial and child directions return
		/// null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal AccessibleObject Navigate(RibbonAccessibleChildItem ribbonAccessibleChildItem, AccessibleNavigation navdir)
		{
			int ribbonAccessibleChildItemOrdinal = (int)ribbonAccessibleChildItem;

			switch (navdir)
			{
				case AccessibleNavigation.Next:
					ribbonAccessibleChildItemOrdinal += 1;
					break;
				case AccessibleNavigation.Previous:
					ribbonAccessibleChildItemOrdinal -= 1;
					break;
				case AccessibleNavigation.Up:
				case AccessibleNavigation.Down:
				case AccessibleNavigation.Left:
				case AccessibleNavigation.Right:
				case AccessibleNavigation.FirstChild:
				case AccessibleNavigation.LastChild:
					return null;
			}

			// Holds the last valid index rather than the count. For example, with 4 children it is
			// 3, so Next from item 2 gives 3 and returns GetChild(3), while Next from 3 gives 4
			// and returns null.
			int childCount = this.AccessibilityObject.GetChildCount() - 1;

			// Previous from the first item gives -1 and fails the lower bound, so there is no
			// wraparound at either end.
			if (ribbonAccessibleChildItemOrdinal < 0 || ribbonAccessibleChildItemOrdinal > childCount)
				return null;

			return this.AccessibilityObject.GetChild(ribbonAccessibleChildItemOrdinal);
		}

		#endregion //Internal Methods

		#endregion //IProvideUIAutomation Members

		#region Internal

		/// <summary>
		/// Adds ThemedWithGlow to the given flags only when the manager has a glass area and is
		/// docked within a Form. Otherwise the flags are returned unchanged.
		/// </summary>
		internal GdiDrawStringFlags GetGdiDrawStringFlagsForCaption(GdiDrawStringFlags baseFlags)
		{
			if (this.ToolbarsManager != null && this.ToolbarsManager.HasGlassArea)
			{
				// A container that is not a Form gets no glow flag, even when a glass area exists.
				var hostForm = this.ToolbarsManager.DockWithinContainer as Form;
				if (hostForm != null)
				{
					// On windows 7 and later, we need to set the glow font always, so the smoothing mode is calculated correctly.
					bool wouldNeedGlowFontIfMaximized;

					// Before Windows 7 the glow is skipped for a maximized form. For example, a
					// maximized form before Windows 7 keeps baseFlags as passed, while the same
					// form on Windows 7 gets ThemedWithGlow added.
					if (ToolbarsManagerUtilities.IsWindows7OrLater)
						wouldNeedGlowFontIfMaximized = true;
					else
						wouldNeedGlowFontIfMaximized = hostForm.WindowState != FormWindowState.Maximized;

					if (wouldNeedGlowFontIfMaximized)
						baseFlags |= GdiDrawStringFlags.ThemedWithGlow;
				}
			}

			return baseFlags;
		}

		/// <summary>
		/// Safe to call more than once. After the first call the field is null and later calls do
		/// nothing.
		/// </summary>
		internal void DisposeTabManager()
		{
			if (this.tabManager != null)
			{
				// All five event handlers are detached before Dispose, so the tab manager no
				// longer calls back into this ribbon.
				this.tabManager.SelectedTabItemChanging -= new Win.UltraWinTabs.TabManager.SelectedTabItemChangingEventHandler(this.OnSelectedTabItemChanging);
				this.tabManager.SelectedTabItemChanged -= new Win.UltraWinTabs.TabManager.SelectedTabItemChangedEventHandler(this.OnSelectedTabItemChanged);
				this.tabManager.TabScrolling -= new Win.UltraWinTabs.TabScrollingEventHandler(this.OnTabScrolling);
				this.tabManager.TabScrolled -= new Win.UltraWinTabs.TabScrolledEventHandler(this.OnTabScrolled);
				this.tabManager.TabItemMoving -= new Win.UltraWinTabs.TabManager.TabItemMovingEventHandler(OnTabItemMoving);
				this.tabManager.Dispose();
				// The field is cleared so a later call, or a check for an existing tab manager,
				// sees none.
				this.tabManager = null;
			}
		}
		#endregion //Internal

		/// <summary>
		/// <para class="body">
		/// Gets a reference to the object which contains the appearances of the caption buttons.</para>
		/// </summary>
		/// <value>
		/// <p class="body">An <see cref="Appearance"/> object that is used to control the formatting attributes of the collection of caption button appearances object.</p>
		/// </value>
		[LocalizedDescription("LD_UltraToolbarsManager_P_CaptionButtonsAppearances")]
		[LocalizedCategory("LC_Appearance")]
		[System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public Infragistics.Win.UltraWinToolbars.CaptionButtonsAppearances CaptionButtonsAppearances
		{
			get 
			{
				// Index 1 of the shared caption button appearance holder. The Has, ShouldSerialize
				// and Reset members below use the same index.
				return this.GetCaptionButtonsAppearances( 1 );
			}
		}

		/// <summary>
		/// Returns or sets a value indicating if there is an <see cref="Appearance"/> object for the associated properties.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasCaptionButtonsAppearances 
		{
			get
			{
				// Uses index 1, matching the CaptionButtonsAppearances getter.
				int index = 1;

				return this.GetHasCaptionButtonsAppearances( index );
			}
		}

		/// <summary>
		/// Returns true if properties of the <see cref="Appearances"/> property are set other than their default values.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeCaptionButtonsAppearances()
		{
			// Uses index 1. GetObjectData relies on this check to decide whether
			// CaptionButtonsAppearances is written.
			int index = 1;

			return this.GetShouldSerializeCaptionButtonsAppearances( index );
		}

		/// <summary>
		/// Resets the <see cref="Appearances"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCaptionButtonsAppearances()
		{
			// Calls the int overload with index 1, so only the normal caption button appearances
			// are reset.
			int index = 1;

			this.ResetCaptionButtonsAppearances( index ); 
		}
		
		/// <summary>
		/// <para class="body">
		/// Gets a reference to the object which contains the default appearances of the caption buttons.</para>
		/// </summary>
		/// <value>
		/// <p class="body">An <see cref="Appearance"/> object that is used to control the formatting attributes of the collection of default caption button appearances object.</p>
		/// </value>
		[LocalizedDescription("LD_UltraToolbarsManager_P_DefaultCaptionButtonsAppearances")]
		[LocalizedCategory("LC_Appearance")]
		[System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public Infragistics.Win.UltraWinToolbars.CaptionButtonsAppearances DefaultCaptionButtonsAppearances
		{
			get 
			{
				// Index 0 of the holder. OnSubObjectPropChanged maps changes from this object to
				// DefaultCaptionButtonsAppearances.
				return this.GetCaptionButtonsAppearances( 0 );
			}
		}

		/// <summary>
		/// Returns or sets a value indicating if there is an <see cref="Appearance"/> object for the associated properties.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasDefaultCaptionButtonsAppearances 
		{
			get
			{
				// Uses index 0, matching the DefaultCaptionButtonsAppearances getter.
				int index = 0;

				return this.GetHasCaptionButtonsAppearances( index );
			}
		}

		/// <summary>
		/// Returns true if properties of the <see cref="Appearances"/> property are set other than their default values.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeDefaultCaptionButtonsAppearances()
		{
			// Uses index 0. GetObjectData relies on it to decide whether
			// DefaultCaptionButtonsAppearances is written.
			int index = 0;

			return this.GetShouldSerializeCaptionButtonsAppearances( index );
		}

		/// <summary>
		/// Resets the <see cref="Appearances"/> property to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDefaultCaptionButtonsAppearances()
		{
			// Calls the int overload with index 0, leaving the other two slots untouched.
			int index = 0;

			this.ResetCaptionButtonsAppearances( index ); 
		}
		
		/// <summary>
		/// <para class="body">
		/// Gets a reference to the object which contains the appearances of the caption buttons of a maximized MDI child form.</para>
		/// </summary>
		/// <value>
		/// <p class="body">An <see cref="Appearance"/> object that is used to control the formatting attributes of the collection of maximized MDI child form caption button appearances object.</p>
		/// </value>
		[LocalizedDescription("LD_UltraToolbarsManager_P_MaximizedMdiChildFormCaptionButtonsAppearances")]
		[LocalizedCategory("LC_Appearance")]
		[System.ComponentModel.DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public Infragistics.Win.UltraWinToolbars.CaptionButtonsAppearances MaximizedMdiChildFormCaptionButtonsAppearances
		{
			get 
			{
				// Index 2 of the holder, the last slot visited by the loop in OnDeserialization.
				return this.GetCaptionButtonsAppearances( 2 );
			}
		}

		/// <summary>
		/// Returns or sets a value indicating if there is an <see cref="Appearance"/> object for the associated properties.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasMaximizedMdiChildFormCaptionButtonsAppearances 
		{
			get
			{
				// Uses index 2, matching the MaximizedMdiChildFormCaptionButtonsAppearances
				// getter.
				int index = 2;

				return this.GetHasCaptionButtonsAppearances( index );
			}
		}

		/// <summary>
		/// Returns true if properties of the <see cref="Appearances"/> property are set other than their default values.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected bool ShouldSerializeMaximizedMdiChildFormCaptionButtonsAppearances()
		{
			// Uses index 2. GetObjectData relies on it to decide whether the maximized MDI child
			// appearances are written.
			int index = 2;

			return this.GetShouldSerializeCaptionButtonsAppearances( index );
		}
	}
}
