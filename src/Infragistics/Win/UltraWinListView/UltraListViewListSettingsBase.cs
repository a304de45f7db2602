namespace Infragistics.Win.UltraWinListView
{
    #region Using directives

    using System;
    using System.ComponentModel;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Shared.Serialization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    #endregion Using directives

    /// <summary>
    /// Base class definition for the <see cref="UltraListView"/> List style Views (e.g. List, Details) settings objects.
	/// </summary>
    [Serializable()]
    public abstract class UltraListViewListSettingsBase : UltraListViewSettingsBase
    {
        #region Properties


			#region CheckBoxStyle

		/// <summary>
		/// Returns or sets the type of check boxes (i.e. CheckBox or RadioButton) that are displayed within each ListViewItem if the <see cref="UltraListView.CheckBoxes"/> 
		/// property is true.
		/// </summary>
		[LocalizedDescription("UltraListViewListSettingsBase_P_CheckBoxStyle"),
		LocalizedCategory("LC_Behavior")]
		public CheckBoxStyle CheckBoxStyle
		{
			get
			{
				return this.checkBoxStyle;
			}
			set
			{
				// Only an actual change raises PropertyIds.CheckBoxStyle.
				if ( value != this.checkBoxStyle )
				{
					this.checkBoxStyle = value;

					this.NotifyPropChange( PropertyIds.CheckBoxStyle );
				}
			}
		}

		/// <summary>
		/// Determines whether the settings object should be serialized.  
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeCheckBoxStyle( )
		{
			// The default is the enum's zero value, because the static field below has no
			// initializer.
			return this.checkBoxStyle != defaultCheckBoxStyle;
		}

		/// <summary>
		/// Resets the <see cref="CheckBoxStyle"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCheckBoxStyle()
		{
			this.CheckBoxStyle = defaultCheckBoxStyle;
		}

		#endregion //CheckBoxStyle	
    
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
		/// With includeBaseClassProperties false, base values stay as they are. The deserialization
		/// constructor depends on this so it does not wipe what the base just read.
		/// </summary>
		private void ResetHelper( bool includeBaseClassProperties )
		{
			if ( includeBaseClassProperties )
				base.Reset( );
			
				this.ResetCheckBoxStyle( );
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
			// Another property-changed check is added with ||, so any one non-default value makes
			// the whole object count as serializable.
			return	base.ShouldSerialize() ||
						this.ShouldSerializeCheckBoxStyle( );;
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
			// A PropId that is not a PropertyIds value is not re-raised here, but the base still
			// sees it below.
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
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

	
			if ( this.ShouldSerializeCheckBoxStyle() )
				Utils.SerializeProperty( info, "CheckBoxStyle", this.checkBoxStyle );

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
		protected UltraListViewListSettingsBase(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Sets checkBoxStyle to its default before reading, so a stream with no CheckBoxStyle
			// entry gives the default value.
			this.Reset( false );

			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "CheckBoxStyle": // member type: CheckBoxStyle
					{
						this.checkBoxStyle = (CheckBoxStyle)Utils.DeserializeProperty(entry, typeof(CheckBoxStyle), this.checkBoxStyle);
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
		/// Holds the default value for <see cref="CheckBoxStyle"/>.
		/// </summary>
		internal static readonly CheckBoxStyle defaultCheckBoxStyle;

		#endregion //Enums and Constants

		#region Construction/Destruction

        /// <summary>
		/// Constructor. Initializes a new <see cref="UltraListViewListSettingsBase"/> instance.
        /// </summary>
		public UltraListViewListSettingsBase() : base()
		{
		}

		internal UltraListViewListSettingsBase(UltraListView control) : base(control)
		{
		}
		#endregion //Construction/Destruction



		#region Member Data

		private CheckBoxStyle						checkBoxStyle;
			
		#endregion //Member Data




    }
}
