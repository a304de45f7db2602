using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using Infragistics.Win;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Exposes settings related to an <see cref="RibbonGroup"/>.
	/// </summary>
    [Serializable]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class RibbonGroupSettings : SettingsBase, ISerializable, IDeserializationCallback
	{
		#region Private Vars

		/// <summary>
		/// Each member's integer value is the slot index passed to the appearances manager, so the
		/// order must stay in step with AppearanceManagerPropIds: Caption is slot 0 and maps to
		/// CaptionAppearance, PressedCollapsed is slot 5 and maps to PressedCollapsedAppearance.
		/// </summary>
		internal enum AppearanceIds
		{
			Caption,
			Collapsed,
			HotTrackGroup,
			HotTrackCaption,
			HotTrackCollapsed,
			PressedCollapsed,
		}

		private DefaultableBoolean					canCollapse;
		
		// Added AppearancesManager since we need a separate object to expose collection design and type converter behaviors.
		//
		private AppearancesManager					appearances;

		#endregion //Private Vars

		#region Constructor

		/// <summary>
		/// Creates a new instance of the setting object for an <see cref="RibbonGroup"/>.
		/// </summary>
		/// <param name="owner">The owning object.</param>
		internal RibbonGroupSettings(object owner) : base(owner)
		{
		}

		#endregion //Constructor

		#region Private Properties

		/// <summary>
		/// Created lazily on first access, so reading any appearance property (even
		/// HasXxxAppearance) allocates the manager; code that only wants to test for existing
		/// appearances reads the field directly instead.
		/// </summary>
		private AppearancesManager AppearanceManager
		{
			get 
			{ 
				if (null == this.appearances)
					this.CreateAppearancesManager();

				return this.appearances; 
			}
		}

		// We want to manage the change notifications and management of our resolution.
		//
		private static Enum[] AppearanceManagerPropIds
		{
			get 
			{
				// Order must match AppearanceIds, because the manager is indexed by the enum's
				// integer value and uses this array to report which property changed.
				return new Enum[] 
				{
                    PropertyIds.CaptionAppearance,
                    PropertyIds.CollapsedAppearance,
                    PropertyIds.HotTrackGroupAppearance,
                    PropertyIds.HotTrackCaptionAppearance,
                    PropertyIds.HotTrackCollapsedAppearance,
                    PropertyIds.PressedCollapsedAppearance,
				};
			}
		}

		#endregion //Private Properties

		#region Public Properties

		#region CanCollapse

		/// <summary>
		/// Determines whether the <see cref="RibbonGroup"/> can be collapsed.
		/// </summary>
        [LocalizedDescription("LD_RibbonGroupSettings_P_CanCollapse")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean CanCollapse
		{
			get 
			{ 
				return this.canCollapse; 
			}
			set
			{
				// Assigning the current value is a no-op, so VerifyCanBeModified is not called and
				// no change notification is raised.
				if( value != this.canCollapse )
				{
					// Checked before the field is written so a rejected change leaves the old
					// value in place.
					this.VerifyCanBeModified();

					this.canCollapse = value;

					this.NotifyPropChange( PropertyIds.CanCollapse );
				}
			}
		}
		#endregion //CanCollapse

		#region CaptionAppearance

		/// <summary>
		/// Provides access to the caption appearance of the ribbon group.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_RibbonGroupSettings_P_CaptionAppearance")]
		public AppearanceBase CaptionAppearance
		{
			get { return AppearanceManager.GetAppearance((int)AppearanceIds.Caption); }
			set { AppearanceManager.SetAppearance((int)AppearanceIds.Caption, value); }
		}

		/// <summary>
		/// Returns true if there is an appearance assigned to this setting object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasCaptionAppearance
		{
			get { return AppearanceManager.HasAppearance((int)AppearanceIds.Caption); }
		}

		/// <summary>
		/// Used by the property browser to determine if it should show a code serialize the value of the object exposed by this instance. (Designer Only)
		/// </summary>
		protected bool ShouldSerializeCaptionAppearance()
		{
			return AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.Caption);
		}

		/// <summary>
		/// Resets the AppearanceBase back to the default values.
		/// </summary>
		/// <seealso cref="HasCaptionAppearance"/>
		public void ResetCaptionAppearance()
		{
			AppearanceManager.ResetAppearance((int)AppearanceIds.Caption);
		}

		#endregion //CaptionAppearance

		#region CollapsedAppearance

		/// <summary>
		/// Provides access to the collapsed appearance of the ribbon group.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_RibbonGroupSettings_P_CollapsedAppearance")]
		public AppearanceBase CollapsedAppearance
		{
			get { return AppearanceManager.GetAppearance((int)AppearanceIds.Collapsed); }
			set { AppearanceManager.SetAppearance((int)AppearanceIds.Collapsed, value); }
		}

		/// <summary>
		/// Returns true if there is an appearance assigned to this setting object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasCollapsedAppearance
		{
			get { return AppearanceManager.HasAppearance((int)AppearanceIds.Collapsed); }
		}

		/// <summary>
		/// Used by the property browser to determine if it should show a code serialize the value of the object exposed by this instance. (Designer Only)
		/// </summary>
		protected bool ShouldSerializeCollapsedAppearance()
		{
			return AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.Collapsed);
		}

		/// <summary>
		/// Resets the AppearanceBase back to the default values.
		/// </summary>
		/// <seealso cref="HasCollapsedAppearance"/>
		public void ResetCollapsedAppearance()
		{
			AppearanceManager.ResetAppearance((int)AppearanceIds.Collapsed);
		}

		#endregion //CollapsedAppearance

		#region HotTrackGroupAppearance

		/// <summary>
		/// Provides access to the hot tracked group appearance of the ribbon group.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_RibbonGroupSettings_P_HotTrackGroupAppearance")]
		public AppearanceBase HotTrackGroupAppearance
		{
			get { return AppearanceManager.GetAppearance((int)AppearanceIds.HotTrackGroup); }
			set { AppearanceManager.SetAppearance((int)AppearanceIds.HotTrackGroup, value); }
		}

		/// <summary>
		/// Returns true if there is an appearance assigned to this setting object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHotTrackGroupAppearance
		{
			get { return AppearanceManager.HasAppearance((int)AppearanceIds.HotTrackGroup); }
		}

		/// <summary>
		/// Used by the property browser to determine if it should show a code serialize the value of the object exposed by this instance. (Designer Only)
		/// </summary>
		protected bool ShouldSerializeHotTrackGroupAppearance()
		{
			return AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.HotTrackGroup);
		}

		/// <summary>
		/// Resets the AppearanceBase back to the default values.
		/// </summary>
		/// <seealso cref="HasHotTrackGroupAppearance"/>
		public void ResetHotTrackGroupAppearance()
		{
			AppearanceManager.ResetAppearance((int)AppearanceIds.HotTrackGroup);
		}

		#endregion //HotTrackGroupAppearance

		#region HotTrackCaptionAppearance

		/// <summary>
		/// Provides access to the hot track caption appearance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_RibbonGroupSettings_P_HotTrackCaptionAppearance")]
		public AppearanceBase HotTrackCaptionAppearance
		{
			get { return AppearanceManager.GetAppearance((int)AppearanceIds.HotTrackCaption); }
			set { AppearanceManager.SetAppearance((int)AppearanceIds.HotTrackCaption, value); }
		}

		/// <summary>
		/// Returns true if there is an appearance assigned to this setting object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHotTrackCaptionAppearance
		{
			get { return AppearanceManager.HasAppearance((int)AppearanceIds.HotTrackCaption); }
		}

		/// <summary>
		/// Used by the property browser to determine if it should show a code serialize the value of the object exposed by this instance. (Designer Only)
		/// </summary>
		protected bool ShouldSerializeHotTrackCaptionAppearance()
		{
			return AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.HotTrackCaption);
		}

		/// <summary>
		/// Resets the AppearanceBase back to the default values.
		/// </summary>
		/// <seealso cref="HasHotTrackCaptionAppearance"/>
		public void ResetHotTrackCaptionAppearance()
		{
			AppearanceManager.ResetAppearance((int)AppearanceIds.HotTrackCaption);
		}

		#endregion //HotTrackCaptionAppearance

		#region HotTrackCollapsedAppearance

		/// <summary>
		/// Provides access to the hot track collapsed appearance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_RibbonGroupSettings_P_HotTrackCollapsedAppearance")]
		public AppearanceBase HotTrackCollapsedAppearance
		{
			get { return AppearanceManager.GetAppearance((int)AppearanceIds.HotTrackCollapsed); }
			set { AppearanceManager.SetAppearance((int)AppearanceIds.HotTrackCollapsed, value); }
		}

		/// <summary>
		/// Returns true if there is an appearance assigned to this setting object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHotTrackCollapsedAppearance
		{
			get { return AppearanceManager.HasAppearance((int)AppearanceIds.HotTrackCollapsed); }
		}

		/// <summary>
		/// Used by the property browser to determine if it should show a code serialize the value of the object exposed by this instance. (Designer Only)
		/// </summary>
		protected bool ShouldSerializeHotTrackCollapsedAppearance()
		{
			return AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.HotTrackCollapsed);
		}

		/// <summary>
		/// Resets the AppearanceBase back to the default values.
		/// </summary>
		/// <seealso cref="HasHotTrackCollapsedAppearance"/>
		public void ResetHotTrackCollapsedAppearance()
		{
			AppearanceManager.ResetAppearance((int)AppearanceIds.HotTrackCollapsed);
		}

		#endregion //HotTrackCollapsedAppearance

		#region PressedCollapsedAppearance

		/// <summary>
		/// Provides access to the pressed collapsed appearance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_RibbonGroupSettings_P_PressedCollapsedAppearance")]
		public AppearanceBase PressedCollapsedAppearance
		{
			get { return AppearanceManager.GetAppearance((int)AppearanceIds.PressedCollapsed); }
			set { AppearanceManager.SetAppearance((int)AppearanceIds.PressedCollapsed, value); }
		}

		/// <summary>
		/// Returns true if there is an appearance assigned to this setting object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasPressedCollapsedAppearance
		{
			get { return AppearanceManager.HasAppearance((int)AppearanceIds.PressedCollapsed); }
		}

		/// <summary>
		/// Used by the property browser to determine if it should show a code serialize the value of the object exposed by this instance. (Designer Only)
		/// </summary>
		protected bool ShouldSerializePressedCollapsedAppearance()
		{
			return AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.PressedCollapsed);
		}

		/// <summary>
		/// Resets the AppearanceBase back to the default values.
		/// </summary>
		/// <seealso cref="HasPressedCollapsedAppearance"/>
		public void ResetPressedCollapsedAppearance()
		{
			AppearanceManager.ResetAppearance((int)AppearanceIds.PressedCollapsed);
		}

		#endregion //PressedCollapsedAppearance

		/// <summary>
		/// Used by shadowing.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new DefaultableBoolean UseLargeImages
		{
			// Redeclared only to hide the inherited property from the property browser and editor;
			// storage and resolution stay in the base.
			get { return base.UseLargeImages; }
			set { base.UseLargeImages = value; }
		}

		/// <summary>
		/// Used by shadowing.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeUseLargeImages()
		{
			return base.ShouldSerializeUseLargeImages();
		}

		/// <summary>
		/// Used by shadowing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new void ResetUseLargeImages()
		{
			// Goes through the shadowing property so the base setter still runs its own change
			// handling.
			this.UseLargeImages = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Specifies how the tool is displayed on the ribbon.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ToolDisplayStyle ToolDisplayStyle
		{
			get { return base.ToolDisplayStyle; }
			set { base.ToolDisplayStyle = value; }
		}

		/// <summary>
		/// Used by shadowing.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeToolDisplayStyle()
		{
			return base.ShouldSerializeToolDisplayStyle();
		}

		/// <summary>
		/// Used by shadowing.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new void ResetToolDisplayStyle()
		{
			this.ToolDisplayStyle = ToolDisplayStyle.Default;
		}

		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// The manager subscribes to our handler here so appearance edits are forwarded as this
		/// object's own property changes.
		/// </summary>
		private void CreateAppearancesManager()
		{
			Enum[] propIds = AppearanceManagerPropIds;
			this.appearances = new AppearancesManager(propIds);
			this.appearances.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);

            // The toolbars manager may not be reachable yet, for example during construction; in
            // that case the shared appearances collection is attached later in Initialize.
            UltraToolbarsManager provider = this.ToolbarsManager;

            if (provider != null)
                this.appearances.Appearances = provider.Appearances;
		}

		/// <summary>
		/// Only fills properties still flagged in requestedProps, so callers can merge several
		/// levels in priority order, most specific first.
		/// </summary>
		internal void MergeAppearance(AppearanceIds appearanceId, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.AppearanceManager.MergeAppearance((int)appearanceId, ref appearance, ref requestedProps);
		}

		#endregion //Private Methods

		#region Serialization

		/// <summary>
		/// Ctor used by during deserialization.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		protected RibbonGroupSettings( SerializationInfo info, StreamingContext context ) : base( info, context )
		{    		
			// Entries are matched by name, so unknown entries are ignored and missing ones keep
			// their field defaults.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;
				switch ( entry.Name )
				{
					case "CanCollapse":
						this.canCollapse = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.canCollapse );
						break;

					case "Appearances":
						// The deserialized manager is not yet hooked to our change handler; that
						// happens in IDeserializationCallback.OnDeserialization once the whole
						// graph exists.
						this.appearances = (AppearancesManager)Utils.DeserializeProperty(entry, typeof(AppearancesManager), this.appearances);
						break;
				}
			}
		}		

		/// <summary>
		/// Used during deserialization. Override this if you did any work in the ctor that needs to be reapplied after deserialization.
		/// </summary>
		/// <param name="sender">Where the callback originated.</param>
		[SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
		protected virtual void OnDeserialization( object sender )
		{
		}

		/// <summary>
		/// Serializes the SettingsBase object.
		/// </summary>
		/// <param name="info">SerializationInfo object.</param>
		/// <param name="context">StreamingContext object.</param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Skipped when no appearance was ever touched, so a lazily created but empty manager
			// adds nothing to the stream.
			if (null != this.appearances && this.appearances.ShouldSerialize())
				Utils.SerializeProperty(info, "Appearances", this.appearances);

			// Default is not written, matching the deserializing constructor, which leaves the
			// field at Default when the entry is absent.
			if ( this.canCollapse != DefaultableBoolean.Default )
				Utils.SerializeProperty( info, "CanCollapse", this.canCollapse );

			base.GetObjectData( info, context );
		}
		#endregion Serialization

		#region Base Class Overrides

		#region Initialize
		/// <summary>
		/// Called when the object is being initialized. 
		/// Resolves key references.
		/// </summary>
		/// <param name="owner">Owner of the given object</param>
		/// <remarks>
		/// <para class="body">When loading layout information, Presentation Layer properties are initialized first. This allows a given object (for example an UltraToolbar) to reference its presentation layer value (for example UltraToolbarsManager._defaults), when performing initialization.</para>
		/// </remarks>
		protected internal override void Initialize(  object owner )
		{
			base.Initialize( owner );

			// Only when appearances already exist, typically after deserialization, so named
			// appearances resolve against the manager's shared collection.
			if (null != this.appearances && null != this.ToolbarsManager)
				this.appearances.Appearances = this.ToolbarsManager.Appearances;
		}
		#endregion	// Initialize

		#region Clone

            internal override SettingsBase Clone(object newOwner)
            {
                // Uses the owner constructor, so the clone starts empty and only explicitly set
                // values are copied in.
                RibbonGroupSettings clone = new RibbonGroupSettings(newOwner);
                clone.InitializeFrom(this);
                return clone;
            }

		#endregion //Clone

		#region CopyFrom

            /// <summary>
            /// Initializes this object from another.
            /// </summary>
            /// <param name="settings"></param>
            internal override void InitializeFrom(SettingsBase settings)
            {
                base.InitializeFrom(settings);

                RibbonGroupSettings groupSettings = settings as RibbonGroupSettings;

                if (null == groupSettings)
                    return;

                // Copies only set values, so a source left at Default never overwrites a value
                // already set on this object.
                if (groupSettings.canCollapse != DefaultableBoolean.Default)
                    this.canCollapse = groupSettings.canCollapse;

                // Each appearance is cloned rather than shared, so later edits to the copy do not
                // change the source's appearance.
                if (groupSettings.ShouldSerializeCaptionAppearance())
                    this.CaptionAppearance = (AppearanceBase)groupSettings.CaptionAppearance.Clone();

                if (groupSettings.ShouldSerializeCollapsedAppearance())
                    this.CollapsedAppearance = (AppearanceBase)groupSettings.CollapsedAppearance.Clone();

                if (groupSettings.ShouldSerializeHotTrackGroupAppearance())
                    this.HotTrackGroupAppearance = (AppearanceBase)groupSettings.HotTrackGroupAppearance.Clone();

                if (groupSettings.ShouldSerializeHotTrackCaptionAppearance())
                    this.HotTrackCaptionAppearance = (AppearanceBase)groupSettings.HotTrackCaptionAppearance.Clone();

                if (groupSettings.ShouldSerializeHotTrackCollapsedAppearance())
                    this.HotTrackCollapsedAppearance = (AppearanceBase)groupSettings.HotTrackCollapsedAppearance.Clone();

                if (groupSettings.ShouldSerializePressedCollapsedAppearance())
                    this.PressedCollapsedAppearance = (AppearanceBase)groupSettings.PressedCollapsedAppearance.Clone();
			}

		#endregion CopyFrom

        #region OnDispose

        /// <summary>
        /// Invoked when the object has been disposed.
        /// </summary>
        protected override void OnDispose()
        {
            if (null != this.appearances)
            {
                // Unhook before disposing so the disposing manager cannot raise a change back into
                // this object.
                this.appearances.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
                this.appearances.Dispose();
            }

            base.OnDispose();
        }

        #endregion //OnDispose

        #region OnSubObjectPropChanged

        // We've moved the appearance down to this class so it will have to respond to
        // changes to the appearance and tell the group to invalidate.
        //
        /// <summary>
        /// Invoked when a property of a sub object has changed.  This method is only called for sub objects that have been created and have been made Serializable.  For example this method is not called when a property of <see cref="HotKeyInfo"/> is changed because this property is not serializable.  However when a property changes on <see cref="AppearancesCollection"/> this method will be called because this property is serializable.  Note: The implementer of IPersistent must call this method whenever a property of a sub object has been changed.
        /// </summary>
        /// <param name="propChange">Information regarding what actually has chnaged.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Appearance changes are re-raised with the appearance property id, so listeners see
            // e.g. CaptionAppearance rather than a generic sub-object change.
            if (propChange.Source == this.appearances)
            {
                this.NotifyPropChange(propChange.PropId, propChange.Trigger);
                return;
            }

            base.OnSubObjectPropChanged(propChange);
        }

        #endregion //OnSubObjectPropChanged

		#region Reset
		/// <summary>
		/// Resets the value of member variables to default. 
		/// Resets base class, verifies setting can be modified before resetting.
		/// </summary>
		/// <seealso cref="SettingsBase.VerifyCanBeModified"/>
		public override void Reset()
		{
			base.Reset();

			// Not created if null; resetting must not allocate a manager just to clear it.
			if (null != this.appearances)
				this.appearances.Reset();

			// Set through the property so the change notification fires if the value was not
			// already Default.
			this.CanCollapse = DefaultableBoolean.Default;
		}
		#endregion	// Reset

		#region ShouldSerialize

		/// <summary>
		/// Determines if there is anything that causes the settings object to be serialized.
		/// </summary>
        /// <returns>True if the instance has values for any of its properties; false otherwise.</returns>
		protected internal override bool ShouldSerialize()
		{
			// True if any level holds a non-default value; the order of the checks does not affect
			// the result.
			if (base.ShouldSerialize())
				return true;

			if (null != this.appearances && this.appearances.ShouldSerialize())
				return true;

			if (this.canCollapse != DefaultableBoolean.Default)
				return true;

			return false;
		}
		#endregion	// ShouldSerialize

		#endregion //Base Class Overrides

		#region ISerializable Implementations

		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (null != this.appearances)
			{
				// Serialization does not carry event subscriptions, so the handler is reattached
				// here and the manager reinitialized with the property id table.
				this.appearances.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);
				this.appearances.Initialize(null, AppearanceManagerPropIds);
			}

			// Runs after the appearances are rewired so overrides see a fully connected object.
			this.OnDeserialization(sender);
		}

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData( info, context );
		}

		#endregion ISerializable Implementations
	}

	/// <summary>
	/// A value object that resolves the effective settings for a ribbon group.
	/// </summary>
	public class RibbonGroupSettingsResolved
	{
		private RibbonGroup group;

        internal RibbonGroupSettingsResolved(RibbonGroup group)
        {
            this.group = group;
        }

        /// <summary>
        /// Indicates whether the <see cref="RibbonGroup"/> can be collapsed.
        /// </summary>
        public bool CanCollapse
        {
            get
            {
                // Tab and ribbon may be null for a group not yet placed on a tab; each level is
                // then skipped.
                RibbonTab tab = this.group.Tab;
                ContextualTabGroup contextualTabGroup = tab != null ? tab.ContextualTabGroup : null;
                Ribbon ribbon = tab != null ? tab.Ribbon : null;

                // Most specific explicit value wins: group, then tab, then contextual tab group,
                // then ribbon. For example a group at Default on a tab set to False cannot
                // collapse.
                if (this.group.HasSettings && 
                    DefaultableBoolean.Default != this.group.Settings.CanCollapse)
                    return this.group.Settings.CanCollapse == DefaultableBoolean.True;

                if (tab != null && tab.HasGroupSettings &&
                    DefaultableBoolean.Default != tab.GroupSettings.CanCollapse)
                    return tab.GroupSettings.CanCollapse == DefaultableBoolean.True;

                if (contextualTabGroup != null && contextualTabGroup.HasGroupSettings &&
                    DefaultableBoolean.Default != contextualTabGroup.GroupSettings.CanCollapse)
                    return contextualTabGroup.GroupSettings.CanCollapse == DefaultableBoolean.True;

                if (ribbon != null && ribbon.HasGroupSettings &&
                    DefaultableBoolean.Default != ribbon.GroupSettings.CanCollapse)
                    return ribbon.GroupSettings.CanCollapse == DefaultableBoolean.True;

                // With nothing set at any level, groups can collapse.
                return true;
            }
        }
	
		// This is a simplified version of the
		// resolved tooltip property on the tool
		//
        /// <summary>
        /// Indicates whether to show the tooltips for any or all of the tools that are contained within the <see cref="RibbonGroup"/>.
        /// </summary>
        public bool ShowToolTips
        {
            get
            {
                RibbonTab tab = this.group.Tab;
                ContextualTabGroup contextualTabGroup = tab != null ? tab.ContextualTabGroup : null;
                Ribbon ribbon = tab != null ? tab.Ribbon : null;

                if (this.group.HasSettings &&
                    DefaultableBoolean.Default != this.group.Settings.ShowToolTips)
                    return this.group.Settings.ShowToolTips == DefaultableBoolean.True;

                if (tab != null && tab.HasGroupSettings &&
                    DefaultableBoolean.Default != tab.GroupSettings.ShowToolTips)
                    return tab.GroupSettings.ShowToolTips == DefaultableBoolean.True;

                if (contextualTabGroup != null && contextualTabGroup.HasGroupSettings &&
                    DefaultableBoolean.Default != contextualTabGroup.GroupSettings.ShowToolTips)
                    return contextualTabGroup.GroupSettings.ShowToolTips == DefaultableBoolean.True;

                if (null != ribbon && ribbon.HasGroupSettings &&
                    DefaultableBoolean.Default != ribbon.GroupSettings.ShowToolTips)
                    return ribbon.GroupSettings.ShowToolTips == DefaultableBoolean.True;

                // After all ribbon levels are Default, the toolbars manager's own setting decides;
                // true only when there is no ribbon or manager.
                if (null != ribbon && null != ribbon.ToolbarsManager)
                    return ribbon.ToolbarsManager.ShowToolTips;

                return true;
            }
        }
	}

}
