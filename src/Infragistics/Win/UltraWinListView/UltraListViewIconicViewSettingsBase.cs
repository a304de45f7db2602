namespace Infragistics.Win.UltraWinListView
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Shared.Serialization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    #endregion Using directives

    /// <summary>
    /// Base class definition for the <see cref="UltraListView"/> Iconic Views (e.g. Tiles, SmallIcons, LargeIcons, Thumbnails) settings objects.
	/// </summary>
    [Serializable()]
    public abstract class UltraListViewIconicViewSettingsBase : UltraListViewSettingsBase
    {

		#region Properties



			#region ItemSize

		/// <summary>
		/// Returns or sets the size of the items.
		/// </summary>
		[LocalizedDescription("UltraListViewIconicViewSettingsBase_P_ItemSize"),
		LocalizedCategory("LC_Behavior")]
		public Size ItemSize
		{
			get
			{ 
				return this.itemSize;
			}
			set
			{
				// Only a real change raises a notice, so assigning the same size again stays
				// silent and listeners do not redraw for nothing.
				if ( value != this.itemSize )
				{
					this.itemSize = value;

					this.NotifyPropChange( PropertyIds.ItemSize );
				}
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeItemSize( )
		{
					// Size.Empty (0,0) is the default, so any non-zero width or height, even 0 by
					// 10, gets persisted.
					return this.itemSize != Size.Empty;
		}

		/// <summary>
		/// Resets the <see cref="ItemSize"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItemSize()
		{
					this.ItemSize = Size.Empty;
		}

		#endregion //ItemSize	
    
			#region MaxLines

		/// <summary>
		/// Returns or sets the maximum number of lines the item text can span.
		/// </summary>
		[LocalizedDescription("UltraListViewIconicViewSettingsBase_P_MaxLines"),
		LocalizedCategory("LC_Behavior")]
		public int MaxLines
		{
			get
			{
				return this.maxLines;
			}
			set
			{
				// The value is not range-checked; any int is stored, including zero and negatives
				// other than the default of -1.
				if ( value != this.maxLines )
				{
					this.maxLines = value;

					this.NotifyPropChange( PropertyIds.MaxLines );
				}
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeMaxLines( )
		{
			// The default of -1 is the only value left out of the saved data; 0 is written like
			// any other count.
			return ( this.maxLines != defaultMaxLines );
		}

		/// <summary>
		/// Resets the <see cref="MaxLines"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaxLines()
		{
			this.MaxLines = defaultMaxLines;
		}

		#endregion //MaxLines	
    
			#region Spacing

		/// <summary>
		/// Returns or sets the space between ListViewItems (left-to-right, top-to-bottom).
		/// </summary>
		[LocalizedDescription("UltraListViewIconicViewSettingsBase_P_Spacing"),
		LocalizedCategory("LC_Behavior")]
		public Size Spacing
		{
			get
			{
				return this.spacing;
			}
			set
			{
				if ( value != this.spacing )
				{
					this.spacing = value;

					this.NotifyPropChange( PropertyIds.Spacing );
				}
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSpacing( )
		{
			// As with ItemSize, Size.Empty is the default, and a spacing of 0 by 0 is never
			// written out.
			return this.spacing != Size.Empty;
		}

		/// <summary>
		/// Resets the <see cref="Spacing"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpacing()
		{
			this.Spacing = Size.Empty;
		}
		#endregion //Spacing	

			#region TextAreaAlignment

		/// <summary>
		/// Specifies how the item text areas should be justified within their respective rectangle.
		/// </summary>
		[LocalizedDescription("UltraListViewIconicViewSettingsBase_P_TextAreaAlignment")]
		[LocalizedCategory("LC_Appearance")]
		public TextAreaAlignment TextAreaAlignment
		{
			get { return this.textAreaAlignment; }
			set
			{
				if (value != this.textAreaAlignment)
				{
					this.textAreaAlignment = value;
					this.NotifyPropChange(PropertyIds.TextAreaAlignment);
				}
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeTextAreaAlignment()
		{
			// The field has no initializer, so TextAreaAlignment.Default is assumed to be the
			// enum's zero value; otherwise a new instance would serialize this property at once.
			return this.textAreaAlignment != TextAreaAlignment.Default;
					
		}
    
		/// <summary>
		/// Resets the <see cref="TextAreaAlignment"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetTextAreaAlignment()
		{
			this.TextAreaAlignment = TextAreaAlignment.Default;
		}

		#endregion //TextAreaAlignment	
    
			#region Alignment

		/// <summary>
		/// Specifies how items should be positioned within their respective subareas and the position of subareas relative to the left and right sides of the layout area.
		/// </summary>
		[LocalizedDescription("UltraListViewIconicViewSettingsBase_P_Alignment")]
		[LocalizedCategory("LC_Behavior")]
		public ItemAlignment Alignment
		{
			get
			{
				return this.alignment;
			}
			set
			{
				if ( value != this.alignment )
				{
					this.alignment = value;

					this.NotifyPropChange( PropertyIds.Alignment );
				}
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAlignment( )
		{
			return this.alignment != defaultAlignment;
		}

		/// <summary>
		/// Resets the <see cref="Alignment"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAlignment()
		{
			this.Alignment = defaultAlignment;
		}

		#endregion //Alignment	

        #endregion //Properties	


		#region Methods




			#region Reset

		#region Reset

		/// <summary>
		/// Resets this instance
		/// </summary>
		/// <param name="includeBaseClassProperties">Specifies whether properties from 
		/// base classes should be reset as well</param>
		protected internal virtual void Reset( bool includeBaseClassProperties )
		{
			this.ResetHelper( includeBaseClassProperties );
		}

		/// <summary>
		/// Resets this instance
		/// </summary>
        public override void Reset()
		{
			this.ResetHelper( true );
		}

		/// <summary>
		/// Resetting the base first and then this class's own properties keeps the order fixed;
		/// each Reset call goes through its setter, so a notice fires only for a value that
		/// actually changes.
		/// </summary>
		private void ResetHelper( bool includeBaseClassProperties )
		{
			if ( includeBaseClassProperties )
				base.Reset( );
			
				this.ResetAlignment( );
			
				this.ResetItemSize( );
			
				this.ResetMaxLines( );
			
				this.ResetSpacing( );
			
				this.ResetTextAreaAlignment( );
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
			// Short-circuits on the first non-default value, so the base check runs first and the
			// later checks are skipped once any one returns true.
			return	base.ShouldSerialize() ||
						this.ShouldSerializeAlignment( ) ||
						this.ShouldSerializeItemSize( ) ||
						this.ShouldSerializeMaxLines( ) ||
						this.ShouldSerializeSpacing( ) ||
						this.ShouldSerializeTextAreaAlignment( );;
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
			// PropId may be of another enum type; only a PropertyIds value is re-raised under this
			// object's own notice, and anything else is passed only to the base.
			if (propChange.PropId is PropertyIds)
				propId = (PropertyIds)propChange.PropId;

			if (PropertyIds.Unused != propId)
				this.NotifyPropChange( propId, propChange );
            
			// The base handler runs after the re-raise, so listeners to this object see the change
			// before the base does its own handling.
			base.OnSubObjectPropChanged (propChange);
		}
		#endregion //OnSubObjectPropChanged

			#region GetObjectData

		#region GetObjectData

		[SecurityPermissionAttribute( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base values go into the info first; the names below must not clash with any name the
			// base writes, since both share one SerializationInfo.
			base.GetObjectData(info, context);

	
			// Only non-default values are written, so a missing name means the default, and the
			// constructor below relies on that.
			if ( this.ShouldSerializeAlignment( ) )
				Utils.SerializeProperty( info, "Alignment", this.alignment );
			
				if ( this.ShouldSerializeItemSize() )
				Utils.SerializeProperty( info, "ItemSize", this.itemSize );

			
				if ( this.ShouldSerializeMaxLines() )
				Utils.SerializeProperty( info, "MaxLines", this.maxLines );

			
				if ( this.ShouldSerializeSpacing() )
				Utils.SerializeProperty( info, "Spacing", this.spacing );

			
				if ( this.ShouldSerializeTextAreaAlignment() )
				Utils.SerializeProperty( info, "TextAreaAlignment", this.textAreaAlignment );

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
		protected UltraListViewIconicViewSettingsBase(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Reset(false) brings only this class's fields to their defaults, so anything absent
			// from the stream keeps its default while the values the base constructor just read
			// stay untouched. The call is virtual, so a derived override runs here before that
			// class's own constructor body.
			this.Reset( false );

			foreach (SerializationEntry entry in info)
			{
				// Unknown names are ignored, which lets a stream carry entries for base or derived
				// classes without breaking this loop.
				switch (entry.Name)
				{
					case "Alignment": // member type: ItemAlignment
					{
						// The current field value is passed in as the fallback for the entry.
						this.alignment = (ItemAlignment)Utils.DeserializeProperty(entry, typeof(ItemAlignment), this.alignment);
						break;
					}

					case "ItemSize": // member type: Size
					{
						this.itemSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.itemSize);
						break;
					}

					case "MaxLines": // member type: Int32
					{
						this.maxLines = (int)Utils.DeserializeProperty(entry, typeof(int), this.maxLines);
						break;
					}

					case "Spacing": // member type: Size
					{
						this.spacing = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.spacing);
						break;
					}

					case "TextAreaAlignment": // member type: TextAreaAlignment
					{
						this.textAreaAlignment = (TextAreaAlignment)Utils.DeserializeProperty(entry, typeof(TextAreaAlignment), this.textAreaAlignment);
						break;
					}

				}
			}
		}

		#endregion Deserialization Constructor

			#endregion //Deserialization Constructor	

            #region OnDeserialization

		/// <summary>
		/// Called after deserialization.
		/// </summary>
		/// <param name="sender">Reference to the object firing the callback.</param>
		protected override void OnDeserialization(object sender)
		{
			base.OnDeserialization(sender);
		}
		#endregion //OnDeserialization

            #region OnDispose

		/// <summary>
		/// Disposes of the object
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();
		}
		#endregion //OnDispose

		#endregion //Methods	
    
		#region Enums and Constants








		/// <summary>
		/// Holds the default value for <see cref="MaxLines"/>.
		/// </summary>
		internal static readonly int defaultMaxLines = -1;

		/// <summary>
		/// Holds the default value for <see cref="Alignment"/>.
		/// </summary>
		internal static readonly ItemAlignment defaultAlignment = ItemAlignment.LeftToRight;

		#endregion //Enums and Constants

		#region Construction/Destruction

        /// <summary>
		/// Constructor. Initializes a new <see cref="UltraListViewIconicViewSettingsBase"/> instance.
        /// </summary>
		public UltraListViewIconicViewSettingsBase() : base()
		{
		}

		internal UltraListViewIconicViewSettingsBase(UltraListView control) : base(control)
		{
		}
		#endregion //Construction/Destruction



		#region Member Data

		private TextAreaAlignment					textAreaAlignment;
		/// <summary>
		/// These initializers match the values set by the Reset methods, so a new instance and a
		/// reset one serialize the same way.
		/// </summary>
		private ItemAlignment						alignment = defaultAlignment;
		private Size								itemSize = Size.Empty;
		private int									maxLines = defaultMaxLines;
		private Size								spacing = Size.Empty;
			
		


		#endregion //Member Data







    }
}
