using System;
using System.Collections;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The bands of a layout: band zero shows the data source's rows, each other band the rows of a relation (a
	/// chaptered column) of its parent band. A band's key is the name of its relation.
	/// </summary>
	[Serializable]
	public class BandsCollection : KeyedSubObjectsCollectionBase, ISerializable
	{
		private UltraGridLayout layout;

		/// <summary>
		/// Creates the bands of the layout.
		/// </summary>
		public BandsCollection( UltraGridLayout layout )
		{
			this.layout = layout;
		}

		/// <summary>
		/// Creates the bands from their serialized form.
		/// </summary>
		protected BandsCollection( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				if ( entry.Name.StartsWith( "Band" ) )
				{
					UltraGridBand band = (UltraGridBand)Utils.DeserializeProperty( entry, typeof( UltraGridBand ), null );
					if ( null != band )
						this.InternalAdd( band );
				}
			}
		}

		/// <summary>
		/// Writes each band.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, "Band" + i.ToString( ), this[i] );
		}

		/// <summary>
		/// The layout the bands belong to.
		/// </summary>
		public UltraGridLayout Layout
		{
			get { return this.layout; }
		}

		/// <summary>
		/// The band at the index.
		/// </summary>
		public UltraGridBand this[int index]
		{
			get { return (UltraGridBand)this.GetItem( index ); }
		}

		/// <summary>
		/// A type-safe enumerator of the bands.
		/// </summary>
		public BandEnumerator GetEnumerator( )
		{
			return new BandEnumerator( this );
		}

		/// <summary>
		/// The band of the key.
		/// </summary>
		public UltraGridBand this[string key]
		{
			get { return (UltraGridBand)this.GetItem( key ); }
		}

		/// <summary>
		/// Bands are added by binding, not by the user.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// The capacity the list starts with.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// The bands in their order.
		/// </summary>
		public UltraGridBand[] ToArray( )
		{
			UltraGridBand[] bands = new UltraGridBand[this.Count];
			this.List.CopyTo( bands );
			return bands;
		}

		#region Adding and removing

		internal int InternalAdd( UltraGridBand band )
		{
			return base.InternalAdd( band );
		}

		internal UltraGridBand InternalAdd( UltraGridBand parentBand, UltraGridColumn parentColumn, UltraGridBand[] oldBands )
		{
			bool newBandAdded;
			return this.InternalAdd( parentBand, parentColumn, oldBands, out newBandAdded );
		}

		/// <summary>
		/// Adds the band of the relation (the chaptered column) of the parent band: a band of the same key and parent
		/// among the old bands is taken again, else a new band is created. Band zero has no parent band and column.
		/// </summary>
		internal UltraGridBand InternalAdd( UltraGridBand parentBand, UltraGridColumn parentColumn, UltraGridBand[] oldBands, out bool newBandAdded )
		{
			string key = null != parentColumn ? parentColumn.Key : string.Empty;
			int parentIndex = null != parentBand ? parentBand.Index : -1;

			UltraGridBand band = null;
			if ( null != oldBands )
			{
				foreach ( UltraGridBand oldBand in oldBands )
				{
					if ( null != oldBand && oldBand.Key == key && oldBand.ParentIndex == parentIndex )
					{
						band = oldBand;
						break;
					}
				}
			}

			newBandAdded = null == band;
			if ( newBandAdded )
				band = new UltraGridBand( key, parentIndex );

			this.InternalAdd( band );
			band.InitParent( parentBand, parentColumn );
			band.InitLayout( this.layout, false );
			return band;
		}

		internal void InternalRemove( UltraGridBand band )
		{
			base.InternalRemove( band );
		}

		/// <summary>
		/// Removes every band but band zero and returns them, so binding can take them again.
		/// </summary>
		internal UltraGridBand[] ClearAllButBandZero( )
		{
			if ( this.Count <= 1 )
				return new UltraGridBand[0];

			UltraGridBand[] removed = new UltraGridBand[this.Count - 1];
			for ( int i = this.Count - 1; i >= 1; i-- )
			{
				removed[i - 1] = this[i];
				this.InternalRemoveAt( i );
			}

			return removed;
		}

		/// <summary>
		/// Removes all bands.
		/// </summary>
		public void Clear( )
		{
			this.InternalClear( );
		}

		#endregion // Adding and removing

		#region Lookup

		/// <summary>
		/// The band whose rows the chaptered column holds, null when there is none.
		/// </summary>
		internal UltraGridBand GetChildBand( UltraGridColumn column )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridBand band = this[i];
				if ( null != band && column == band.ParentColumn )
					return band;
			}

			return null;
		}

		internal UltraGridBand FindBand( UltraGridColumn column )
		{
			return this.GetChildBand( column );
		}

		#endregion // Lookup

		#region Layout

		internal void InitLayout( UltraGridLayout layout )
		{
			this.InitLayout( layout, false );
		}

		internal void InitLayout( UltraGridLayout layout, bool calledFromEndInit )
		{
			this.layout = layout;

			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridBand band = this[i];
				if ( null != band )
					band.InitLayout( layout, calledFromEndInit );
			}
		}

		internal void OnBaseFontChanged( )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridBand band = this[i];
				if ( null != band )
					band.OnBaseFontChanged( );
			}
		}

		/// <summary>
		/// Takes the settings of the bands of the same key.
		/// </summary>
		internal void InitializeFrom( BandsCollection source, PropertyCategories propertyCategories )
		{
			foreach ( UltraGridBand sourceBand in source )
			{
				if ( null != sourceBand && this.Exists( sourceBand.Key ) )
					this[sourceBand.Key].InitializeFrom( sourceBand, propertyCategories );
			}
		}

		internal void InternalCopyFromBandsSerializer( BandsCollection loadedBands, bool applySettingsOnly )
		{
			this.InternalCopyFromBandsSerializer( loadedBands, applySettingsOnly, false );
		}

		/// <summary>
		/// Takes the bands that were loaded: their settings onto the bands of the same key, or the bands themselves.
		/// </summary>
		internal void InternalCopyFromBandsSerializer( BandsCollection loadedBands, bool applySettingsOnly, bool keepExistingBands )
		{
			if ( null == loadedBands )
				return;

			if ( applySettingsOnly || keepExistingBands )
			{
				this.InitializeFrom( loadedBands, PropertyCategories.All );
				return;
			}

			this.InternalClear( );
			foreach ( UltraGridBand band in loadedBands )
			{
				if ( null != band )
					this.InternalAdd( band );
			}

			this.InitLayout( this.layout );
		}

		/// <summary>
		/// Points each band at its parent band (by the parent index it was saved with) and at the parent band's
		/// column of its key.
		/// </summary>
		internal static void InitializeParentBandPointers( BandsCollection bands )
		{
			for ( int i = 0; i < bands.Count; i++ )
			{
				UltraGridBand band = bands[i];
				if ( null == band || band.ParentIndex < 0 || band.ParentIndex >= bands.Count )
					continue;

				UltraGridBand parentBand = bands[band.ParentIndex];
				UltraGridColumn parentColumn = parentBand.Columns.Exists( band.Key ) ? parentBand.Columns[band.Key] : null;
				band.InitParent( parentBand, parentColumn );
			}
		}

		#endregion // Layout

		#region Metrics and caches

		/// <summary>
		/// Calculates the metrics of each band in turn (each band is placed after the bands before
		/// it) and returns the overall extent of the visible bands.
		/// </summary>
		internal int CalculateBandMetrics( )
		{
			int overallExtent = 0;
			UltraGridBand priorBand = null;

			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridBand band = this[i];
				if ( null == band )
					continue;

				band.CalculateBandMetrics( priorBand );
				priorBand = band;

				if ( !band.HiddenResolved )
					overallExtent = Math.Max( overallExtent, band.GetOrigin( ) + band.GetExtent( ) );
			}

			return overallExtent;
		}

		/// <summary>
		/// Places each band again from its parent band, parents first.
		/// </summary>
		internal void DirtyOrigins( )
		{
			if ( null == this.layout || null == this.layout.ViewStyleImpl )
				return;

			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridBand band = this[i];
				if ( null != band && null != band.Layout )
					band.ResetBandOrigins( false );
			}
		}

		internal void ClearDrawCache( )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridBand band = this[i];
				if ( null != band )
					band.ClearDrawCache( );
			}
		}

		internal void DirtyCachedContainsCheckboxOnTopOrBottom( )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridBand band = this[i];
				if ( null != band )
					band.DirtyCachedContainsCheckboxOnTopOrBottom( );
			}
		}

		/// <summary>
		/// Attaches the appearances of each band's override and headers to the layout's appearances,
		/// which the named appearances they refer to are looked up in.
		/// </summary>
		internal void InitAppearanceHolders( )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridBand band = this[i];
				if ( null == band || null == band.Layout )
					continue;

				if ( band.HasOverride )
					band.Override.InitLayout( band.Layout );

				band.Header.InitAppearanceHolder( );

				foreach ( UltraGridColumn column in band.Columns )
					column.Header.InitAppearanceHolder( );

				if ( band.HasGroups )
				{
					foreach ( UltraGridGroup group in band.Groups )
						group.Header.InitAppearanceHolder( );
				}
			}
		}

		#endregion // Metrics and caches
	}
}
