using System;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The saved row layouts of a band: for each, the row layout info of the band's columns.
	/// </summary>
	[Serializable]
	public class RowLayoutsCollection : KeyedSubObjectsCollectionBase, ISerializable
	{
		private UltraGridBand band;

		internal RowLayoutsCollection( UltraGridBand band )
		{
			this.band = band;
		}

		/// <summary>
		/// Creates the row layouts from their serialized form.
		/// </summary>
		protected RowLayoutsCollection( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				if ( typeof( IKeyedSubObject ).IsAssignableFrom( entry.ObjectType ) )
				{
					IKeyedSubObject rowLayout = (IKeyedSubObject)Utils.DeserializeProperty( entry, entry.ObjectType, null );
					if ( null != rowLayout )
						this.InternalAdd( rowLayout );
				}
				else if ( entry.Name == TagSerializationName )
					this.DeserializeTag( entry );
			}
		}

		/// <summary>
		/// Writes each row layout.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, "RowLayout" + i.ToString( ), this.GetItem( i ) );

			this.SerializeTag( info );
		}

		/// <summary>
		/// The band the row layouts are of.
		/// </summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>
		/// Row layouts are added by the user.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// The capacity the list starts with.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 2; }
		}

		/// <summary>
		/// Removes all row layouts.
		/// </summary>
		public void Clear( )
		{
			this.InternalClear( );
			this.NotifyPropChange( PropertyIds.RowLayouts );
		}

		/// <summary>
		/// Takes the row layouts of another band.
		/// </summary>
		internal void InitializeFrom( RowLayoutsCollection source )
		{
			this.InternalClear( );

			for ( int i = 0; i < source.Count; i++ )
				this.InternalAdd( (IKeyedSubObject)source.GetItem( i ) );
		}
	}
}
