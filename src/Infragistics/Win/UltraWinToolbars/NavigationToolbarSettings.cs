using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinToolbars
{
    #region NavigationToolbarSettings
    /// <summary>
    /// Class used to settings properties for a <see cref="NavigationToolbar"/>.
    /// </summary>    
	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class NavigationToolbarSettings : ToolbarSettingsBase, ISerializable
	{
		#region Constants

		/// <summary>
		/// Default gap in pixels between the drop-down and the recent history button; being
		/// negative, the drop-down overlaps the button by 4 pixels.
		/// ShouldSerializeRecentHistoryButtonOffset and the DefaultValue attribute compare against
		/// this constant, so changing it changes what counts as unset.
		/// </summary>
		internal const int RECENT_HISTORY_OFFSET_DEFAULT = -4;

		#endregion //Constants

		#region Enums
		/// <summary>
		/// Each value is the slot index used with AppearanceManager, so the order must match
		/// AppearanceManagerPropIds entry for entry. Inserting or reordering a member without doing
		/// the same there pairs an appearance with the wrong property id.
		/// </summary>
		private enum AppearanceIds
		{
			BackButtonAppearance = 0,
			BackButtonHotTrackedAppearance,
			BackButtonPressedAppearance,
			ForwardButtonAppearance,
			ForwardButtonHotTrackedAppearance,
			ForwardButtonPressedAppearance,
			ButtonAreaAppearance,
			RecentHistoryButtonAppearance,
			RecentHistoryButtonHotTrackedAppearance,
			RecentHistoryButtonPressedAppearance
		}

		#endregion //Enums

		#region Member Variables

		private AppearancesManager appearances;
		private int recentHistoryButtonOffset = RECENT_HISTORY_OFFSET_DEFAULT;

		#endregion // Member Variables

		#region Constructors
		
        /// <summary>
        /// The owner is expected to be a NavigationToolbar; the NavigationToolbar property casts
        /// with "as" and yields null for any other owner.
        /// </summary>
        internal NavigationToolbarSettings( NavigationToolbar owner )
			: base( owner )
		{
		}

		#endregion //Constructors

		#region Deserialization Constructors
		/// <summary>
		/// The object used to deserialize the <see cref="NavigationToolbarSettings"/>
		/// </summary>
		/// <param name="info">The info object used to serialize the object</param>
		/// <param name="context">The context used to serialize the object</param>
		protected NavigationToolbarSettings( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			// Entries are matched by name, so unknown names are ignored and a missing entry leaves
			// the field at its initializer. Without a "RecentHistoryButtonOffset" entry the offset
			// stays at -4, which GetObjectData relies on when it skips writing the default.
			foreach( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Appearances":
						// The current field is passed as the fallback; it is still null here, so
						// "appearances" may remain null and is then created lazily on first access
						// through AppearanceManager.
						this.appearances = (AppearancesManager)Utils.DeserializeProperty( entry,
							typeof( AppearancesManager ), this.appearances );
						break;
					case "RecentHistoryButtonOffset":
						this.recentHistoryButtonOffset = (int)Utils.DeserializeProperty( entry,
							typeof( int ), this.recentHistoryButtonOffset );
						break;
				}
			}
		}

		#endregion //Deserialization Constructors

		#region Properties

        #region AppearanceManager

        /// <summary>
        /// Creates the manager on first access so that settings which never touch an appearance
        /// hold no manager; code needing to know whether any appearance exists should check the
        /// field, not this property, to avoid creating one.
        /// </summary>
        private AppearancesManager AppearanceManager
        {
            get
            {
                if (this.appearances == null)
                    this.CreateAppearancesManager();

                return this.appearances;
            }
        }

        #endregion //AppearanceManager

        #region AppearanceManagerPropIds

        /// <summary>
        /// A new array on every call. Position i must describe AppearanceIds value i, because the
        /// manager is indexed by those ints.
        /// </summary>
        private static Enum[] AppearanceManagerPropIds
        {
            get
            {
                return new Enum[]	{
									 PropertyIds.NavigationToolbarBackButtonAppearance,
                                     PropertyIds.NavigationToolbarBackButtonHotTrackedAppearance,
                                     PropertyIds.NavigationToolbarBackButtonPressedAppearance,
                                     PropertyIds.NavigationToolbarForwardButtonAppearance,
                                     PropertyIds.NavigationToolbarForwardButtonHotTrackedAppearance,
                                     PropertyIds.NavigationToolbarForwardButtonPressedApperance,
                                     PropertyIds.NavigationToolbarButtonAreaAppearance,
                                     PropertyIds.NavigationToolbarRecentHistoryButtonAppearance,
                                     PropertyIds.NavigationToolbarRecentHistoryButtonHotTrackedAppearance,
                                     PropertyIds.NavigationToolbarRecentHistoryButtonPressedAppearance
                                     };
            }
        }

        #endregion //AppearanceManagerPropIds

        #region NavigationToolbar

        private NavigationToolbar NavigationToolbar
		{
			// Null when the owner is not a NavigationToolbar.
			get { return this.Owner as NavigationToolbar; }
		}

		#endregion //NavigationToolbar

		#region BackButtonAppearance
		/// <summary>
		/// Returns or sets the appearance that will be applied to the back button unless overriden
		/// by the BackButtonPressedAppearance, BackButtonHotTrackedAppearance, or 
		/// <see cref="ButtonAreaAppearance"/>.
		/// </summary>
		[LocalizedDescription("LD_NavigationToolbarSettings_P_BackButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase BackButtonAppearance
		{
			// Reading through AppearanceManager creates the manager if it is missing, so even a
			// getter call allocates it.
			get { return this.AppearanceManager.GetAppearance( (int) AppearanceIds.BackButtonAppearance ); }
			set	{  this.AppearanceManager.SetAppearance( (int) AppearanceIds.BackButtonAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the BackButtonAppearance is not null .
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasBackButtonAppearance
		{
			// Unlike the getter this is expected only to report, but it still goes through
			// AppearanceManager and so creates the manager when none exists.
			get{ return this.AppearanceManager.HasAppearance( (int) AppearanceIds.BackButtonAppearance ); }
		}

		/// <summary>
		/// Resets the BackButtonAppearance to an unset state.
		/// </summary>
		public void ResetBackButtonAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int) AppearanceIds.BackButtonAppearance );
		}
		#endregion //BackButtonAppearance

		#region BackButtonHotTrackedAppearance
		/// <summary>
		/// Returns or sets the appearance that will be applied to the back button when the mouse is 
		/// over it unless overriden by the BackButtonPressedAppearance.
		/// </summary>
		[LocalizedDescription("LD_NavigationToolbarSettings_P_BackButtonHotTrackedAppearance")]
        [LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase BackButtonHotTrackedAppearance
		{
			get { return this.AppearanceManager.GetAppearance( (int) AppearanceIds.BackButtonHotTrackedAppearance ); }
			set	{  this.AppearanceManager.SetAppearance( (int) AppearanceIds.BackButtonHotTrackedAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the BackButtonHotTrackedAppearance is not null .
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasBackButtonHotTrackedAppearance
		{
			get{ return this.AppearanceManager.HasAppearance( (int) AppearanceIds.BackButtonHotTrackedAppearance ); }
		}

		/// <summary>
		/// Resets the BackButtonHotTrackedAppearance to an unset state.
		/// </summary>
		public void ResetBackButtonHotTrackedAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int) AppearanceIds.BackButtonHotTrackedAppearance );
		}
		#endregion //BackButtonHotTrackedAppearance

		#region BackButtonPressedAppearance
		/// <summary>
		/// Gets or sets an instance of appearance used for the backbutton when the mouse is pressed on it.
		/// </summary>
		[LocalizedDescription("LD_NavigationToolbarSettings_P_BackButtonPressedAppearance")] 
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase BackButtonPressedAppearance
		{
			get { return this.AppearanceManager.GetAppearance( (int) AppearanceIds.BackButtonPressedAppearance ); }
			set	{  this.AppearanceManager.SetAppearance( (int) AppearanceIds.BackButtonPressedAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the BackButtonPressed is not null.		
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasBackButtonPressedAppearance
		{
			get { return this.AppearanceManager.HasAppearance( (int) AppearanceIds.BackButtonPressedAppearance ); }
		}

		/// <summary>
		/// Resets the BackButtonPressed to an unset state.
		/// </summary>
		public void ResetBackButtonPressedAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int) AppearanceIds.BackButtonPressedAppearance );
		}
		#endregion //BackButtonPressedAppearance

		#region ButtonAreaAppearance
		/// <summary>
		/// Returns or sets the appearance that will be applied to the button area.
		/// </summary>
		[LocalizedDescription("LD_NavigationToolbarSettings_P_ButtonAreaAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ButtonAreaAppearance
		{
			get { return this.AppearanceManager.GetAppearance( (int) AppearanceIds.ButtonAreaAppearance ); }
			set	{  this.AppearanceManager.SetAppearance( (int) AppearanceIds.ButtonAreaAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the ButtonAreaAppearance is not null .
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasButtonAreaAppearance
		{
			get{ return this.AppearanceManager.HasAppearance( (int) AppearanceIds.ButtonAreaAppearance ); }
		}

		/// <summary>
		/// Resets the ButtonAreaAppearance to an unset state.
		/// </summary>
		public void ResetButtonAreaAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int) AppearanceIds.ButtonAreaAppearance );
		}
		#endregion //ButtonAreaAppearance

		#region ForwardButtonAppearance
		/// <summary>
		/// Returns or sets the appearance that will be applied to the forward button
		/// unless overriden by the ForwardButtonPressedAppearance, ForwardButtonHotTrackedAppearance, 
		/// or <see cref="ButtonAreaAppearance"/>.
		/// </summary>
		[LocalizedDescription("LD_NavigationToolbarSettings_P_ForwardButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ForwardButtonAppearance
		{
			get { return this.AppearanceManager.GetAppearance( (int) AppearanceIds.ForwardButtonAppearance ); }
			set	{  this.AppearanceManager.SetAppearance( (int) AppearanceIds.ForwardButtonAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the ForwardButtonAppearance is not null .
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasForwardButtonAppearance
		{
			get{ return this.AppearanceManager.HasAppearance( (int) AppearanceIds.ForwardButtonAppearance ); }
		}

		/// <summary>
		/// Resets the ForwardButtonAppearance to an unset state.
		/// </summary>
		public void ResetForwardButtonAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int) AppearanceIds.ForwardButtonAppearance );
		}
		#endregion //ForwardButtonAppearance

		#region ForwardButtonHotTrackedAppearance
		/// <summary>
		/// Returns or sets the appearance that will be applied to the forward button when the mouse is 
		/// over it unless overriden by the ForwardButtonPressedAppearance.
		/// </summary>
		[LocalizedDescription("LD_NavigationToolbarSettings_P_ForwardButtonHotTrackedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ForwardButtonHotTrackedAppearance
		{
			get { return this.AppearanceManager.GetAppearance( (int) AppearanceIds.ForwardButtonHotTrackedAppearance ); }
			set	{  this.AppearanceManager.SetAppearance( (int) AppearanceIds.ForwardButtonHotTrackedAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the ForwardButtonHotTrackedAppearance is not null .
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasForwardButtonHotTrackedAppearance
		{
			get{ return this.AppearanceManager.HasAppearance( (int) AppearanceIds.ForwardButtonHotTrackedAppearance ); }
		}

		/// <summary>
		/// Resets the ForwardButtonHotTrackedAppearance to an unset state.
		/// </summary>
		public void ResetForwardButtonHotTrackedAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int) AppearanceIds.ForwardButtonHotTrackedAppearance );
		}
		#endregion //ForwardButtonHotTrackedAppearance

		#region ForwardButtonPressedAppearance
		/// <summary>
		/// Gets or sets an instance of appearance used for the forward button when the mouse is pressed on it.
		/// </summary>
		[LocalizedDescription("LD_NavigationToolbarSettings_P_ForwardButtonPressedAppearance")] 
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ForwardButtonPressedAppearance
		{
			get { return this.AppearanceManager.GetAppearance( (int) AppearanceIds.ForwardButtonPressedAppearance ); }
			set	{  this.AppearanceManager.SetAppearance( (int) AppearanceIds.ForwardButtonPressedAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the ForwardButtonPressed is not null.		
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasForwardButtonPressedAppearance
		{
			get { return this.AppearanceManager.HasAppearance( (int) AppearanceIds.ForwardButtonPressedAppearance ); }
		}

		/// <summary>
		/// Resets the ForwardButtonPressed to an unset state.
		/// </summary>
		public void ResetForwardButtonPressedAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int) AppearanceIds.ForwardButtonPressedAppearance );
		}
		#endregion //ForwardButtonPressedAppearance

		#region RecentHistoryButtonAppearance
		/// <summary>
		/// Returns or sets the appearance that will be applied to the recent history button
		/// unless overriden by the RecentHistoryButtonPressedAppearance, RecentHistoryButtonHotTrackedAppearance, 
		/// or <see cref="ButtonAreaAppearance"/>.
		/// </summary>
		[LocalizedDescription("LD_NavigationToolbarSettings_P_RecentHistoryButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase RecentHistoryButtonAppearance
		{
			get { return this.AppearanceManager.GetAppearance( (int) AppearanceIds.RecentHistoryButtonAppearance ); }
			set { this.AppearanceManager.SetAppearance( (int) AppearanceIds.RecentHistoryButtonAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the RecentHistoryButtonAppearance is not null .
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasRecentHistoryButtonAppearance
		{
			get{ return this.AppearanceManager.HasAppearance( (int) AppearanceIds.RecentHistoryButtonAppearance ); }
		}

		/// <summary>
		/// Resets the RecentHistoryButtonAppearance to an unset state.
		/// </summary>
		public void ResetRecentHistoryButtonAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int) AppearanceIds.RecentHistoryButtonAppearance );
		}
		#endregion //RecentHistoryButtonAppearance

		#region RecentHistoryButtonHotTrackedAppearance
		/// <summary>
		/// Returns or sets the appearance that will be applied to the recent history button when the mouse is 
		/// over it unless overriden by the RecentHistoryButtonPressedAppearance.
		/// </summary>
		[LocalizedDescription("LD_NavigationToolbarSettings_P_RecentHistoryButtonHotTrackedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase RecentHistoryButtonHotTrackedAppearance
		{
			get { return this.AppearanceManager.GetAppearance( (int) AppearanceIds.RecentHistoryButtonHotTrackedAppearance ); }
			set	{  this.AppearanceManager.SetAppearance( (int) AppearanceIds.RecentHistoryButtonHotTrackedAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the RecentHistoryButtonHotTrackedAppearance is not null .
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasRecentHistoryButtonHotTrackedAppearance
		{
			get{ return this.AppearanceManager.HasAppearance( (int) AppearanceIds.RecentHistoryButtonHotTrackedAppearance ); }
		}

		/// <summary>
		/// Resets the RecentHistoryButtonHotTrackedAppearance to an unset state.
		/// </summary>
		public void ResetRecentHistoryButtonHotTrackedAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int) AppearanceIds.RecentHistoryButtonHotTrackedAppearance );
		}
		#endregion //RecentHistoryButtonHotTrackedAppearance

		#region RecentHistoryButtonOffset

		/// <summary>
		/// Returns or sets the location of the dropdown relative to the <see cref="RecentHistoryButtonAppearance"/>. The value specified in
		/// pixels represents the horizontal distance between the right edge of the dropdown and the left edge of the button.
		/// A negative value results in an overlap with the button.
		/// </summary>
		[LocalizedDescription( "LD_NavigationToolbarSettings_P_RecentHistoryButtonOffset" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DefaultValue( RECENT_HISTORY_OFFSET_DEFAULT )]
		public int RecentHistoryButtonOffset
		{
			get { return this.recentHistoryButtonOffset; }
			set
			{
				// Only a real change dirties the cached values and raises a notification, so
				// setting the same value twice raises no change event.
				if ( this.recentHistoryButtonOffset != value )
				{
					this.recentHistoryButtonOffset = value;
					// Clears the cached resolved values so RecentHistoryButtonOffsetResolved
					// recomputes from the new offset instead of returning the old cached one.
					StyleUtils.DirtyCachedPropertyVals( this.ToolbarsManager );
					this.NotifyPropChange( PropertyIds.NavigationToolbarRecentHistoryButtonOffset );
				}
			}
		}

		/// <summary>
		/// Returns the resolved value for the <see cref="RecentHistoryButtonOffset"/> property.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int RecentHistoryButtonOffsetResolved
		{
			get
			{
				object propVal;

				// The resolved value is cached per ToolbarsManager; on a miss it is computed from
				// RecentHistoryButtonOffset and stored, and the returned object is unboxed as int,
				// so the cache must hold an int for this key.
				if ( false == StyleUtils.GetCachedPropertyVal( this.ToolbarsManager, StyleUtils.CustomProperty.RecentHistoryButtonOffset, out propVal ) )
					propVal = StyleUtils.CachePropertyValue( this.ToolbarsManager, StyleUtils.CustomProperty.RecentHistoryButtonOffset, null, null, this.RecentHistoryButtonOffset );

				return (int) propVal;
			}
		}

		/// <summary>
		/// Indicates if RecentHistoryButtonOffset needs to be serialized.
		/// </summary>
		/// <returns>True if RecentHistoryButtonOffset has been changed from its default value.</returns>
		protected bool ShouldSerializeRecentHistoryButtonOffset()
		{
			// True for every value except -4, so an offset explicitly set to -4 is treated as
			// unset and not written.
			return !( this.recentHistoryButtonOffset == RECENT_HISTORY_OFFSET_DEFAULT );
		}

		/// <summary>
		/// Used to reset the <see cref="RecentHistoryButtonOffset"/> to its default.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetRecentHistoryButtonOffset()
		{
			// Goes through the setter so the cached resolved value is cleared and a property
			// change is raised.
			this.RecentHistoryButtonOffset = RECENT_HISTORY_OFFSET_DEFAULT;
		}


		#endregion //RecentHistoryButtonOffset		

		#region RecentHistoryButtonPressedAppearance
		/// <summary>
		/// Gets or sets an instance of appearance used for the recent history button when the mouse is pressed on it.
		/// </summary>
		[LocalizedDescription("LD_NavigationToolbarSettings_P_RecentHistoryButtonPressedAppearance")] 
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase RecentHistoryButtonPressedAppearance
		{
			get { return this.AppearanceManager.GetAppearance( (int) AppearanceIds.RecentHistoryButtonPressedAppearance ); }
			set	{  this.AppearanceManager.SetAppearance( (int) AppearanceIds.RecentHistoryButtonPressedAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the RecentHistoryButtonPressed is not null.		
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasRecentHistoryButtonPressedAppearance
		{
			get { return this.AppearanceManager.HasAppearance( (int) AppearanceIds.RecentHistoryButtonPressedAppearance ); }
		}

		/// <summary>
		/// Resets the RecentHistoryButtonPressed to an unset state.
		/// </summary>
		public void ResetRecentHistoryButtonPressedAppearance()
		{
			this.AppearanceManager.ResetAppearance( (int) AppearanceIds.RecentHistoryButtonPressedAppearance );
		}
		#endregion //RecentHistoryButtonPressedAppearance

		#endregion // Properties

		#region Methods

        #region AppearanceManager

        #region CreateAppearancesManager

        /// <summary>
        /// The manager forwards changes of its appearances through SubObjectPropChanged;
        /// OnSubObjectPropChanged recognizes them by comparing the source with the "appearances"
        /// field, so this handler and that field must refer to the same instance.
        /// </summary>
        private void CreateAppearancesManager() 
        {
            Enum[] allPropIds = NavigationToolbarSettings.AppearanceManagerPropIds;

            this.appearances = new AppearancesManager( allPropIds );
            this.appearances.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

            // hook up the appearances if the strip is already on a toolbar manager
            //
            if ( this.ToolbarsManager != null )
                this.appearances.Appearances = this.ToolbarsManager.Appearances;
        }
        #endregion //CreateAppearancesManager

        #endregion //AppearanceManager

        #region GetObjectData
        /// <summary>
		/// Implements the GetObjectData to provide custom serialization
		/// </summary>
		/// <param name="info">Serialization info</param>
		/// <param name="context">Serialization context</param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// Checks the field rather than the property so serializing never creates an empty
			// manager; an unset manager writes no "Appearances" entry.
			if ( this.appearances != null && this.appearances.ShouldSerialize())
				Utils.SerializeProperty( info, "Appearances", this.appearances );

			if ( this.ShouldSerializeRecentHistoryButtonOffset() )
				Utils.SerializeProperty( info, "RecentHistoryButtonOffset", this.recentHistoryButtonOffset );
		}
		#endregion //GetObjectData	
        
		#region OnDispose
		
        /// <summary>
        /// Releases the appearances held by this object.
        /// </summary>
        protected override void OnDispose()
		{
			if ( this.appearances != null ) 
			{
                // Unhooks before disposing so the disposed manager keeps no reference back to this
                // object.
                this.appearances.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.appearances.Dispose();
			}

			base.OnDispose();
		}
		#endregion //OnDispose	
        
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub object has been changed.
		/// </summary>
		/// <param name="propChange">Object that describes the property change</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// handle pere subobjects in this call
			if ( propChange.Source == this.appearances )
			{
				// Re-raises the appearance change under its own property id and returns, so the
				// base class does not also process it.
				this.NotifyPropChange( propChange.PropId, propChange.Trigger );
				return;
			}

			// Call the base class
			//
			base.OnSubObjectPropChanged( propChange );
		}
		#endregion //OnSubObjectPropChanged

		#region Reset
		/// <summary>
		/// Resets the class to it's original state
		/// </summary>
		public override void Reset()
		{
			base.Reset();
       
			// Skips the manager when none was created, since nothing can be set in that case;
			// going through AppearanceManager would allocate one just to reset it.
			if ( this.appearances != null )
                this.appearances.Reset();

			this.ResetRecentHistoryButtonOffset();
		}
		#endregion //Reset
    
		#region ShouldSerialize
		
        [EditorBrowsable( EditorBrowsableState.Never )]
		internal protected override bool ShouldSerialize()
		{
			// Any set base setting or a non-default offset is enough, so the manager is checked
			// only when neither is set.
			if ( base.ShouldSerialize() || this.ShouldSerializeRecentHistoryButtonOffset() )
				return true;

            return this.appearances != null && this.appearances.ShouldSerialize();
		}
		#endregion //ShouldSerialize

		#region ISerializable.GetObjectData

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The explicit interface member forwards to the protected override so that
			// serialization through ISerializable also runs this class's override.
			this.GetObjectData( info, context );		
		}
		
		#endregion // ISerializable.GetObjectData

		#endregion // Methods		
    }
	
	#endregion //NavigationToolbarSettings
}
