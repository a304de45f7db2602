/*
 * Holds up to three appearance objects for a caption button: a normal one, one for hot tracking
 * and one for pressed. They live in a lazily created holder array indexed by the three index
 * constants, and each is exposed through a property with matching Has, ShouldSerialize and Reset
 * members. A getter or setter allocates its holder on demand, hooks the change handler and
 * attaches the owner's Appearances collection, so edits inside an appearance come back through
 * OnSubObjectPropChanged and are raised again under the matching FormButtonPropertyIds value. The
 * Resolve methods merge one chosen appearance into caller-supplied AppearanceData, keeping image
 * properties out of the merge when no menu id was given. Serialization writes only holders that
 * have something to persist, plus the tag, and the deserialization constructor reads them back by
 * name.
 */
namespace Infragistics.Win.UltraWinForm
{
    using System;
    using System.Runtime.Serialization;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using System.ComponentModel;
    using System.Security.Permissions;

	/// <summary>
	/// A collection of appearance objects used to change the appearance of Caption button
	/// </summary>
	[ TypeConverter( typeof( ExpandableObjectConverter ) ) ]
    public class CaptionButtonAppearances : Infragistics.Shared.SubObjectBase, ISerializable
    {
        /// <summary>
        /// Size of the holder array and the bound for the loops in ResetHelper and
        /// ShouldSerializeHelper; each of the three index constants below must stay under it.
        /// </summary>
        internal static readonly int APPEARANCE_PROPERTY_COUNT = 3;
        /// <summary>
        /// Slot positions in appearanceHolder; ResetAppearance maps each one back to a
        /// FormButtonPropertyIds value, and serialization maps each one to a fixed entry name.
        /// </summary>
        internal const int BUTTON_APPEARANCE_INDEX = 0;
        internal const int BUTTON_HOTTRACK_APPEARANCE_INDEX = 1;
        internal const int BUTTON_PRESSED_APPEARANCE_INDEX = 2;

        /// <summary>
        /// Stays null until an appearance is read, set or deserialized, and each slot stays null
        /// until its own appearance is touched, so readers such as GetHasAppearance and
        /// DisposeAppearances check both the array and the slot.
        /// </summary>
        protected AppearanceHolder[] appearanceHolder;

        /// <summary>
        /// Defaults to None and is set only by the two-argument constructor; while it stays None,
        /// the three Resolve methods hold image properties back from the merge.
        /// </summary>
        private SystemButtonId menuId = SystemButtonId.None;

        /// <summary>
        /// Set by the public-facing constructors after a null check; its Appearances collection is
        /// what SetCollection hands to each holder.
        /// </summary>
        UltraFormManager owner = null;
        /// <summary>
        /// Chains to the single-argument constructor first, so a null owner throws before the menu
        /// id is stored.
        /// </summary>
        internal CaptionButtonAppearances( UltraFormManager owner, SystemButtonId menuId ) : this( owner )
        {
            this.menuId = menuId;
        }
        
        internal CaptionButtonAppearances( UltraFormManager owner )
        {
            if ( owner == null )
                throw new ArgumentNullException( "owner" );

            // Kept for SetCollection, which reads Owner.Appearances whenever a holder is allocated
            // or assigned.
            this.owner = owner;
        }
 
        /// <summary>
        /// Called when the object is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // Unhooks and disposes every allocated holder's appearance so disposed holders stop
            // forwarding changes to this object.
            this.DisposeAppearances();
        }

        /// <summary>
        /// Called whenever the property of a subobject changes
        /// </summary>
        /// <param name="propChange"></param>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
        {
            // Remains Undefined when the source matches none of the three root appearances, and in
            // that case nothing is forwarded.
            FormButtonPropertyIds propId = FormButtonPropertyIds.Undefined;

            if ( this.appearanceHolder != null )
            {
                // Compares the change source by reference with each holder's RootAppearance,
                // testing the slot for null first because slots are filled only when touched; the
                // first match decides the id, so a change raised by slot 1's root appearance
                // becomes HotTrackAppearance.
                if ( this.appearanceHolder[CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX] != null && propChange.Source == this.appearanceHolder[CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX].RootAppearance )
                    propId = FormButtonPropertyIds.Appearance;
                else if ( this.appearanceHolder[CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX] != null && propChange.Source == this.appearanceHolder[CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX].RootAppearance )
                    propId = FormButtonPropertyIds.HotTrackAppearance;
                else if ( this.appearanceHolder[CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX] != null && propChange.Source == this.appearanceHolder[CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX].RootAppearance )
                    propId = FormButtonPropertyIds.PressedAppearance;
            }

            // The original propChange is passed along with the button-level id so listeners
            // receive the inner change under that property.
            if ( propId != FormButtonPropertyIds.Undefined )
                this.NotifyPropChange( propId, propChange );
        }
		
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()        
        {
            return string.Empty;
        }

        /// <summary>
        /// This is the base appearance object used 
        /// in the specified state.
        /// </summary>
        [LocalizedDescription( "CaptionButtonAppearances_P_Appearance" ), LocalizedCategory( "LC_Appearance" ) ]        
        public AppearanceBase Appearance    { get { return this.GetAppearance( CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX ); } set  { if ( this.SetAppearance( CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX, value ) ) this.NotifyPropChange( FormButtonPropertyIds.Appearance ); } }

        /// <summary>
        /// Returns true if Appearance has been allocated.
        /// </summary>
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]        
        public bool HasAppearance           { get { return this.GetHasAppearance( CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX ); } }

        /// <summary>
        /// Determines if the Appearance needs to be persisted.
        /// </summary>
        /// <returns>True if Appearance should be persisted.</returns>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        protected bool ShouldSerializeAppearance( )          { return this.GetShouldSerializeAppearance( CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX ); }

        /// <summary>
        /// Resets the Appearance to its default state.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetAppearance( )          { this.ResetAppearance( CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX ); }

        /// <summary>
        /// This is the base appearance object used 
        /// in the specified state.
        /// </summary>
        [ LocalizedDescription( "CaptionButtonAppearances_P_HotTrackAppearance" ), LocalizedCategory( "LC_Appearance" ) ]
        public AppearanceBase HotTrackAppearance    { get { return this.GetAppearance( CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX ); } set  { if ( this.SetAppearance( CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX, value ) ) this.NotifyPropChange( FormButtonPropertyIds.HotTrackAppearance ); } }

        /// <summary>
        /// Returns true if HotTrackAppearance has been allocated.
        /// </summary>
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasHotTrackAppearance   { get { return this.GetHasAppearance( CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX ); } }

        /// <summary>
        /// Determines if the HotTrackAppearance needs to be persisted.
        /// </summary>
        /// <returns>True if HotTrackAppearance should be persisted.</returns>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        protected bool ShouldSerializeHotTrackAppearance( )  { return this.GetShouldSerializeAppearance( CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX ); }

        /// <summary>
        /// Resets the HotTrackAppearance to its default state.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetHotTrackAppearance( )  { this.ResetAppearance( CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX ); }

        /// <summary>
        /// This is the base appearance object used 
        /// in the specified state.
        /// </summary>
        [ LocalizedDescription( "CaptionButtonAppearances_P_PressedAppearance" ), LocalizedCategory( "LC_Appearance" ) ]        
        public AppearanceBase PressedAppearance     { get { return this.GetAppearance( CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX ); } set  { if ( this.SetAppearance( CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX, value ) ) this.NotifyPropChange( FormButtonPropertyIds.PressedAppearance ); } }

        /// <summary>
        /// Returns true if PressedAppearance has been allocated.
        /// </summary>
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]     
        public bool HasPressedAppearance    { get { return this.GetHasAppearance( CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX ); } }

        /// <summary>
        /// Determines if the PressedAppearance needs to be persisted.
        /// </summary>
        /// <returns>True if PressedAppearance should be persisted.</returns>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        protected bool ShouldSerializePressedAppearance( )   { return this.GetShouldSerializeAppearance( CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX ); }

        /// <summary>
        /// Resets the PressedAppearance to its default state.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetPressedAppearance( )   { this.ResetAppearance( CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX ); }

        /// <summary>
        /// The number of appearance instances in this collection
        /// </summary>
        protected internal virtual int AppearancePropertyCount
        {
            // Virtual so a derived class can report a different array size; GetAppearance,
            // SetAppearance, the range checks, DisposeAppearances and the deserialization
            // constructor all read it.
            get { return APPEARANCE_PROPERTY_COUNT;  }
        }


        /// <summary>
        /// Read by the three Resolve methods; None means image properties are left out of the
        /// merge.
        /// </summary>
        internal SystemButtonId MenuId { get { return this.menuId; } }

        internal UltraFormManager Owner { get { return this.owner; } }

        /// <summary>
        /// Resets the state of the object to its default state.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void Reset()
        {
            ResetHelper();
        }

        /// <summary>
        /// Clears the tag, then passes each index to ResetAppearance, which only resets and raises
        /// a notification for slots that have something to persist.
        /// </summary>
        internal void ResetHelper()
        {
            ResetTag();

            for ( int i = 0; i < CaptionButtonAppearances.APPEARANCE_PROPERTY_COUNT; i++ )
                this.ResetAppearance( i );
        }
        
        /// <summary>
        /// Merges the normal Appearance into appearanceData for the flags still set in
        /// requestedProps; when no appearance is allocated both arguments are left as they were.
        /// </summary>
        internal void ResolveAppearance( ref AppearanceData appearanceData, 
            ref AppearancePropFlags requestedProps )
        {
            if ( !this.HasAppearance )
				return;

            // Saves only the image bits of the request so they can be put back after the merge.
            AppearancePropFlags imagePropFlags = requestedProps & AppearancePropFlags.AllImageProps;

            // Reset if the user is asking for any image related properties.
            bool resetImagePropFlags = this.MenuId == SystemButtonId.None && imagePropFlags != 0;

            // With no menu id, the image bits are cleared so MergeData is not asked for images;
            // for example, a request for image plus fore color offers only fore color to this
            // appearance.
            if ( resetImagePropFlags )
                requestedProps &= ~AppearancePropFlags.AllImageProps;

            // requestedProps is passed by reference, so the merge works against the reduced flag
            // set built above.
            this.Appearance.MergeData( ref appearanceData, ref requestedProps );

            // Restores the saved image bits, so on return the caller still sees image properties
            // as requested and unresolved by this appearance.
            if ( resetImagePropFlags )
                requestedProps |= imagePropFlags;
        }

		/// <summary>
		/// Picks the appearance by phase: HotTrack and Pressed use their own appearances, Tool uses
		/// the normal Appearance, and any other phase leaves both arguments untouched.
		/// </summary>
		internal void ResolveCaptionButtonAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps,
			UltraFormManager.AppearanceResolutionPhase phase )
		{
			switch ( phase )
			{
				case UltraFormManager.AppearanceResolutionPhase.HotTrack:
					this.ResolveHotTrackAppearance( ref appearanceData, ref requestedProps );
					break;
				case UltraFormManager.AppearanceResolutionPhase.Pressed:
					this.ResolvePressedAppearance( ref appearanceData, ref requestedProps );
					break;
				case UltraFormManager.AppearanceResolutionPhase.Tool:
					this.ResolveAppearance( ref appearanceData, ref requestedProps );
					break;
				default:
					break;
			}

		}


        /// <summary>
        /// Same steps as ResolveAppearance but with the hot-tracking appearance; returns early when
        /// that slot holds no allocated appearance.
        /// </summary>
        internal void ResolveHotTrackAppearance( ref AppearanceData appearanceData, 
            ref AppearancePropFlags requestedProps )
        {
            if ( !this.HasHotTrackAppearance )
                return;

            AppearancePropFlags imagePropFlags = requestedProps & AppearancePropFlags.AllImageProps;

            // Reset if the user is asking for any image related properties.
            bool resetImagePropFlags = this.MenuId == SystemButtonId.None && imagePropFlags != 0;

            // Same image-flag rule as ResolveAppearance: without a menu id, images are not taken
            // from this appearance.
            if ( resetImagePropFlags )
                requestedProps &= ~AppearancePropFlags.AllImageProps;

            this.HotTrackAppearance.MergeData( ref appearanceData, ref requestedProps );

            if ( resetImagePropFlags )
                requestedProps |= imagePropFlags;
        }

        /// <summary>
        /// Pressed-state counterpart of ResolveAppearance, with the same early return and
        /// image-flag handling.
        /// </summary>
        internal void ResolvePressedAppearance( ref AppearanceData appearanceData, 
            ref AppearancePropFlags requestedProps )
        {
            if ( !this.HasPressedAppearance )
                return;
            
            AppearancePropFlags imagePropFlags = requestedProps & AppearancePropFlags.AllImageProps;

            // Reset if the user is asking for any image related properties.
            bool resetImagePropFlags = this.MenuId == SystemButtonId.None && imagePropFlags != 0;

            if ( resetImagePropFlags )
                requestedProps &= ~AppearancePropFlags.AllImageProps;

            this.PressedAppearance.MergeData( ref appearanceData, ref requestedProps );

            if ( resetImagePropFlags )
                requestedProps |= imagePropFlags;
        }

        /// <summary>
        /// Should serialize system image
        /// </summary>
        /// <returns></returns>
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        internal bool ShouldSerialize( )
        { 
            return ShouldSerializeHelper();
        }

        /// <summary>
        /// Returns true as soon as one of the three slots has something to persist; returns false
        /// when the array is null or every slot is empty or at its default.
        /// </summary>
        internal bool ShouldSerializeHelper( )
        {
            for ( int i = 0; i < CaptionButtonAppearances.APPEARANCE_PROPERTY_COUNT; i++ )
            {
                if ( this.GetShouldSerializeAppearance( i ) )
                    return true;
            }
        
            return false;
        }
 
        /// <summary>
        /// Returns null for an index outside 0 to AppearancePropertyCount minus one; otherwise it
        /// creates the array and the slot's holder on demand, so just reading a property allocates.
        /// Reading HotTrackAppearance on a fresh object fills slot 1 and leaves slots 0 and 2 null.
        /// </summary>
        internal AppearanceBase GetAppearance( int index )
        {
            int propertyCount = this.AppearancePropertyCount;
            if ( index < 0 || index >= propertyCount )
                return null;

            this.CreateAppearanceHolderArray( propertyCount );

            if ( this.appearanceHolder[index] == null )
            {
                this.appearanceHolder[index] = new AppearanceHolder();
                // Hooking the handler once, at creation, routes later changes in this holder's
                // appearance to OnSubObjectPropChanged.
                this.appearanceHolder[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            // Runs on every read, so a holder without a collection gets the owner's Appearances
            // the first time it is accessed.
            this.SetCollection( this.appearanceHolder[index] );

            return this.appearanceHolder[index].Appearance;
        }

        /// <summary>
        /// Returns true only when the slot's appearance reference actually changes, which is what
        /// makes the property setters raise a notification; an out-of-range index returns false and
        /// allocates nothing.
        /// </summary>
        internal bool SetAppearance( int index, AppearanceBase value )
        {
            int propertyCount = this.AppearancePropertyCount;
            if ( index < 0 || index >= propertyCount )
                return false;

            this.CreateAppearanceHolderArray( propertyCount );

            if ( this.appearanceHolder[index] == null )
            {
                this.appearanceHolder[index] = new AppearanceHolder( );         
                this.appearanceHolder[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
            else
            {
                // The handler is taken off an existing holder and hooked again, so it is attached
                // exactly once and changes inside that holder's appearance reach
                // OnSubObjectPropChanged.
                this.appearanceHolder[index].SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearanceHolder[index].SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            this.SetCollection( this.appearanceHolder[index] );

            // only set the property if the values are different
            if ( value != this.appearanceHolder[index].Appearance )
            {
                this.appearanceHolder[index].Appearance = value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing once the array exists, so the size is fixed by the first call and a later,
        /// different count keeps the existing array.
        /// </summary>
        internal void CreateAppearanceHolderArray( int propertyCount )
        {
            if ( this.appearanceHolder == null )
                this.appearanceHolder = new AppearanceHolder[ propertyCount ];
        }

        /// <summary>
        /// Returns false for an out-of-range index, a missing array or an empty slot, and otherwise
        /// defers to the holder's HasAppearance; unlike GetAppearance it never allocates, so the
        /// Has properties can be polled freely.
        /// </summary>
        internal bool GetHasAppearance( int index )
        {
            int propertyCount = this.AppearancePropertyCount;
            if ( index < 0 || index >= propertyCount )
                return false;

            if ( this.appearanceHolder != null && this.appearanceHolder[index] != null )
                return this.appearanceHolder[index].HasAppearance;
            else
                return false;
        }

        /// <summary>
        /// Going through GetHasAppearance first guarantees that the array and slot are non-null
        /// before the holder is indexed below.
        /// </summary>
        internal bool GetShouldSerializeAppearance( int index )
        {
            int propertyCount = this.AppearancePropertyCount;
            if ( index < 0 || index >= propertyCount )
                return false;

            if ( this.GetHasAppearance( index ) )
                return this.appearanceHolder[index].ShouldSerialize();
            else
                return false;
        }

        /// <summary>
        /// Acts only when the slot has something to persist: it resets that holder and raises the
        /// property id matching the index, so index 2 resets the pressed holder and raises
        /// PressedAppearance. A slot with nothing to persist is left alone and raises nothing.
        /// </summary>
        internal void ResetAppearance( int index )
        {
            int propertyCount = this.AppearancePropertyCount;
            if ( index < 0 || index >= propertyCount )
                return;

            if ( this.GetShouldSerializeAppearance( index ) )
            {
                this.appearanceHolder[index].Reset();

                FormButtonPropertyIds propId = FormButtonPropertyIds.Undefined;
                switch ( index )
                {
                    case CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX:
                        propId = FormButtonPropertyIds.Appearance;
                        break;
                    case CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX:
                        propId = FormButtonPropertyIds.HotTrackAppearance;
                        break;
                    case CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX:
                        propId = FormButtonPropertyIds.PressedAppearance;
                        break;
                }

                this.NotifyPropChange( propId );
            }
        }

        /// <summary>
        /// Assigns the owner's collection only to a holder that has none yet, so a collection
        /// already set on a holder is kept.
        /// </summary>
        private void SetCollection( AppearanceHolder appearanceHolder )
        {
            // Owner is tested because the deserialization constructor does not assign it.
            if ( appearanceHolder != null && appearanceHolder.Collection == null && this.Owner != null )
                appearanceHolder.Collection = this.Owner.Appearances;
        }

        /// <summary>
        /// For each filled slot it unhooks the handler, disposes the appearance when the holder has
        /// one, and clears the slot; the array itself stays allocated, and a null array makes this
        /// a no-op.
        /// </summary>
        internal void DisposeAppearances()
        {
            if ( this.appearanceHolder != null )
            {
                int propertyCount = this.AppearancePropertyCount;

                for ( int i = 0; i < propertyCount; i++ )
                {
                    AppearanceHolder holder = this.appearanceHolder[ i ];

					if ( holder != null )
					{
						// Unhooking comes before the dispose below, so a change raised while the
						// appearance is disposed does not reach OnSubObjectPropChanged.
						holder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			
						if ( holder.HasAppearance )
							holder.Appearance.Dispose();

						this.appearanceHolder[ i ] = null;
					}
                }
            }
        }

        #region ISerializable Members

		/// <summary>
		/// The explicit interface method only forwards to GetObjectDataHelper, which derived
		/// classes can call directly.
		/// </summary>
		[ SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            this.GetObjectDataHelper( info, context );
        }
		
		[ SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		protected void GetObjectDataHelper( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
            // Each holder is written under a fixed name only when it has something to persist;
            // these names must match the cases in the deserialization constructor or the slot will
            // not be restored.
            if ( this.GetShouldSerializeAppearance( CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX ) )
                Utils.SerializeProperty( info, "Appearance", this.appearanceHolder[CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX] );
            
            if ( this.GetShouldSerializeAppearance( CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX ) )
                Utils.SerializeProperty( info, "HotTrackAppearance", this.appearanceHolder[CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX]);
            
            if ( this.GetShouldSerializeAppearance( CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX ) )
                Utils.SerializeProperty( info, "PressedAppearance", this.appearanceHolder[CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX]);

            // The tag is written after the appearances; on reading, entries are matched by name,
            // so order does not matter there.
            SerializeTag( info );
		}

        /// <summary>
        /// Rebuilds holders from entries by name: the array is created on the first appearance
        /// entry, sized by AppearancePropertyCount; missing entries leave their slots null, and
        /// unknown names fall through the switch and are ignored.
        /// </summary>
        protected CaptionButtonAppearances(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
        {
            int propertyCount = this.AppearancePropertyCount;

            foreach ( System.Runtime.Serialization.SerializationEntry entry in info )
            {
                switch ( entry.Name )
                {
                    case "Appearance":
                        this.CreateAppearanceHolderArray( propertyCount );

                        // The holder is stored as deserialized; no change handler is hooked here
                        // and no collection is set.
                        this.appearanceHolder[CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX] = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );                    
                        break;
                    case "HotTrackAppearance":
                        this.CreateAppearanceHolderArray( propertyCount );

                        this.appearanceHolder[CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX] = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );                    
                        break;
                    case "PressedAppearance":
                        this.CreateAppearanceHolderArray( propertyCount );

                        this.appearanceHolder[CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX] = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );                    
                        break;                    
                    // The tag entry goes to DeserializeTag, the counterpart of SerializeTag in
                    // GetObjectDataHelper.
                    case CaptionButtonAppearances.TagSerializationName:
                        this.DeserializeTag( entry );
                        break;

                }
            }
        }
        #endregion ISerializable Members

    }
}
