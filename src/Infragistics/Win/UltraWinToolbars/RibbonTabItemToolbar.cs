namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.Collections.Generic;
    using System.Security.Permissions;
    using Infragistics.Shared;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Runtime.Serialization.Formatters;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Imaging;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using Infragistics.Shared.Serialization;

    /// <summary>
    /// <para class="body">Class for managing the properties of a singleton <see cref="UltraToolbarBase"/> whose group of Tools are the display elements which appear in each tab-of-the-ribbon region at the top of the ribbon area, allowing for a margin to appear between ribbon bar areas<br /><i>
    /// (RibbonTabItemToolbar Class)</i></para>
    /// </summary>
    /// <remarks>
    /// <p class="body">This class refers to the toolbars which display the content of each Ribbon Tab. Each separate set of Tools displayed in this toolbar in the ribbon represents the set of Ribbon Tools for a given Ribbon Tab. Ribbon Bars contained by each Ribbon Tab item are displayed in other Toolbars which support multiple instances, and are only available when the ToolbarStyle is Office2007 or Office2010.
    /// </p>
    /// </remarks>
    [System.Serializable()]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class RibbonTabItemToolbar : UltraToolbarBase, System.Runtime.Serialization.IDeserializationCallback
    {
        #region Private Members

        private Ribbon                      ribbon;
        private RibbonTabItemToolbarSettings        settings;
        private RibbonTabItemToolbarSettingsResolved    settingsResolved;
        private SystemActionTool            closeWindowTool;
        private SystemActionTool            restoreWindowTool;
        private SystemActionTool            minimizeWindowTool;

        private Size            cachedSize;
        private bool            layingOutToolbar;

        private RibbonPinButtonTool ribbonPinButtonTool;

        private int toolLayoutVersion = -1;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Created by the owning ribbon; the ribbon reference is required by nearly every member,
        /// which dereference it without a null check, so it must not be null while the toolbar is
        /// in use.
        /// </summary>
        internal RibbonTabItemToolbar( Ribbon ribbon )
            : base()
        {
            this.ribbon = ribbon;
        }

        // We have to implement the constructor that takes
        // a SerializationInfo and a StreamingContext so the 
        // derived class can use this as its base class.
        // Otherwise, a derived class won't be serializable.
        /// <summary>
        /// Serialization constructor
        /// </summary>
        protected RibbonTabItemToolbar(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
		{
			// Only the "Settings" entry is read here; every other entry is left to the base
			// serialization constructor.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while(enumerator.MoveNext())
			{
				SerializationEntry oEntry = enumerator.Current;
				// use the base class to deserialize the property, because the designer
				// will add an extra .Prefix before the Property name in code view, but not in
				// deserialize mode.
				switch( oEntry.Name )
				{
					case "Settings":
						// Event handlers are not hooked here; the SubObjectPropChanged
						// subscription is added in IDeserializationCallback.OnDeserialization once
						// the graph is complete.
						this.settings = (RibbonTabItemToolbarSettings)Utils.DeserializeProperty( oEntry, typeof( RibbonTabItemToolbarSettings ), this.settings );
						break;
				}
			}
		}

		#endregion //Constructor

		#region Base class overrides

		#region AccessibilityNotifyClientsInternal

		internal override void AccessibilityNotifyClientsInternal(System.Windows.Forms.AccessibleEvents accEvent, int childID )
		{
			// Notifications are routed through the ribbon container because this toolbar has no
			// dock area of its own; when the container is null the notification is dropped.
			UltraToolbarsDockArea dockArea = this.Ribbon.RibbonContainer;
			if (dockArea != null)
				dockArea.AccessibilityNotifyClientsInternal( accEvent, childID );
		}

		#endregion //AccessibilityNotifyClientsInternal

		#region AccessibleParent

		internal override System.Windows.Forms.AccessibleObject AccessibleParent
		{
			get { return this.Ribbon.AccessibilityObject; }
		}

		#endregion //AccessibleParent

		#region AllowCustomizeResolved

		internal override bool AllowCustomizeResolved
		{
			get
			{
				UltraToolbarsManager tbm = this.ToolbarsManager;
				if (tbm == null)
					return false;

				return tbm.CanCustomizerAffectRibbon;
			}
		}

		#endregion //AllowCustomizeResolved

		#region AreTransitionsEnabled

		internal override bool AreTransitionsEnabled
		{
			get
			{
				if ( this.ToolbarsManager == null )
					return false;

				// Transitions apply only when the manager's resolved transition areas include
				// RibbonTools; with no manager they are off.
				return ( this.ToolbarsManager.TransitionAreasResolved & ToolbarTransitionAreas.RibbonTools ) != 0;
			}
		}

		#endregion // AreTransitionsEnabled

		#region CanBeDragged
		internal override bool CanBeDragged
		{
			get
			{
				// The toolbar is fixed in the ribbon, so it can never be dragged.
				return false;
			}
		}
		#endregion //CanBeDragged

		#region Clone
		internal override UltraToolbarBase Clone()
		{
			// Always throws; there is exactly one of these toolbars per ribbon, so copies are not
			// allowed.
			throw new NotSupportedException( SR.GetString( "RibbonTabItemToolbarCantBeCloned" ) );
		}
		#endregion //Clone

		#region CloseWindowTool
		internal override SystemActionTool CloseWindowTool
		{
			get
			{
				// The close tool exists only when a manager and its system menu exist; otherwise
				// null is returned and no tool is created.
				if (this.ToolbarsManager == null)
					return null;

				if (this.ToolbarsManager.SystemMenu == null)
					return null;

				if (null == this.closeWindowTool)
				{
					// the short cut specified in windows is Ctrl + W, that is not testable with 
					// WM_SYSCOMMAND, so pretend we know nothing about it
					this.closeWindowTool = new SystemActionTool(String.Empty, this, 0xF060, false, null); // SC_CLOSE
				}

				return this.closeWindowTool;
			}
		}
		#endregion //CloseWindowTool	

		#region ExtraTools

		internal override ToolBase[] ExtraTools
		{
			get
			{
				// The array is sized to exactly the tools present: length 1 when a new-tool
				// placeholder exists, otherwise an empty array, never null.
				int cCount = 0;
				ToolBase newToolPH = this.Tools.NewToolPlaceHolder;

				if (newToolPH != null)
					cCount++;

				ToolBase[] list = new ToolBase[cCount];

				int index = 0;

				if (newToolPH != null)
					list[index++] = newToolPH;

				return list;
			}
		}
		#endregion //ExtraTools

		#region Height

		/// <summary>
		/// Returns the height of the toolbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Returns the height of the toolbar including its borders.
		/// </p>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override int Height
		{
			get
			{
				// Prevent reentrancy.
				// 
				if ( this.layingOutToolbar )
					return base.Height;

				// Recomputes the size only when the manager's layout version has changed, then
				// returns the cached size.
				this.LayoutToolbar( );

				return this.cachedSize.Height;
			}
		}
		#endregion Height	

		#region Key
		
		/// <summary>
		/// Returns or sets the key.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The key of the toolbar. This should be unique. The toolbar can be accessed within a
		/// UltraToolbarManager by key.
		/// </p>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override string Key
		{
			get
			{
				return base.Key;
			}
			set
			{
				base.Key = value;
			}
		}
		#endregion //Key		

		#region GetObjectData

		/// <summary>
		/// Serializes the object
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Settings are written only when they hold non-default values, so an untouched or
			// never-created settings object adds no entry.
			if (this.ShouldSerializeSettings())
				Utils.SerializeProperty(info, "Settings", this.settings);

			base.GetObjectData(info, context);
		}

		#endregion //GetObjectData		

		#region Initialize

		internal override void Initialize( object owner )
		{
			Ribbon ribbon = owner as Ribbon;
			// A non-Ribbon owner sets the ribbon to null through the 'as' cast.
			this.ribbon = ribbon;

			base.Initialize( owner );

            // Settings are initialized only if already created; a later lazy creation passes this
            // toolbar in its constructor.
            if (this.settings != null)
			    this.settings.Initialize( this );
		}
		#endregion //Initialize

		#region MinimizeWindowTool
		internal override SystemActionTool MinimizeWindowTool
		{
			get
			{
				if (this.ToolbarsManager == null)
					return null;

				if (this.ToolbarsManager.SystemMenu == null)
					return null;

				// Minimize appears only for a maximized active MDI child that has a minimize or
				// maximize box; the same rule gates the restore tool.
				if (this.ToolbarsManager.ActiveMdiChildForm == null ||
					this.ToolbarsManager.ActiveMdiChildForm.WindowState != FormWindowState.Maximized ||
					(!this.ToolbarsManager.ActiveMdiChildForm.MinimizeBox && !this.ToolbarsManager.ActiveMdiChildForm.MaximizeBox) )
					return null;

				if (null == this.minimizeWindowTool)
					this.minimizeWindowTool = new SystemActionTool(String.Empty, this, 0xF020, false, null); // SC_MINIMIZE
				
				return this.minimizeWindowTool;
			}
		}
		#endregion //MinimizeWindowTool	

		#region Navigate

		internal override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
		{
			switch (navdir)
			{
				case System.Windows.Forms.AccessibleNavigation.Up:
				case System.Windows.Forms.AccessibleNavigation.Down:
				case System.Windows.Forms.AccessibleNavigation.Left:
				case System.Windows.Forms.AccessibleNavigation.Right:
				case System.Windows.Forms.AccessibleNavigation.Next:
				case System.Windows.Forms.AccessibleNavigation.Previous:
				{
					// Moves among siblings are delegated to the ribbon, which knows the order of
					// its child items.
					return this.ribbon.Navigate( RibbonAccessibleChildItem.TabItemToolbar, navdir );
				}

				case System.Windows.Forms.AccessibleNavigation.FirstChild:
				case System.Windows.Forms.AccessibleNavigation.LastChild:
				{
					// No accessible children are exposed through navigation, so first and last
					// child are always null.
					return null;
				}
			}
			return null;
		}
		#endregion Navigate	
    
		#region OnCustomizeModeBegin

		internal override void OnCustomizeModeBegin()
		{
			// Customize mode changes which tools are shown, so the cached layout is invalidated
			// before the base reacts.
			this.DirtyLayout( );

			base.OnCustomizeModeBegin();
		}

		#endregion // OnCustomizeModeBegin

		#region OnCustomizeModeEnd

		internal override void OnCustomizeModeEnd()
		{
			this.DirtyLayout( );

			base.OnCustomizeModeEnd();
		}

		#endregion // OnCustomizeModeEnd

		#region OnDispose
		/// <summary>
		/// Disposes of the object.
		/// </summary>
		protected override void OnDispose()
		{
			// The base is disposed first; then the handler is removed before disposing settings so
			// the disposal raises no change back into this object.
			base.OnDispose();

			if (this.settings != null)
			{
				this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.settings.Dispose();
				this.settings = null;
			}

			if (null != this.closeWindowTool)
			{
				closeWindowTool.Dispose();
				this.closeWindowTool = null;
			}

			if (null != this.restoreWindowTool)
			{
				restoreWindowTool.Dispose();
				this.restoreWindowTool = null;
			}

			if (null != this.minimizeWindowTool)
			{
				this.minimizeWindowTool.Dispose();
				this.minimizeWindowTool = null;
			}

			if ( this.ribbonPinButtonTool != null )
			{
				this.ribbonPinButtonTool.Dispose();
				this.ribbonPinButtonTool = null;
			}

			this.settingsResolved = null;

			// After disposal the ribbon is null, so members that dereference it will throw if
			// called later.
			this.ribbon = null;
		}
		#endregion //OnDispose	
    
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub object has a property change notification.
		/// </summary>
		/// <param name="propChange">Structure that provides information about the property that changed, 
		/// the source of the notification, etc...</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Any sub-object change, including settings, invalidates the cached size before the
			// change is forwarded.
			this.DirtyLayout();

			if ( propChange.Source == this.settings )
			{
				// Settings changes are reported under PropertyIds.Settings and do not reach the
				// base handler.
				this.NotifyPropChange( PropertyIds.Settings, propChange );
				return;
			}

			base.OnSubObjectPropChanged (propChange);
		}
		#endregion //OnSubObjectPropChanged		

		#region PaddingTopResolved
		
		/// <summary>
		/// Returns the padding at the top of the item.
		/// </summary>
		/// <remarks>
		/// <p><b>Note: </b> This is used when layouting only and the value returned is
		/// not deterministic.</p>
		/// </remarks>
		internal override int PaddingTopResolved
		{
			get
			{								
				return this.SettingsResolved.PaddingTopResolved;
			}
		}
		#endregion //PaddingTopResolved

		#region PaddingBottomResolved
		
		/// <summary>
		/// Returns the padding at the bottom of the item.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b> This is used when layouting only and the value returned is
		/// not deterministic.</p>
		/// </remarks>
		internal override int PaddingBottomResolved
		{
			get
			{								
				return this.SettingsResolved.PaddingBottomResolved;
			}
		}
		#endregion //PaddingBottomResolved

		#region PaddingLeftResolved
		
		/// <summary>
		/// Returns the padding at the left of the item.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b> This is used when layouting only and the value returned is
		/// not deterministic.</p>
		/// </remarks>
		internal override int PaddingLeftResolved
		{
			get
			{								
				return this.SettingsResolved.PaddingLeftResolved;
			}
		}
		#endregion //PaddingLeftResolved

		#region PaddingRightResolved
		
		/// <summary>
		/// Returns the padding at the right of the item.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b> This is used when layouting only and the value returned is
		/// not deterministic.</p>
		/// </remarks>
		internal override int PaddingRightResolved
		{
			get
			{								
				return this.SettingsResolved.PaddingRightResolved;
			}
		}
		#endregion //PaddingRightResolved						

        #region Reset

		/// <summary>
		/// Resets all properties to their default values. Note: The items, tools and other collections
		/// are not cleared.
		/// </summary>
		public override void Reset()
		{
            if (this.settings != null)
			    this.settings.Reset();

            base.Reset();
		}
		#endregion //Reset	

		#region ResolveDefaultAppearance
		internal override void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Each default that is supplied is cleared from requestedProps with XOR, so later
			// resolvers skip it; the toolbar is transparent with no gradient by default.
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = Color.Transparent;
				requestedProps ^= AppearancePropFlags.BackColor;
			}

			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor2 ) )
			{
				appearance.BackColor2 = Color.Transparent;
				requestedProps ^= AppearancePropFlags.BackColor2;
			}
            
			if ( 0 != ( requestedProps & AppearancePropFlags.BackGradientStyle ) )
			{
				appearance.BackGradientStyle = GradientStyle.None;
				requestedProps ^= AppearancePropFlags.BackGradientStyle;
			}
		}
		#endregion //ResolveDefaultAppearance

		#region RestoreWindowTool
		internal override SystemActionTool RestoreWindowTool
		{
			get
			{
				if (this.ToolbarsManager == null)
					return null;

				if (this.ToolbarsManager.SystemMenu == null)
					return null;

				if (this.ToolbarsManager.ActiveMdiChildForm == null ||
					this.ToolbarsManager.ActiveMdiChildForm.WindowState != FormWindowState.Maximized ||
					(!this.ToolbarsManager.ActiveMdiChildForm.MinimizeBox && !this.ToolbarsManager.ActiveMdiChildForm.MaximizeBox) )
					return null;

				if (null == this.restoreWindowTool)
					this.restoreWindowTool = new SystemActionTool(String.Empty, this, 0xF120, false, null); // SC_RESTORE

				return this.restoreWindowTool;
			}
		}
		#endregion //RestoreWindowTool

		#region RestrictToolToToolbarWidth

		internal override bool RestrictToolToToolbarWidth
		{
			get
			{
				return true;
			}
		}

		#endregion // RestrictToolToToolbarWidth

		#region RibbonPinButtonTool

		internal override RibbonPinButtonTool RibbonPinButtonTool
		{
			get
			{
				if (this.ToolbarsManager == null)
					return null;

				// The pin button exists only under the Office2010 style; any other style gets null
				// and no tool is created.
				if (this.ToolbarsManager.StyleResolved != ToolbarStyle.Office2010)
					return null;

				if (null == this.ribbonPinButtonTool)
					this.ribbonPinButtonTool = new RibbonPinButtonTool(this);

				return this.ribbonPinButtonTool;
			}
		}

		/// <summary>
		/// Gets the pin button tool and checks to see if it should be included.
		/// </summary>
		/// <param name="checkVisible">True to see if the tool should be visible</param>
		/// <param name="checkSelectable">True to see if the tool should be active</param>
		/// <returns></returns>
		private RibbonPinButtonTool GetPinButtonTool(bool checkVisible, bool checkSelectable)
		{
			// Null means no pin button: the manager is missing, the style is not Office2010, or
			// the requested visibility or activation check fails.
			RibbonPinButtonTool pinTool = this.RibbonPinButtonTool;

			if (pinTool == null)
				return null;

			if (checkVisible && !pinTool.VisibleResolved)
				return null;

			if (checkSelectable && !pinTool.CanActivate)
				return null;

			return pinTool;
		}
		#endregion // RibbonPinButtonTool

		#region SettingsInternal
		internal override ToolbarSettingsBase SettingsInternal
		{
			get
			{
				return this.Settings;
			}
		}
		#endregion // SettingsInternal

		#region ShouldReparentContainedControlsOnMerge

		internal override bool ShouldReparentContainedControlsOnMerge
		{
			get
			{
				if (base.ShouldReparentContainedControlsOnMerge)
					return true;

				// Merging must also reparent when any tool hosts a control, even if the base finds
				// none.
				foreach (ToolBase tool in this.Tools)
				{
					if (tool is ControlContainerTool)
						return true;
				}

				return false;
			}
		}

		#endregion // ShouldReparentContainedControlsOnMerge

		#region ShouldSerialize

		/// <summary>
		/// Returns true if one of the properties of the object has been 
		/// set.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || this.ShouldSerializeSettings();
		}
		#endregion //ShouldSerialize	

		#region ShowToolTipsResolved
		internal override bool ShowToolTipsResolved
		{
			get
			{
				return this.SettingsResolved.ShowToolTipsResolved;
			}
		}
		#endregion //ShowToolTipsResolved	

		#region ToolbarsManager
		/// <summary>
		/// Returns a reference to the owning manager.
		/// </summary> 
		public override UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// A manager that is still initializing is reported as null, so callers treat the
				// toolbar as unattached until setup ends.
				UltraToolbarsManager toolbarsManager = this.ribbon.ToolbarsManager;
				if ( toolbarsManager == null || toolbarsManager.Initializing )
					return null;

				return toolbarsManager;
			}
		}
		#endregion //ToolbarsManager	
    
		#region ToolDisplayStyleResolved
	
		internal override ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				return this.SettingsResolved.ToolDisplayStyleResolved;
			}
		}
		#endregion //ToolDisplayStyleResolved	
  
		#region ToolbarType
		internal override ToolbarType ToolbarType
		{
			get
			{
				return ToolbarType.TabItemAreaToolbar;
			}
		}
		#endregion //ToolbarType	

		#region ToolSpacingResolved
		internal override int ToolSpacingResolved
		{
			get
			{
				return this.SettingsResolved.ToolSpacingResolved;
			}
		}
		#endregion //ToolSpacingResolved	

		#region UIElementType
		internal override Type UIElementType
		{
			get
			{
				return typeof( ToolbarUIElement );
			}
		}
		#endregion //UIElementType	

		#region UIRole

		/// <summary>
		/// Returns the role associated with the toolbar. Returns null
		/// if no role is associated.
		/// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
                UltraToolbarsManager tbm = this.ToolbarsManager;

				if (tbm != null)
                    return StyleUtils.GetRole(tbm, StyleUtils.Role.RibbonTabItemToolbar);

				return null;
			}
		}

		#endregion //UIRole

		#region UseLargeImagesResolved
		internal override bool UseLargeImagesResolved
		{
			get
			{
				return this.SettingsResolved.UseLargeImagesResolved;
			}
		}
		#endregion //UseLargeImagesResolved	

		#region VisibleResolvedInternal
		internal override bool VisibleResolvedInternal
		{
			get
			{
				// Visible only when the toolbar and ribbon are visible and there is either an area
				// button or at least one visible tool; an empty toolbar is hidden.
				if ( !this.IsVisible )
					return false;				

				if ( !this.ribbon.VisibleResolved )
					return false;

				if ( this.ribbon.TabItemAreaButtons != FormCaptionButtons.None )
					return true;

				if ( this.HasTools )
				{
					int count = this.Tools.Count;
					for ( int i = 0 ; i < count ; i++ )
					{
						if ( this.Tools[ i ].VisibleResolved )
							return true;
					}
				}

				return false;
			}
		}

		#endregion //VisibleResolvedInternal	

		#region Width

		/// <summary>
		/// Returns the width of the toolbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Returns the width of the toolbar including its borders.
		/// </p>
		/// </remarks>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override int Width
		{
			get
			{
				// Prevent reentrancy.
				// 
				if ( this.layingOutToolbar )
					return base.Width;

				this.LayoutToolbar( );

				return this.cachedSize.Width;
			}
		}
		#endregion Width		
    
		#endregion //Base class overrides
	
		#region Public Properties

		#region Ribbon

		/// <summary>
		/// Returns the associated <see cref="Ribbon"/> object.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Ribbon Ribbon
		{
			get
			{
				return this.ribbon;
			}
		}
		#endregion Ribbon

		#region Settings

		/// <summary>
		/// Returns an object that contains the display properties of the tools.
		/// </summary>
		[LocalizedDescription("LD_RibbonTabItemToolbar_P_Settings")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RibbonTabItemToolbarSettings Settings
		{
			get
			{
				if (null == this.settings)
				{
					this.settings = new RibbonTabItemToolbarSettings(this);
					// Lazily created and subscribed once; disposal unhooks the same handler.
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.settings;
			}
		}

		#region ShouldSerializeSettings

		/// <summary>
		/// Returns true if one of the properties of the object has been set.
		/// </summary>
		protected bool ShouldSerializeSettings()
		{
			return (null != this.settings) && (this.settings.ShouldSerialize());
		}
		#endregion //ShouldSerialize

		#region ResetSettings

		/// <summary>
		/// Resets all Settings properties to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSettings()
		{
			if (null != this.settings)
				this.settings.Reset();
		}
		#endregion //ResetSettings

		#endregion //Settings

		#region SettingsResolved
		/// <summary>
		/// Returns an object that contains the resolved setting values.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The SettingsResolved object returns an object that contains the settings that 
		/// will be applied to the ToolbarTool. Unlike the <see cref="Settings"/> object, 
		/// which returns the element's active settings, the SettingsResolved object will
		/// resolve the values in relation to other objects in the hierarchy.
		/// </p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RibbonTabItemToolbarSettingsResolved SettingsResolved
		{
			get
			{
				if (this.settingsResolved == null)
					this.settingsResolved = new RibbonTabItemToolbarSettingsResolved(this);
				return this.settingsResolved;
			}
		}
		#endregion //SettingsResolved
        
		#endregion Public Properties

        #region Private Methods
        internal void DirtyLayout()
        {
            // -1 does not match the manager's layout version, so the next LayoutToolbar call
            // recomputes the size.
            this.toolLayoutVersion = -1;
        }

		#region GetMdiTools

		private ToolBase[] GetMdiTools()
		{
			int count = 0;
			// Tool order is minimize, restore, close; navigation walks this order forwards and
			// backwards.
			bool addMinimize = null != this.MinimizeWindowTool;
			bool addRestore = null != this.RestoreWindowTool;
			bool addClose = null != this.CloseWindowTool;

			int index = 0;

			if (addMinimize)
				count++;

			if (addRestore)
				count++;

			if (addClose)
				count++;

			ToolBase[] mdiTools = new ToolBase[count];

			if (addMinimize)
				mdiTools[index++] = this.MinimizeWindowTool;

			if (addRestore)
				mdiTools[index++] = this.RestoreWindowTool;

			if (addClose)
				mdiTools[index++] = this.CloseWindowTool;

			return mdiTools;
		}
		#endregion //GetMdiTools	

		#region GetNextTool

		/// <summary>
		/// Returns the next tool after startAtTool.
		/// </summary>
		/// <param name="startAtTool">The tool to start at. The returned tool will be the tool after this one.</param>
		/// <param name="visibleToolsOnly">Whether the tool should be visible.</param>
		/// <param name="selectableToolsOnly">Whether the tool should be able to accept focus.</param>
		/// <returns>The next tool in the toolbar.</returns>
		internal ToolBase GetNextTool(ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly)
		{
			ToolBase tool = null;
			ButtonTool pinTool = this.GetPinButtonTool(visibleToolsOnly, selectableToolsOnly);

			// Forward order is pin button, then the toolbar's own tools, then the MDI tools; a
			// null start begins at the pin button.
			if (startAtTool == null && pinTool != null)
				return pinTool;

			if (this.Tools.Count > 0)
				tool = this.Tools.GetNextTool(startAtTool, visibleToolsOnly, selectableToolsOnly, false, false);

			if (tool == null)
			{
				ToolBase[] mdiTools = this.GetMdiTools();

				for (int i = 0; i < mdiTools.Length; ++i)
				{
					// On reaching the start tool among the MDI tools, the start is cleared so the
					// next qualifying MDI tool is returned.
					if (startAtTool == mdiTools[i])
						startAtTool = null;
					else if (startAtTool == null ||
							startAtTool.Index >= 0)
					{
						ToolBase candidate = mdiTools[i];

						if (visibleToolsOnly && !candidate.VisibleResolved)
							continue;

						if (selectableToolsOnly && (!candidate.CanActivate || !candidate.EnabledResolved))
							continue;

						tool = candidate;
						break;
					}
				}
			}

			return tool;
		}
		#endregion //GetNextTool

		#region GetPreviousTool

		/// <summary>
		/// Returns the tool that is before startAtTool optionally checking 
		/// for enabled and visible status.
		/// </summary>
		/// <param name="startAtTool">The tool to start at.</param>
		/// <param name="visibleToolsOnly">Whether the tool should be visible</param>
		/// <param name="selectableToolsOnly">Whether the tool should be able to accept focus</param>
		/// <returns>The previous tool in the toolbar.</returns>
		internal ToolBase GetPreviousTool(ToolBase startAtTool, bool visibleToolsOnly, bool selectableToolsOnly)
		{
			ToolBase tool = null;
			ButtonTool pinTool = this.GetPinButtonTool(visibleToolsOnly, selectableToolsOnly);

			// The pin button is first in order, so nothing comes before it.
			if (pinTool != null && startAtTool == pinTool)
				return null;

			// A null start or one not in the Tools collection (Index < 0) is handled in the MDI
			// tools first, walking from close back to minimize.
			if (startAtTool == null || startAtTool.Index < 0)
			{
				ToolBase[] mdiTools = this.GetMdiTools();

				for (int i = mdiTools.Length - 1; i >= 0; --i)
				{
					if (startAtTool == mdiTools[i])
						startAtTool = null;
					else if (startAtTool == null)
					{
						ToolBase candidate = mdiTools[i];

						if (visibleToolsOnly && !candidate.VisibleResolved)
							continue;

						if (selectableToolsOnly && (!candidate.CanActivate || !candidate.EnabledResolved))
							continue;

						tool = candidate;
						break;
					}
				}
			}

			if (tool == null && this.Tools.Count > 0)
				tool = this.Tools.GetPreviousTool(startAtTool, visibleToolsOnly, selectableToolsOnly, false, false);

			// When no earlier tool is found, the pin button is the last one before the start.
			if ( tool == null && pinTool != null )
				return pinTool;

			return tool;
		}
		#endregion //GetPreviousTool

        #region LayoutToolbar

        private void LayoutToolbar()
        {
			// Prevent reentrancy.
			//
			this.layingOutToolbar = true;

			// With no manager the version compares equal to the stored one, so layout is skipped
			// and the cached size is kept.
			int toolbarManagerToolLayoutVersion = this.ToolbarsManager == null
				? this.toolLayoutVersion : this.ToolbarsManager.ToolLayoutVersion;

			if (this.toolLayoutVersion != toolbarManagerToolLayoutVersion)
			{
				this.toolLayoutVersion = toolbarManagerToolLayoutVersion;

				int maxWidth = int.MaxValue;

				Control ctl = this.ribbon.RibbonContainer;

				if (ctl != null)
				{
					// We need to make sure there is enough room in the scrollable area to draw
					// at least one tab item. The tab item will be resized to the maxWidth. The
					// TabManager.MinImumWidth will not be respected because we don't know how
					// much space is being taken up by the ribbon toolbars.
					int clientGroupExtent = this.ribbon.RibbonContainerExtent - this.ribbon.TabItemElementHorizontalInsetLeft;
					int tabItemWidth = this.ribbon.Metrics.MinAvailableTabAreaWidth;
					int actualMaxWidth = clientGroupExtent - tabItemWidth;

					maxWidth = Math.Min(maxWidth, actualMaxWidth);
				}

				this.AdjustToolWidths( maxWidth );

				Rectangle bounds = new Rectangle( 0, 0, maxWidth,  int.MaxValue );
				UltraToolbarBase.ToolAreaInformation toolAreaInfo =	UltraToolbarBase.ToolAreaInformation.FromToolbar( this, bounds );

				Size sz = toolAreaInfo.ToolbarMetrics.Size;

				// The ribbon's tab area metrics depend on this size, so they are dirtied only when
				// it really changes.
				if (this.cachedSize != sz)
				{
					this.ribbon.Metrics.Dirty(Ribbon.RibbonMetricsFlags.MaxAvailableTabAreaSize);
					this.cachedSize = sz;
				}
			}

			// Not in a finally block; if layout throws, the flag stays set and Height and Width
			// keep returning base values.
			this.layingOutToolbar = false;
        }

        #endregion //LayoutToolbar

		#region OnDeserialization

		/// <summary>
		/// Called when the object has been deserialized.
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization(object sender)
		{
		}
		#endregion //OnDeserialization
	        
        #endregion //Private Methods
    
		#region IDeserializationCallback Members

        /// <summary>
        /// Method called when a deserialization of the object has been completed.
        /// </summary>
		/// <param name="sender"></param>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			// Deserialization does not run the Settings getter, so the change handler is hooked
			// here.
			if ( null != this.settings )
				this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			this.OnDeserialization(sender);
		}

		#endregion

        #region Stub Classes

        #region RibbonTabItemToolbarAccessibleObject

        /// <summary>
        /// The RibbonTabItemToolbarAccessibleObject
        /// </summary>
		public class RibbonTabItemToolbarAccessibleObject : UltraToolbarBase.ToolbarAccessibleObject
        {
            private RibbonTabItemToolbar ribbonTabItemToolbar;

            /// <summary>
            /// Creates an instance of RibbonTabItemToolbarAccessibleObject.
            /// </summary>
            /// <param name="ribbonTabItemToolbar">The associated RibbonTabItemToolbar object</param>
			public RibbonTabItemToolbarAccessibleObject(RibbonTabItemToolbar ribbonTabItemToolbar)
                : base(ribbonTabItemToolbar)
            {
                this.ribbonTabItemToolbar = ribbonTabItemToolbar;
            }

            #region Name

            /// <summary>
            /// Gets or sets the accessibility object name.
            /// </summary>  
            public override string Name
            {
                get
                {
                    string name = this.ribbonTabItemToolbar.AccessibleName;

                    if ( name != null && name.Length > 0 )
                        return name;

					// An empty or null AccessibleName falls back to the localized default name.
					return SR.GetString("AccessibleName_RibbonTabItemToolbar");
                }
                set
                {
                    this.ribbonTabItemToolbar.AccessibleName = value;
                }
            }
            #endregion //Name	        

			#region Parent

			/// <summary>
			/// Gets the accessibility object that is the parent of this accessibility object.
			/// </summary>   
			public override System.Windows.Forms.AccessibleObject Parent
			{
				get
				{
					return this.RibbonTabItemToolbar.Ribbon.AccessibilityObject;
				}
			}
			#endregion //Parent

            #region RibbonTabItemToolbar

            /// <summary>
            /// Returns RibbonTabItemToolbar
            /// </summary>
			public RibbonTabItemToolbar RibbonTabItemToolbar
            {
                get
                {
                    return this.ribbonTabItemToolbar;
                }
            }
            #endregion RibbonTabItemToolbar
        }
        #endregion //RibbonTabItemToolbarAccessibleObject				

		#region RibbonTabItemToolbarUiaProviderStub
		/// <summary>
		/// Pin button tool aware version of <see cref="UltraToolbarBase.UltraToolbarBaseUiaProviderStub" />
		/// </summary>
		public class RibbonTabItemToolbarUiaProviderStub : UltraToolbarBaseUiaProviderStub
		{
			#region Constructor
			/// <summary>
			/// Initializes a new <see cref="RibbonTabItemToolbarUiaProviderStub"/>
			/// </summary>
			/// <param name="toolbarUIElement"></param>
			internal RibbonTabItemToolbarUiaProviderStub(UIElement toolbarUIElement)
				: base(toolbarUIElement)
			{
			}
			#endregion //Constructor

			#region Base Overrides

			#region GetOrderedChildStubList

			/// <summary>
			/// Returns a list of ordered child stubs
			/// </summary>
			/// <returns></returns>
			protected override List<Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub> GetOrderedChildStubList()
			{
				List<Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub> oChildList = base.GetOrderedChildStubList();

				// insert the pin button tool

				ToolBase.ToolBaseUiaProviderStub pinStub = this.RibbonPinButtonToolStub;

				if (pinStub != null)
					oChildList.Insert(0, pinStub);

				return oChildList;
			}

			#endregion //GetOrderedChildStubList
			#endregion //Base Overrides

			#region Properties

			#region RibbonTabItemToolbar

			/// <summary>
			/// Gets the <see cref="RibbonTabItemToolbar"/> associated with this element.
			/// </summary>
			internal RibbonTabItemToolbar RibbonTabItemToolbar
			{
				get
				{
					return this.Toolbar as RibbonTabItemToolbar;
				}
			}
			#endregion //RibbonTabItemToolbar	

			#region RibbonPinButtonToolStub

			private ToolBase.ToolBaseUiaProviderStub RibbonPinButtonToolStub
			{
				get
				{
					// Only visibility is checked, so a visible but non-activatable pin button is
					// still exposed to automation.
					RibbonPinButtonTool pinTool = this.RibbonTabItemToolbar.GetPinButtonTool(true, false);

					if (pinTool == null)
						return null;
					else
						return pinTool.AutomationProviderStub;
				}
			}

			#endregion //RibbonPinButtonToolStub

			#endregion //Properties
		}
		#endregion //RibbonTabItemToolbarUiaProviderStub

		#region UIAProvider

		/// <summary>
		/// Creates the UI automation stub for the specified toolbar element.
		/// </summary>
		/// <param name="element">The toolbar element</param>
		/// <returns>A pin button tool aware stub.</returns>
		protected override UltraToolbarBaseUiaProviderStub CreateUIAutomationStub(UIElement element)
		{
			return new RibbonTabItemToolbarUiaProviderStub(element);
		}

		#endregion //UIAProvider      			

		#endregion //Stub Classes
	}
}
