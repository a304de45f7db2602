using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The rows a row scroll region shows, from its top to its bottom.
	/// </summary>
	public class VisibleRowsCollection : SubObjectsCollectionBase
	{
		private RowScrollRegion rowScrollRegion;
		private bool dirty;

		internal VisibleRowsCollection( RowScrollRegion rowScrollRegion )
		{
			this.rowScrollRegion = rowScrollRegion;
		}

		/// <summary>
		/// The row scroll region showing the rows.
		/// </summary>
		public RowScrollRegion RowScrollRegion
		{
			get { return this.rowScrollRegion; }
		}

		/// <summary>
		/// The visible row at the index.
		/// </summary>
		public VisibleRow this[int index]
		{
			get { return (VisibleRow)this.GetItem( index ); }
		}

		/// <summary>
		/// The visible rows are laid out by the region.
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
			get { return 20; }
		}

		/// <summary>
		/// Whether the visible rows must be laid out again.
		/// </summary>
		internal bool Dirty
		{
			get { return this.dirty; }
			set { this.dirty = value; }
		}

		/// <summary>
		/// The last visible row, null when there is none.
		/// </summary>
		internal VisibleRow LastRow
		{
			get { return this.Count > 0 ? this[this.Count - 1] : null; }
		}

		internal int InternalAdd( VisibleRow visibleRow )
		{
			return base.InternalAdd( visibleRow );
		}

		internal void InternalInsert( int index, VisibleRow visibleRow )
		{
			base.InternalInsert( index, visibleRow );
		}

		internal void InternalRemove( VisibleRow visibleRow )
		{
			base.InternalRemove( visibleRow );
			visibleRow.Dispose( );
		}

		internal new void InternalClear( )
		{
			for ( int i = 0; i < this.Count; i++ )
				this[i].Dispose( );

			base.InternalClear( );
		}

		/// <summary>
		/// The first visible row that scrolls (is not a fixed row), null when there is none.
		/// </summary>
		internal VisibleRow GetFirstScrollableRow( )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				VisibleRow visibleRow = this[i];
				if ( null != visibleRow.Row && !visibleRow.Row.FixedResolved )
					return visibleRow;
			}

			return null;
		}

		/// <summary>
		/// The first (or last) visible row that scrolls, that is not fixed; special rows are
		/// skipped with excludeSpecialRows. Null when there is none.
		/// </summary>
		internal VisibleRow GetFirstLastScrollableRow( bool first, bool excludeSpecialRows )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				VisibleRow visibleRow = this[ first ? i : this.Count - 1 - i ];
				UltraGridRow row = visibleRow.Row;
				if ( null == row || row.FixedResolved || ( excludeSpecialRows && ! row.IsDataRow && ! row.IsGroupByRow ) )
					continue;

				return visibleRow;
			}

			return null;
		}

		/// <summary>
		/// The visible row showing the row, null when the region does not show it.
		/// </summary>
		internal VisibleRow GetAssociatedVisibleRow( UltraGridRow row )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				if ( row == this[i].Row )
					return this[i];
			}

			return null;
		}

		/// <summary>
		/// Fills the other collection with visible rows of its region showing the same rows at the same places.
		/// </summary>
		internal void CopyRowsFromHelper( VisibleRowsCollection target )
		{
			target.InternalClear( );

			for ( int i = 0; i < this.Count; i++ )
			{
				VisibleRow source = this[i];
				VisibleRow copy = new VisibleRow( target.rowScrollRegion );
				VisibleRow parentCopy = null == source.ParentVisibleRow ? null : target.GetAssociatedVisibleRow( source.ParentVisibleRow.Row );
				copy.Initialize( parentCopy, source.Row );
				copy.SetTop( source.GetTop( ) );
				copy.HasHeader = source.HasHeader;
				copy.HasPrevSibling = source.HasPrevSibling;
				copy.Tier = source.Tier;
				copy.PostRowSpacing = source.PostRowSpacing;
				copy.SpecialFlags = source.SpecialFlags;
				target.InternalAdd( copy );
			}
		}
	}
}
