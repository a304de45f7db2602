using System;
using Infragistics;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Shared.Serialization;
using System.Security.Permissions;
using System.Drawing.Design;
using System.Reflection;
using System.Security.Principal;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinToolbars
{
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, System.ComponentModel.ISupportInitialize, IToolsCollectionOwner, System.ComponentModel.IExtenderProvider, System.Windows.Forms.IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, IHandleUserPreferenceChanged, INotificationBadgeSettingsOwner, System.Configuration.IPersistComponentSettings
	{

		#region ResetImageTransparentColor
		



		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageTransparentColor()
		{
			// Color.Empty marks the color as unset for ImageTransparentColorResolved.
			this.ImageTransparentColor = Color.Empty;
		}

		internal Color ImageTransparentColorResolved
		{
			get
			{
				object val;

				// The resolved color is cached. The uncached path stores ImageTransparentColor
				// with Color.Empty as the unset value and defaultImageTransparentColor as the
				// fallback.
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.ImageTransparentColor, out val))
				{
					Color tmp = this.ImageTransparentColor;
				
					
					
					Color defaultImageTransparentColorPerProperty = defaultImageTransparentColor;

					// cache it in propcache so that we save time when we call ShouldSerialize
					//					
					val = StyleUtils.CachePropertyValue(
						this, 
						StyleUtils.CustomProperty.ImageTransparentColor,
						tmp, //VS 216 (Issue Id: VS216)
						Color.Empty,
						defaultImageTransparentColorPerProperty
						);
				}
				
				return (Color)val;
			}
		}

		#endregion // ImageTransparentColor
		
		#region IsGlassSupported

		/// <summary>
		/// Returns or sets a value that determines whether glass support is enabled.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_IsGlassSupported")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		public bool IsGlassSupported
		{
			get
			{
				return this.isGlassSupported;
			}
			set
			{
				if (this.isGlassSupported != value)
				{
					this.isGlassSupported = value;

					// 08/27/08 BF #150031
					this.SynchronizeToolbarFormBorderStyle();

					// The form handle is recreated only when the manager is docked directly in a
					// Form. The glass area is refreshed in either case.
					if (this.HasGlassArea)
					{
						Form parentForm = this.DockWithinContainer as Form;
						if (parentForm != null)
								ForceRecreateHandle(parentForm);

						// JAS v5.3 Glass Support For FormDisplayStyle
						// Need to update the layered window attributes for the Glass Area.
						// 
						this.RefreshGlass();
					}

					if (this.HasNavigationToolbar)
						this.NavigationToolbar.RefreshGlass();

					this.NotifyPropChange(PropertyIds.IsGlassSupported);
				}
			}
		}

		#endregion //IsGlassSupported

		#region LockToolbars

		/// <summary>
		/// Returns or sets a value that determines whether the toolbars can be docked.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_LockToolbars")]
		[LocalizedCategory("LC_Behavior")]
		public bool LockToolbars
		{
			get
			{
				return this.lockToolbars;
			}
			set
			{
				if (value != this.lockToolbars)
				{
					this.lockToolbars = value;
					this.NotifyPropChange(PropertyIds.LockToolbars);
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the LockToolbars property should be serialzied.
		/// This method is called by the property grid.
		/// </summary>
		protected bool ShouldSerializeLockToolbars()
		{
			// The default is false, so only true is serialized.
			return this.lockToolbars == true;
		}

		/// <summary>
		/// Resets the LockToolbars property to its default value of false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLockToolbars()
		{
			this.LockToolbars = false;
		}

		#endregion //LockToolbars

		#region MdiMergeable

		/// <summary>
		///	A Boolean value that determines whether the UltraToolbarsManager is MDIMergeable. 
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_MdiMergeable")]
		[LocalizedCategory("LC_Behavior")]
		public bool MdiMergeable
		{
			get
			{
				return this.mdiMergeable;
			}
			set
			{
				if (value != this.mdiMergeable)
				{
					// The value can still change while the component is being initialized, for
					// example during deserialization. After initialization it is fixed once this
					// manager has been merged at least once.
					if (this.Initialized &&
						this.hasBeenMergedAtLeastOnce)
						throw new InvalidOperationException(Shared.SR.GetString("LER_Exception_14"));

					this.mdiMergeable = value;
					
                    this.NotifyPropChange(PropertyIds.MdiMergeable);
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the MdiMergeable property should be serialzied.
		/// This method is called by the property grid.
		/// </summary>
		protected bool ShouldSerializeMdiMergeable()
		{
			// The default is true, so only false is written out.
			return this.mdiMergeable == false;
		}

		/// <summary>
		/// Resets the MdiMergeable property to its default value of true.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMdiMergeable()
		{
			MdiMergeable = true;
		}

		#endregion //MdiMergeable
		
		#region MdiParentManager

		/// <summary>
		/// Returns/Sets the manager of the MDI Parent Form used if the MDIMergeable is set to False. 
		/// </summary>
		/// <remarks>This property can be used to allow an MDI Child Form to manage an MDI Parent Form's Tools. For example, run-time merging of MDI Toolbars.</remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraToolbarsManager MdiParentManager
		{
			get
			{
				// Reading through the public getter demands UIPermission for all windows, and a
				// SecurityException is thrown if callers lack it. The setter and
				// MdiParentManagerInternal make no demand.
				UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);
				permission.Demand();

				return this.MdiParentManagerInternal;
			}
			set
			{				
				this.MdiParentManagerInternal = value;
			}
		}
		internal UltraToolbarsManager MdiParentManagerInternal
		{
			get
			{
				return this.mdiParentManager;
			}
			set
			{
				// Check for self.
				//
				if (value == this.mdiParentManager)
					return;

				// Check for self before calling base.
				if (value == this)
					throw new InvalidOperationException(SR.GetString("LE_V2_Exception_119"));

				// If this one is mdimergeable then we're setting the MdiParentManager to one we don't support.
				//
				if (this.mdiMergeable)
					throw new InvalidOperationException(SR.GetString("LE_V2_Exception_118"));

				if (null != this.mdiParentManager)
				{
					// The previous parent must also be non-mergeable before it can be detached.
					if (this.mdiParentManager.MdiMergeable)
						throw new InvalidOperationException(SR.GetString("LE_V2_Exception_118"));

					// Reset the ActiveMdiChildManager on the previous.
					//
					this.mdiParentManager.ActiveMdiChildManager = null;
				}

				if (null != value)
					value.ActiveMdiChildManager = this;

				this.mdiParentManager = value;
			}
		}

		#endregion //MdiParentManager

		#region MenuAnimationStyle
		/// <summary>
		/// Returns or sets a value that determines how menus appear.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_MenuAnimationStyle")]
		[LocalizedCategory("LC_Appearance")]
		public MenuAnimationStyle MenuAnimationStyle
		{
			get
			{
				return this.menuAnimationStyle;
			}
			set
			{
				if (value != this.menuAnimationStyle)
				{
					// Undefined enum values are rejected before the field is changed.
					if (Enum.IsDefined(typeof(MenuAnimationStyle), value) == false)
						throw new System.ComponentModel.InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_99"));

					this.menuAnimationStyle = value;
					this.NotifyPropChange(PropertyIds.MenuAnimationStyle);
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the MenuAnimationStyle property should be serialzied.
		/// This method is called by the property grid.
		/// </summary>
		protected internal bool ShouldSerializeMenuAnimationStyle()
		{
			// None is the default, so only other styles are written out.
			return this.menuAnimationStyle != MenuAnimationStyle.None;
		}

		/// <summary>
		/// Resets the MenuAnimationStyle property to its default value of MenuAnimationStyle.None.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMenuAnimationStyle()
		{
			this.MenuAnimationStyle = MenuAnimationStyle.None;
		}

		#endregion //MenuAnimationStyle

		#region MenuSettings
		/// <summary>
		/// <p><see cref="UltraToolbarsManager.Infragistics.Win.UltraWinToolbars.MenuSettings.Appearance"/> is used to change all menu appearance attributes. All backcolor properties on this object only affect non XP styles. These settings have no effect on Infragistics.Win.UltraWinToolbars.Constants.ToolbarStyle.Office2000 style.</p>
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_MenuSettings")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MenuSettings MenuSettings
		{
			get
			{
				// Created on first read. Its SubObjectPropChanged is routed to this manager, so
				// changes inside it raise property notifications here.
				if (this.menuSettings == null)
				{
					this.menuSettings = new MenuSettings(this);
					this.menuSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.menuSettings;
			}
		}
		/// <summary>
		/// Returns true if the <see cref="UltraToolbarsManager.MenuSettings"/> property should be serialized.
		/// This method is called by the property grid.
		/// </summary>
		protected bool ShouldSerializeMenuSettings()
		{
			// MD 7/16/07 - 7.3 Performance
			// Cache this value so the sub object does not do resolution multiple times
			bool shouldSerializeMenuSettings = this.MenuSettings.ShouldSerialize();

			// The combined result is ShouldSerialize() or ForceSerialization. ShouldSerialize is
			// evaluated only once because it resolves values inside the sub-object. Reading
			// MenuSettings here creates the object if it does not exist yet.
			if (shouldSerializeMenuSettings == false)
				return menuSettings.ForceSerialization;

			// Added 'else if' (2007.1335) CDS 7.3 Performance
			else if (menuSettings.ForceSerialization)
				return menuSettings.ForceSerialization;

			return shouldSerializeMenuSettings;
		}
		/// <summary>
		/// Resets the <see cref="UltraToolbarsManager.MenuSettings"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMenuSettings()
		{
			// When the settings were never created, there is nothing to reset, and no instance is
			// created.
			if (this.menuSettings != null)
				this.menuSettings.Reset();
		}

		#endregion //MenuSettings

		#region MergedTools

		/// <summary>
		/// A <see cref="MergedToolsCollection"/> Collection of tools that were added to the <see cref="UltraToolbarsManager"/> by merging in another <see cref="UltraToolbarsManager"/>.
		/// </summary>
		/// <seealso cref="UltraToolbarsManager.Tools"/>
		[LocalizedDescription("LD_UltraToolbarsManager_P_MergedTools")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Browsable(false)]
		public MergedToolsCollection MergedTools
		{
			get
			{
				if (this.mergedTools == null)
				{
					this.mergedTools = new MergedToolsCollection(this);
					this.mergedTools.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.mergedTools;
			}
		}

		/// <summary>
		/// Returns true if if the MergedTools property should be persisted
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeMergedTools()
		{
			// Reading the field instead of the property keeps the serialization check from
			// creating an empty collection.
			if (this.mergedTools != null && this.mergedTools.Count > 0)
				return true;

			return false;
		}


		/// <summary>
		/// Resets the <see cref="MergedTools"/> property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetMergedTools()
		{
			if (this.mergedTools != null)
			{
				// The handler is unhooked before the collection is dropped. The next MergedTools
				// read then creates a fresh, empty collection with a single subscription.
				this.mergedTools.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.mergedTools = null;
			}
		}
		#endregion //MergedTools		
        
		#region MiniToolbar

		/// <summary>
		/// <br>
		/// <img src="..\..\images\UltraToolbarsManager.MiniToolbar.jpg"></img>
		/// </br>
		/// <p class="body">Determines the Mini-Toolbar Appearance.</p>
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_MiniToolbar")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		public MiniToolbar MiniToolbar
		{
			get
			{
				if (null == this.miniToolbar)
				{
					this.miniToolbar = new MiniToolbar(this);

					this.miniToolbar.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.miniToolbar;
			}
		}
		/// <summary>
		/// Specify whether the mini toolbar exists.
		/// </summary>
		internal bool HasMiniToolbar
		{
			get{ return null != this.miniToolbar; }
		}
		
		internal bool ShouldSerializeMiniToolbar()
		{
			// HasMiniToolbar is tested first, so asking whether to serialize does not create a
			// MiniToolbar.
			return this.HasMiniToolbar &&
				this.miniToolbar.ShouldSerialize();
		}
		
		#endregion // MiniToolbar

		#region NavigationToolbar
		/// <summary>
		/// Allows the user to collapse toolbars which can be expanded to show items.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_NavigationToolbar")]
		[LocalizedCategory("LC_Behavior")]
		public NavigationToolbar NavigationToolbar
		{
			get
			{
				if (this.navigationToolbar == null)
				{
					this.navigationToolbar = new NavigationToolbar(this);
					this.navigationToolbar.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.navigationToolbar;
			}
		}

		/// <summary>
		/// Specifies whether the NavigationToolbar instance has been instantiated for this manager.
		/// </summary>
		internal bool HasNavigationToolbar { get { return null != this.navigationToolbar; } }

		internal bool ShouldSerializeNavigationToolbar()
		{
			// The navigation toolbar property is read only after HasNavigationToolbar confirms it
			// exists, so no instance is created here.
			return this.HasNavigationToolbar == true &&
				this.NavigationToolbar.ShouldSerialize() == true;
		}
		#endregion //NavigationToolbar

		#region Office2007UICompatibility
		/// <summary>
		/// <p>A Boolean value that specifies whether or not this UltraToolbarsManager has to have the Ribbon.</p>
		/// <p><b>Setting Office2007UICompatibility to true</b> forces <see cref="StyleResolved"/> to resolve to Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007 if <see cref="Style"/> is Infragistics.Win.UltraWinToolbars.ToolbarStyle.Default. Setting this property to true forces VisibleResolved of <see cref="Ribbon"/> to resolve to true. <see cref="Form.MinimumSize"/> and <see cref="Form.Size"/> of the Form the UltraToolbarsManager is docked in are also forced to be big enough to accommodate the Ribbon. Beware that even if ribbon is not visible due to the fact that parent form has FormBorderStyle of Infragistics.Win.UltraWinToolbars.FormDisplayStyle.Standard then VisibilityResolved of <see cref="Ribbon"/> resolves to true.</p>
		/// </summary>
		[DefaultValue(true)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_Office2007UICompatibility")]
		[LocalizedCategory("LC_Behavior")]
		public bool Office2007UICompatibility
		{
			get
			{
				return this.office2007UICompatibility;
			}
			set
			{
				if (value != this.office2007UICompatibility)
				{
					// Enabling compatibility requires the docking container to be a Form. At run
					// time that form must be top-level, while in design mode a non-top-level form
					// is accepted. Without a container there is no check. Disabling is never
					// checked.
					if (value == true && this.DockWithinContainer != null)
					{
						Form parentForm = this.DockWithinContainer as Form;
						if (parentForm == null || (this.IsDesignMode == false && parentForm.TopLevel == false))
							throw new InvalidOperationException(SR.GetString("CannotEnableCompatibilityWhenNotOnTopLevelForm"));
					}

					// EnforceOffice2007Resolution is read before and after the assignment.
					// OnEnforceOffice2007ResolutionChanged runs only when that resolved value
					// actually differs.
					bool oldValue = this.EnforceOffice2007Resolution;

					this.office2007UICompatibility = value;

					if (this.EnforceOffice2007Resolution != oldValue)
						this.OnEnforceOffice2007ResolutionChanged();

					this.NotifyPropChange(PropertyIds.Office2007UICompatibility);					
				}
			}
		}

		#endregion //Office2007UICompatibility

        #region OptionSets

        /// <summary>
		/// A <see cref="OptionSetsCollection"/> Collection of <see cref="OptionSet"/> objects that are used for adding multiple Tools to an <see cref="OptionSetTool"/>. Define the <see cref="OptionSet"/>'s collection's only tool <see cref="ToolBase.Key"/>s to be an <see cref="OptionSetTool"/>.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_OptionSets")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Editor(typeof(Infragistics.Win.UltraWinToolbars.Design.OptionSetsCollectionTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public OptionSetsCollection OptionSets
		{
			get
			{
				if ( null == this.optionSets )
				{
					this.optionSets = new OptionSetsCollection( this );
					// Same lazy pattern as the other sub-objects. The handler is attached once,
					// when the collection is created.
					this.optionSets.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				}

				return this.optionSets;
			}
        }

		/// <summary>
		/// Returns true if the option sets collection should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeOptionSets()
		{
			// The field is checked instead of OptionSets so that the check never creates a
			// collection.
			if ( null != this.optionSets &&	0 < this.optionSets.Count )
				return true;

			return false;
		}

		/// <summary>
		/// Removes all OptionSets from the <see cref="OptionSetsCollection"/> Collection.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This method is typically called by the property grid which uses to a "DefaultValue" of an attribute to determine if the Collection has to be serialized. 
		/// </para>
		/// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetOptionSets()
		{
			if ( null != this.optionSets )
			{
				// JAS v5.3 Tools Inheritance
				// 
				if ( this.DesignMode && this.hasInheritedOptionSets )
				{
					// In design mode with inherited option sets, only the sets added on this form
					// are removed, and inherited ones stay. The i-- undoes the shift after
					// RemoveAt. For example, with [inherited, own, own], index 1 is removed twice
					// and the loop ends with only the inherited set.
					for ( int i = 0; i < this.optionSets.Count; i++ )
					{
						if ( !this.optionSets[i].Inherited )
						{
                            this.optionSets.RemoveAt( i );
    						i--;
						}
					}
				}
				else
                    this.optionSets.Clear();
			}
		}
        #endregion //OptionSets

        #region Ribbon

        /// <summary>
		/// <p class="body">
		/// This property returns a reference to the <see cref="Ribbon"/> object which defines Ribbon and it's Tabs.</p>
		/// </summary>
		[LocalizedDescription("LD_MouseHookEventArgs_P_Ribbon")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public Ribbon Ribbon
		{
			get
			{
				if ( null == this.ribbon )
				{
                    this.ribbon = new Ribbon(this);					

					this.ribbon.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.ribbon;
			}
		}
		/// <summary>
		/// Specify whether the ribbon exists.
		/// </summary>
		internal bool HasRibbon
		{
			get{ return null != this.ribbon; }
		}

		internal bool ShouldSerializeRibbon()
		{
			// The ribbon field is tested first, so serialization checks never create a Ribbon.
			return this.HasRibbon &&
					this.ribbon.ShouldSerialize();
		}
		#endregion // Ribbon

		#region RightAlignedMenus

		/// <summary>
		/// Returns or sets a boolean value that determines whether mnu border and expand arrow regions are on the left or on the right.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_RightAlignedMenus")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean RightAlignedMenus
		{
			get
			{
				return this.rightAlignedMenus;
			}
			set
			{
				if (value != this.rightAlignedMenus)
				{
					this.rightAlignedMenus = value;
					this.NotifyPropChange(PropertyIds.RightAlignedMenus);
				}
			}
		}

		#endregion //RightAlignedMenus

		#region RuntimeCustomizationOptions

		/// <summary>
		/// A <see cref="Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions"/> enumeration that specifies what customizations users are allowed to do.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_RuntimeCustomizationOptions")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(RuntimeCustomizationOptions.All)]
		[Editor(typeof(Infragistics.Shared.FlagsEnumUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public RuntimeCustomizationOptions RuntimeCustomizationOptions
		{
			get { return this.runtimeCustomizationOptions; }
			set
			{
				if (value == this.runtimeCustomizationOptions)
					return; 

				this.runtimeCustomizationOptions = value; 

				this.NotifyPropChange(PropertyIds.RuntimeCustomizationOptions);
			}
		}

		#endregion // RuntimeCustomizationOptions

		#region ShowFontNamesInFont

		/// <summary>
		/// Specifies whether <see cref="System.String"/> items in the and <see cref="ComboBoxTool"/>'s Items Collection are shown in their font.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ShowFontNamesInFont")]
		[LocalizedCategory("LC_Behavior")]
		public bool ShowFontNamesInFont
		{
			get
			{
				return this.showFontNamesInFont;
			}
			set
			{
				if (value != this.showFontNamesInFont)
				{
					this.showFontNamesInFont = value;

					// A font editor that already exists is updated immediately so it matches the
					// new setting.
					if (this.fontEditor != null)
						this.fontEditor.ShowFontNamesInFont = value;

					this.NotifyPropChange(PropertyIds.ShowFontNamesInFont);
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="ShowFontNamesInFont"/> property should be serialzied.
		/// This method is called by the property grid.
		/// </summary>
		protected bool ShouldSerializeShowFontNamesInFont()
		{
			// The default is true, so only false is serialized.
			return this.showFontNamesInFont == false;
		}

		/// <summary>
		/// Resets the <see cref="ShowFontNamesInFont"/> property to its default value of true.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowFontNamesInFont()
		{
			this.ShowFontNamesInFont = true;
		}
		#endregion //ShowFontNamesInFont

		#region ShowFullMenusDelay

		/// <summary>
		/// Returns or sets the time delay in milliseconds after which the full version of the menu is shown when <see cref="MenuAnimationStyle"/> is set to MenuAnimationStyle.Simplified.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ShowFullMenusDelay")]
		[LocalizedCategory("LC_Appearance")]
		public int ShowFullMenusDelay
		{
			get
			{
				return this.showFullMenusDelay;
			}
			set
			{
				if (value != this.showFullMenusDelay)
				{
					// Zero is accepted and negative values throw. The check follows the equality
					// test, so assigning the current value never throws.
					if (value < 0)
						throw new ArgumentOutOfRangeException(SR.GetString("LE_V2_Exception_100"), SR.GetString("LE_V2_Exception_98"));

					this.showFullMenusDelay = value;
					this.NotifyPropChange(PropertyIds.ShowFullMenusDelay);
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the ShowFullMenusDelay property should be serialzied.
		/// This method is called by the property grid.
		/// </summary>
		protected internal bool ShouldSerializeShowFullMenusDelay()
		{
			// 5000 ms is the default, so only other delays are serialized.
			return this.showFullMenusDelay != 5000;
		}

		/// <summary>
		/// Resets the ShowFullMenusDelay property to its default value of 5000.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowFullMenusDelay()
		{
			this.ShowFullMenusDelay = 5000;
		}

		#endregion //ShowFullMenusDelay

		#region ShowMenuShadows

		/// <summary>
		///Returns or sets a value that determines whether menu shadows are displayed.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ShowMenuShadows")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowMenuShadows
		{
			get
			{
				return this.showMenuShadows;
			}
			set
			{
				if (value != this.showMenuShadows)
				{
					this.showMenuShadows = value;
					this.NotifyPropChange(PropertyIds.ShowMenuShadows);
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the ShowMenuShadows property should be serialzied.
		/// This method is called by the property grid.
		/// </summary>
		protected bool ShouldSerializeShowMenuShadows()
		{
			return this.showMenuShadows != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the ShowMenuShadows property to its default value of DefaultableBoolean.Default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowMenuShadows()
		{
			this.ShowMenuShadows = DefaultableBoolean.Default;
		}

		/// <summary>
		/// <p>Returns whether or not shadows will be shown behind the menus.</p>
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowMenuShadowsResolved
		{
			get
			{
				// If we're customizing, always return false
				// 
				if (this.Customizing)
					return false;

				// An explicit True shows shadows and an explicit False hides them. Only Default
				// falls through to the style.
				if (this.showMenuShadows != DefaultableBoolean.Default)
				{
					if (this.showMenuShadows != DefaultableBoolean.True)
						return false;
				}
				else
				{
					ToolbarStyle styleResolved = this.StyleResolved;

					// Under Default, Office2000, VisualStudio2005 and Office2013 have no shadows,
					// and every other resolved style does.
					switch (styleResolved)
					{
						case ToolbarStyle.Office2000:
						case ToolbarStyle.VisualStudio2005:
						case ToolbarStyle.Office2013:
							return false;
					}
				}
				return true;
			}
		}

		#endregion //ShowMenuShadows

		#region ShowQuickCustomizeButton

		/// <summary>
		/// Returns or sets a value that determines whether the Quick Customize button is always visible in <see cref="CustomizeDialog"/>.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ShowQuickCustomizeButton")]
		[LocalizedCategory("LC_Behavior")]
		public bool ShowQuickCustomizeButton
		{
			get
			{
				return this.showQuickCustomizeButton;
			}
			set
			{
				if (value != this.showQuickCustomizeButton)
				{
					this.showQuickCustomizeButton = value;
					this.NotifyPropChange(PropertyIds.ShowQuickCustomizeButton);
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the ShowQuickCustomizeButton property should be serialzied.
		/// This method is called by the property grid.
		/// </summary>
		protected bool ShouldSerializeShowQuickCustomizeButton()
		{
			// The default is true, so only false is serialized.
			return this.showQuickCustomizeButton == false;
		}

		/// <summary>
		/// Resets the ShowQuickCustomizeButton property to its default value of true.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowQuickCustomizeButton()
		{
			this.ShowQuickCustomizeButton = true;
		}
		#endregion //ShowQuickCustomizeButton

		#region ShowShortcutsInToolTips

		/// <summary>
		/// Returns or sets a value that determines whether Tool KeyboardShortcut are displayed in the ToolTipCaption of a ToolBase object.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ShowShortcutsInToolTips")]
		[LocalizedCategory("LC_Behavior")]
		public bool ShowShortcutsInToolTips
		{
			get
			{
				return this.showShortcutsInToolTips;
			}
			set
			{
				if (value != this.showShortcutsInToolTips)
				{
					this.showShortcutsInToolTips = value;
					this.NotifyPropChange(PropertyIds.ShowShortcutsInToolTips);
				}
			}
		}
		/// <summary>
		/// Returns a boolean indicating whether the ShowShortcutsInToolTips property should be serialzied.
		/// This method is called by the property grid.
		/// </summary>
		protected bool ShouldSerializeShowShortcutsInToolTips()
		{
			// The default is false, so only true is serialized.
			return this.showShortcutsInToolTips == true;
		}

		/// <summary>
		/// Resets the ShowShortcutsInToolTips property to its default value of false.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowShortcutsInToolTips()
		{
			this.ShowShortcutsInToolTips = false;
		}
		#endregion //ShowShortcutsInToolTips

		#region ShowToolTips

		/// <summary>
		/// Returns or sets a value indicating whether tool tips should beshown for tools that do not have a ToolTip specified.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ShowToolTips")]
		[LocalizedCategory("LC_Behavior")]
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
					this.showToolTips = value;
					this.NotifyPropChange(PropertyIds.ShowToolTips);
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the ShowToolTips property should be serialzied.
		/// This method is called by the property grid.
		/// </summary>
		protected bool ShouldSerializeShowToolTips()
		{
			// The default is true, so only false is serialized.
			return this.showToolTips == false;
		}

		/// <summary>
		/// Resets the ShowToolTips property to its default value of true.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowToolTips()
		{
			this.ShowToolTips = true;
		}
		#endregion //ShowToolTips

        #region TransitionAreas

        /// <summary>
		/// Returns or sets the transition areas for animation transitions.
		/// </summary>
		/// <seealso cref="ToolbarTransitionAreas"/>
		/// <seealso cref="TransitionAreasResolved"/>
		/// <seealso cref="Ribbon"/>
		[LocalizedDescription("LD_UltraToolbarsManager_P_TransitionAreas")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(ToolbarTransitionAreas.Default)]
		[Editor(typeof(Infragistics.Win.Design.DefaultableFlagsEnumerationUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ToolbarTransitionAreas TransitionAreas
		{
			get { return this.transitionAreas; }
			set
			{
				if (value == this.transitionAreas)
					return; 

				this.transitionAreas = value; 

				this.NotifyPropChange(PropertyIds.TransitionAreas);
			}
		}
		
		#endregion // TransitionAreas

		#region TransitionAreasResolved

		/// <summary>
		/// Returns the transition areas where animations should be used. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ToolbarTransitionAreas TransitionAreasResolved
		{
			get
			{
				// we shouldn't use animations if we're in design mode or the system is in high contrast
				// since we're not supporting it there
				//
				if (this.IsDesignMode || Utilities.IsHighContrast)
					return ToolbarTransitionAreas.None;

				// While a gesture is in progress, no transition area is reported.
				if (this.GestureInProgress)
					return ToolbarTransitionAreas.None;

				ToolbarTransitionAreas resolved = this.transitionAreas;

				// Only Default is mapped by style. An explicit value passes through, apart from
				// the glass adjustment below.
				if (resolved == ToolbarTransitionAreas.Default)
				{
					switch (this.StyleResolved)
					{
						// these currently are toolbar styles which should only see transitions in the 1 ribbon area at most
						// i.e. they shouldn't have transitions on the main menu side and the tool row. those don't transition
						//
						case ToolbarStyle.ScenicRibbon:
						case ToolbarStyle.Office2007:
						case ToolbarStyle.Office2010:
                        case ToolbarStyle.Office2013:
                        case ToolbarStyle.VisualStudio2010:
                        case ToolbarStyle.WindowsVista:
                        case ToolbarStyle.VisualStudio2013:
                            // These styles animate only the ribbon area, not the main menu tools
                            // or the tool row.
                            resolved = ToolbarTransitionAreas.Ribbon;
							break;
				
						// AS 7/6/10 PIE32450
						case ToolbarStyle.Office12:
							resolved = ToolbarTransitionAreas.MainMenuTools;
							break;

						// support more as needed
						//
						default:
							// Any style not listed here resolves Default to no transitions.
							resolved = ToolbarTransitionAreas.None;
							break;
					}
				}

				// with Office 2010 if the ribbon is on glass, turn off any transitions in the toolrow
				// area since we won't support any level of transparency there
				if (this.StyleResolved == ToolbarStyle.Office2010
					|| this.StyleResolved == ToolbarStyle.Office2013
					)
				{
					// The ribbon field is checked directly so that resolving transitions never
					// creates a Ribbon instance.
					if (null != this.ribbon && this.ribbon.IsOnGlassArea)
						resolved &= ~ToolbarTransitionAreas.ToolRow;
				}

				return resolved;
			}
		}
		#endregion // TransitionAreasResolved

		#region StyleResolved

		// Moved this from a nested method because we can use it elsewhere.
		//
		private bool GetParentFormToolbarStyle(ref ToolbarStyle currentStyle)
		{
			// If this one is not a MdiMergeable manager then we should not merge
			// the style.
			//
			if (this.MdiMergeable == false)
				return false;

			// The caller's style is overwritten only when this manager is mergeable, its form has
			// an MdiParent, and that parent's manager is also mergeable. Otherwise the method
			// returns false and currentStyle is left as it was.
			Form parent = this.FindForm();

			if (null != parent && null != parent.MdiParent)
			{
				UltraToolbarsManager manager = UltraToolbarsManager.FromForm(parent.MdiParent);

				if (null != manager &&
					manager.MdiMergeable)
				{
					currentStyle = manager.StyleResolved;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// <p><see cref="StyleResolved"/> resolves to Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007 if <see cref="Office2007UICompatibility"/> is true and <see cref="Style"/> is Infragistics.Win.UltraWinToolbars.ToolbarStyle.Default. Resolution depends on the <see cref="Style"/> as well as on whether or not Ribbon is visible - such as VisibilityResolved of <see cref="Ribbon"/>, <see cref="FormDisplayStyleResolved"/> and on whether or not the UltraToolbarsManager has a <see cref="NavigationToolbar"/> if the <see cref="Style"/> is Office2007 or WindowsVista.</p>
		/// </summary>
		/// <seealso cref="Style"/>
		/// <seealso cref="Toolbar.Style"/>
        /// <seealso cref="FormDisplayStyle"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolbarStyle StyleResolved
		{
			get
			{
				// The style is resolved once and kept in cachedResolvedStyle until the dirty flag
				// is set again. ResetCachedResolvedStyle is called from the Style setter before
				// the new value is stored. Reads between invalidations return the cached value and
				// never rerun the resolution.
				if (this.cachedResolvedStyleDirty)
				{
					object val;

					if (!StyleUtils.GetCachedPropertyVal( this, StyleUtils.CustomProperty.Style, out val))
					{
						// OfficeXP is the fallback style when there is no explicit MDI parent
						// manager and no mergeable MDI parent. It is also used when there is no
						// visible ribbon, no rounded form display and no visible navigation
						// toolbar.
						ToolbarStyle parentFormStyle = ToolbarStyle.OfficeXP;

						// An explicitly assigned MDI parent manager takes precedence over the
						// lookup through the form's MdiParent.
						if (this.mdiParentManager != null)
						{
							parentFormStyle = mdiParentManager.StyleResolved;
						}
						else if (!this.GetParentFormToolbarStyle( ref parentFormStyle))
						{
							// If the form is not mdi or none of the parents are mergeable then
							// we should check to see if the ribbon should be visible since that too
							// influences the style resolution.
							//
							if ((null != this.ribbon && this.ribbon.VisibleResolved ||
								this.FormDisplayStyleResolved == FormDisplayStyle.RoundedSizable ||
								this.FormDisplayStyleResolved == FormDisplayStyle.RoundedFixed))
							{
								// if the ribbon is visible or the form display is rounded then we'll consider
								// it office 2007
								//
								parentFormStyle = ToolbarStyle.Office2007;
							}
							else if (this.HasNavigationToolbar &&
								this.NavigationToolbar.VisibleResolved)
							{
								// otherwise if there is a visible navigation bar we'll consider this vista
								//
								parentFormStyle = ToolbarStyle.WindowsVista;
							}
						}

						// A WindowsVista style under an Office2007 parent is stored as Office2007,
						// whatever EnforceOffice2007Resolution says.
						if (parentFormStyle == ToolbarStyle.Office2007 && this.style == ToolbarStyle.WindowsVista)
						{
							val = StyleUtils.CachePropertyValue(
								this,
								StyleUtils.CustomProperty.Style,
								ToolbarStyle.Office2007,			// force to 2007
								ToolbarStyle.Default,
								parentFormStyle	// ask MDI
							);
						}
							// VS199      
						else if (!this.EnforceOffice2007Resolution || 
								this.style == ToolbarStyle.ScenicRibbon ||
								this.style == ToolbarStyle.Office2010 ||
								this.style == ToolbarStyle.Office2013)
						{
							val = StyleUtils.CachePropertyValue(
								this,
								StyleUtils.CustomProperty.Style,
								this.style,
								ToolbarStyle.Default,
								parentFormStyle	// ask MDI
							);
						}
							// Office 2007 or Office 2010
							// 
						else
						{
							// VS211
							val = ComponentRole.CachePropertyValue(
								null,
								null,
								new object[] { ToolbarStyle.Default }, 
								ToolbarStyle.Office2007,
								2
								);
						}
					}

					ToolbarStyle tstyle = (ToolbarStyle)val;

					// The flag is cleared before HookGlowManager runs. Any read of StyleResolved
					// made from inside it returns the cached style instead of resolving again.
					this.cachedResolvedStyleDirty = false;

					// We need to know when the new style is different from the old.
					//
					bool hasChanged = this.cachedResolvedStyle != tstyle;

					// VS199
					this.cachedResolvedStyle = tstyle;

					// WindowsVista never survives as the cached style while the ribbon is visible
					// or the form display style is not Standard. In those cases it becomes
					// Office2007.
					if (this.cachedResolvedStyle == ToolbarStyle.WindowsVista)
					{
						if ((this.ribbon != null && this.ribbon.VisibleResolved) || (this.FormDisplayStyleResolved != FormDisplayStyle.Standard))
							this.cachedResolvedStyle = ToolbarStyle.Office2007;
					}

					// We need to hook the glow manager to see if the new style supports it.
					//
					if (hasChanged)
						this.HookGlowManager();
				}

				return this.cachedResolvedStyle;
			}
		}

		#endregion // StyleResolved

		#region Style

		/// <summary>
		/// Returns or sets the visual style of the manager and its tools.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_Style")]
		[LocalizedCategory("LC_Appearance")]
		public ToolbarStyle Style
		{
			get
			{
				return this.style;
			}
			set
			{
				if (value != this.style)
				{
					// Validation follows the equality check, so reassigning the current value
					// never throws.
					if (!Enum.IsDefined(typeof(ToolbarStyle), value))
						throw new System.ComponentModel.InvalidEnumArgumentException(
							SR.GetString("LE_V2_Exception_101"));

					// VS211
					if (this.EnforceOffice2007Resolution && value != ToolbarStyle.Default && 
						value != ToolbarStyle.ScenicRibbon && 
						value != ToolbarStyle.Office2007 && 
						value != ToolbarStyle.WindowsVista &&
						value != ToolbarStyle.Office2013 &&
                        value != ToolbarStyle.Office2010)
						throw new InvalidOperationException(SR.GetString("ChangeChangeStyleWhenCompatibilityIsEnabled"));
	

					// The resolved-style cache is invalidated before the new style is stored. The
					// next StyleResolved read recomputes from the new value.
					this.ResetCachedResolvedStyle();

					this.style = value;

					// We need dispose of the expandbutton2003 we have.
					//
					if (null != this.menuExpandButton2003)
					{
						this.menuExpandButton2003.Dispose();
						this.menuExpandButton2003 = null;
					}

					this.NotifyPropChange(PropertyIds.Style);

					// Might need to change to toolbar form border style.
					//
					this.SynchronizeToolbarFormBorderStyle();

					// Since we only want to synchronize the border style on the active form when
					// we're not merged we need to pass along that information to the form syn. method.
					// 
					this.SynchronizeFormBorderStyle(false);

                    // All open popups are closed once the new style is in place.
                    this.PopupManager.CloseAllPopups();
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the Style property should be serialzied.
		/// This method is called by the property grid.
		/// </summary>
		protected internal bool ShouldSerializeStyle()
		{
			// Default is not written out, so a form left at Default keeps resolving its style at
			// run time.
			return this.style != ToolbarStyle.Default;
		}

		/// <summary>
		/// Resets the Style property to its default value of ToolbarStyle.Default.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetStyle()
		{
			this.Style = ToolbarStyle.Default;
		}
		#endregion //Style

		#region Toolbars
		/// <summary>
		/// A <see cref="ToolbarsCollection"/> that contains the <see cref="Toolbar"/> objects.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_Toolbars")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolbarsCollection Toolbars
		{
			get
			{
				if ( this.toolbars == null )
				{
					this.toolbars = new ToolbarsCollection( this );
					this.toolbars.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.toolbars;
			}
		}

		/// <summary>
		/// This property method is called by the property grid to determine whether 
		/// the Toolbars property should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeToolbars()
		{
			// The field is checked so that asking whether to serialize never creates a
			// ToolbarsCollection.
			if ( this.toolbars != null && this.toolbars.Count > 0 )
				return true;

			return false;
		}
		
		/// <summary>
		/// This method is called by the property grid to reset this collection
		/// to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetToolbars()
		{
			if ( this.toolbars != null )
			{
				// JAS v5.3 Tools Inheritance
				// 
				if ( this.DesignMode && this.hasInheritedToolbars )
				{
					// This works the same way as ResetOptionSets: inherited toolbars survive a
					// design-time reset, and i-- compensates for the shifted indexes after
					// RemoveAt.
					for ( int i = 0; i < this.toolbars.Count; i++ )
					{
						if ( !this.toolbars[i].Inherited )
						{
							this.toolbars.RemoveAt( i );
							i--;
						}
					}
				}
				else
					this.toolbars.Clear();
			}
		}
		#endregion //Toolbars

		#region ToolbarSettings
		/// <summary>
		/// <p><see cref="UltraToolbarsManager.ToolbarSettings"/>
		/// is used to change how a toolbar looks and works.
		/// ToolbarSettings can be used to allow or disallow users from adding/removing tools from toolbars as well as where toolbars can be 
		/// docked and float window appearance.</p>
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ToolbarSettings")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolbarSettings ToolbarSettings
		{
			get
			{
				if ( this.toolbarSettings == null )
				{
					this.toolbarSettings = new ToolbarSettings( this );
					this.toolbarSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.toolbarSettings;
			}
		}
		/// <summary>
		/// Returns true if the <see cref="UltraToolbarsManager.ToolbarSettings"/> property should be serialized.
		/// This method is called by the property grid.
		/// </summary>
		protected bool ShouldSerializeToolbarSettings()
		{
			// MD 7/16/07 - 7.3 Performance
			// Cache this value so the sub object does not do resolution multiple times
			bool shouldSerializeToolbarSettings = this.ToolbarSettings.ShouldSerialize();

			// The combined result is ShouldSerialize() or ForceSerialization, with ShouldSerialize
			// evaluated once. This getter call creates the settings object if needed.
			if (shouldSerializeToolbarSettings == false)
				return this.toolbarSettings.ForceSerialization;

			// Added 'else if' (2007.1335) CDS 7.3 Performance
			else if (toolbarSettings.ForceSerialization)
				return toolbarSettings.ForceSerialization;

			return shouldSerializeToolbarSettings;
		}
		/// <summary>
		/// Resets the <see cref="UltraToolbarsManager.ToolbarSettings"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetToolbarSettings()
		{
			if ( this.toolbarSettings != null )
				this.toolbarSettings.Reset();
		}
		#endregion //ToolbarSettings
    }
}
