namespace Infragistics.Win.UltraWinListView
{
    using System;
    using System.ComponentModel;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Shared.Serialization;
	using System.Runtime.Serialization;
	using System.Security.Permissions;

    /// <summary>
    /// Used to store properties for the Tiles view style of <see cref="UltraListView"/>. 
    /// </summary>
    [Serializable()]
	public class UltraListViewTilesSettings : UltraListViewIconicViewSettingsBase, ISerializable , System.Runtime.Serialization.IDeserializationCallback
	{
		/// <summary>
		/// Holds the default value for <see cref="SubItemsVisibleByDefault"/>.
		/// </summary>
		internal static readonly bool defaultSubItemsVisibleByDefault = false;

		#region Private Vars

		private AppearanceHolder	subItemAppearanceHolder		= null;
		private string				nullText					= String.Empty;
		private bool				subItemsVisibleByDefault	= defaultSubItemsVisibleByDefault;

		#endregion Private Vars

		#region Properties		        

			#region NullText

		/// <summary>
		/// The text that will appear in place of the <see cref="UltraListViewItem.Text"/>
		/// of <see cref="UltraListViewItem"/> instances whose Text is null (Nothing in Visual Basic).
		/// </summary>
		[LocalizedDescription("UltraListViewTilesSettings_P_NullText")]
		[LocalizedCategory("LC_Behavior")]
		[Localizable(true)]
		public string NullText
		{
			get 
			{
				// The setter accepts null, so the getter turns it into an empty string; callers
				// never get null back.
				if (this.nullText == null)
					this.nullText = string.Empty;

				return this.nullText;
			}
			set
			{
				if (value != this.nullText)
				{
					this.nullText = value;
					this.NotifyPropChange( PropertyIds.NullText );
				}
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeNullText()
		{
			// Null and empty text both count as the default, so neither one is serialized.
			return this.nullText != null && this.nullText.Length > 0;
		}
    
		/// <summary>
		/// Resets the <see cref="NullText"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNullText()
		{
			this.NullText = string.Empty;
		}

		#endregion //NullText	
    		#region SubItemAppearance


		/// <summary>
		/// Gets or sets the appearance to be used subitem text.
		/// </summary>
		[LocalizedDescription("UltraListViewTilesSettings_P_SubItemAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase SubItemAppearance
		{
			get
			{
				// The holder is made lazily on first access and hooked to the change handler, so
				// appearance edits come back through OnSubObjectPropChanged.
				if (null == this.subItemAppearanceHolder)
				{
					this.subItemAppearanceHolder = new AppearanceHolder();
					this.subItemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The appearance collection is attached once a control is known. A settings object
				// built without a control gets it on a later access after a control is present.
				if (this.subItemAppearanceHolder.Collection == null && this.Control != null)
					this.subItemAppearanceHolder.Collection = this.Control.Appearances;

				return this.subItemAppearanceHolder.Appearance;
			}
			set
			{
				if (null == this.subItemAppearanceHolder)
				{
					this.subItemAppearanceHolder = new AppearanceHolder();
					this.subItemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if (this.subItemAppearanceHolder.Collection == null && this.Control != null)
					this.subItemAppearanceHolder.Collection = this.Control.Appearances;

				// Reference comparison: assigning the same appearance object again raises no
				// notice.
				if (value != this.subItemAppearanceHolder.Appearance)
				{
					this.subItemAppearanceHolder.Appearance = value;
					
					this.NotifyPropChange( PropertyIds.SubItemAppearance );
				}
			}
		}

		/// <summary>
		/// Indicates whether this instance contains an appearance instance.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasSubItemAppearance
		{
			get
			{
				// Reading HasSubItemAppearance never creates the holder, unlike reading
				// SubItemAppearance.
				return null != this.subItemAppearanceHolder ? this.subItemAppearanceHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSubItemAppearance()
        {
			if (this.HasSubItemAppearance)
				return ( this.subItemAppearanceHolder.ShouldSerialize() );

			return false;
        }

		/// <summary>
		/// Resets the <see cref="SubItemAppearance"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSubItemAppearance()
		{
			// Without a holder there is nothing to reset, and no notice is raised.
			if (this.HasSubItemAppearance)
			{
				this.subItemAppearanceHolder.Reset();

				// Since we don't believe we can restore the AppearanceHolder to its initial state without not constructing
				// a new instance, we should just fire the property change from here since a lot of the Reset methods of our 
				// class don't do anything in some cases anyway.
				this.NotifyPropChange(PropertyIds.SubItemAppearance);
			}
		}

		#endregion //SubItemAppearance
    	
		#region SubItemsVisibleByDefault

		/// <summary>
		/// If False, <see cref="UltraListView.Subitems"/> are dynamically displayed based on available area. (i.e. if there is only room to display one second-level line of <see cref="UltraListViewSubItem"/> text, only the first subitem is displayed.)
		/// </summary>
		[LocalizedDescription("UltraListViewTilesSettings_P_SubItemsVisibleByDefault")]
		[LocalizedCategory("LC_Behavior")]
		public bool SubItemsVisibleByDefault
		{
			get
			{
				return this.subItemsVisibleByDefault;
			}
			set
			{
				if ( value != this.subItemsVisibleByDefault )
				{
					this.subItemsVisibleByDefault = value;

					this.NotifyPropChange( PropertyIds.SubItemsVisibleByDefault );
				}
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSubItemsVisibleByDefault( )
		{
			return this.subItemsVisibleByDefault != defaultSubItemsVisibleByDefault;
		}

		/// <summary>
		/// Resets the <see cref="SubItemsVisibleByDefault"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSubItemsVisibleByDefault()
		{
			this.SubItemsVisibleByDefault = defaultSubItemsVisibleByDefault;
		}       
       
		#endregion //SubItemsVisibleByDefault

		#endregion Properties //Properties

		#region Methods

			#region Reset

		#region Reset

		/// <summary>
		/// Resets this instance
		/// </summary>
		/// <param name="includeBaseClassProperties">Specifies whether properties from 
		/// base classes should be reset as well</param>
		protected internal override void Reset( bool includeBaseClassProperties )
		{
			if ( includeBaseClassProperties )
				base.Reset();

			// NullText is not reset here, so it keeps its value across Reset.
			this.ResetSubItemAppearance( );
			
			this.ResetSubItemsVisibleByDefault( );
		}

		/// <summary>
		/// Resets this instance
		/// </summary>
        public override void Reset()
		{
			this.Reset( true );
		}

		#endregion //Reset

			#endregion //Reset	

		#region ShouldSerialize

		#region ShouldSerialize

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() ||
				this.ShouldSerializeNullText( ) ||
				this.ShouldSerializeSubItemAppearance( ) ||
				this.ShouldSerializeSubItemsVisibleByDefault( );
		}

		#endregion //ShouldSerialize
		#endregion //ShouldSerialize

		#region OnSubObjectPropChanged

		/// <summary>
		/// Invoked when a property belonging to a sub-object has been changed.
		/// </summary>
		/// <param name="propChange">Change notification structure</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Re-raise the Prop change with our own flag
			PropertyIds propId = PropertyIds.Unused;
			// A change coming from this object's own root appearance is re-raised as
			// SubItemAppearance, whatever its original id was.
			if (propChange.Source is AppearanceBase &&
				this.HasSubItemAppearance && 
				propChange.Source == this.subItemAppearanceHolder.RootAppearance )
			{
				propId = PropertyIds.SubItemAppearance;
			}
			else if (propChange.PropId is PropertyIds)
				propId = (PropertyIds)propChange.PropId;

			if (PropertyIds.Unused != propId)
				this.NotifyPropChange( propId, propChange );
            
			base.OnSubObjectPropChanged( propChange );
		}
		
		#endregion //OnSubObjectPropChanged

		#region GetObjectData

		#region GetObjectData

		[SecurityPermissionAttribute( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData( info, context );

			// The whole holder is serialized, not only the appearance.
			if ( this.ShouldSerializeSubItemAppearance( ) )
				Utils.SerializeProperty( info, "SubItemAppearance", this.subItemAppearanceHolder );

			if ( this.ShouldSerializeSubItemsVisibleByDefault() )
				Utils.SerializeProperty( info, "SubItemsVisibleByDefault", this.subItemsVisibleByDefault );

			if ( this.ShouldSerializeNullText() )
				Utils.SerializeProperty( info, "NullText", this.nullText );
		}

		#endregion GetObjectData

		#endregion //GetObjectData	

		#region Deserialization Constructor

		#region Deserialization Constructor

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">Streaming context</param>
		protected UltraListViewTilesSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Reset(false) runs before the fields are read. The holder is still null at this
			// point, so ResetSubItemAppearance does nothing.
			this.Reset( false );

			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "SubItemAppearance":
						// A deserialized holder has no event hook yet. The deserialization
						// callback below attaches the handler once the object graph is complete.
						this.subItemAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.subItemAppearanceHolder);
						break;

					case "SubItemsVisibleByDefault":
						this.subItemsVisibleByDefault = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.subItemsVisibleByDefault );
						break;

					case "NullText":
						this.nullText = (string)Utils.DeserializeProperty( entry, typeof(string), this.nullText );
						break;
				}
			}
		}

		#endregion Deserialization Constructor

		#endregion //Deserialization Constructor	

		#region IDeserializationCallback.OnDeserialization

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// The handler is attached only to a holder restored from the stream; one made later
			// through the getter is hooked there.
			if (this.subItemAppearanceHolder != null)
				this.subItemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			base.OnDeserialization(sender);
		}

		#endregion //IDeserializationCallback.OnDeserialization

		#region OnDispose

		/// <summary>
		/// Cleans up the object
		/// </summary>
		protected override void OnDispose()
		{
			// make sure this sub-object releases its reference to this 
			// object before we formally release our own.
			//
			if (this.subItemAppearanceHolder != null)
			{
				// The handler is detached before the reference is dropped, so the holder no longer
				// calls into a disposed object.
				this.subItemAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.subItemAppearanceHolder = null;
			}

			base.OnDispose();
		}

		#endregion //OnDispose

		#endregion //Methods

		#region Construction/Destruction

        /// <summary>
		/// Constructor. Initializes a new <see cref="UltraListViewTilesSettings"/> instance.
        /// </summary>
		public UltraListViewTilesSettings() : base()
		{
		}

		internal UltraListViewTilesSettings(UltraListView control) : base(control)
		{
		}

		#endregion //Construction/Destruction
}
}
