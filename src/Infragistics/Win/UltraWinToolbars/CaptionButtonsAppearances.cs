using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Object which comprises of appearances to be used to render the system buttons.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class CaptionButtonsAppearances : SubObjectBase, ISerializable
	{
		/// <summary>
		/// Created lazily by ButtonAppearancesCache. A missing key and a null value both count as
		/// "no settings" for that button, so only buttons that were touched get an entry.
		/// </summary>
		private Dictionary<SystemButtonId, CaptionButtonAppearances> buttonAppearancesCache;

		/// <summary>
		/// This is null after deserialization until InitializeOwner is called. New button
		/// appearances are built with whatever value it holds at that moment.
		/// </summary>
		private UltraToolbarsManager manager;

		internal CaptionButtonsAppearances( UltraToolbarsManager manager )
		{
			this.manager = manager;
		}

		/// <summary>
		/// Deserialization cotr
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected CaptionButtonsAppearances( SerializationInfo info, StreamingContext context )
		{
			// Entries are applied in stream order. Names that are not recognised are skipped, so a
			// stream with extra entries still loads.
			SerializationInfoEnumerator enumerator = info.GetEnumerator( );

			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name )
				{
					case "DefaultButtonAppearances":
						// This assigns directly into the cache and does not go through
						// GetButtonAppearances. Loaded entries replace anything already in the
						// cache and get no owner until InitializeOwner runs.
						ButtonAppearancesCache[SystemButtonId.Default] = (CaptionButtonAppearances)Utils.DeserializeProperty( entry, typeof( CaptionButtonAppearances ), null );
						break;
					case "CloseButtonAppearances":
						ButtonAppearancesCache[SystemButtonId.Close] = (CaptionButtonAppearances)Utils.DeserializeProperty( entry, typeof(CaptionButtonAppearances), null );
						break;
					case "ContextHelpButtonAppearances":
						ButtonAppearancesCache[SystemButtonId.ContextHelp] = (CaptionButtonAppearances)Utils.DeserializeProperty( entry, typeof( CaptionButtonAppearances ), null );
						break;
					case "MaximizeButtonAppearances":
						ButtonAppearancesCache[SystemButtonId.Maximize] = (CaptionButtonAppearances)Utils.DeserializeProperty( entry, typeof( CaptionButtonAppearances ), null );
						break;
					case "MinimizeButtonAppearances":
						ButtonAppearancesCache[SystemButtonId.Minimize] = (CaptionButtonAppearances)Utils.DeserializeProperty( entry, typeof( CaptionButtonAppearances ), null );
						break;
					case "RestoreButtonAppearances":
						ButtonAppearancesCache[SystemButtonId.Restore] = (CaptionButtonAppearances)Utils.DeserializeProperty( entry, typeof( CaptionButtonAppearances ), null );
						break;
					case "RibbonDisplayOptionsButtonAppearances":
						ButtonAppearancesCache[SystemButtonId.RibbonDisplayOptions] = (CaptionButtonAppearances)Utils.DeserializeProperty( entry, typeof( CaptionButtonAppearances ), null );
						break;
					// The custom tag shares the stream with the button entries and is read
					// whenever its name comes up.
					case TagSerializationName:
						DeserializeTag( entry );
						break;
				}
			}

			if ( null != this.buttonAppearancesCache )
			{
				foreach ( CaptionButtonAppearances loadedAppearances in this.buttonAppearancesCache.Values )
				{
					if ( null != loadedAppearances )
						loadedAppearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
			}
		}


		#region SubObjectBase Overrides

		/// <summary>
		/// Called when the object is disposed of.
		/// </summary>
		protected override void OnDispose( )
		{
			// Disposal leaves the cache null rather than empty. Later Has* checks therefore report
			// false and do not throw.
			if ( null != this.buttonAppearancesCache )
			{
				foreach ( SystemButtonId buttonId in this.buttonAppearancesCache.Keys )
				{

					CaptionButtonAppearances buttonAppearances = this.buttonAppearancesCache[ buttonId ];
					// Unhook before disposing, so the child's teardown does not route
					// notifications back into this object.
					buttonAppearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					buttonAppearances.Dispose();
				}

				this.buttonAppearancesCache.Clear( );
				this.buttonAppearancesCache = null;
			}

			base.OnDispose( );
		}

		/// <summary>
		/// Called when a sub object notifies that it's properties have changed.
		/// </summary>
		/// <param name="propChange">Object describing the property that got changed.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Zero is not a real property id. It means the change came from an object this class
			// does not own, and such changes are dropped.
			PropertyIds propId = 0;
			// Each Has* check comes first so the comparison does not call the getter. The getter
			// would create a new entry as a side effect of handling a notification.
			if ( this.HasDefaultButtonAppearances && propChange.Source == this.DefaultButtonAppearances )
				propId = PropertyIds.DefaultButtonAppearances;
			else if ( this.HasCloseButtonAppearances && propChange.Source == this.CloseButtonAppearances )
				propId = PropertyIds.CloseButtonAppearances;
			else if ( this.HasContextHelpButtonAppearances && propChange.Source == this.ContextHelpButtonAppearances )
				propId = PropertyIds.ContextHelpButtonAppearances;
			else if ( this.HasMaximizeButtonAppearances && propChange.Source == this.MaximizeButtonAppearances )
				propId = PropertyIds.MaximizeButtonAppearances;
			else if ( this.HasMinimizeButtonAppearances && propChange.Source == this.MinimizeButtonAppearances )
				propId = PropertyIds.MinimizeButtonAppearances;
			else if ( this.HasRestoreButtonAppearances && propChange.Source == this.RestoreButtonAppearances )
				propId = PropertyIds.RestoreButtonAppearances;
			else if ( this.HasRibbonDisplayOptionsButtonAppearances && propChange.Source == this.RibbonDisplayOptionsButtonAppearances )
				propId = PropertyIds.RibbonDisplayOptionsButtonAppearances;

			// Notify the listeners of the change
			//
			if ( propId != 0 )
				this.NotifyPropChange( propId, propChange );
		}

		#endregion // SubObjectBase Overrides

		#region ToString

		/// <summary>
		/// An empty string keeps the expandable property row from showing a type name as its value.
		/// </summary>
		public override string ToString( )
		{
			return string.Empty;
		}

		#endregion

		#region Properties

		#region DefaultButtonAppearances

		/// <summary>
		/// Returns an object which can be used to set the appearance of system buttons.
		/// </summary>
		[LocalizedDescription( "LD_CaptionButtonsAppearances_P_DefaultButtonAppearances" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public CaptionButtonAppearances DefaultButtonAppearances
		{
			get
			{
				// Reading any of these public properties creates and caches an entry for that
				// button. That is why internal code checks Has* first instead of reading the
				// property.
				return this.GetButtonAppearances( SystemButtonId.Default, true );
			}
		}

		internal bool HasDefaultButtonAppearances
		{
			get
			{
				return this.HasCachedButtonAppearances( SystemButtonId.Default );
			}
		}

		internal bool ShouldSerializeDefaultButtonAppearances( )
		{
			// The Has* guard keeps serialization checks from creating entries that would then be
			// written out as empty.
			return this.HasDefaultButtonAppearances && this.ButtonAppearancesCache[ SystemButtonId.Default ].ShouldSerialize( );
		}

		/// <summary>
		/// Resets the appearance.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDefaultButtonAppearances( )
		{
			// Resetting a button that was never touched is a no-op and does not create an entry.
			if ( this.HasDefaultButtonAppearances )
				this.ButtonAppearancesCache[ SystemButtonId.Default ].Reset( );
		}

		#endregion // DefaultButtonAppearances

		#region CloseButtonAppearances

		/// <summary>
		/// Returns an object which can be used to set the appearance of the close button.
		/// </summary>
		[LocalizedDescription( "LD_CaptionButtonsAppearances_P_CloseButtonAppearances" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public CaptionButtonAppearances CloseButtonAppearances
		{
			get
			{
				return this.GetButtonAppearances( SystemButtonId.Close, true );
			}
		}

		internal bool HasCloseButtonAppearances
		{
			get
			{
				return this.HasCachedButtonAppearances( SystemButtonId.Close );
			}
		}

		internal bool ShouldSerializeCloseButtonAppearances( )
		{
			return this.HasCloseButtonAppearances && this.ButtonAppearancesCache[ SystemButtonId.Close ].ShouldSerialize( );
		}

		/// <summary>
		/// Resets the appearance.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetCloseButtonAppearances( )
		{
			if ( this.HasCloseButtonAppearances )
				this.ButtonAppearancesCache[ SystemButtonId.Close ].Reset( );
		}

		#endregion // CloseButtonAppearances

		#region ContextHelpButtonAppearances

		/// <summary>
		/// Returns an object which can be used to set the appearance of the context help button.
		/// </summary>
		[LocalizedDescription( "LD_CaptionButtonsAppearances_P_ContextHelpButtonAppearances" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public CaptionButtonAppearances ContextHelpButtonAppearances
		{
			get
			{
				return this.GetButtonAppearances( SystemButtonId.ContextHelp, true );
			}
		}

		internal bool HasContextHelpButtonAppearances
		{
			get
			{
				return this.HasCachedButtonAppearances( SystemButtonId.ContextHelp );
			}
		}

		internal bool ShouldSerializeContextHelpButtonAppearances( )
		{
			return this.HasContextHelpButtonAppearances && this.ButtonAppearancesCache[ SystemButtonId.ContextHelp ].ShouldSerialize( );
		}

		/// <summary>
		/// Resets the appearance.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetContextHelpButtonAppearances( )
		{
			if ( this.HasContextHelpButtonAppearances )
				this.ButtonAppearancesCache[ SystemButtonId.ContextHelp ].Reset( );
		}

		#endregion // ContextHelpButtonAppearances

		#region MaximizeButtonAppearances

		/// <summary>
		/// Returns an object which can be used to set the appearance of the maximize button.
		/// </summary>
		[LocalizedDescription( "LD_CaptionButtonsAppearances_P_MaximizeButtonAppearances" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public CaptionButtonAppearances MaximizeButtonAppearances
		{
			get
			{
				return this.GetButtonAppearances( SystemButtonId.Maximize, true );
			}
		}

		internal bool HasMaximizeButtonAppearances
		{
			get
			{
				return this.HasCachedButtonAppearances( SystemButtonId.Maximize );
			}
		}

		internal bool ShouldSerializeMaximizeButtonAppearances( )
		{
			return this.HasMaximizeButtonAppearances && this.ButtonAppearancesCache[ SystemButtonId.Maximize ].ShouldSerialize( );
		}

		/// <summary>
		/// Resets the appearance.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMaximizeButtonAppearances( )
		{
			if ( this.HasMaximizeButtonAppearances )
				this.ButtonAppearancesCache[ SystemButtonId.Maximize ].Reset( );
		}

		#endregion // MaximizeButtonAppearances

		#region MinimizeButtonAppearances

		/// <summary>
		/// Returns an object which can be used to set the appearance of the minimize button.
		/// </summary>
		[LocalizedDescription( "LD_CaptionButtonsAppearances_P_MinimizeButtonAppearances" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public CaptionButtonAppearances MinimizeButtonAppearances
		{
			get
			{
				return this.GetButtonAppearances( SystemButtonId.Minimize, true );
			}
		}

		internal bool HasMinimizeButtonAppearances
		{
			get
			{
				return this.HasCachedButtonAppearances( SystemButtonId.Minimize );
			}
		}

		internal bool ShouldSerializeMinimizeButtonAppearances( )
		{
			return this.HasMinimizeButtonAppearances && this.ButtonAppearancesCache[ SystemButtonId.Minimize ].ShouldSerialize( );
		}

		/// <summary>
		/// Resets the appearance.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMinimizeButtonAppearances( )
		{
			if ( this.HasMinimizeButtonAppearances )
				this.ButtonAppearancesCache[ SystemButtonId.Minimize ].Reset( );
		}

		#endregion // MinimizeButtonAppearances

		#region RestoreButtonAppearances

		/// <summary>
		/// Returns an object which can be used to set the appearance of the restore button.
		/// </summary>
		[LocalizedDescription( "LD_CaptionButtonsAppearances_P_RestoreButtonAppearances" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public CaptionButtonAppearances RestoreButtonAppearances
		{
			get
			{
				return this.GetButtonAppearances( SystemButtonId.Restore, true );
			}
		}

		internal bool HasRestoreButtonAppearances
		{
			get
			{
				return this.HasCachedButtonAppearances( SystemButtonId.Restore );
			}
		}

		internal bool ShouldSerializeRestoreButtonAppearances( )
		{
			return this.HasRestoreButtonAppearances && this.ButtonAppearancesCache[ SystemButtonId.Restore ].ShouldSerialize( );
		}

		/// <summary>
		/// Resets the appearance.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetRestoreButtonAppearances( )
		{
			if ( this.HasRestoreButtonAppearances )
				this.ButtonAppearancesCache[ SystemButtonId.Restore ].Reset( );
		}

		#endregion // RestoreButtonAppearances

		#region RibbonDisplayOptionsButtonAppearances

		/// <summary>
		/// Returns an object which can be used to set the appearance of the ribbon display options button.
		/// </summary>
		[LocalizedDescription( "LD_CaptionButtonsAppearances_P_RibbonDisplayOptionsButtonAppearances" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public CaptionButtonAppearances RibbonDisplayOptionsButtonAppearances
		{
			get
			{
				return this.GetButtonAppearances( SystemButtonId.RibbonDisplayOptions, true );
			}
		}

		internal bool HasRibbonDisplayOptionsButtonAppearances
		{
			get
			{
				return this.HasCachedButtonAppearances( SystemButtonId.RibbonDisplayOptions );
			}
		}

		internal bool ShouldSerializeRibbonDisplayOptionsButtonAppearances( )
		{
			return this.HasRibbonDisplayOptionsButtonAppearances && this.ButtonAppearancesCache[ SystemButtonId.RibbonDisplayOptions ].ShouldSerialize( );
		}

		/// <summary>
		/// Resets the appearance.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetRibbonDisplayOptionsButtonAppearances( )
		{
			if ( this.HasRibbonDisplayOptionsButtonAppearances )
				this.ButtonAppearancesCache[ SystemButtonId.RibbonDisplayOptions ].Reset( );
		}

		#endregion // RibbonDisplayOptionsButtonAppearances

		#endregion Properties

		#region Private Props/Methods

		/// <summary>
		/// Callers that must not allocate use the field directly. Anything that goes through this
		/// property may create the dictionary.
		/// </summary>
		private Dictionary<SystemButtonId, CaptionButtonAppearances> ButtonAppearancesCache
		{
			get
			{
				if ( null == this.buttonAppearancesCache )
					this.buttonAppearancesCache = new Dictionary<SystemButtonId, CaptionButtonAppearances>( );

				return this.buttonAppearancesCache;
			}
		}

		#region Manager

		private UltraToolbarsManager Manager
		{
			get { return this.manager; }
		} 

		#endregion // Manager

		#endregion

		#region Reset methods

		/// <summary>
		/// Resets all the properties to their default values.
		/// </summary>
		public void Reset( )
		{
			// Each entry is reset before the cache is cleared, so anyone still holding one of
			// those objects sees default values. After the clear, the next property read creates a
			// fresh instance.
			if ( null != this.buttonAppearancesCache )
			{
				foreach ( SystemButtonId buttonId in this.buttonAppearancesCache.Keys )
				{
					this.ResetButtonAppearances( buttonId );
				}

				this.buttonAppearancesCache.Clear( );
			}

			// The tag is reset even when no button appearances were ever created.
			this.ResetTag( );
		}
	
		/// <summary>
		/// Returns true if the object is diffirent from default.
		/// </summary>
		/// <returns>true if the object is diffirent from default.</returns>
		public bool ShouldSerialize( )
		{
			// This returns true as soon as one cached button differs from its defaults. When no
			// cache exists, only the tag decides.
			if ( null != this.buttonAppearancesCache )
			{
				foreach ( SystemButtonId buttonId in this.buttonAppearancesCache.Keys )
				{
					if ( this.buttonAppearancesCache[ buttonId ].ShouldSerialize( ) )
						return true;
				}
			}

			return this.ShouldSerializeTag( );
		}

		#endregion //Reset methods

		#region Methods

		/// <summary>
		/// With create set to false this returns null for a button that has no entry. With create
		/// set to true it builds the entry, hooks its change notifications, and caches it, so later
		/// calls return the same instance.
		/// </summary>
		private CaptionButtonAppearances GetButtonAppearances( SystemButtonId menuId, bool create )
		{
			if ( ! this.HasCachedButtonAppearances( menuId ) )
			{
				if ( ! create )
					return null;

				CaptionButtonAppearances appearances = new CaptionButtonAppearances( this.Manager, menuId );
				// The handler is attached here, and to loaded entries in the deserialization
				// constructor, and detached in OnDispose. Without it, edits
				// to a button would not reach OnSubObjectPropChanged.
				appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this.ButtonAppearancesCache[ menuId ] = appearances;
			}

			return this.ButtonAppearancesCache[ menuId ];
		}

		/// <summary>
		/// The dictionary may hold a null value for a key, so ContainsKey alone is not enough.
		/// </summary>
		private bool HasCachedButtonAppearances( SystemButtonId menuId )
		{
			return null != this.buttonAppearancesCache
				&& this.buttonAppearancesCache.ContainsKey( menuId )
				&& null != this.buttonAppearancesCache[ menuId ];
		}

		/// <summary>
		/// This is called while enumerating the cache keys in Reset, so it must not add or remove
		/// entries. That is why it passes create as false.
		/// </summary>
		private void ResetButtonAppearances( SystemButtonId menuId )
		{
			if ( this.HasCachedButtonAppearances( menuId ) )
				GetButtonAppearances( menuId, false ).Reset( );
		}

		#endregion // Methods

		#region InitializeOwner

		/// <summary>
		/// Sets the owning toolbars manager on this object and on the cached button appearances.
		/// </summary>
		/// <param name="owner">The owning toolbars manager.</param>
		internal void InitializeOwner( UltraToolbarsManager owner )
		{
			// The manager is stored even when the cache is empty, so entries created later receive
			// it through their constructor.
			this.manager = owner;

			if ( null == this.buttonAppearancesCache )
				return;

			foreach ( SystemButtonId buttonId in this.buttonAppearancesCache.Keys )
			{
				// Existing entries, including deserialized ones, get their owner here. Null values
				// are skipped.
				if ( null != this.buttonAppearancesCache[ buttonId ] )
					this.buttonAppearancesCache[ buttonId ].Owner = owner;
			}
		}

		#endregion // InitializeOwner

		#region ResolveCaptionButtonAppearance

		/// <summary>
		/// Passing Default as the id resolves only the default settings. Buttons with no entry fall
		/// straight through to the defaults.
		/// </summary>
		internal void ResolveCaptionButtonAppearance( SystemButtonId menuId, CaptionButtonAppearanceResolutionPhase phase, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The settings of the specific button take precedence over the default button settings.
			//
			CaptionButtonAppearances buttonAppearances = SystemButtonId.Default == menuId ? null : this.GetButtonAppearances( menuId, false );
			// Neither lookup creates entries, so resolving an appearance never adds anything that
			// would later be serialized.
			CaptionButtonAppearances defaultAppearances = this.GetButtonAppearances( SystemButtonId.Default, false );

			if ( null != buttonAppearances )
				buttonAppearances.ResolveCaptionButtonAppearance( ref appearance, ref requestedProps, phase );

			if ( null != defaultAppearances )
				defaultAppearances.ResolveCaptionButtonAppearance( ref appearance, ref requestedProps, phase );
		}

		#endregion // ResolveCaptionButtonAppearance

		#region ISerializable Members

		/// <summary>
		/// The same permission demand appears on the helper because derived classes may call it
		/// directly.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute( System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			GetObjectDataHelper( info, context );
		}

		/// <summary>
		/// Helper method for getting the object data.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[System.Security.Permissions.SecurityPermissionAttribute( System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true )]
		protected void GetObjectDataHelper( SerializationInfo info, StreamingContext context )
		{
			// Only buttons whose settings differ from default are written. The names match the
			// cases read in the deserialization constructor, so renaming one side breaks loading
			// of the other.
			if ( this.ShouldSerializeDefaultButtonAppearances( ) )
				Utils.SerializeProperty( info, "DefaultButtonAppearances", this.DefaultButtonAppearances );

			if ( this.ShouldSerializeCloseButtonAppearances( ) )
				Utils.SerializeProperty( info, "CloseButtonAppearances", this.CloseButtonAppearances );

			if ( this.ShouldSerializeContextHelpButtonAppearances( ) )
				Utils.SerializeProperty( info, "ContextHelpButtonAppearances", this.ContextHelpButtonAppearances );

			if ( this.ShouldSerializeMaximizeButtonAppearances( ) )
				Utils.SerializeProperty( info, "MaximizeButtonAppearances", this.MaximizeButtonAppearances );

			if ( this.ShouldSerializeMinimizeButtonAppearances( ) )
				Utils.SerializeProperty( info, "MinimizeButtonAppearances", this.MinimizeButtonAppearances );

			if ( this.ShouldSerializeRestoreButtonAppearances( ) )
				Utils.SerializeProperty( info, "RestoreButtonAppearances", this.RestoreButtonAppearances );

			if ( this.ShouldSerializeRibbonDisplayOptionsButtonAppearances( ) )
				Utils.SerializeProperty( info, "RibbonDisplayOptionsButtonAppearances", this.RibbonDisplayOptionsButtonAppearances );

			// Serialize the custom tag.
			//
			this.SerializeTag( info );
		}

		#endregion 

	}

	#region CheckMarkImageUIElement Class

	/// <summary>
	/// Draws the image specified by the CheckMarkBitmap or specified by the CheckedItemSettings.ImageList.
	/// </summary>
	/// <seealso cref="CheckMarkUIElement"/>
	/// <seealso cref="ButtonToolBase.DisplayStyle"/>
	public class CheckMarkImageUIElement : ImageUIElement
	{
		#region Constructor

		/// <summary>
		/// The image is supplied by CheckMarkUIElement and chosen from the manager's check-mark or
		/// option-set bitmap.
		/// </summary>
		internal CheckMarkImageUIElement( UIElement parentElement, System.Drawing.Image image )
			: base( parentElement, image )
		{
		}

		#endregion // Constructor

		#region GetImageAttributes

		/// <summary>
		/// For internal use only. Returns the ImageAttributes to use for the image drawing.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams</param>
		/// <returns>An appropriate ImageAttributes object or null.</returns>
		/// <seealso cref="ImageResolved"/>
		/// <seealso cref="DrawImage"/>
		protected internal override System.Drawing.Imaging.ImageAttributes GetImageAttributes( ref UIElementDrawParams drawParams )
		{
			// The base attributes are reused and extended rather than replaced, so whatever the
			// base configured still applies.
			System.Drawing.Imaging.ImageAttributes imageAttr = base.GetImageAttributes( ref drawParams ); 

			// Remap magenta to control text.
			//
			System.Drawing.Color color = System.Drawing.SystemColors.ControlText;
			// Magenta in the bitmap marks the pixels that take the system text color. When the
			// text color is itself magenta, mapping it to itself would change nothing, so the
			// remap is skipped.
			if ( color != System.Drawing.Color.Magenta )
			{
				System.Drawing.Imaging.ColorMap[] colorMap = new System.Drawing.Imaging.ColorMap[ ] {
																										 new System.Drawing.Imaging.ColorMap( ) };

				colorMap[ 0 ].NewColor = color;
				colorMap[ 0 ].OldColor = System.Drawing.Color.Magenta;

				imageAttr.SetRemapTable( colorMap );
			}

			return imageAttr;
		}

		#endregion // GetImageAttributes
	} 

	#endregion // CheckMarkImageUIElement Class

	#region CheckMarkUIElement Class

	/// <summary>
	/// Element containing the Check Mark in container checked items.
	/// </summary>
	public class CheckMarkUIElement : UIElement
	{
		#region Constructor

		internal CheckMarkUIElement( UIElement parentElement, UltraToolbarsManager toolbarsManager )
			: base( parentElement )
		{
			this.toolbarsManager = toolbarsManager;
		}

		#endregion // Constructor

		#region BorderSides

		/// <summary>
		/// Returns what borders to draw. Always returns all sides.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				return System.Windows.Forms.Border3DSide.All;
			}
		}

		#endregion // BorderSides

		#region BorderStyle

        /// <summary>
		/// Returns the border style resolved from the toolbars manager's style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// The rounded border is used for the newer styles. Other non-Office2000 styles get
				// a solid border, and Office2000 gets an inset soft border.
				ToolbarStyle toolbarStyle = this.toolbarsManager.StyleResolved;

				switch ( toolbarStyle )
				{
					case ToolbarStyle.Office2007:
					case ToolbarStyle.WindowsVista:
					case ToolbarStyle.ScenicRibbon:
					case ToolbarStyle.Office2010: 
					case ToolbarStyle.Office2013:
						return UIElementBorderStyle.Rounded1;
				}

				if ( toolbarsManager.IsNonOffice2000Style )
					return UIElementBorderStyle.Solid;

				return UIElementBorderStyle.InsetSoft;
			}
		}

		#endregion // BorderStyle

		
		#region DrawBackColor

		/// <summary>
		/// Draws the back color unless the WindowsVista style is used.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams object</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// In the WindowsVista style, neither background nor borders are drawn, so only the
			// image shows.
			if ( ToolbarStyle.WindowsVista == this.toolbarsManager.StyleResolved )
				return;

			base.DrawBackColor( ref drawParams );
		}

		#endregion // DrawBackColor

		#region DrawBorders

		/// <summary>
		/// Draws the borders unless the WindowsVista style is used.
		/// </summary>
		/// <param name="drawParams">UIElementDrawParams object</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			if ( ToolbarStyle.WindowsVista == this.toolbarsManager.StyleResolved )
				return;

			base.DrawBorders( ref drawParams );
		}

		#endregion // DrawBorders

		#region ClipSelf

		/// <summary>
		/// If overriden and returns true, ClipChildN method will be called in the UIElement.DrawChildren.
		/// Default is false.
		/// </summary>
		protected override bool ClipSelf
		{
			get
			{
				// A rounded border needs clipping so children do not paint past the curved
				// corners. This matches the region returned by Region.
				if ( this.BorderStyle == UIElementBorderStyle.Rounded1 )
					return true;

				return base.ClipSelf;
			}
		}

		#endregion // ClipSelf

		#region InitAppearance

		/// <summary>
		/// Overridden. Returns and initializes the appearance to use for this particular item. 
		/// </summary>
		/// <param name="appearance">AppearanceData structure to initialize</param>
		/// <param name="requestedProps">Flags indicating the properties that need to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Locate the ToolBase that this belongs to and get hold of the settings of its owner
			//
			SettingsBase menuSettings = null;
			// The check mark takes its settings from the menu or application menu area that owns
			// the tool. When there is no such owner or no tool, null is passed and the manager
			// resolves without menu settings.
			ToolBase currentTool = this.Parent.GetContext( typeof( ToolBase ) ) as ToolBase;

			if ( currentTool != null )
			{
				if ( currentTool.OwnerIsMenuInternal )
					menuSettings = currentTool.OwningMenuInternal.Settings;
				else if ( currentTool.OwnerIsApplicationMenuArea )
					menuSettings = currentTool.OwningApplicationMenuArea.Settings;
			}

			// isActive comes from Initialize. It must be set before appearance resolution to get
			// the active look.
			this.toolbarsManager.ResolveMenuItemCheckMarkAppearance( menuSettings, ref appearance, ref requestedProps, isActive );
		}

		#endregion // InitAppearance

		#region Region

		/// <summary>
		/// Returns region of the specified rect if this element is clipping. Default
		/// implementation returns the passed in rect. 
		/// </summary>
		public override System.Drawing.Region Region
		{
			get
			{
				// Only the rounded style needs a shaped region. Every other style keeps the base
				// rectangle.
				UIElementBorderStyle borderStyle = this.BorderStyle;
				if ( borderStyle == UIElementBorderStyle.Rounded1 )
					return DrawUtility.CreateBorderRegion( this.Rect, borderStyle );

				return base.Region;
			}
		}

		#endregion // Region

		#region UIRole

		/// <summary>
		/// Gets the associated UIRole.
		/// </summary>
		/// <returns>The associated UIRole.</returns>
		/// <exception cref="System.InvalidOperationException">If the UIElement has no app style provider.</exception>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole( this.toolbarsManager, StyleUtils.Role.MenuCheckMark );
			}
		}

		#endregion // UIRole

		#region PositionChildElements

		/// <summary>
		/// Centers the check mark image element within this element.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// Children are rebuilt on each layout pass. The same cached image element is cleared
			// and added again, not recreated.
			System.Drawing.Rectangle rect = this.Rect;

			// ImageResolved is expected to return a bitmap, but it would be easy to expand
			// this in the future, should the need ever arise.
			//
			System.Drawing.Rectangle bitmapRect = rect;
			bitmapRect.Size = this.CheckMarkBitmapResolved.Size;

			this.ChildElements.Clear();

			// center it vertically and horizontally
			bitmapRect.Offset((rect.Width - bitmapRect.Width)/2,(rect.Height - bitmapRect.Height)/2);
			this.ImageElement.Rect = bitmapRect;

			this.ChildElements.Add( this.ImageElement );
		}

		#endregion // PositionChildElements

		#region CheckMarkBitmapResolved

		/// <summary>
		/// Returns the bitmap used.
		/// </summary>
		private System.Drawing.Image CheckMarkBitmapResolved
		{
			get
			{
				// A state button in an option set shows the option-set bitmap. All other items
				// show the check-mark bitmap.
				StateButtonTool stateButtonTool = this.Parent.GetContext( typeof( StateButtonTool ) ) as StateButtonTool;
				if ( stateButtonTool != null && stateButtonTool.OptionSet != null )
					return this.toolbarsManager.OptionSetBitmap;

				return this.toolbarsManager.CheckMarkBitmap;
			}
		}

		#endregion // CheckMarkBitmapResolved

		#region ImageElement

		/// <summary>
		/// Returns the ImageUIElement child element.
		/// </summary>
		internal CheckMarkImageUIElement ImageElement
		{
			// The bitmap is read when the element is first created. Later layout passes size the
			// rect from the current bitmap but reuse this element.
			get
			{
                // Use cached instance if any.
                //
                if (this.imageElement == null)
                    this.imageElement = new CheckMarkImageUIElement(this, CheckMarkBitmapResolved);

                return this.imageElement;
			}
		}

		#endregion // ImageElement

		#region Initialize

		internal void Initialize( bool isActive )
		{
			this.isActive = isActive;
		}

		#endregion // Initialize

		#region Data Members

		private bool isActive;
        private UltraToolbarsManager toolbarsManager;

        private CheckMarkImageUIElement imageElement;

		#endregion // Data Members
	} 

	#endregion // CheckMarkUIElement Class

	#region ChevronUIElement Class

	/// <summary>
	/// Draws the ChevronBmp image.
	/// </summary>
	/// <seealso cref="ShortcutUIElement"/>
	/// <seealso cref="ChevronBmp"/>
	/// <seealso cref="UltraPopupControlContainerUIElement"/>
	/// <seealso cref="ChevronUIElement"/>
	public class ChevronUIElement : ImageUIElement
	{
		#region Constructor

		internal ChevronUIElement( UIElement parentElement, System.Drawing.Image image )
			: base( parentElement, image )
		{
		}

		#endregion // Constructor
		
		#region GetImageAttributes

		/// <summary>
		/// For internal use only. Returns the ImageAttributes to use for the image drawing.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams</param>
		/// <returns>An appropriate ImageAttributes object or null.</returns>
		/// <seealso cref="ImageResolved"/>
		/// <seealso cref="DrawImage"/>
		protected internal override System.Drawing.Imaging.ImageAttributes GetImageAttributes( ref UIElementDrawParams drawParams )
		{
			// Here the remap target is the resolved fore color rather than a system color, so the
			// chevron follows the appearance in effect for its parent.
			System.Drawing.Imaging.ImageAttributes imageAttr = base.GetImageAttributes( ref drawParams ); 

			// Obtain the foreground color
			//
			System.Drawing.Color color = drawParams.AppearanceData.ForeColor;

			// If the foreground color is magenta, don't remap the colors since we
			// would be remapping everything to magenta
			//
			if ( color != System.Drawing.Color.Magenta )
			{
				// create a color map which maps magenta to the specified color
				//
				System.Drawing.Imaging.ColorMap[] colorMap = new System.Drawing.Imaging.ColorMap[ ] {
																										 new System.Drawing.Imaging.ColorMap( ) };

				// Only the magenta pixels change. Every other color in the chevron bitmap is drawn
				// as is.
				colorMap[ 0 ].NewColor = color;
				colorMap[ 0 ].OldColor = System.Drawing.Color.Magenta;

				imageAttr.SetRemapTable( colorMap );
			}

			return imageAttr;
		}

		#endregion // GetImageAttributes
	} 

	#endregion // ChevronUIElement Class
}
