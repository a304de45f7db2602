namespace Infragistics.Win.UltraWinListView
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Shared.Serialization;
    using System.Security.Permissions;
    using System.Runtime.Serialization;

    #endregion Using directives

    /// <summary>
    /// Used to store properties for the <see cref="UltraListView"/> List style views (e.g. List, Details).
	/// </summary>
    [Serializable()]
    public class UltraListViewListSettings : UltraListViewListSettingsBase, ISerializable , System.Runtime.Serialization.IDeserializationCallback
    {
        #region Properties



			#region ColumnWidth

		/// <summary>
		/// Returns or sets the width of the columns.
		/// </summary>
		[LocalizedDescription("UltraListViewListSettings_P_ColumnWidth"),
		LocalizedCategory("LC_Behavior")]
		public int ColumnWidth
		{
			get
			{
				return this.columnWidth;
			}
			set
			{
				if ( value != this.columnWidth )
				{
					this.columnWidth = value;

					this.NotifyPropChange( PropertyIds.ColumnWidth );
				}
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeColumnWidth( )
		{
			return this.columnWidth != defaultColumnWidth;
		}

		/// <summary>
		/// Resets the <see cref="ColumnWidth"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetColumnWidth()
		{
			this.ColumnWidth = defaultColumnWidth;
		}

		#endregion //ColumnWidth	
    
			#region MultiColumn

		/// <summary>
		/// Specifies whether multiple columns are displayed in List style view.
		/// </summary>
		[LocalizedDescription("UltraListViewListSettings_P_MultiColumn"),
		LocalizedCategory("LC_Behavior")]
		public bool MultiColumn
		{
			get
			{
				return this.multiColumn;
			}
			set
			{
				if ( value != this.multiColumn )
				{
					this.multiColumn = value;

					this.NotifyPropChange( PropertyIds.MultiColumn );
				}
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeMultiColumn( )
		{
			return this.multiColumn != defaultMultiColumn;
		}

		/// <summary>
		/// Resets the <see cref="MultiColumn"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMultiColumn()
		{
			this.MultiColumn = defaultMultiColumn;
		}

		#endregion //MultiColumn	

        #endregion //Properties	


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
			// This override replaces the base Reset(bool). Calling base.Reset() with no argument
			// lands back in this class's own Reset(), which calls Reset(true).
			if ( includeBaseClassProperties )
				base.Reset();
			
				this.ResetColumnWidth( );
			
				this.ResetMultiColumn( );
		}

		/// <summary>
		/// Resets this instance
		/// </summary>
        public override void Reset()
		{
			// Through virtual dispatch this runs the override above, which resets the whole chain
			// and then ColumnWidth and MultiColumn.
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
			return	base.ShouldSerialize() ||
						this.ShouldSerializeColumnWidth( ) ||
						this.ShouldSerializeMultiColumn( );;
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
			if (propChange.PropId is PropertyIds)
				propId = (PropertyIds)propChange.PropId;

			if (PropertyIds.Unused != propId)
				this.NotifyPropChange( propId, propChange );
            
			base.OnSubObjectPropChanged (propChange);
		}
		#endregion //OnSubObjectPropChanged

			#region GetObjectData

		#region GetObjectData


		[SecurityPermissionAttribute( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// This explicit interface method writes the base fields first and then this class's
			// two values, each only when it differs from its default.
			base.GetObjectData( info, context );

	
			if ( this.ShouldSerializeColumnWidth() )
				Utils.SerializeProperty( info, "ColumnWidth", this.columnWidth );

			
				if ( this.ShouldSerializeMultiColumn() )
				Utils.SerializeProperty( info, "MultiColumn", this.multiColumn );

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
		protected UltraListViewListSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Reset(false) touches only ColumnWidth and MultiColumn, so values the base
			// constructors already read stay in place.
			this.Reset( false );

			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "ColumnWidth": // member type: Int32
					{
						this.columnWidth = (int)Utils.DeserializeProperty(entry, typeof(int), this.columnWidth);
						break;
					}

					case "MultiColumn": // member type: Boolean
					{
						// A stream with no MultiColumn entry keeps the reset default of true, and
						// false is written only when it was set.
						this.multiColumn = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.multiColumn);
						break;
					}

				}
			}
		}

		#endregion Deserialization Constructor

			#endregion //Deserialization Constructor

            #region IDeserializationCallback.OnDeserialization

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// This adds nothing of its own and forwards to the base callback.
			base.OnDeserialization(sender);
		}
		#endregion //IDeserializationCallback.OnDeserialization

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
		/// Holds the default value for <see cref="MultiColumn"/>.
		/// </summary>
		internal static readonly bool defaultMultiColumn = true;

		/// <summary>
		/// Holds the default value for <see cref="ColumnWidth"/>.
		/// </summary>
		internal static readonly int defaultColumnWidth = 0;

		#endregion //Enums and Constants

		#region Construction/Destruction

        /// <summary>
		/// Constructor. Initializes a new <see cref="UltraListViewListSettings"/> instance.
        /// </summary>
		public UltraListViewListSettings() : base()
		{
		}

		internal UltraListViewListSettings(UltraListView control) : base(control)
		{
		}
		#endregion //Construction/Destruction



		#region Member Data

		private bool								multiColumn = defaultMultiColumn;
		private int									columnWidth = defaultColumnWidth;
			
			
		#endregion //Member Data




    }
}
