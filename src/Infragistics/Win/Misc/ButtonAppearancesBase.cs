/*
 * Keeps the normal, hot-track and pressed appearances of a navigation-bar button in a lazily
 * created array of AppearanceHolder slots, indexed by fixed constants. GetAppearance and
 * SetAppearance create the array and the holders on demand, attach each holder to the owner
 * control's Appearances collection, and hook the prop-change handler. OnSubObjectPropChanged maps
 * a change in a holder's root appearance to a property id that derived classes can override, and
 * forwards it through NotifyPropChange. Reset, serialization checks and disposal loop over the
 * same slots. Binary serialization writes each slot under a fixed name plus a tag, and the
 * deserializing constructor reads them back by those names.
 */
using System;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Shared;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared.Serialization;


namespace Infragistics.Win.Misc
{
    #region ButtonAppearancesBase class
    /// <summary>
    /// This class encapsulates the Appearance objects for the different button appearances (and states) of the UltraNavigationBar's buttons.
    /// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
    public class ButtonAppearancesBase : SubObjectBase
    {
		/// <summary>
		/// These are slot indexes into appearanceHolder; APPEARANCE_PROPERTY_COUNT is the default
		/// array length.
		/// </summary>
		internal static readonly int BUTTON_APPEARANCE_INDEX		= 0;
		internal static readonly int BUTTON_HOTTRACK_APPEARANCE_INDEX		= 1;
		internal static readonly int BUTTON_PRESSED_APPEARANCE_INDEX		= 2;
		internal static readonly int APPEARANCE_PROPERTY_COUNT				= 3;

		/// <summary>
		/// This stays null until the first get, set or deserialized entry, and each slot stays null
		/// until that appearance is used.
		/// </summary>
		protected AppearanceHolder[] appearanceHolder;
		/// <summary>
		/// The owner supplies the control whose Appearances collection the holders are attached to.
		/// It can be null after InitOwner or the deserializing constructor, which is why Control
		/// and SetCollection check for null.
		/// </summary>
		private Misc.UltraWinNavigationBar.ISubObjectOwner owner;

		#region Constructor
        /// <summary>
        /// Creates an instance of a ButtonAppearancesBase.
        /// </summary>
		internal ButtonAppearancesBase( Misc.UltraWinNavigationBar.ISubObjectOwner owner )
        {
			if( owner == null )
				throw new ArgumentNullException( "owner" );

			this.owner = owner;
        }
		#endregion Constructor 

		#region AppearancePropId
		/// <summary>
		/// Derived classes override these three ids so that appearance changes are reported under
		/// their own property ids.
		/// </summary>
		internal virtual NavigationBarPropertyIds AppearancePropId
		{
			get
			{
				return NavigationBarPropertyIds.Appearance;
			}
		}
		#endregion AppearancePropId

		#region HotTrackAppearancePropId
		internal virtual NavigationBarPropertyIds HotTrackAppearancePropId
		{
			get
			{
				return NavigationBarPropertyIds.HotTrackAppearance;
			}
		}
		#endregion HotTrackAppearancePropId

		#region PressedAppearancePropId
		internal virtual NavigationBarPropertyIds PressedAppearancePropId
		{
			get
			{
				return NavigationBarPropertyIds.PressedAppearance;
			}
		}
		#endregion PressedAppearancePropId

		#region Control
		internal UltraNavigationBar Control
		{
			get
			{
				return this.owner != null ? this.owner.Control : null;
			}
		}
		#endregion Control

		#region AppearancePropertyCount
		/// <summary>
		/// Returns the number of appearance properties exposed by this object.
		/// </summary>
		protected internal virtual int AppearancePropertyCount
		{
			get 
			{
				// Derived classes can widen this count; the holder array is sized from it the
				// first time it is created.
				return ButtonAppearancesBase.APPEARANCE_PROPERTY_COUNT;
			}
		}
		#endregion AppearancePropertyCount

		#region Owner
		internal Misc.UltraWinNavigationBar.ISubObjectOwner Owner
		{
			get
			{
				return this.owner;
			}
		}
		#endregion Owner



        #region InitOwner
        internal void InitOwner( Misc.UltraWinNavigationBar.ISubObjectOwner owner )
        {
            this.owner = owner;
        }
        #endregion InitOwner 

        #region OnSubObjectPropChanged
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Undefined means the change came from none of the holders, and in that case nothing
			// is forwarded.
			NavigationBarPropertyIds id = NavigationBarPropertyIds.Undefined;
		
			if (null != this.appearanceHolder)
			{
				// Holders are compared by their RootAppearance in normal, hot-track, pressed
				// order, and the first match wins.
				if (null != appearanceHolder[BUTTON_APPEARANCE_INDEX] && propChange.Source == appearanceHolder[BUTTON_APPEARANCE_INDEX].RootAppearance)
					id = this.AppearancePropId;
				else				
				if (null != appearanceHolder[BUTTON_HOTTRACK_APPEARANCE_INDEX] && propChange.Source == appearanceHolder[BUTTON_HOTTRACK_APPEARANCE_INDEX].RootAppearance)
					id = this.HotTrackAppearancePropId;
				else				
				if (null != appearanceHolder[BUTTON_PRESSED_APPEARANCE_INDEX] && propChange.Source == appearanceHolder[BUTTON_PRESSED_APPEARANCE_INDEX].RootAppearance)
					id = this.PressedAppearancePropId;
			
			}
			
			
			if ( id != NavigationBarPropertyIds.Undefined )
				this.NotifyPropChange( id, propChange );
			
		}
		#endregion OnSubObjectPropChanged

        #region OnDispose
        /// <summary>
        /// Releases the appearance objects stored on this sub-object.
        /// </summary>
        protected override void OnDispose()
        {
			this.DisposeAppearances();
        }
        #endregion OnDispose

        #region ResetHelper
		internal void ResetHelper()
		{
			// This loop uses the fixed count of three, not AppearancePropertyCount, so any extra
			// slots a derived class adds are not reset here.
			for( int i = 0; i < ButtonAppearancesBase.APPEARANCE_PROPERTY_COUNT; i++ )
				this.ResetAppearance( i );
		}
		#endregion ResetHelper

        #region ShouldSerializeHelper
		internal bool ShouldSerializeHelper()
		{
			for( int i = 0; i < ButtonAppearancesBase.APPEARANCE_PROPERTY_COUNT; i++ )
			{
				// The loop stops at the first slot that needs serializing; with no appearances
				// set, it returns false.
				bool shouldSerialize = this.GetShouldSerializeAppearance( i );
				if ( shouldSerialize )
					return true;
			}
			
			return false;
		}

		#endregion ShouldSerializeHelper 

        #region ToString
		public override string ToString()
		{
			// Returns an empty string, so the expandable object shows no summary text.
			return string.Empty;
		}
		#endregion ToString 

        
		#region GetAppearance
		internal AppearanceBase GetAppearance( int index )
		{
			int count = this.AppearancePropertyCount;

			// An index out of range yields null rather than an exception.
			if ( index < 0 || index >= count )
				return null;

			// instantiate the holder array if necessary
			this.CreateAppearanceHolderArray( count ); 
			
			// create the holder if necessary
			if ( null == this.appearanceHolder[index] )
			{
				// A new holder is subscribed once, when it is created.
				this.appearanceHolder[index] = new AppearanceHolder();
				this.appearanceHolder[index].SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
			}

			// The holder is attached to the control's shared Appearances collection on every call,
			// as soon as a control is available.
			this.SetCollection( this.appearanceHolder[index] );

			return this.appearanceHolder[index].Appearance;
		}
		#endregion GetAppearance 
    
		#region SetAppearance
		internal bool SetAppearance( int index, AppearanceBase value )
		{
			int count = this.AppearancePropertyCount;

			// An index out of range yields false, and nothing is created.
			if ( index < 0 || index >= count )
				return false;

			// instantiate the holder array if necessary
			this.CreateAppearanceHolderArray( count ); 
			
			// create the holder if necessary
			if ( null == this.appearanceHolder[index] )
			{
				this.appearanceHolder[index] = new AppearanceHolder();

				this.appearanceHolder[index].SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
			}
			else
			{
				// An existing holder is unsubscribed while its appearance is replaced, and
				// subscribed again below.
				this.appearanceHolder[index].SubObjectPropChanged -= new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
			}

			this.SetCollection( this.appearanceHolder[index] );


			// Values are compared by reference. Setting the same appearance object again leaves
			// the holder untouched and returns false.
			bool changed = value != this.appearanceHolder[index].Appearance;
			if( changed )
				this.appearanceHolder[index].Appearance = value;

			// Turn the prop change notifications back on, hooked exactly once.
			this.appearanceHolder[index].SubObjectPropChanged -= new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );
			this.appearanceHolder[index].SubObjectPropChanged += new SubObjectPropChangeEventHandler( SubObjectPropChangeHandler );

			return changed;
		}
		#endregion SetAppearance 

        #region CreateAppearanceHolderArray
		/// <summary>
		/// Only the first call sizes the array; later calls with a different count leave it as it
		/// is.
		/// </summary>
		internal void CreateAppearanceHolderArray( int propertyCount )
		{
			// lazy instantiate the button appearance holder object
			if( null == this.appearanceHolder )
				this.appearanceHolder = new AppearanceHolder[propertyCount]; 
		}
		#endregion CreateAppearanceHolderArray 

        #region GetHasAppearance
		internal bool GetHasAppearance( int index )
		{
			int count = this.AppearancePropertyCount;
			
			if ( index < 0 || index >= count )
				return false;

			// This is true only when the array, the slot holder and the holder's HasAppearance are
			// all present.
			return  ( null != this.appearanceHolder && 
					  null != this.appearanceHolder[index] &&
					  this.appearanceHolder[index].HasAppearance );
		}
		#endregion GetHasAppearance 

        #region GetShouldSerializeAppearance
		internal bool GetShouldSerializeAppearance( int index )
		{
			int count = this.AppearancePropertyCount;
			
			// Say false rather than throwing an exception.
			if ( index < 0 || index >= count )
				return false;

			if( this.GetHasAppearance( index ) )
				return appearanceHolder[index].ShouldSerialize();

			return false;
		}
		#endregion GetShouldSerializeAppearance 

        #region ResetAppearance
		internal void ResetAppearance( int index )
		{
			int count = this.AppearancePropertyCount;

			if ( index < 0 || index >= count )
				return;

			// Only slots that already hold an appearance are reset; empty slots stay empty.
			if( this.GetHasAppearance( index ) )
				appearanceHolder[index].Reset();
		}
		#endregion ResetAppearance 

		#region SetCollection
		private void SetCollection ( AppearanceHolder appearanceHolder )
		{
			// Holders that already have a collection are left alone. Without a control the
			// attachment is simply retried on the next get or set.
			if ( null != appearanceHolder && null == appearanceHolder.Collection )
			{
				UltraNavigationBar navBar = this.owner != null ? this.owner.Control : null;

				if ( null != navBar )
					appearanceHolder.Collection = navBar.Appearances;
			}
		}
		#endregion SetCollection

        #region DisposeAppearances
        internal void DisposeAppearances()
        {
            if (this.appearanceHolder != null)
            {
                int count = this.AppearancePropertyCount;
                for (int i = 0; i < count; i++)
                {
                    AppearanceHolder holder = this.appearanceHolder[i];
                    if (holder != null)
                    {
                        // The handler is removed before the appearance is disposed, so this object
                        // no longer receives changes from a holder it is dropping.
                        holder.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

                        if (holder.HasAppearance)
                            holder.Appearance.Dispose();

                        // The slot is cleared, so a later GetAppearance creates a new holder.
                        this.appearanceHolder[i] = null;
                    }
                }
            }
        }
        #endregion //DisposeAppearances

		#region GetObjectDataHelper
		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected void GetObjectDataHelper( SerializationInfo info, StreamingContext context )
		{
			// Only slots with something to serialize are written; a missing name is read back as
			// an empty slot.
			if( this.GetShouldSerializeAppearance( BUTTON_APPEARANCE_INDEX ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Appearance", this.appearanceHolder[BUTTON_APPEARANCE_INDEX] );

			if( this.GetShouldSerializeAppearance( BUTTON_HOTTRACK_APPEARANCE_INDEX ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "HotTrackAppearance", this.appearanceHolder[BUTTON_HOTTRACK_APPEARANCE_INDEX] );

			if( this.GetShouldSerializeAppearance( BUTTON_PRESSED_APPEARANCE_INDEX ) )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "PressedAppearance", this.appearanceHolder[BUTTON_PRESSED_APPEARANCE_INDEX] );

			//Store the serialization version #
			this.SerializeTag( info );
		}
		#endregion GetObjectDataHelper 

		#region constructor (DeserializeHelper)
		protected ButtonAppearancesBase( SerializationInfo info, StreamingContext context )
		{
			// This virtual call runs before any derived constructor body, so an override must not
			// depend on fields set there. The owner also stays null here until InitOwner is
			// called.
			int count = this.AppearancePropertyCount;

			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			
			// Entries may come in any order. Names other than the three appearances and the tag
			// are ignored.
			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				string name = entry.Name;
			
				switch ( name )
				{
					case "Appearance":
						this.CreateAppearanceHolderArray( count );
						// Deserialized holders get no collection here; GetAppearance or
						// SetAppearance attaches one later through SetCollection.
						this.appearanceHolder[BUTTON_APPEARANCE_INDEX] = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "HotTrackAppearance":
						this.CreateAppearanceHolderArray( count );
						this.appearanceHolder[BUTTON_HOTTRACK_APPEARANCE_INDEX] = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "PressedAppearance":
						this.CreateAppearanceHolderArray( count );
						this.appearanceHolder[BUTTON_PRESSED_APPEARANCE_INDEX] = (AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					default:
						if ( name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
				}			
			}
		}
		#endregion constructor (DeserializeHelper)

	}
    #endregion ButtonAppearancesBase class
}
