using Infragistics.Win;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The UltraNavigationBarLocationSettings object manages settings for a single <see cref="UltraNavigationBarLocation"/>.
	/// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	[ Serializable() ]
    [LocalizedDescriptionAttribute("UltraNavigationBarLocationSettings_ClassDescription")]
	public class UltraNavigationBarLocationSettings : UltraNavigationBarButtonAppearances, ISerializable
	{
		#region Private Vars

		/// <summary>
		/// Zero is the default and means no maximum is applied; serialization and reset both treat
		/// zero as unset.
		/// </summary>
		private int maximumTextButtonWidth;

		// maximumDropDownItems
		internal const int defaultMaximumDropDownItems = -1;					
		/// <summary>
		/// Starts at -1, the lowest legal value, which serialization treats as "not set".
		/// </summary>
		private int maximumDropDownItems = UltraNavigationBarLocationSettings.defaultMaximumDropDownItems;
    
		// TextButtonDisplayStyle
		private TextButtonDisplayStyle textButtonDisplayStyle;

        private DropDownButtonVisible dropDownButtonVisible;

		// Values to enable us to access an appearance holder
		// via an enum value rather than an index. These
		// values correspond to what is returned by
		// the AppearancePropertyCount property of the base class and then
		// the index of the particular appearance within this
		// class itself. We need this logic because:
		// 1) we want the property ordering to be alphabetical in design time ( so we can't base
		//    or derived class enums).
		// 2) we want to be able to reserve memory in the 
		//    AppearanceHolder array for all groups and not just
		//    the group that is instantiated (this is what
		//    the AppearancePropertyCount override does)
		private const int ACTIVEAPPEARANCE_INDEX = 0;
		/// <summary>
		/// Offsets are added to the base count, so with a base count of 4 the active, selected and
		/// drop-down list appearances sit at 4, 5 and 6.
		/// </summary>
		private const int SELECTEDAPPEARANCE_INDEX = 1;	
		/// <summary>
		/// Changing these offsets alters slot positions, so they must stay below
		/// MY_APPEARANCE_PROPERTY_COUNT.
		/// </summary>
		private const int LOCATIONSDROPDOWNLISTAPPEARANCE_INDEX = 2;
	
		// This number just indicates the number of additional properties we will be adding
		private const int MY_APPEARANCE_PROPERTY_COUNT = 3;		
		
		#endregion

		#region Constructor

		/// <summary>
		/// The owner receives every change notification and metrics dirtying, so it must not be
		/// null when those setters run.
		/// </summary>
		internal UltraNavigationBarLocationSettings(UltraWinNavigationBar.ISubObjectOwner owner)
			: base(owner)
		{
	
		}

		#endregion

		#region Appearance Properties
	
		/// <summary>
		/// Returns or sets the Appearance object used to customize the ActiveAppearance of the parent UltraNavigationBar
		/// or UltraNavigationBarLocation element.
		/// </summary>
		[LocalizedDescription("UltraNavigationBarLocationSettings_P_ActiveAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ActiveAppearance
		{
			get 
			{
				// The base count, not this class's override, is used so these slots sit after
				// every slot the base class owns.
				int index = base.AppearancePropertyCount;

				// Use our derived class's enums to specify the appearance we want to get. This is
				// required so the static resolution methods can use the correct info to resolve
				// the merged settings.
				return this.GetAppearance( index + UltraNavigationBarLocationSettings.ACTIVEAPPEARANCE_INDEX );
			}
			set 
			{
				int index = base.AppearancePropertyCount;

				// Use our derived class's enums to specify the appearance we want to get. This is
				// required so the static resolution methods can use the correct info to resolve
				// the merged settings.
				bool changed = this.SetAppearance( index + UltraNavigationBarLocationSettings.ACTIVEAPPEARANCE_INDEX, value );

				// Notify only on a real change, so assigning the same appearance again does not
				// trigger a repaint.
				if ( changed )
				{
					this.NotifyPropChange( NavigationBarPropertyIds.ActiveAppearance );
				}
				
			}
		}

		/// <summary>
		/// Indicates if the ActiveAppearance property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]		
		protected bool ShouldSerializeActiveAppearance()
		{
			// The same index math is used in every accessor; if one differs, get, set, reset and
			// serialization fall out of step.
			int index = base.AppearancePropertyCount;
			index += UltraNavigationBarLocationSettings.ACTIVEAPPEARANCE_INDEX;

			bool shouldSerializeAppearance =this.GetShouldSerializeAppearance( index );

			return shouldSerializeAppearance;
		}

		/// <summary>
		/// Indicates if the HasActiveAppearance property is set.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]		
		public bool HasActiveAppearance 
		{
			get
			{
				int index = base.AppearancePropertyCount;
				index += UltraNavigationBarLocationSettings.ACTIVEAPPEARANCE_INDEX;

				bool hasAppearance =this.GetHasAppearance( index );

				return hasAppearance;
			}
		}
		/// <summary>
		/// Resets ActiveAppearance  back to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]		
		public void ResetActiveAppearance()
		{
			int index = base.AppearancePropertyCount;
			index += UltraNavigationBarLocationSettings.ACTIVEAPPEARANCE_INDEX;
			
			this.ResetAppearance( index );
		}

		/// <summary>
		/// Returns or sets the Appearance object used to customize the SelectedAppearance of the parent UltraNavigationBar
		/// or UltraNavigationBarLocation element.
		/// </summary>
		[ LocalizedDescription("UltraNavigationBarLocationSettings_P_SelectedAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase SelectedAppearance
		{
			get 
			{
				int index = base.AppearancePropertyCount;

				// Use our derived class's enums to specify the appearance we want to get. This is
				// required so the static resolution methods can use the correct info to resolve
				// the merged settings.
				return this.GetAppearance( index + UltraNavigationBarLocationSettings.SELECTEDAPPEARANCE_INDEX );
			}
			set 
			{
				int index = base.AppearancePropertyCount;

				// Use our derived class's enums to specify the appearance we want to get. This is
				// required so the static resolution methods can use the correct info to resolve
				// the merged settings.
				bool changed = this.SetAppearance( index + UltraNavigationBarLocationSettings.SELECTEDAPPEARANCE_INDEX, value );

				if ( changed )
				{
					this.NotifyPropChange( NavigationBarPropertyIds.SelectedAppearance );
				}
				
			}
		}

		/// <summary>
		/// Indicates if the SelectedAppearance property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]		
		protected bool ShouldSerializeSelectedAppearance()
		{
			int index = base.AppearancePropertyCount;
			index += UltraNavigationBarLocationSettings.SELECTEDAPPEARANCE_INDEX;

			bool shouldSerializeAppearance =this.GetShouldSerializeAppearance( index );

			return shouldSerializeAppearance;
		}

		/// <summary>
		/// Indicates if the HasSelectedAppearance property is set.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]		
		public bool HasSelectedAppearance 
		{
			get
			{
				int index = base.AppearancePropertyCount;
				index += UltraNavigationBarLocationSettings.SELECTEDAPPEARANCE_INDEX;

				bool hasAppearance =this.GetHasAppearance( index );

				return hasAppearance;
			}
		}
		/// <summary>
		/// Resets SelectedAppearance  back to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]		
		public void ResetSelectedAppearance()
		{
			int index = base.AppearancePropertyCount;
			index += UltraNavigationBarLocationSettings.SELECTEDAPPEARANCE_INDEX;
			
			this.ResetAppearance( index );
		}

		/// <summary>
		/// Returns or sets the Appearance object used to customize the LocationsDropDownListAppearance of the parent UltraNavigationBar
		/// or UltraNavigationBarLocation element.
		/// </summary>
		[ LocalizedDescription("UltraNavigationBarLocationSettings_P_LocationsDropDownListAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase LocationsDropDownListAppearance
		{
			get 
			{
				int index = base.AppearancePropertyCount;

				// Use our derived class's enums to specify the appearance we want to get. This is
				// required so the static resolution methods can use the correct info to resolve
				// the merged settings.
				return this.GetAppearance( index + UltraNavigationBarLocationSettings.LOCATIONSDROPDOWNLISTAPPEARANCE_INDEX );
			}
			set 
			{
				int index = base.AppearancePropertyCount;

				// Use our derived class's enums to specify the appearance we want to get. This is
				// required so the static resolution methods can use the correct info to resolve
				// the merged settings.
				bool changed = this.SetAppearance( index + UltraNavigationBarLocationSettings.LOCATIONSDROPDOWNLISTAPPEARANCE_INDEX, value );

				if ( changed )
				{
					this.NotifyPropChange( NavigationBarPropertyIds.LocationsDropDownListAppearance );
				}
				
			}
		}

		/// <summary>
		/// Indicates if the LocationsDropDownListAppearance property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]		
		protected bool ShouldSerializeLocationsDropDownListAppearance()
		{
			int index = base.AppearancePropertyCount;
			index += UltraNavigationBarLocationSettings.LOCATIONSDROPDOWNLISTAPPEARANCE_INDEX;

			bool shouldSerializeAppearance =this.GetShouldSerializeAppearance( index );

			return shouldSerializeAppearance;
		}

		/// <summary>
		/// Indicates if the HasLocationsDropDownListAppearance property is set.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]		
		public bool HasLocationsDropDownListAppearance 
		{
			get
			{
				int index = base.AppearancePropertyCount;
				index += UltraNavigationBarLocationSettings.LOCATIONSDROPDOWNLISTAPPEARANCE_INDEX;

				bool hasAppearance =this.GetHasAppearance( index );

				return hasAppearance;
			}
		}
		/// <summary>
		/// Resets LocationsDropDownListAppearance  back to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]		
		public void ResetLocationsDropDownListAppearance()
		{
			int index = base.AppearancePropertyCount;
			index += UltraNavigationBarLocationSettings.LOCATIONSDROPDOWNLISTAPPEARANCE_INDEX;
			
			this.ResetAppearance( index );
		}

		#endregion Appearance Properties

		#region Overides to base Appearance collection, property

        // Overrode AppearancePropertyCount to allow derived
        // classes to reserve space in the AppearanceHolder array
		internal protected override int AppearancePropertyCount
		{
            get
            {
                return base.AppearancePropertyCount + UltraNavigationBarLocationSettings.MY_APPEARANCE_PROPERTY_COUNT;
            }
		}

        #endregion Overides to base Appearance collection, property

		#region MaximumTextButtonWidth

		/// <summary>
		/// Gets/sets the maximum width for the 
		/// text of the buttons in a size constrained location.
		/// </summary>
		[ LocalizedDescription("UltraNavigationBarLocationSettings_P_MaximumTextButtonWidth")]
		[ LocalizedCategory("LC_Behavior")]
		public int MaximumTextButtonWidth
		{
			get
			{
				return this.maximumTextButtonWidth;
			}

			set
			{
				// The equality check comes before the range check, so setting the current value
				// never throws, even if it is negative.
				if ( value != this.maximumTextButtonWidth )
				{
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( );

					this.maximumTextButtonWidth = value; 

					// Cached button metrics depend on this width, so they are marked dirty before
					// listeners are told of the change.
					UltraWinNavigationBar.ISubObjectOwner subObjectOwner = this.Owner;
					subObjectOwner.DirtyLocationTextButtonMetrics();

					this.NotifyPropChange( NavigationBarPropertyIds.MaximumTextButtonWidth );
				}
			}
		}

		///<summary>
		/// Indicates if the property should be serialized.
		///</summary>
		/// <remarks><p class="body">This method returns true if the <see cref="MaximumTextButtonWidth"/> property value has changed from the default value.</p></remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]		
		protected bool ShouldSerializeMaximumTextButtonWidth()
		{
			// Zero is the default; negatives are rejected in the setter, so this is the same as
			// "not default".
			return this.maximumTextButtonWidth > 0;
		}

		///<summary>
		/// Resets MaximumTextButtonWidth to its default value.
		///</summary>
		/// <remarks><p class="body">Calling this method sets the value of the <see cref="MaximumTextButtonWidth"/> property to the default value.</p></remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]		
		public void ResetMaximumTextButtonWidth()
		{
			// Goes through the setter, so reset also dirties metrics and raises the change.
			this.MaximumTextButtonWidth = 0;
		}
		#endregion MaximumTextButtonWidth

		#region MaximumDropDownItems

		/// <summary>
		/// Gets/sets the maximum number of items to display in size constrained location.
		/// </summary>
		[ LocalizedDescription("UltraNavigationBarLocationSettings_P_MaximumDropDownItems")]
		[ LocalizedCategory("LC_Behavior")]
		public int MaximumDropDownItems
		{
			get
			{
				return this.maximumDropDownItems;
			}

			set
			{
				if ( value != this.maximumDropDownItems )
				{
					// -1 is the lowest value allowed; 0 and above are explicit limits and -1 means
					// the default.
					if ( value < defaultMaximumDropDownItems )
						throw new System.ArgumentOutOfRangeException( "value", SR.GetString("UltraNavigationBarLocationSettings_Exception_MaximumDropDownItems") );

					this.maximumDropDownItems = value;
					
					this.NotifyPropChange( NavigationBarPropertyIds.MaximumDropDownItems );
				}
			}
		}

		///<summary>
		/// Indicates if the property should be serialized.
		///</summary>
		/// <remarks><p class="body">This method returns true if the <see cref="MaximumDropDownItems"/> property value has changed from the default value.</p></remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]		
		protected bool ShouldSerializeMaximumDropDownItems()
		{
			// Any value above -1 counts as set, so even 0 is persisted.
			return this.maximumDropDownItems	> UltraNavigationBarLocationSettings.defaultMaximumDropDownItems;
		}

		///<summary>
		/// Resets MaximumDropDownItems to its default value.
		///</summary>
		/// <remarks><p class="body">Calling this method sets the value of the <see cref="MaximumDropDownItems"/> property to the default value.</p></remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]		
		public void ResetMaximumDropDownItems()
		{
			this.MaximumDropDownItems = UltraNavigationBarLocationSettings.defaultMaximumDropDownItems;
		}

		#endregion MaximumDropDownItems

		#region TextButtonDisplayStyle

		/// <summary>
		/// Gets/sets the <see cref="Win.Misc.TextButtonDisplayStyle"/> indicating if and how the parent location's text should be displayed as a button.
		/// </summary>
		[LocalizedDescription("UltraNavigationBarLocationSettings_P_TextButtonDisplayStyle")]
		[LocalizedCategory("LC_Behavior")]
		public TextButtonDisplayStyle TextButtonDisplayStyle
		{
			get
			{
				return this.textButtonDisplayStyle;
			}
			set
			{
				if (value != this.textButtonDisplayStyle)
				{
					this.textButtonDisplayStyle = value;

					this.NotifyPropChange(NavigationBarPropertyIds.TextButtonDisplayStyle);
				}
			}
		}

        ///<summary>
        /// Indicates if the property should be serialized.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeTextButtonDisplayStyle()
        {
            return this.textButtonDisplayStyle != TextButtonDisplayStyle.Default;
        }

        ///<summary>
        /// Resets TextButtonDisplayStyle to its default value.
        ///</summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTextButtonDisplayStyle()
        {
            this.TextButtonDisplayStyle = TextButtonDisplayStyle.Default;
        }

        #endregion //TextButtonDisplayStyle

        #region DropDownButtonVisible

        /// <summary>
        /// Gets or sets a value indicating whether the drop down button for the text button will be displayed.
        /// </summary>
        [LocalizedDescription("UltraNavigationBarLocationSettings_P_DropDownButtonVisible")]
        [LocalizedCategory("LC_Behavior")]
        public DropDownButtonVisible DropDownButtonVisible
        {
            get
            {
                // A root owner always reports Always, whatever is stored in the field.
                if (this.Owner is UltraNavigationBarRootLocation)
                    return DropDownButtonVisible.Always;

                return this.dropDownButtonVisible;
            }
            set
            {
                if (value != this.dropDownButtonVisible)
                {
                    // A root owner accepts only Always, so resetting to Default on a root throws
                    // unless the stored value is already Default.
                    if (this.Owner is UltraNavigationBarRootLocation &&
                        value != DropDownButtonVisible.Always)
                    {
                        throw new NotSupportedException(SR.GetString("UltraNavigationBarRootLocation_Exception_CannotSetDropDownButtonVisible"));
                    }

                    this.dropDownButtonVisible = value;

                    this.NotifyPropChange(NavigationBarPropertyIds.DropDownButtonVisible);
                }
            }
        }

        /// <summary>
        /// Determines if the property is to be serialized
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeDropDownButtonVisible()
        {
            return this.dropDownButtonVisible != DropDownButtonVisible.Default;
        }

        /// <summary>
        /// Resets the DropDownButtonVisible property to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDropDownButtonVisible()
        {
            this.DropDownButtonVisible = DropDownButtonVisible.Default;
        }

        #endregion DropDownButtonVisible

        #region OnSubObjectPropChanged

		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			base.OnSubObjectPropChanged( propChange );

			// Determine if the prop change comes from one of our appearance holders
			NavigationBarPropertyIds id = NavigationBarPropertyIds.Undefined;

			// The slot indexes are rebuilt the same way the accessors build them, so a change can
			// be matched to its appearance.
			int index = base.AppearancePropertyCount;
			int activeIndex		= index + UltraNavigationBarLocationSettings.ACTIVEAPPEARANCE_INDEX;
			int selectedIndex   = index + UltraNavigationBarLocationSettings.SELECTEDAPPEARANCE_INDEX;
			int locationsIndex  = index + UltraNavigationBarLocationSettings.LOCATIONSDROPDOWNLISTAPPEARANCE_INDEX;
	
			// The holder array is created lazily, so it may still be null when no appearance has
			// been set.
			if ( this.appearanceHolder != null )
			{
                // Checks run in order and stop at the first slot whose root appearance raised the
                // change.
                if (this.appearanceHolder[activeIndex] != null &&
                    propChange.Source == this.appearanceHolder[activeIndex].RootAppearance)
                    id = NavigationBarPropertyIds.ActiveAppearance;
                else
                    if (this.appearanceHolder[selectedIndex] != null &&
                        propChange.Source == this.appearanceHolder[selectedIndex].RootAppearance)
                        id = NavigationBarPropertyIds.SelectedAppearance;
                    else
                        if (this.appearanceHolder[locationsIndex] != null &&
                            propChange.Source == this.appearanceHolder[locationsIndex].RootAppearance)
                            id = NavigationBarPropertyIds.LocationsDropDownListAppearance;
			}		
		
			// Changes that did not come from these three slots were already passed on by the base
			// call above.
			if ( id != NavigationBarPropertyIds.Undefined )
				this.NotifyPropChange( id, propChange );
		}

		#endregion OnSubObjectPropChanged

		#region OnDispose

		protected override void OnDispose()
		{
			// This will cleanup the Appearance collection
			//
			base.OnDispose();
		}

		#endregion OnDispose

		#region ShouldSerialize

		/// <summary>
		/// Indicates if any of the properties need serialization
		/// </summary>
		public virtual bool ShouldSerialize()
		{
			// The Tag is checked last, and only when nothing else needs saving.
			if (!this.ShouldSerializeHelper()
				&& !this.ShouldSerializeActiveAppearance()
				&& !this.ShouldSerializeSelectedAppearance()
				&& !this.ShouldSerializeLocationsDropDownListAppearance()
				&& !this.ShouldSerializeMaximumDropDownItems()
				&& !this.ShouldSerializeMaximumTextButtonWidth()
				&& !ShouldSerializeDropDownButtonVisible()
				&& !ShouldSerializeTextButtonDisplayStyle() )
				return ShouldSerializeTag();
			else
				return true;
		}

		#endregion ShouldSerialize

		#region Reset

		/// <summary>
		/// Reset the properties
		/// </summary>
		public virtual void Reset()
		{
			// Base appearances are reset first; the rest follows, and DropDownButtonVisible may
			// throw on a root owner.
			this.ResetHelper();

			this.ResetActiveAppearance();
			this.ResetSelectedAppearance();
			this.ResetLocationsDropDownListAppearance();
			this.ResetMaximumDropDownItems();
			this.ResetMaximumTextButtonWidth();
			this.ResetTag();
            this.ResetDropDownButtonVisible();
			this.ResetTextButtonDisplayStyle();	
		}

		#endregion Reset

		#region Implementation of ISerializable

		[ SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base count sets the slot positions; it must match the one used by the
			// deserializing constructor.
			int index = base.AppearancePropertyCount;

			int activeIndex		= index + UltraNavigationBarLocationSettings.ACTIVEAPPEARANCE_INDEX;
			int selectedIndex   = index + UltraNavigationBarLocationSettings.SELECTEDAPPEARANCE_INDEX;
			int locationsIndex  = index + UltraNavigationBarLocationSettings.LOCATIONSDROPDOWNLISTAPPEARANCE_INDEX;
	
			if ( this.ShouldSerializeActiveAppearance() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ActiveAppearance", appearanceHolder[activeIndex] );

			if ( this.ShouldSerializeSelectedAppearance() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "SelectedAppearance", appearanceHolder[selectedIndex] );

			if ( this.ShouldSerializeLocationsDropDownListAppearance() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "LocationsDropDownListAppearance", appearanceHolder[locationsIndex] );

			if ( this.ShouldSerializeMaximumTextButtonWidth() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MaximumTextButtonWidth", this.MaximumTextButtonWidth );

			if ( this.ShouldSerializeMaximumDropDownItems() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MaximumDropDownItems", this.MaximumDropDownItems );

			if ( this.ShouldSerializeTextButtonDisplayStyle() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "TextButtonDisplayStyle", this.TextButtonDisplayStyle );

			if ( this.ShouldSerializeDropDownButtonVisible() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "DropDownButtonVisible", this.DropDownButtonVisible );

			// SerializeTag will check wether we should serialize the Tag
			this.SerializeTag( info );
		}

		/// <summary>
		/// Constructor called by the .net serialization engine.
		/// </summary>
		protected UltraNavigationBarLocationSettings(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The array is sized with this class's full count so the three extra slots fit; slot
			// positions use the base count.
			int index = this.AppearancePropertyCount;
			int baseIndex = base.AppearancePropertyCount;
			int activeIndex		= baseIndex + UltraNavigationBarLocationSettings.ACTIVEAPPEARANCE_INDEX;
			int selectedIndex   = baseIndex + UltraNavigationBarLocationSettings.SELECTEDAPPEARANCE_INDEX;
			int locationsIndex  = baseIndex + UltraNavigationBarLocationSettings.LOCATIONSDROPDOWNLISTAPPEARANCE_INDEX;
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name ) 
				{
					case "ActiveAppearance":
						// Called for each appearance entry; this relies on repeat calls keeping
						// holders that were already read.
						this.CreateAppearanceHolderArray( index );
						this.appearanceHolder[ activeIndex ] = 
							(AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;

					case "SelectedAppearance":
						this.CreateAppearanceHolderArray( index );
						this.appearanceHolder[ selectedIndex ] = 
							(AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;

					case "LocationsDropDownListAppearance":
						this.CreateAppearanceHolderArray( index );
						this.appearanceHolder[ locationsIndex ] = 
							(AppearanceHolder)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;

					case "MaximumTextButtonWidth":
						// Fields are written directly, so setter range checks, metric dirtying and
						// notifications are all skipped while deserializing.
						this.maximumTextButtonWidth = 
							(int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( int ), this.maximumTextButtonWidth );
						break;

					case "MaximumDropDownItems":
						this.maximumDropDownItems = 
							(int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( int ), this.maximumDropDownItems );
						break;

					case "TextButtonDisplayStyle":
						this.textButtonDisplayStyle = (TextButtonDisplayStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(TextButtonDisplayStyle), this.textButtonDisplayStyle);
						break;
					
                    case "DropDownButtonVisible":
                        // The root-only restriction is bypassed here, though the getter still
                        // reports Always for a root owner.
                        this.dropDownButtonVisible = (DropDownButtonVisible)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(DropDownButtonVisible), this.dropDownButtonVisible);
                        break;

					case TagSerializationName:
						this.DeserializeTag( entry );
						break;
				}
			}

		}

		#endregion Implementation of ISerializable
	}
}
