namespace Infragistics.Win.UltraWinToolbars
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Runtime.Serialization;
  using System.Security;
  using System.Security.Permissions;
  using Infragistics.Shared;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;

  /// <summary>
  /// Class that represents a popup ribbon group in an <see cref="UltraToolbarsManager"/>.
  /// </summary>
  /// <remarks>
  /// <para class="body">A popup ribbon group tool wraps the <see cref="RibbonGroup"/> class to permit it to be added to a toolbar.  The popup ribbon group tool is 
  /// an tool that can be added to the <see cref="QuickAccessToolbar"/>. It does not participate in the MDI merge process and is not
  /// visible inside menus or on ribbon groups.</para>
  /// <para class="body">The <b>PopupRibbonGroupTool</b> is of Ultra type <b>PopupRibbonGroup</b> and it's <b>SharedProps</b> object, of Ultra type <b>PopupRibbonGroupSharedProps</b>, contain its settings.</para>
  /// <para class="body">This object's Properties are is categorized by function in the following list: <b>General</b>, <b>Appearance</b>, <b>Behavior</b>.</para>
  /// <para class="body">The Appearance properties may get their values from an Appearance Object associated with the object.</para>
  /// <para class="body">The Behavior properties affect how the object operates or responds to other actions of the UltraToolbar Object.</para>
  /// </remarks>
  /// <seealso cref="UltraToolbarsManager"/>
  /// <seealso cref="PopupRibbonGroupTool.SharedPropsInternal"/>
  /// <seealso cref="PopupRibbonGroupTool.Group"/>
	[Serializable()]
	[TypeConverter(typeof(PopupRibbonGroupTool.PopupRibbonGroupToolConverter))]
  public class PopupRibbonGroupTool : PopupToolBase, ISerializable, IKeyTipContainer
	{
    #region Private Members
    private RibbonGroup group;
    #endregion Private Members

    #region Constructor Methods

    /// <summary>
    /// Initializes a new instance of the <see cref="PopupRibbonGroupTool"/> class.
    /// </summary>
    /// <remarks>
    /// <para class="body">Initializes a new Instance of the <b>PopupRibbonGroup</b> with the specified key.</para>
    /// </remarks>
    /// <param name="key">A string containing the value for the key.</param>
    public PopupRibbonGroupTool( string key ) : base( key ) {}

    /// <summary>
    /// Constructor used by serialization helper classes
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    protected PopupRibbonGroupTool( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
		}

    #endregion Constructor Methods

    #region Properties

    #region Public Properties

    /// <summary>
    /// Returns a reference to the ribbon group for this tool.
    /// </summary>
    /// <remarks>
    /// <p class="body">Ribbon groups may be used to present your user with related commands or tasks.  Ribbon groups are
    /// hosted within a ribbon index tab.</p>
    /// </remarks>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )] 
    [Browsable( false )]
    public RibbonGroup Group
    {
      get 
      {
        // The wrapper is created once on first access and reused, so every later call returns the
        // same instance. It wraps whatever underlying group is stored at that moment, so
        // Initialize should run before Group is first read.
        if ( null == this.group )
          this.group = new RibbonGroup( this, this.ExtraSharedProps.UnderlyingGroup );

        return this.group;
      }
    }

    /// <summary>
    /// Returns a reference to the underlying ribbon group
    /// </summary>
    internal RibbonGroup UnderlyingGroup
    {
      get { return this.ExtraSharedProps.UnderlyingGroup; }
    }

    /// <summary>
    /// Initializes this popup ribbon group tool
    /// </summary>
    internal void Initialize( RibbonGroup group )
    {
      // Stored in the extra shared props rather than on this instance, so the underlying group
      // travels with the shared settings and not with this one tool object.
      this.ExtraSharedProps.underlyingGroup = group;
    }
    #endregion Public Properties

    #region Non-Browsable

    /// <summary>
    /// Returns true if this tool can be added to the specified <see cref="ToolsCollectionBase"/>-derived collection.
    /// A popup ribbon group tool can only be added to the quick access toolbar or to the bumped tools
    /// toolbar of the quick access toolbar.
    /// </summary>
    /// <param name="tools"></param>
    /// <returns></returns>
    internal override bool CanAddToCollection( ToolsCollectionBase tools )
    {
        // Only two owners qualify: the quick access toolbar itself, or the bumped-tools toolbar
        // whose main root toolbar is the quick access toolbar. A null collection is always
        // refused.
        if ( base.CanAddToCollection( tools ) && tools != null )
        {
            if (tools.Owner is QuickAccessToolbar )
                return true;

            // The owner is cast to UltraToolbarBase only after OwnerIsToolbar has confirmed it, so
            // the cast cannot fail here.
            if ( tools.OwnerIsToolbar && ((UltraToolbarBase)tools.Owner).IsBumpedToolsToolbar &&
                ((UltraToolbarBase)tools.Owner).MainRootToolbar is QuickAccessToolbar )
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns a value indicating if this tool can be added to the Tools collection of the QuickAccess toolbar.
    /// </summary>
    /// <remarks>
    /// <p class="body">Custom tools can be added to the <see cref="ToolbarsManager.Tools"/> collection by deriving
    /// from the ButtonToolBase class and overriding this method to allow the tool to be cloned and added to the 
    /// collection when it is dragged from a <see cref="ToolbarsDockAreaBase"/>.</p>
    /// </remarks>
    protected internal override bool CanAddToQuickAccessToolbar 
    { 
        get { return true; }
    }

    /// <summary>
    /// Returns true if the DisplayStyle property can be set to something other than <b>OnlyApplicableInPopupMenu</b> for this instance.
    /// </summary>
    protected internal override bool CanSetDisplayStyle 
    {
        get { return false; }
    }

    /// <summary>
    /// Returns a new instance of this object.
    /// </summary>
    /// <param name="cloneNewInstance">Boolean indicating if a new instance of a tool should be created based on the current settings of the source tool.</param>
    /// <returns></returns>
    protected internal override ToolBase Clone(bool cloneNewInstance )
    {
      // Only the key is passed to the constructor; InitializeFrom copies the remaining settings
      // from this tool.
      PopupRibbonGroupTool newTool = new PopupRibbonGroupTool( this.Key );
      
      newTool.InitializeFrom( this, cloneNewInstance );
        
      return newTool;
    }

    /// <summary>
    /// Method that creates a new appropriate <see cref="MenuAgentBase"/>-derived object.
    /// </summary>
    /// <remarks>
    /// <p class="body">Custom tool implementations that want to specialize menus should override this method to
    /// create an appropriate derivative of the <see cref="MenuAgentBase"/> class.</p>
    /// </remarks>
    /// <returns>A new MenuAgentBase-derived object.</returns>
    /// <seealso cref="ButtonToolAgentBase"/>
    /// <seealso cref="PopupMenuToolAgent"/>
    [StrongNameIdentityPermissionAttribute(SecurityAction.InheritanceDemand,
    PublicKey = "002400000480000094000000060200000024000052534131000400000100010001AFA6285B0AF5CDD03AA2B6FDAF33FC4759CF9CD9BCF8B778AE60B9FCF71FC8126B78DBF930519614013B7999297907DD9C00BCC487A14F4C6733FE9ADB96C053F005D7148F1666FCB882A0F9BA4307C85694B3322889DAB357AD5CEFD72CCC45E1B6973BDD2F15B2A300077B8D9DE30739200887C5407C8A68C90345CBC4F1")] 
    internal override MenuAgentBase CreateMenuAgent()
    {
      // The menu agent is built on the wrapper returned by Group, so the first drop-down also
      // creates that wrapper if it does not exist yet.
      return new RibbonGroupMenuAgent( this.Group );
    }

		/// <summary>
		/// Called to create an instance of item when it is removed from a toolbar and placed in the menu associated with it.
		/// </summary>
		/// <param name="parentManager">The <see cref="Infragistics.Win.UltraWinToolbars.UltraToolbarsManager"/> instance to which the agent belongs.</param>
		/// <param name="createRootTool">If true the method should create the root menu tool, if false then a toplevel, merge menu tool for child mdi windows.</param>
		/// <returns>The new instance for the item.</returns>
    internal override ToolBase CreateMergeToolHelper( UltraToolbarsManager parentManager, bool createRootTool )
		{
			// Returning null means no merge tool is ever created for this tool, because it takes
			// no part in MDI merging.
			return null;
		}

		/// <summary>
		/// Gets the default <see cref="SharedPropsInternal.AccessibleRole"/>.
		/// </summary>
		protected override AccessibleRole DefaultAccessibleRole
		{
			get
			{
				return AccessibleRole.MenuItem;
			}
		}
    
    /// <summary>
		/// Returns the default value for the <see cref="PopupRibbonGroupTool.AllowMultipleInstances"/> property.
		/// </summary>
		protected internal override bool DefaultAllowMultipleInstances
		{
			get
			{
        return false;
			}
		}

		/// <summary>
		/// Returns the default value for the <see cref="SharedPropsInternal.Caption"/> property.
		/// </summary>
		protected internal override string DefaultCaption
		{
			get
			{
        // Until an underlying group is assigned, the base caption is used; once one is assigned,
        // the group's caption becomes the default.
        if ( null == this.UnderlyingGroup )
          return base.DefaultCaption;

        return this.UnderlyingGroup.Caption;
			}
		}

    /// <summary>
    /// Returns the default value for <see cref="ButtonToolBase.DropDownArrowStyle"/> property.
    /// </summary>
    protected override DropDownArrowStyle DefaultDropDownArrowStyle 
    {
      get
      {
        return DropDownArrowStyle.Standard;
      }
	}

		/// <summary>
		/// Returns the default value for the shared props Image property
		/// </summary>
		protected internal override Image DefaultImage
		{
			get
			{
				Image defaultImage = null;

				if ( null != this.UnderlyingGroup )
				{
					// Only the image flag is requested, so the group resolves just the image and
					// leaves every other appearance property alone.
					AppearancePropFlags request = AppearancePropFlags.Image;
					AppearanceData data = new AppearanceData();
					// The default (zero) button state is passed, so the image is resolved for the
					// normal, non-pressed, non-hot state.
					this.UnderlyingGroup.ResolveButtonAppearance( default( UIElementButtonState ), ref data, ref request ); 
					defaultImage = data.GetImage( this.UnderlyingGroup.ImageList );
				}

				// Falls back to the base image both when no group is assigned and when the group
				// resolves no image.
				if ( null == defaultImage )
					defaultImage = base.DefaultImage;

				return defaultImage;
			}
		}

		/// <summary>
		/// Returns the default value for the shared props ShowInCustomizer property
		/// </summary>
		protected internal override bool DefaultShowInCustomizer
		{
			get
			{
				return false;
			}
		}

    /// <summary>
    /// Indicates whether the menu or toolbar item associated with this tool should display its drop-down arrow.
    /// </summary>
    /// <remarks>
    /// <p class="body">This property is typically used by implementors of the <see cref="MenuAgentBase"/> class to determine
    /// when the drop-down arrow element of a menu item should be displayed.</p>
    /// </remarks>
    internal override bool DisplayDropDownArrow 
    {
      get { return false; }
    }

		/// <summary>
		/// Called to get the object data in the event args param.
		/// </summary>
		/// <param name="info">The serialization info param.</param>
		/// <param name="context">A StreamingContext that contains contextual information about the source or destination.</param>
      [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
      protected override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
          base.GetObjectData(info, context);
      }

    /// <summary>
    /// Returns the tools collection associated with this tool.
    /// </summary>
    /// <returns></returns>
    internal override ToolsCollectionBase GetTools()
    {
      return this.Group.Tools;
    }

    /// <summary>
    /// Indicates whether this tool may contain <see cref="ToolBase"/>-derived instances in a <see cref="ToolsCollectionBase"/> collection.
    /// </summary>
    internal override bool IsToolsContainer
    {
      get { return true; }
    }

		/// <summary>
		/// Returns a boolean indicating whether the tool is visible on popup menus.
		/// </summary>
		protected internal override bool IsVisibleOnMenus
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether this tool appears in a <see cref="UltraRibbonGroup"/>. If false it will appear in a toolbar if <see cref="IsVisibleOnToolbars"/> is true.
		/// </summary>
		protected internal override bool IsVisibleOnRibbonGroup 
    { 
        get { return false; }
 
    }

		/// <summary>
		/// Returns a boolean indicating whether this tool appears on vertical toolbars.  This is applied only to Toolbars.
		/// </summary>
		protected internal override bool IsVisibleOnVerticalToolbars
		{
			get
			{
				return false;
			}
		}

    /// <summary>
    /// Returns true if the tool appears on the specified <see cref="ToolbarBase"/>
    /// </summary>
    /// <param name="toolbar">ToolbarBase object that is being queried</param>
    internal override bool IsVisibleOnToolbar( UltraToolbarBase toolbar )
    {
        return toolbar is QuickAccessToolbar;
    }

		/// <summary>
		/// Returns a boolean indicating whether the tool appears in toolbars.
		/// </summary>
		protected internal override bool IsVisibleOnToolbars
		{
			get
			{
        // This reads UnderlyingGroup without a null check, unlike DefaultCaption and DefaultImage,
        // so it relies on Initialize having assigned a group beforehand.
        return this.UnderlyingGroup.VisibleResolved;
			}
		}

    /// <summary>
    /// Called when the tools are being constructed into a menu merge agent.
    /// </summary>
    /// <param name="mergeType">Merge type of resultant tools.</param>
    /// <param name="childRootTool">Child root tool object.</param>
    /// <param name="isMergeToolRequired">Return variable indicating whether a special merge tool is required.</param>
    internal override void MergeWithChildRootTool( MenuMergeType mergeType, ToolBase childRootTool, out bool isMergeToolRequired )
    {
        // For a Replace merge, no merge tool is required and the base logic is skipped entirely.
        if ( mergeType == MenuMergeType.Replace )
        {
            isMergeToolRequired = false;
            return;
        }
        base.MergeWithChildRootTool( mergeType, childRootTool, out isMergeToolRequired );
    }

    internal override bool OnKeyTipActivate()
    {
        ToolBase toolBeingDisplayed = this.ToolBeingDisplayed;

        // The key tip manager belongs to the ribbon of the manager that owns the displayed tool,
        // which may be a different instance from this one.
        KeyTipManager keyTipManager = toolBeingDisplayed.ToolbarsManager.Ribbon.KeyTipManager;

        // This is captured before the quick customize provider is activated, because that
        // activation can change which provider is pending.
        bool isProviderPendingActivation = toolBeingDisplayed == keyTipManager.ProviderPendingActivation;

        // A tool bumped off a toolbar is only reachable through that toolbar's quick customize
        // tool, so that tool's key tip is activated first to open the overflow.
        if ( toolBeingDisplayed.OwnerIsToolbarInternal && toolBeingDisplayed.BumpedFromToolbar
             && null != toolBeingDisplayed.OwningToolbarInternal.QuickCustomizeTool )
            keyTipManager.ActivateKeyTipProvider( toolBeingDisplayed.OwningToolbarInternal.QuickCustomizeTool );

        // Return before the base call if the underlying tool no longer has the key tip pending.
        // 
        if ( isProviderPendingActivation && keyTipManager.ProviderPendingActivation != toolBeingDisplayed )
            return false;

        return base.OnKeyTipActivate();
    }
    internal override void OnMergeDisconnect()
    {
        // The base disconnect runs only for an MDI merge tool; for any other instance of this tool
        // it does nothing.
        if (this.IsMdiMergeTool)
            base.OnMergeDisconnect();
    }

    /// <summary>
    /// True ensures that two menu borders (the menu border of the parent and that of this 
    /// tool's child menu) overlap each other.
    /// </summary>
    internal override bool OverlapMenuBorders 
    {
        get 
        {
            return false; 
        }
    }

		/// <summary>
		/// Called to refresh the drop down contents of a menu button tool just prior to dropping it down.
		/// </summary>
		protected internal override void RefreshDropDownContents()
		{
			base.RefreshDropDownContents();
		}

        internal override bool RequiresOffice2007Support
        {
            get
            {
                return true;
            }
        }

		/// <summary>
		/// Allows a tool to make adjustments to the shared <see cref="AppearanceData">AppearanceData</see> and flags to conditionallize the tools UI without altering the shared appearance for the tool.
		/// </summary>
		/// <param name="phaseInfo">Provides information on which iteration of the resolve appearance call this is and who the calling element actually is (in many cases the control).</param>
		/// <param name="appearance">The shared appearance that needs to be resolved.</param>
		/// <param name="requestedProps">The flags that indicate which properties still need to be resolved.</param>
		internal override void ResolveAppearancePhaseDefaults(ref ToolBase.ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManagerInControl;

			// Office 2007 colours are applied only in that style. Other styles go straight to the
			// base resolution, which also runs after the Office 2007 branch for any flags still
			// unresolved.
			if ( ToolbarStyle.Office2007 == toolbarsManager.StyleResolved )
			{
				switch ( phaseInfo.Phase )
				{
					case ToolBase.AppearanceResolutionPhase.ToolOwner:
					{
						if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
						{
							// While the popup is open the button is drawn pressed: a dark pressed
							// colour, a diagonal gradient and the pressed border colours.
							if ( this.IsOpen )
								appearance.BackColor = Office2007ColorTable.Colors.PopupRibbonGroupButtonPressedGradientDark;
							else
								appearance.BackColor = Office2007ColorTable.Colors.PopupRibbonGroupButtonGradientLight;
							// Clearing each flag once it is set keeps the base call and later
							// phases from overwriting the value. Flags already cleared by an
							// earlier phase are never touched here.
							requestedProps &= ~AppearancePropFlags.BackColor;
						}

						if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
						{
							appearance.BackColor2 = Office2007ColorTable.Colors.PopupRibbonGroupButtonGradientDark;
							requestedProps &= ~AppearancePropFlags.BackColor2;
						}

						if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
						{
                            // High contrast disables the gradient whatever the open state, so the
                            // button is drawn in a solid colour.
                            if (Utilities.IsHighContrast)
                            {
                                appearance.BackGradientStyle = GradientStyle.None;
                            }
                            else if ( this.IsOpen )
                            {
                                appearance.BackGradientStyle = GradientStyle.ForwardDiagonal;
                            }
                            else
                            {
                                appearance.BackGradientStyle = GradientStyle.Vertical;
                            }
                            requestedProps &= ~AppearancePropFlags.BackGradientStyle;
						}

						if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
						{
							if ( this.IsOpen )
								appearance.BorderColor = Office2007ColorTable.Colors.PopupRibbonGroupButtonPressedBorderColor;
							else
								appearance.BorderColor = Office2007ColorTable.Colors.PopupRibbonGroupButtonBorderColor;
							requestedProps &= ~AppearancePropFlags.BorderColor;
						}

						if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) != 0 )
						{
							if ( this.IsOpen )
								appearance.BorderColor2 = Office2007ColorTable.Colors.PopupRibbonGroupButtonPressedBorderColor2;
							else
								appearance.BorderColor2 = Office2007ColorTable.Colors.PopupRibbonGroupButtonBorderColor2;
							requestedProps &= ~AppearancePropFlags.BorderColor2;
						}

                        if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0)
                        {
                            // A transparent 3D base colour removes any 3D border tint, leaving
                            // only the two explicit border colours visible.
                            appearance.BorderColor3DBase = Color.Transparent;
                            requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                        }
						break;
					}
					case ToolBase.AppearanceResolutionPhase.HotTrack:
					{
						if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 )
						{
							appearance.BackColor = Office2007ColorTable.Colors.PopupRibbonGroupButtonHotTrackedGradientLight;
							requestedProps &= ~AppearancePropFlags.BackColor;
						}

						if ( ( requestedProps & AppearancePropFlags.BackColor2 ) != 0 )
						{
							appearance.BackColor2 = Office2007ColorTable.Colors.PopupRibbonGroupButtonHotTrackedGradientDark;
							requestedProps &= ~AppearancePropFlags.BackColor2;
						}

						if ( ( requestedProps & AppearancePropFlags.BackGradientStyle ) != 0 )
						{
							appearance.BackGradientStyle = GradientStyle.ForwardDiagonal;
							requestedProps &= ~AppearancePropFlags.BackGradientStyle;
						}

						if ( ( requestedProps & AppearancePropFlags.BorderColor ) != 0 )
						{
							appearance.BorderColor = Office2007ColorTable.Colors.PopupRibbonGroupButtonHotTrackedBorderColor;
							requestedProps &= ~AppearancePropFlags.BorderColor;
						}

						if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) != 0 )
						{
							appearance.BorderColor2 = Office2007ColorTable.Colors.PopupRibbonGroupButtonHotTrackedBorderColor2;
							requestedProps &= ~AppearancePropFlags.BorderColor2;
						}

						if ( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) != 0 )
						{
							appearance.BorderColor3DBase = Color.Transparent;
							requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
						}
						break;
					}
				}
			}

			base.ResolveAppearancePhaseDefaults( ref phaseInfo, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Resets all properties on the object to their default values.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
		}

		/// <summary>
		/// Returns the <see cref="UIRole"/> (if any) to use for the menu implementation of the tool.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnMenus
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the <see cref="UIRole"/> (if any) to use for the ribbon group implementation of the tool.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the <see cref="UIRole"/> (if any) to use for the toolbar implementation of the tool.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars
		{
			get
			{
				return StyleUtils.GetRole(this.ToolbarsManagerInControl, StyleUtils.Role.ToolbarItemPopupRibbonGroup);
			}
		}
    #endregion Non-Browsable

    #endregion Properties

		#region ISerializable Implementation

		/// <summary>
		/// Called to get the object data in the event args param.
		/// </summary>
		/// <param name="info">The serialization info param.</param>
		/// <param name="context">A StreamingContext that contains contextual information about the source or destination.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData( info, context );
		}

		#endregion ISerializable Implementation

		#region IKeyTipContainer Interface

		void IKeyTipContainer.Deactivate( )
		{
			// Closing the drop-down ends key tip navigation inside this group. The two false
			// arguments are passed through to CloseDropDown unchanged.
			this.MenuAgent.CloseDropDown( false, false );
		}

		IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders( )
		{
			// Key tips come from the tools inside the group, and ReuseParentKeyTips being false
			// means they get their own set rather than reusing the parent's.
			return this.Group.GetKeyTipProviders( );
		}

		bool IKeyTipContainer.ReuseParentKeyTips
		{
			get
			{
				return false;
			}
		}

		#endregion // IKeyTipContainer Interface

    #region ExtraSharedProps Infrastructure

    #region ExtraSharedPropsCount

    [Browsable( false )]
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    protected override int ExtraSharedPropsCount
    {
      // This tool claims one slot beyond those its base already uses, at index
      // base.ExtraSharedPropsCount. For example, if the base uses 2 slots, this tool's props sit
      // at index 2 and the count reported is 3.
      get { return base.ExtraSharedPropsCount + 1; }
    }

    #endregion // ExtraSharedPropsCount

    #region ExtraSharedProps

    private PopupRibbonGroupToolExtraSharedProps ExtraSharedProps
    {
      get
      {
        // The slot is filled lazily. The first read stores a fresh props object, so later reads,
        // and anything sharing these props, see the same instance.
        PopupRibbonGroupToolExtraSharedProps props =
          (PopupRibbonGroupToolExtraSharedProps)this.GetExtraSharedProps( base.ExtraSharedPropsCount );

        if ( null == props )
        {
          props = new PopupRibbonGroupToolExtraSharedProps();
          this.SetExtraSharedProps( props, base.ExtraSharedPropsCount );
        }

        return props;
      }
    }

    #endregion // ExtraSharedProps

    #region PopupRibbonGroupToolExtraSharedProps Class

    private class PopupRibbonGroupToolExtraSharedProps : SubObjectBase
    {
      internal RibbonGroup underlyingGroup = null;

      internal PopupRibbonGroupToolExtraSharedProps()
      {
      }

      internal RibbonGroup UnderlyingGroup { get { return this.underlyingGroup; } }
    }

    #endregion // PopupRibbonGroupToolExtraSharedProps Class

    #endregion // ExtraSharedProps Infrastructure

    #region PopupRibbonGroupToolConverter Type Converter
    internal class PopupRibbonGroupToolConverter : ExpandableObjectConverter
    {
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
			{
                // The designer recreates the tool through the public string constructor, with the
                // key as its only argument. The false argument marks the descriptor as incomplete,
                // so the remaining properties are serialized separately.
                System.Reflection.ConstructorInfo ctor = typeof(PopupRibbonGroupTool).GetConstructor(new Type[] { typeof(string) });
				PopupRibbonGroupTool tool = (PopupRibbonGroupTool)value;
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[] { tool.Key }, false);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
    }
    #endregion //PopupRibbonGroupToolConverter

  }
}
