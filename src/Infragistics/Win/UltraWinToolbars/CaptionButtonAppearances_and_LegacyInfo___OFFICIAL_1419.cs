/*
 * Keeps three optional appearances for a caption button (normal, hot-tracked and pressed) and
 * merges the one matching a drawing phase into resolved appearance data. Each appearance sits in
 * an AppearanceHolder slot that is created on first get or set, joined to the owning manager's
 * Appearances collection and watched for changes. Those changes are raised again as
 * property-change notifications under Appearance, HotTrackAppearance or PressedAppearance. The
 * class also serializes the slots that hold data, plus the menu id and tag. A small struct carries
 * the per-draw state (phase, roles, pressed and active flags, button style) that callers use to
 * choose what to resolve.
 */
namespace Infragistics.Win.UltraWinToolbars
{
	#region Using directives

	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Runtime.Serialization;
	using System.Security.Permissions;

	using Infragistics.Shared;
	using Infragistics.Shared.Serialization;
	using Utils = Infragistics.Shared.Serialization.Utils;
	using Infragistics.Win;
    using Infragistics.Win.Design;

    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using Infragistics.Win.Layout;

    #endregion // Using directives	

    [Serializable()]
    [TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter ) )]
    public class CaptionButtonAppearances : Infragistics.Shared.SubObjectBase, ISerializable
    {
		#region Constants

		/// <summary>
		/// Length of the holder array; slot indexes 0 to 2 below must stay below it.
		/// </summary>
		internal static readonly int APPEARANCE_PROPERTY_COUNT = 3;		// Appearance Holders...

        internal const int BUTTON_APPEARANCE_INDEX = 0;
        internal const int BUTTON_HOTTRACK_APPEARANCE_INDEX = 1;
        internal const int BUTTON_PRESSED_APPEARANCE_INDEX = 2;
		#endregion Constants

        #region Member Variables

        /// <summary>
        /// Null until the first get, set or deserialized appearance; individual slots stay null
        /// until that index is used.
        /// </summary>
        protected AppearanceHolder[] appearanceHolder;
        /// <summary>
        /// Left at its default unless the two-argument constructor or deserialization sets it; a
        /// value of zero makes the resolve methods skip image properties.
        /// </summary>
        private SystemButtonId menuId;
        private UltraToolbarsManager owner;

        #endregion Member Variables

		#region Constructors
        /// <summary>
        /// Chains to the owner-only constructor first, so the null owner check runs before menuId
        /// is stored.
        /// </summary>
        internal CaptionButtonAppearances( UltraToolbarsManager owner, SystemButtonId menuId )
            : this( owner )
        {
            this.menuId = menuId;
        }

        internal CaptionButtonAppearances( UltraToolbarsManager owner )
        {
            if ( owner == null )
                throw new ArgumentNullException( "owner" );

            this.owner = owner;
        }

        #endregion //  Constructors

        #region Base Class Overrides
        /// <summary>
        /// Releases every appearance this object created or deserialized when the sub-object is
        /// disposed.
        /// </summary>
        protected override void OnDispose()
        {
            this.DisposeAppearances();
        }

        /// <summary>
        /// Finds which slot's root appearance raised the change by comparing references with each
        /// slot in index order. If the source matches no slot, or the array was never created,
        /// propID stays 0 and nothing is forwarded.
        /// </summary>
        protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
        {
            PropertyIds propID = 0;

            if ( null != this.appearanceHolder )
            {
                if ( null != this.appearanceHolder[ CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX ] &&
                     propChange.Source == this.appearanceHolder[ CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX ].RootAppearance )
                    propID = PropertyIds.Appearance;
                else if ( null != this.appearanceHolder[ CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX ] &&
                     propChange.Source == this.appearanceHolder[ CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX ].RootAppearance )
                    propID = PropertyIds.HotTrackAppearance;
                else if ( null != this.appearanceHolder[ CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX ] &&
                     propChange.Source == this.appearanceHolder[ CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX ].RootAppearance )
                    propID = PropertyIds.PressedAppearance;
            }

            if ( 0 != propID )
                this.NotifyPropChange( propID, propChange );
        }

        /// <summary>
        /// An empty string leaves the collapsed row of the expandable converter blank in a property
        /// grid.
        /// </summary>
        public override string ToString()
        {
            return String.Empty;
        }
        #endregion // Base Class Overrides 

        #region Properties

        #region Appearance

        [LocalizedDescription("CaptionButtonAppearances_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase Appearance
        {
            get
            {
                // Index 0 is BUTTON_APPEARANCE_INDEX. Reading the property creates the holder if
                // needed, so use HasAppearance to test without allocating.
                return this.GetAppearance( 0 );
            }
            set
            {
                // SetAppearance returns true only when the stored reference actually changes, so
                // assigning the same appearance raises no notification.
                if ( this.SetAppearance( 0, value ) )
                    this.NotifyPropChange( PropertyIds.Appearance );
            }
        }


        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasAppearance
        {
            get
            {
                // Reads without creating a holder, unlike the Appearance getter.
                return this.GetHasAppearance( 0 );
            }

        }


        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        protected bool ShouldSerializeAppearance()
        {
            return this.GetShouldSerializeAppearance( 0 );
        }


        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetAppearance()
        {
            this.ResetAppearance( 0 );
        }

        #endregion Appearance

        #region HotTrackAppearance

        [LocalizedDescription("CaptionButtonAppearances_P_HotTrackAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase HotTrackAppearance
        {
            get
            {
                // Index 1 is BUTTON_HOTTRACK_APPEARANCE_INDEX; the getter creates the holder on
                // demand.
                return this.GetAppearance( 1 );
            }
            set
            {
                if ( this.SetAppearance( 1, value ) )
                    this.NotifyPropChange( PropertyIds.HotTrackAppearance );
            }
        }


        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasHotTrackAppearance
        {
            get
            {
                return this.GetHasAppearance( 1 );
            }

        }


        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        protected bool ShouldSerializeHotTrackAppearance()
        {
            return this.GetShouldSerializeAppearance( 1 );
        }


        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetHotTrackAppearance()
        {
            this.ResetAppearance( 1 );
        }
        #endregion HotTrackAppearance

        #region PressedAppearance

        [LocalizedDescription("CaptionButtonAppearances_P_PressedAppearance")]
        [LocalizedCategory("LC_Appearance")]
        public AppearanceBase PressedAppearance
        {
            get
            {
                // Index 2 is BUTTON_PRESSED_APPEARANCE_INDEX; the getter creates the holder on
                // demand.
                return this.GetAppearance( 2 );
            }
            set
            {
                if ( this.SetAppearance( 2, value ) )
                    this.NotifyPropChange( PropertyIds.PressedAppearance );
            }
        }


        [ Browsable( false ) ]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasPressedAppearance
        {
            get
            {
                return this.GetHasAppearance( 2 );
            }

        }


        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        protected bool ShouldSerializePressedAppearance()
        {
            return this.GetShouldSerializeAppearance( 2 );
        }


        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetPressedAppearance()
        {
            this.ResetAppearance( 2 );
        }

        #endregion PressedAppearance

        // Returns the number of addressible appearances.
        //
        internal protected virtual int AppearancePropertyCount
        {
            get
            {
                // GetAppearance, SetAppearance, GetHasAppearance, ResetAppearance and
                // DisposeAppearances bound their indexes by this virtual value. ResetHelper and
                // ShouldSerializeHelper instead loop over the constant.
                return CaptionButtonAppearances.APPEARANCE_PROPERTY_COUNT;
            }
        }

        #endregion Properties

        #region Methods

        internal SystemButtonId MenuId
        {
            get { return this.menuId; }
        }

        internal UltraToolbarsManager Owner
        {
            get { return this.owner; }
            // Changing the owner does not move holders that already have a collection, because
            // SetCollection only fills an empty one.
            set { this.owner = value; }
        }


		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void Reset()
		{
			this.ResetHelper();
		}

		/// <summary>
		/// Clears the tag, then resets each of the three slots. Only slots that would serialize are
		/// reset and raise a notification.
		/// </summary>
		internal void ResetHelper()
		{
            this.ResetTag();

            for ( int i = 0; i < CaptionButtonAppearances.APPEARANCE_PROPERTY_COUNT; i++ )
			{
				this.ResetAppearance( i );
			}
		}

        internal void ResolveAppearance( ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps )
        {
            // With no normal appearance set, nothing is merged and requestedProps is left
            // unchanged.
            if ( this.HasAppearance == false )
                return;

            AppearancePropFlags imageProps = requestedProps & AppearancePropFlags.AllImageProps;
            
            // the sub-item will contain the image since that's what we would
            // want to check so since we're preventing the owner from resolving
            // any image props, we need to prevent the appearance from checking
            // calling the method that will check them either.
            bool suppressingImageProps = 0 == (uint)this.MenuId &&
                0 != (imageProps & AppearancePropFlags.AllImageProps);

            if ( suppressingImageProps == true )
                requestedProps &= ~AppearancePropFlags.AllImageProps;

			this.Appearance.MergeData( ref appearanceData, ref requestedProps );

            // Restores only the image bits that were requested on entry, whatever MergeData did to
            // the rest of the flags.
            if ( suppressingImageProps == true )
                requestedProps |= imageProps;
        }

        internal void ResolveCaptionButtonAppearance( ref AppearanceData appearanceData, 
            ref AppearancePropFlags requestedProps, CaptionButtonAppearanceResolutionPhase phase )
        {
            // Only Hottrack, Pressed and Normal merge anything; any other phase, such as the
            // Initial value the phase struct starts with, leaves both arguments untouched.
            switch ( phase )
            {
                case CaptionButtonAppearanceResolutionPhase.Hottrack:
                    this.ResolveHotTrackAppearance( ref appearanceData, ref requestedProps);
                    break;
                case CaptionButtonAppearanceResolutionPhase.Pressed:
                    this.ResolvePressedAppearance( ref appearanceData, ref requestedProps );
                    break;                
                case CaptionButtonAppearanceResolutionPhase.Normal:
                    this.ResolveAppearance( ref appearanceData, ref requestedProps );
                    break;
            }   
        }
        
        internal void ResolveHotTrackAppearance( ref AppearanceData appearanceData, 
            ref AppearancePropFlags requestedProps )
        {
            // Same flow as ResolveAppearance, but it uses the hot-track slot and returns early
            // when that slot has no appearance.
            if ( this.HasHotTrackAppearance == false )
                return;

            AppearancePropFlags imageProps = requestedProps & AppearancePropFlags.AllImageProps;
            
            // the sub-item will contain the image since that's what we would
            // want to check so since we're preventing the owner from resolving
            // any image props, we need to prevent the appearance from checking
            // calling the method that will check them either.
            bool suppressingImageProps = 0 == (uint)this.MenuId &&
                0 != (imageProps & AppearancePropFlags.AllImageProps);

            if ( suppressingImageProps == true )
                requestedProps &= ~AppearancePropFlags.AllImageProps;

            this.HotTrackAppearance.MergeData( ref appearanceData, ref requestedProps );

            if ( suppressingImageProps == true )
                requestedProps |= imageProps;
        }

        internal void ResolvePressedAppearance( ref AppearanceData appearanceData, 
            ref AppearancePropFlags requestedProps )
        {
            // Same flow as ResolveAppearance, but it uses the pressed slot and returns early when
            // that slot has no appearance.
            if ( this.HasPressedAppearance == false )
                return;

            AppearancePropFlags imageProps = requestedProps & AppearancePropFlags.AllImageProps;
            
            // the sub-item will contain the image since that's what we would
            // want to check so since we're preventing the owner from resolving
            // any image props, we need to prevent the appearance from checking
            // calling the method that will check them either.
            bool suppressingImageProps = 0 == (uint)this.MenuId &&
                0 != (imageProps & AppearancePropFlags.AllImageProps);

            if ( suppressingImageProps == true )
                requestedProps &= ~AppearancePropFlags.AllImageProps;

            this.PressedAppearance.MergeData( ref appearanceData, ref requestedProps );

            if ( suppressingImageProps == true )
                requestedProps |= imageProps;
        }

        // Returns a boolean indicating whether any appearances should be serialized.
        //
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		internal bool ShouldSerialize()
		{
			return ShouldSerializeHelper();
		}

        /// <summary>
        /// Returns true as soon as any one of the three slots would serialize; returns false when
        /// none exist.
        /// </summary>
        internal bool ShouldSerializeHelper()
        {
            for ( int i = 0; i < CaptionButtonAppearances.APPEARANCE_PROPERTY_COUNT; i++ )
            {
                if ( this.GetShouldSerializeAppearance( i ) == true )
                    return true;
            }

            return false;
        }
  

        internal AppearanceBase GetAppearance( int index )
        {
            // An index outside 0 to count-1 returns null without allocating anything.
            int appearancePropertyCount = this.AppearancePropertyCount;
            
            if ( index < 0 || index >= appearancePropertyCount )
                return null;

            this.CreateAppearanceHolderArray( appearancePropertyCount );

            if ( this.appearanceHolder[ index ] == null )
            {
                // A new holder is hooked to SubObjectPropChangeHandler right away, so
                // OnSubObjectPropChanged can relay changes from its appearance.
                this.appearanceHolder[ index ] = new AppearanceHolder();
                this.appearanceHolder[ index ].SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
            }

            // Runs on every get, so a holder created before the owner had a collection is attached
            // on a later access.
            this.SetCollection( this.appearanceHolder[ index ] );

            return this.appearanceHolder[ index ].Appearance;
        }

        /// <summary>
        /// Returns true only when a different reference is stored; the public setters use that to
        /// decide whether to notify. An out-of-range index returns false and changes nothing.
        /// </summary>
        internal bool SetAppearance( int index, AppearanceBase value )
        {
            int appearancePropertyCount = this.AppearancePropertyCount;

            if ( index < 0 || index >= appearancePropertyCount )
                return false;

            this.CreateAppearanceHolderArray( appearancePropertyCount );

            if ( this.appearanceHolder[ index ] == null )
            {
                this.appearanceHolder[ index ] = new AppearanceHolder();
                this.appearanceHolder[ index ].SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
            }
			else
            {
                // The handler is taken off an existing holder and hooked again, so it is attached
                // exactly once and changes of the appearance set here are still reported.
                this.appearanceHolder[ index ].SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                this.appearanceHolder[ index ].SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
            }

            this.SetCollection( this.appearanceHolder[ index ] );

            // This is a reference comparison, so setting an equal but distinct appearance object
            // still counts as a change.
            if ( value != this.appearanceHolder[ index ].Appearance )
            {
                this.appearanceHolder[ index ].Appearance = value;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Allocates once with the given length; later calls with another count keep the existing
        /// array.
        /// </summary>
        internal void CreateAppearanceHolderArray( int propertyCount )
        {
            if ( this.appearanceHolder == null )
                this.appearanceHolder = new AppearanceHolder[ propertyCount ];
        }

        /// <summary>
        /// Has no side effects: a missing array, a missing slot or a holder without an appearance
        /// all give false.
        /// </summary>
        internal bool GetHasAppearance( int index )
        {
            int appearancePropertyCount = this.AppearancePropertyCount;

            if ( index < 0 || index >= appearancePropertyCount )
                return false;

            if ( this.appearanceHolder != null &&
                 null != this.appearanceHolder[ index ] &&
                 this.appearanceHolder[ index ].HasAppearance == true )
                return true;

            return false;
        }

        internal bool GetShouldSerializeAppearance( int index )
        {
            int appearancePropertyCount = this.AppearancePropertyCount;

            if ( index < 0 || index >= appearancePropertyCount )
                return false;

            // The GetHasAppearance check guarantees the array and slot are non-null before the
            // holder is dereferenced.
            if ( this.GetHasAppearance( index ) == true )
                return this.appearanceHolder[ index ].ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Out-of-range indexes are ignored. A slot that would not serialize is neither reset nor
        /// announced.
        /// </summary>
        internal void ResetAppearance( int index )
        {
            int appearancePropertyCount = this.AppearancePropertyCount;

            if ( index < 0 || index >= appearancePropertyCount )
                return;

            if ( this.GetShouldSerializeAppearance( index ) == true )
            {
                this.appearanceHolder[ index ].Reset();

                PropertyIds propID = 0;
                // Maps the slot index back to the property id that its public property reports; an
                // index with no matching case leaves propID at 0 and raises no notification.
                switch ( index )
                {
                    case CaptionButtonAppearances.BUTTON_APPEARANCE_INDEX:
                        propID = PropertyIds.Appearance;
                        break;
                    case CaptionButtonAppearances.BUTTON_HOTTRACK_APPEARANCE_INDEX:
                        propID = PropertyIds.HotTrackAppearance;
                        break;
                    case CaptionButtonAppearances.BUTTON_PRESSED_APPEARANCE_INDEX:
                        propID = PropertyIds.PressedAppearance;
                        break;
                }

                if ( 0 != propID )
                    this.NotifyPropChange( propID );
            }
        }

        /// <summary>
        /// Only fills a missing collection, and does nothing when the owner is null, for example
        /// after deserialization, which does not set one.
        /// </summary>
        private void SetCollection( AppearanceHolder appearanceHolder )
        {
            if ( appearanceHolder != null && appearanceHolder.Collection == null &&
                this.Owner != null )
                appearanceHolder.Collection = this.Owner.Appearances;
        }
        #endregion //Methods

        #region Private Methods
        /// <summary>
        /// For each non-null slot it unhooks the change handler first, so disposing the appearance
        /// raises no forwarded notification. It then disposes any appearance the holder has and
        /// clears the slot.
        /// </summary>
        internal void DisposeAppearances()
        {
            if ( this.appearanceHolder != null )
            {
                int appearancePropertyCount = this.AppearancePropertyCount;

                // The array was created with AppearancePropertyCount elements, so this loop stays
                // within its bounds.
                for ( int i = 0; i < appearancePropertyCount; i++ )
                {
                    AppearanceHolder holder = this.appearanceHolder[ i ];

                    if ( holder != null )
                    {
                        holder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

                        if ( holder.HasAppearance == true )
                            holder.Appearance.Dispose();

                        this.appearanceHolder[ i ] = null;
                    }
                }
            }
        }

        #endregion Private Methods

        #region Serialzation

        [SecurityPermission(SecurityAction.Demand,Flags=SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectDataHelper( info, context );
        }

        /// <summary>
        /// Writes each slot only when it would serialize. MenuId is always written, followed by the
        /// tag.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand,Flags=SecurityPermissionFlag.SerializationFormatter)]
        protected void GetObjectDataHelper(SerializationInfo info, StreamingContext context)
        {
            // GetShouldSerializeAppearance returning true ensures the array and slot exist before
            // the holder is read.
            if ( this.GetShouldSerializeAppearance( 0 ) == true )
                Utils.SerializeProperty( info, "Appearance", this.appearanceHolder[ 0 ] );

            if ( this.GetShouldSerializeAppearance( 1 ) == true )
                Utils.SerializeProperty( info, "HotTrackAppearance", this.appearanceHolder[ 1 ] );

            if ( this.GetShouldSerializeAppearance( 2 ) == true )
                Utils.SerializeProperty( info, "PressedAppearance", this.appearanceHolder[ 2 ] );

            Utils.SerializeProperty( info, "MenuId", this.menuId );

            this.SerializeTag(info);
        }

        /// <summary>
        /// Rebuilds the slots by entry name in whatever order the entries arrive. The owner and
        /// collection links are not restored here.
        /// </summary>
        protected CaptionButtonAppearances(SerializationInfo info, StreamingContext context)
        {
            // This virtual call runs inside the constructor, so an override sees a derived object
            // whose own constructor has not run yet.
            int appearancePropertyCount = this.AppearancePropertyCount;
			SerializationInfoEnumerator serEnum = info.GetEnumerator();

			while( serEnum.MoveNext() )
			{
				SerializationEntry entry = serEnum.Current;

				switch (entry.Name)
				{
					case "Appearance":
                        // Allocates the array only when an appearance entry is present; an object
                        // saved with no appearances keeps a null array.
                        this.CreateAppearanceHolderArray( appearancePropertyCount );
                        this.appearanceHolder[ 0 ] = (AppearanceHolder) Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "HotTrackAppearance":
                        this.CreateAppearanceHolderArray( appearancePropertyCount );
                        this.appearanceHolder[ 1 ] = (AppearanceHolder) Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "PressedAppearance":
                        this.CreateAppearanceHolderArray( appearancePropertyCount );
                        this.appearanceHolder[ 2 ] = (AppearanceHolder) Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
                    case "MenuId":
                        // Zero is the default passed to DeserializeProperty.
                        this.menuId = (SystemButtonId)Utils.DeserializeProperty( entry, typeof( SystemButtonId ), (SystemButtonId)0 );
                        break;
					
					default:
						// Any entry name not listed above is ignored unless it is the tag entry.
						if ( entry.Name == CaptionButtonAppearances.TagSerializationName )
							this.DeserializeTag(entry);
						break;
				}
			}
        }


        #endregion ...Serialzation
    }


    #region ResolveCaptionButtonPhase struct

    // Since we may need to formulate different appearances for the
    // caption buttons that will include different states (i.e. hottrack,
    // pressed, ...), created a struct to help with that.
    //
    internal struct ResolveCaptionButtonAppearancePhaseInfo
    {
        /// <summary>
        /// Begins as Initial and changes only through SetPhase. Since this is a struct, SetPhase
        /// changes only the copy it is called on.
        /// </summary>
        private CaptionButtonAppearanceResolutionPhase phase;
        private UIRole uiRole, ownerUIRole;
        private bool drawAsActive, drawAsPressed;
        
        /// <summary>
        /// Set by the full constructor; FromResolveAppearancePhaseInfo always passes false.
        /// </summary>
        private bool isActiveTool;
        
        // Keep track of the button style.
        //
        private UIElementButtonStyle buttonStyle;

        private bool isMaximizedMdiChild;

        private SystemButtonId menuId;

        internal ResolveCaptionButtonAppearancePhaseInfo( 
            UIRole uiRole, UIRole ownerUIRole,
            bool drawAsActive, bool drawAsPressed, 
            bool isActiveTool,  bool isMaximizedMdiChild,
            SystemButtonId menuId, UIElementButtonStyle buttonStyle )
        {
            this.phase = CaptionButtonAppearanceResolutionPhase.Initial;
            this.drawAsActive = drawAsActive;
            this.drawAsPressed = drawAsPressed;
            this.uiRole = uiRole;
            this.ownerUIRole = ownerUIRole;

            this.isActiveTool = isActiveTool;

            this.isMaximizedMdiChild = isMaximizedMdiChild;

            this.menuId = menuId;
            this.buttonStyle = buttonStyle;
        }

        /// <summary>
        /// Copies roles and draw flags from the tool's phase info, sets isActiveTool to false, and
        /// converts the tool phase by its numeric value, so the two phase enums must keep matching
        /// values.
        /// </summary>
        internal static ResolveCaptionButtonAppearancePhaseInfo FromResolveAppearancePhaseInfo( 
            ToolBase.ResolveAppearancePhaseInfo phaseInfo, 
            bool isMaximizedMdiChild,
            SystemButtonId menuID, UIElementButtonStyle buttonStyle)
        {
            ResolveCaptionButtonAppearancePhaseInfo resultsInfo = 
                new ResolveCaptionButtonAppearancePhaseInfo( phaseInfo.UIRole, phaseInfo.OwnerUIRole, 
                    phaseInfo.DrawAsActive, phaseInfo.DrawAsPressed,
                    false, isMaximizedMdiChild,
                    menuID, buttonStyle );
        
            // The constructor always starts at Initial, so the converted phase has to be applied
            // afterwards.
            resultsInfo.SetPhase( (CaptionButtonAppearanceResolutionPhase)phaseInfo.Phase );
            return resultsInfo;
        }

        internal void SetPhase( CaptionButtonAppearanceResolutionPhase phase )
        {
            this.phase = phase;
        }

        /// <summary>
        /// Read-only accessors; a caller can change only the phase, and only through SetPhase.
        /// </summary>
        public CaptionButtonAppearanceResolutionPhase Phase { get { return this.phase; } }
		public UIRole UIRole { get { return this.uiRole; } }
        public UIRole OwnerUIRole { get { return this.ownerUIRole; } }
        public bool DrawAsActive { get { return this.drawAsActive; } }
        public bool DrawAsPressed { get { return this.drawAsPressed; } }
        public bool IsActiveTool { get { return this.isActiveTool; } }
        public bool IsMaximizedMdiChild { get { return this.isMaximizedMdiChild; } }
        public SystemButtonId MenuId { get { return this.menuId; } }
        public UIElementButtonStyle ButtonStyle { get { return this.buttonStyle; } }
    }
#endregion Phase Info
}
