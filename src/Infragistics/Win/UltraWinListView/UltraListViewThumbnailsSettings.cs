namespace Infragistics.Win.UltraWinListView
{
    using System;
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Shared.Serialization;
	using System.Runtime.Serialization;
	using System.Security.Permissions;

    /// <summary>
    /// Used to store properties for the Thumbnails view style of <see cref="UltraListView"/>. 
    /// </summary>
    [Serializable()]
	public class UltraListViewThumbnailsSettings : UltraListViewIconicViewSettingsBase, ISerializable , System.Runtime.Serialization.IDeserializationCallback
	{
		#region Properties


		#endregion Properties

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
			// This class has no properties of its own, so Reset(false) does nothing here. The base
			// constructor's Reset(false) call has already reset the iconic fields through this
			// override.
			if ( includeBaseClassProperties )
				base.Reset();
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
			return base.ShouldSerialize();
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
			base.OnSubObjectPropChanged( propChange );
		}
		
		#endregion //OnSubObjectPropChanged

		#region GetObjectData

		#region GetObjectData

		[SecurityPermissionAttribute( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData( info, context );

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
		protected UltraListViewThumbnailsSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// With false this override does nothing, which leaves the values the base constructor
			// restored as they are.
			this.Reset( false );
		}

		#endregion Deserialization Constructor

		#endregion //Deserialization Constructor	

		#region IDeserializationCallback.OnDeserialization

		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// This only forwards, but the explicit interface method has to exist to satisfy
			// IDeserializationCallback.
			base.OnDeserialization(sender);
		}

		#endregion //IDeserializationCallback.OnDeserialization

		#region OnDispose

		/// <summary>
		/// Cleans up the object
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();
		}

		#endregion //OnDispose

		#endregion //Methods

		#region Construction/Destruction

        /// <summary>
		/// Constructor. Initializes a new <see cref="UltraListViewThumbnailsSettings"/> instance.
        /// </summary>
		public UltraListViewThumbnailsSettings() : base()
		{
		}

		internal UltraListViewThumbnailsSettings(UltraListView control) : base(control)
		{
		}

		#endregion //Construction/Destruction
}
}
