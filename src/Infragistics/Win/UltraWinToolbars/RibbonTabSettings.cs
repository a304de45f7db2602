using System;

using System.ComponentModel;
using System.Security.Permissions;

using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Provides customization of ribbon tab properties.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class RibbonTabSettings : SubObjectBase, ISerializable, IDeserializationCallback
	{
		#region Private/Internal Members

		private object owner = null;

		// When properties are moved into sub objects, we should use explicit conversion constructor
		// while deserializing instead of TypeConverter because the TypeConverter can't create
		// these new objects if they are created as sub objects.
		//
		/// <summary>
		/// Explicit constructor to support serialization.
		/// </summary>
		/// <param name="info">Serialization info objec.</param>
		/// <param name="context">Serialization context.</param>
		protected RibbonTabSettings( SerializationInfo info, StreamingContext context )
		{
			// Only "Appearances" and the tag entry are read back; any other entry name is skipped,
			// so data written by a derived GetObjectData must be read by that class itself.
			SerializationInfoEnumerator e = info.GetEnumerator( );

			while ( e.MoveNext( ) )
			{
				SerializationEntry entry = e.Current;

				switch ( entry.Name )
				{
					case "Appearances":
						// The manager restored here has no change handler and no owner yet; both
						// are connected in OnDeserialization and Initialize, so change
						// notifications and the fallback to the toolbars manager's appearances are
						// missing until then.
						this.appearances = (AppearancesManager)Utils.DeserializeProperty( entry, typeof( AppearancesManager ), this.appearances );
						break;

					default:
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
				}
			}
		}

		#endregion // Private/Internal Members

		/// <summary>
		/// Internal creation always goes through Initialize, so the owner is set before any
		/// appearance is accessed.
		/// </summary>
		internal RibbonTabSettings( object owner )
		{
			this.Initialize( owner );
		}

		#region ActiveTabItemAppearance

		/// <summary>
		/// Returns or sets the appearance for the active tab title.
		/// </summary>
		[LocalizedDescription( "LD_RibbonTabSettings_P_ActiveTabItemAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ActiveTabItemAppearance
		{
			get
			{
				return this.AppearanceManager.GetAppearance( (int)AppearanceIds.ActiveTabItem );
			}
			set
			{
				this.AppearanceManager.SetAppearance( (int)AppearanceIds.ActiveTabItem, value );
			}
		}

		/// <summary>
		/// Returns true if ActiveTabItemAppearance has been set.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasActiveTabItemAppearance
		{
			get
			{
				return this.AppearanceManager.HasAppearance( (int)AppearanceIds.ActiveTabItem );
			}
		}

		//Must be protected to be used by Ui designer
		/// <summary>
		/// Returns true if ActiveTabItemAppearance should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeActiveTabItemAppearance( )
		{
			return this.AppearanceManager.ShouldSerializeAppearance( (int)AppearanceIds.ActiveTabItem );
		}

		/// <summary>
		/// Resets ActiveTabItemAppearance to its default value.
		/// </summary>
		public void ResetActiveTabItemAppearance( )
		{
			this.AppearanceManager.ResetAppearance( (int)AppearanceIds.ActiveTabItem );
		}

		#endregion // ActiveTabItemAppearance

		#region Appearance

		/// <summary>
		/// Returns or sets the appearance for the element.
		/// </summary>
		[LocalizedDescription( "LD_RibbonTabSettings_P_Appearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]        
		public AppearanceBase Appearance
		{
			get
			{
				return this.AppearanceManager.GetAppearance( (int)AppearanceIds.Appearance );
			}
			set
			{
				this.AppearanceManager.SetAppearance( (int)AppearanceIds.Appearance, value );
			}
		}

		/// <summary>
		/// Returns true if Appearance has been set.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppearance
		{
			get
			{
				return this.AppearanceManager.HasAppearance( (int)AppearanceIds.Appearance );
			}
		}

		//Must be protected to be used by Ui designer
		/// <summary>
		/// Returns true if Appearance should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeAppearance( )
		{
			return this.AppearanceManager.ShouldSerializeAppearance( (int)AppearanceIds.Appearance );
		}

		/// <summary>
		/// Resets Appearance to its default value.
		/// </summary>
		public void ResetAppearance( )
		{
			this.AppearanceManager.ResetAppearance( (int)AppearanceIds.Appearance );
		}

		#endregion // Appearance

		#region ClientAreaAppearance
		/// <summary>
		/// Returns or sets the appearance for the client area of the ribbon tab.
		/// </summary>
		[LocalizedDescription( "LD_RibbonTabSettings_P_ClientAreaAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase ClientAreaAppearance
		{
			get
			{
				return this.AppearanceManager.GetAppearance( (int)AppearanceIds.ClientArea );
			}
			set
			{
				this.AppearanceManager.SetAppearance( (int)AppearanceIds.ClientArea, value );
			}
		}

		/// <summary>
		/// Returns true if ClientAreaAppearance has been set.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasClientAreaAppearance
		{
			get
			{
				return this.AppearanceManager.HasAppearance( (int)AppearanceIds.ClientArea );
			}

		}
		//Must be protected to be used by Ui designer
		/// <summary>
		/// Returns true if ClientAreaAppearance should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeClientAreaAppearance( )
		{
			return this.AppearanceManager.ShouldSerializeAppearance( (int)AppearanceIds.ClientArea );
		}

		/// <summary>
		/// Resets ClientAreaAppearance to its default value.
		/// </summary>
		public void ResetClientAreaAppearance( )
		{
			this.AppearanceManager.ResetAppearance( (int)AppearanceIds.ClientArea );
		}

		#endregion // ClientAreaAppearance

		#region HotTrackSelectedTabItemAppearance

		/// <summary>
		/// Returns or sets the appearance for the selected tab item with hot-tracking enabled.
		/// </summary>
		[LocalizedDescription( "LD_RibbonTabSettings_P_HotTrackSelectedTabItemAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase HotTrackSelectedTabItemAppearance
		{
			get
			{
				return this.AppearanceManager.GetAppearance( (int)AppearanceIds.HotTrackSelectedTabItem );
			}
			set
			{
				this.AppearanceManager.SetAppearance( (int)AppearanceIds.HotTrackSelectedTabItem, value );
			}
		}

		/// <summary>
		/// Returns true if HotTrackSelectedTabItemAppearance has been set.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasHotTrackSelectedTabItemAppearance
		{
			get
			{
				return this.AppearanceManager.HasAppearance( (int)AppearanceIds.HotTrackSelectedTabItem );
			}

		}
		//Must be protected to be used by Ui designer
		/// <summary>
		/// Returns true if HotTrackSelectedTabItemAppearance should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeHotTrackSelectedTabItemAppearance( )
		{
			return this.AppearanceManager.ShouldSerializeAppearance( (int)AppearanceIds.HotTrackSelectedTabItem );
		}

		/// <summary>
		/// Resets HotTrackSelectedTabItemAppearance to its default value.
		/// </summary>
		public void ResetHotTrackSelectedTabItemAppearance( )
		{
			this.AppearanceManager.ResetAppearance( (int)AppearanceIds.HotTrackSelectedTabItem );
		}

		#endregion // HotTrackSelectedTabItemAppearance

		#region HotTrackTabItemAppearance

		/// <summary>
		/// Returns or sets the appearance of tab items when they are hot-tracked.
		/// </summary>
		[LocalizedDescription( "LD_RibbonTabSettings_P_HotTrackTabItemAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase HotTrackTabItemAppearance
		{
			get
			{
				return this.AppearanceManager.GetAppearance( (int)AppearanceIds.HotTrackTabItem );
			}
			set
			{
				this.AppearanceManager.SetAppearance( (int)AppearanceIds.HotTrackTabItem, value );
			}
		}

		/// <summary>
		/// Returns true if HotTrackTabItemAppearance has been set.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasHotTrackTabItemAppearance
		{
			get
			{
				return this.AppearanceManager.HasAppearance( (int)AppearanceIds.HotTrackTabItem );
			}

		}
		//Must be protected to be used by Ui designer
		/// <summary>
		/// Returns true if HotTrackTabItemAppearance should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeHotTrackTabItemAppearance( )
		{
			return this.AppearanceManager.ShouldSerializeAppearance( (int)AppearanceIds.HotTrackTabItem );
		}

		/// <summary>
		/// Resets HotTrackTabItemAppearance to its default value.
		/// </summary>
		public void ResetHotTrackTabItemAppearance( )
		{
			this.AppearanceManager.ResetAppearance( (int)AppearanceIds.HotTrackTabItem );
		}

		#endregion // HotTrackTabItemAppearance

		#region SelectedAppearance

		/// <summary>
		/// Returns or sets the appearance for the selected element.
		/// </summary>
		[LocalizedDescription( "LD_RibbonTabSettings_P_SelectedAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase SelectedAppearance
		{
			get
			{
				return this.AppearanceManager.GetAppearance( (int)AppearanceIds.Selected );
			}
			set
			{
				this.AppearanceManager.SetAppearance( (int)AppearanceIds.Selected, value );
			}
		}

		/// <summary>
		/// Returns true if SelectedAppearance has been set.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasSelectedAppearance
		{
			get
			{
				return this.AppearanceManager.HasAppearance( (int)AppearanceIds.Selected );
			}

		}
		//Must be protected to be used by Ui designer
		/// <summary>
		/// Returns true if SelectedAppearance should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeSelectedAppearance( )
		{
			return this.AppearanceManager.ShouldSerializeAppearance( (int)AppearanceIds.Selected );
		}

		/// <summary>
		/// Resets SelectedAppearance to its default value.
		/// </summary>
		public void ResetSelectedAppearance( )
		{
			this.AppearanceManager.ResetAppearance( (int)AppearanceIds.Selected );
		}

		#endregion // SelectedAppearance

		#region SelectedTabItemAppearance

		/// <summary>
		/// Returns or sets the appearance of a selected tab item (the tab item of the selected tab).
		/// </summary>
		[LocalizedDescription( "LD_RibbonTabSettings_P_SelectedTabItemAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase SelectedTabItemAppearance
		{
			get
			{
				return this.AppearanceManager.GetAppearance( (int)AppearanceIds.SelectedTabItem );
			}
			set
			{
				this.AppearanceManager.SetAppearance( (int)AppearanceIds.SelectedTabItem, value );
			}
		}

		/// <summary>
		/// Returns true if SelectedTabItemAppearance has been set.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasSelectedTabItemAppearance
		{
			get
			{
				return this.AppearanceManager.HasAppearance( (int)AppearanceIds.SelectedTabItem );
			}

		}
		//Must be protected to be used by Ui designer
		/// <summary>
		/// Returns true if SelectedTabItemAppearance should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeSelectedTabItemAppearance( )
		{
			return this.AppearanceManager.ShouldSerializeAppearance( (int)AppearanceIds.SelectedTabItem );
		}

		/// <summary>
		/// Resets SelectedTabItemAppearance to its default value.
		/// </summary>
		public void ResetSelectedTabItemAppearance( )
		{
			this.AppearanceManager.ResetAppearance( (int)AppearanceIds.SelectedTabItem );
		}

		#endregion // SelectedTabItemAppearance

		#region TabItemAppearance
		/// <summary>
		/// Returns or sets the appearance of the tab items when they are in an unselected state.
		/// </summary>
		[LocalizedDescription( "LD_RibbonTabSettings_P_TabItemAppearance" )]
		[LocalizedCategory( "LC_Appearance" )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		public AppearanceBase TabItemAppearance
		{
			get
			{
				return this.AppearanceManager.GetAppearance( (int)AppearanceIds.TabItem );
			}
			set
			{
				this.AppearanceManager.SetAppearance( (int)AppearanceIds.TabItem, value );
			}
		}

		/// <summary>
		/// Returns true if TabItemAppearance has been set.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasTabItemAppearance
		{
			get
			{
				return this.AppearanceManager.HasAppearance( (int)AppearanceIds.TabItem );
			}

		}
		//Must be protected to be used by Ui designer
		/// <summary>
		/// Returns true if TabItemAppearance should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeTabItemAppearance( )
		{
			return this.AppearanceManager.ShouldSerializeAppearance( (int)AppearanceIds.TabItem );
		}

		/// <summary>
		/// Resets TabItemAppearance to its default value.
		/// </summary>
		public void ResetTabItemAppearance( )
		{
			this.AppearanceManager.ResetAppearance( (int)AppearanceIds.TabItem );
		}

		#endregion // TabItemAppearance

		#region ToolbarsManager

		/// <summary>
		/// Returns the toolbars manager associated with this object.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraToolbarsManager ToolbarsManager
		{
			// Returns null when the owner is null or of any type other than the three checked
			// here, for example after disposal or after deserialization before Initialize.
			get
			{
                if ( this.owner is Ribbon )
                    return ((Ribbon)this.owner).ToolbarsManager;
                else if ( this.owner is RibbonTab )
                    return ((RibbonTab)this.owner).ToolbarsManager;
                else if ( this.owner is ContextualTabGroup )
                    return ((ContextualTabGroup)this.owner).ToolbarsManager;

				return null;
			}
		}

		#endregion  //ToolbarsManager

		#region Private/Internal Methods
		#region AppearancesManager

		/// <summary>
		/// Each member's int value is used as the slot index in the appearances manager, so the
		/// order here must match AppearanceManagerPropIds entry for entry; a new appearance is
		/// appended to both lists at the same position, or getters and setters would address
		/// another property's slot.
		/// </summary>
		private enum AppearanceIds
		{
			Appearance,
			ClientArea,
			HotTrackSelectedTabItem,
			HotTrackTabItem,
			Selected,
			SelectedTabItem,
			TabItem,
			ActiveTabItem
		}

		// When the user does not set the appearances, we use them from the toolbars
		// manager's Appearances collection.
		//
		private AppearancesManager appearances = null;

		/// <summary>
		/// Any read of an appearance property, including the Has and ShouldSerialize members,
		/// creates the manager; code that must not allocate one checks the appearances field
		/// directly.
		/// </summary>
		private AppearancesManager AppearanceManager
		{
			get
			{
				if ( null == this.appearances )
					this.CreateAppearancesManager( );

				return this.appearances;
			}
		}

		private static Enum[] AppearanceManagerPropIds
		{
			get
			{
				// The position of each prop id must line up with the AppearanceIds value of the
				// same name, because the manager is built from this array and then addressed by
				// those int values.
				return new Enum[] {
					PropertyIds.Appearance,
					PropertyIds.ClientAreaAppearance,
					PropertyIds.HotTrackSelectedTabItemAppearance,
					PropertyIds.HotTrackTabItemAppearance,
					PropertyIds.SelectedAppearance,
					PropertyIds.SelectedTabItemAppearance,
					PropertyIds.TabItemAppearance,
					PropertyIds.ActiveTabItemAppearance
				};
			}
		}

		#endregion // AppearancesManager	

		#region Owner

		internal object Owner
		{
			get
			{
				return this.owner;
			}
		}

		#endregion // Owner	
  
		#region Ribbon

		/// <summary>
		/// Resolves the ribbon through the owner; returns null for a missing or unrecognised owner,
		/// as ToolbarsManager does.
		/// </summary>
		internal Ribbon Ribbon
		{
			get
			{
				if ( this.owner is Ribbon )
					return (Ribbon)this.owner;
				else if ( this.owner is RibbonTab )
					return ( (RibbonTab)this.owner ).Ribbon;
                else if ( this.owner is ContextualTabGroup )
                    return ( (ContextualTabGroup)this.owner ).Ribbon;
                
                return null;
			}
		}

		#endregion // Ribbon	
    
		/// <summary>
		/// Created lazily on first access through AppearanceManager, so an object whose appearances
		/// are never read or set carries no manager and serializes no appearance data.
		/// </summary>
		private void CreateAppearancesManager( )
		{
			// Every time a new appearance is added, make sure to add it to AppearanceManagerPropIds.
			//
			Enum[] apprIds = AppearanceManagerPropIds;
			this.appearances = new AppearancesManager( apprIds );
			this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// With no owner yet, or an owner that is not a Ribbon, RibbonTab or
			// ContextualTabGroup, the manager has no shared appearances collection; Initialize
			// connects it later if the owner arrives afterwards.
			if ( null != this.ToolbarsManager )
				this.appearances.Appearances = this.ToolbarsManager.Appearances;

		}
		#endregion // Private/Internal Methods
        
		#region Public Methods

		/// <summary>
		/// Resets all properties of this object to their default values.
		/// </summary>
		public void Reset( )
		{
			// The tag is reset whether or not a manager exists; appearances are only reset when a
			// manager was created, because a missing one has nothing set.
			this.ResetTag( );

			if ( null != this.appearances )
				this.appearances.Reset( );
		}

		/// <summary>
		/// Returns true if any object has property values set.
		/// </summary>
		/// <returns>True if any object has property values set.</returns>
		public bool ShouldSerialize( )
		{
			// The tag alone is enough to require persisting, even with no appearances set.
			if ( this.ShouldSerializeTag( ) )
				return true;

			// Checking the field avoids creating a manager just to learn that nothing was set.
			if ( null != this.appearances )
				return this.appearances.ShouldSerialize( );

			return false;
		}

		#endregion // Public Methods

		#region ISerializable Members

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The field is checked rather than the AppearanceManager property so that saving never
			// creates an empty manager; nothing is written when no appearance was set.
			if ( null != this.appearances && this.appearances.ShouldSerialize( ) )
				Utils.SerializeProperty( info, "Appearances", this.appearances );

			// Serialize Tag property. User might have set some custom data in it and that
			// might be required by the user and hence it's better to serialize rather than
			// loosing it.
			this.SerializeTag( info );

			// Derived data goes into the same SerializationInfo after the base entries, so a
			// derived class must avoid the "Appearances" and tag entry names.
			this.GetObjectData( info, context );
		}

		/// <summary>
		/// Runs once the whole object graph has been deserialized. The handler is attached here
		/// because the serialization constructor never attaches it, and CreateAppearancesManager is
		/// bypassed when the field is already set.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( Object sender )
		{
			if ( null != this.appearances )
			{
				this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				// The restored manager is handed the same prop id list as a freshly created one,
				// which keeps the index mapping in AppearanceIds valid after loading.
				this.appearances.Initialize( null, AppearanceManagerPropIds );
			}

			// The derived-class hook is called last, after the appearances are wired, so an
			// override sees a working manager.
			this.OnDeserialization( sender );
		}

		/// <summary>
		/// Adds additional data to the serialization info. Derived classes can override this method.
		/// </summary>
		/// <param name="info">Serialization info objec.</param>
		/// <param name="context">Serialization context.</param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// This is just to implement GetObjectData. Class derived from us can override this method.
		}

		/// <summary>
		/// Called when deserialization has completed.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		protected virtual void OnDeserialization( Object sender )
		{
			// This is just to implement OnDeserialization. Class derived from us can override this method.
		}

		#endregion  //ISerializable Members

		/// <summary>
		/// The copy is built with the new owner first so that its appearances manager, when created
		/// by the assignments in InitializeFrom, resolves through the new owner's toolbars manager.
		/// </summary>
		internal RibbonTabSettings Clone( object newOwner )
		{
			RibbonTabSettings rtSettings = new RibbonTabSettings( newOwner );
			rtSettings.InitializeFrom( this );
			return rtSettings;
		}

		/// <summary>
		/// Can be called again to move the settings to another owner; an existing manager is
		/// pointed at the new owner's toolbars manager, and if none exists the link is made on
		/// creation.
		/// </summary>
		internal void Initialize( object owner )
		{
			this.owner = owner;

			// When the new owner yields no toolbars manager, the manager keeps whatever
			// appearances collection it had before.
			if ( null != this.ToolbarsManager && null != this.appearances )
				this.appearances.Appearances = this.ToolbarsManager.Appearances;
		}

		/// <summary>
		/// Only values that were set on the source are copied; properties left unset there keep
		/// their current value on this object instead of being reset.
		/// </summary>
		internal void InitializeFrom( RibbonTabSettings settings )
		{
			if ( settings.ShouldSerializeActiveTabItemAppearance( ) )
				this.ActiveTabItemAppearance = settings.ActiveTabItemAppearance;

			if ( settings.ShouldSerializeAppearance( ) )
				this.Appearance = settings.Appearance;

			if ( settings.ShouldSerializeClientAreaAppearance( ) )
				this.ClientAreaAppearance = settings.ClientAreaAppearance;

			if ( settings.ShouldSerializeHotTrackSelectedTabItemAppearance( ) )
				this.HotTrackSelectedTabItemAppearance = settings.HotTrackSelectedTabItemAppearance;

			if ( settings.ShouldSerializeHotTrackTabItemAppearance( ) )
				this.HotTrackTabItemAppearance = settings.HotTrackTabItemAppearance;

			if ( settings.ShouldSerializeSelectedAppearance( ) )
				this.SelectedAppearance = settings.SelectedAppearance;

			if ( settings.ShouldSerializeSelectedTabItemAppearance( ) )
				this.SelectedTabItemAppearance = settings.SelectedTabItemAppearance;

			if ( settings.ShouldSerializeTabItemAppearance( ) )
				this.TabItemAppearance = settings.TabItemAppearance;

			if ( settings.ShouldSerializeTag( ) )
				this.Tag = settings.Tag;
		}

		/// <summary>
		/// Only RibbonTab and ContextualTabGroup owners are asked to verify; with a Ribbon owner or
		/// no owner this performs no check and returns normally.
		/// </summary>
		internal void VerifyCanBeModified( )
		{
            if ( this.owner is RibbonTab )
                ((RibbonTab)this.owner).VerifyCanBeModified( );
            else if ( this.owner is ContextualTabGroup )
                ((ContextualTabGroup)this.owner).VerifyCanBeModified( );

		}

		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
		protected override void OnDispose( )
		{
			// The handler is removed before the manager is disposed so that any notification
			// raised during disposal does not reach this object.
			if ( null != this.appearances )
			{
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearances.Dispose( );
			}

			// After disposal the owner is cleared, so ToolbarsManager and Ribbon return null from
			// then on.
			this.owner = null;

			base.OnDispose( );
		}

		#region OnSubObjectPropChanged 

		/// <summary>
		/// Called when propChange notification for a subobject attached to the object is received.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Changes coming from the appearances manager are raised again as changes of this
			// object using the manager's prop id, and the base handling is skipped for them.
			if ( propChange.Source == this.appearances )
			{
				this.NotifyPropChange( propChange.PropId, propChange.Trigger );
				return;
			}

			base.OnSubObjectPropChanged( propChange );
		}

		#endregion // OnSubObjectPropChanged

		/// <summary>
		/// Overriden. Returns a string representation of this object.
		/// </summary>
		/// <returns>A string.</returns>
		public override string ToString( )
		{
			// Returning an empty string leaves the text beside the expandable entry blank in the
			// property grid instead of showing the type name.
			return string.Empty;
		}
    
    }
}
