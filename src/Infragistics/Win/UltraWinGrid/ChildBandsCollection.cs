using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The child bands of a row: one for each band whose parent is the row's band, each holding the row's child rows
	/// of that band. A group-by row has one child band, of its own band, holding the rows of its group.
	/// </summary>
	public class ChildBandsCollection : KeyedSubObjectsCollectionBase
	{
		private UltraGridRow parentRow;

		internal ChildBandsCollection( UltraGridRow parentRow )
		{
			this.parentRow = parentRow;

			if ( parentRow is UltraGridGroupByRow )
			{
				this.InternalAdd( new UltraGridChildBand( this, parentRow.Band ) );
				return;
			}

			BandsCollection bands = parentRow.Band.Layout.SortedBands;
			for ( int i = 0; i < bands.Count; i++ )
			{
				UltraGridBand band = bands[i];
				if ( null != band && parentRow.Band == band.ParentBand )
					this.InternalAdd( new UltraGridChildBand( this, band ) );
			}
		}

		/// <summary>
		/// The row whose child bands these are.
		/// </summary>
		public UltraGridRow ParentRow
		{
			get { return this.parentRow; }
		}

		/// <summary>
		/// The child band at the index.
		/// </summary>
		public UltraGridChildBand this[int index]
		{
			get { return (UltraGridChildBand)this.GetItem( index ); }
		}

		/// <summary>
		/// The child band of the key.
		/// </summary>
		public UltraGridChildBand this[string key]
		{
			get { return (UltraGridChildBand)this.GetItem( key ); }
		}

		/// <summary>
		/// The child band of the band, null when the band is not a child band of the row.
		/// </summary>
		public UltraGridChildBand this[UltraGridBand band]
		{
			get
			{
				for ( int i = 0; i < this.Count; i++ )
				{
					if ( band == this[i].Band )
						return this[i];
				}

				return null;
			}
		}

		/// <summary>
		/// Whether the band is a child band of the row.
		/// </summary>
		public bool Exists( UltraGridBand band )
		{
			return null != this[band];
		}

		/// <summary>
		/// Child bands are made from the bands, not added by the user.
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
			get { return 2; }
		}

		private static bool IsIncluded( UltraGridChildBand childBand, bool excludeCardBands )
		{
			return null != childBand && ( !excludeCardBands || !childBand.Band.CardView );
		}

		/// <summary>
		/// The child band after the one given (the first when null is given), skipping card view bands when asked.
		/// </summary>
		internal UltraGridChildBand GetNextChildBand( UltraGridChildBand childBand, bool excludeCardBands )
		{
			int start = null == childBand ? 0 : this.IndexOf( childBand ) + 1;
			for ( int i = start; i < this.Count; i++ )
			{
				if ( IsIncluded( this[i], excludeCardBands ) )
					return this[i];
			}

			return null;
		}

		/// <summary>
		/// The child band before the one given (the last when null is given), skipping card view bands when asked.
		/// </summary>
		internal UltraGridChildBand GetPreviousChildBand( UltraGridChildBand childBand, bool excludeCardBands )
		{
			int start = null == childBand ? this.Count - 1 : this.IndexOf( childBand ) - 1;
			for ( int i = start; i >= 0; i-- )
			{
				if ( IsIncluded( this[i], excludeCardBands ) )
					return this[i];
			}

			return null;
		}

		/// <summary>
		/// The first child row of the row, across its child bands.
		/// </summary>
		internal UltraGridRow GetFirstRow( bool excludeCardBands, IncludeRowTypes includeRowTypes )
		{
			for ( UltraGridChildBand childBand = this.GetNextChildBand( null, excludeCardBands ); null != childBand;
				childBand = this.GetNextChildBand( childBand, excludeCardBands ) )
			{
				UltraGridRow row = childBand.Rows.GetFirstRow( includeRowTypes );
				if ( null != row )
					return row;
			}

			return null;
		}

		/// <summary>
		/// The last child row of the row, across its child bands.
		/// </summary>
		internal UltraGridRow GetLastRow( bool excludeCardBands, IncludeRowTypes includeRowTypes )
		{
			for ( UltraGridChildBand childBand = this.GetPreviousChildBand( null, excludeCardBands ); null != childBand;
				childBand = this.GetPreviousChildBand( childBand, excludeCardBands ) )
			{
				UltraGridRow row = childBand.Rows.GetLastRow( includeRowTypes );
				if ( null != row )
					return row;
			}

			return null;
		}

		/// <summary>
		/// Whether the row has child rows of the types in any child band.
		/// </summary>
		internal bool HasChildRowsInternal( IncludeRowTypes includeRowTypes )
		{
			return null != this.GetFirstRow( false, includeRowTypes );
		}
	}
}
