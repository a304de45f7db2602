using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The rows of a rows collection in their shown (sorted) order, with the rows' scroll counts: a
	/// row scrolls as itself and, while it is expanded, all its descendant rows; a hidden row
	/// scrolls as none. The counts are cached and counted again once a row's count or the order
	/// changes. An empty slot stands for a row not yet created, which is taken from the
	/// collection's unsorted rows at the same index when it is asked for.
	/// </summary>
	internal class ScrollCountManagerSparseArray : SparseArray, ICreateItemCallback
	{
		private RowsCollection rows;
		private int scrollCount = -1;
		private int visibleCount = -1;

		internal ScrollCountManagerSparseArray( RowsCollection rows ) : base( true )
		{
			this.rows = rows;
		}

		protected override object GetOwnerData( object item )
		{
			return ( (UltraGridRow)item ).sortedRows_SparseArrayOwnerData;
		}

		protected override void SetOwnerData( object item, object ownerData )
		{
			( (UltraGridRow)item ).sortedRows_SparseArrayOwnerData = ownerData;
		}

		#region Items

		/// <summary>
		/// The row at the index, created (and initialized) from the unsorted rows when it is not
		/// created yet and create is true.
		/// </summary>
		internal UltraGridRow GetItem( int index, bool create )
		{
			UltraGridRow row = (UltraGridRow)this[ index ];
			if ( null == row && create )
			{
				bool newRowCreated;
				row = this.rows.UnSortedActualRows.GetItem( index, true, true, out newRowCreated );
				this[ index ] = row;
				this.DirtyScrollCount( );
				if ( newRowCreated )
					row.FireInitializeRow( );
			}

			return row;
		}

		object ICreateItemCallback.CreateItem( SparseArray array, int index )
		{
			return this.GetItem( index, true );
		}

		/// <summary>
		/// The rows in order; empty slots are created when create is true, else stay null.
		/// </summary>
		internal UltraGridRow[] ToArray( bool create )
		{
			UltraGridRow[] array = new UltraGridRow[ this.Count ];
			for ( int i = 0; i < array.Length; i++ )
				array[ i ] = this.GetItem( i, create );

			return array;
		}

		#endregion // Items

		#region Scroll counts

		/// <summary>
		/// The number of scroll positions of a row: none when hidden, else one for the row and,
		/// while it is expanded, the scroll counts of its shown child bands' rows. A row not yet
		/// created counts as one.
		/// </summary>
		private static int GetScrollCount( UltraGridRow row )
		{
			if ( null == row )
				return 1;

			if ( row.HiddenResolved )
				return 0;

			int count = 1;
			if ( row.Expanded && row.HasChildRows )
			{
				ChildBandsCollection childBands = row.ChildBands;
				for ( int i = 0; null != childBands && i < childBands.Count; i++ )
				{
					UltraGridChildBand childBand = childBands[ i ];
					if ( null != childBand && ! childBand.Band.HiddenResolved )
						count += childBand.Rows.ScrollCount;
				}
			}

			return count;
		}

		private static bool IsVisible( UltraGridRow row )
		{
			return null == row || ! row.HiddenResolved;
		}

		private void EnsureCounts( )
		{
			if ( this.scrollCount >= 0 )
				return;

			int scroll = 0, visible = 0;
			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridRow row = (UltraGridRow)this[ i ];
				scroll += GetScrollCount( row );
				if ( IsVisible( row ) )
					visible++;
			}

			this.scrollCount = scroll;
			this.visibleCount = visible;
		}

		/// <summary>
		/// The scroll positions of all rows with their expanded descendants.
		/// </summary>
		internal int ScrollCount
		{
			get
			{
				this.EnsureCounts( );
				return this.scrollCount;
			}
		}

		/// <summary>
		/// The number of rows that are not hidden.
		/// </summary>
		internal int VisibleCount
		{
			get
			{
				this.EnsureCounts( );
				return this.visibleCount;
			}
		}

		/// <summary>
		/// Drops the cached counts, so they are counted again when asked for.
		/// </summary>
		internal void DirtyScrollCount( )
		{
			this.scrollCount = -1;
			this.visibleCount = -1;
		}

		internal void NotifyItemScrollCountChanged( UltraGridRow row )
		{
			this.DirtyScrollCount( );
		}

		/// <summary>
		/// The scroll position of the row among the rows and their expanded descendants, -1 when
		/// the row is not here or is hidden.
		/// </summary>
		internal int ScrollIndexOf( UltraGridRow row )
		{
			int index = this.IndexOf( row );
			if ( index < 0 || row.HiddenResolved )
				return -1;

			int scrollIndex = 0;
			for ( int i = 0; i < index; i++ )
				scrollIndex += GetScrollCount( (UltraGridRow)this[ i ] );

			return scrollIndex;
		}

		/// <summary>
		/// The position of the row among the rows that are not hidden, -1 when the row is not here
		/// or is hidden.
		/// </summary>
		internal int VisibleIndexOf( UltraGridRow row )
		{
			int index = this.IndexOf( row );
			if ( index < 0 || row.HiddenResolved )
				return -1;

			int visibleIndex = 0;
			for ( int i = 0; i < index; i++ )
			{
				if ( IsVisible( (UltraGridRow)this[ i ] ) )
					visibleIndex++;
			}

			return visibleIndex;
		}

		/// <summary>
		/// The row at the position among the rows that are not hidden (created when it is not yet),
		/// null past the last.
		/// </summary>
		internal UltraGridRow GetItemAtVisibleIndex( int visibleIndex )
		{
			if ( visibleIndex < 0 )
				return null;

			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridRow row = this.GetItem( i, true );
				if ( row.HiddenResolved )
					continue;

				if ( 0 == visibleIndex-- )
					return row;
			}

			return null;
		}

		/// <summary>
		/// The row (of these rows or of their expanded descendants) at the scroll position, null
		/// past the last; a row not yet created is created when allocate is true.
		/// </summary>
		internal UltraGridRow GetItemAtScrollIndex( int scrollIndex, bool allocate )
		{
			if ( scrollIndex < 0 )
				return null;

			for ( int i = 0; i < this.Count; i++ )
			{
				UltraGridRow row = (UltraGridRow)this[ i ];
				if ( null == row && allocate )
					row = this.GetItem( i, true );

				int count = GetScrollCount( row );
				if ( scrollIndex < count )
				{
					if ( 0 == scrollIndex )
						return row;

					scrollIndex--;
					ChildBandsCollection childBands = row.ChildBands;
					for ( int j = 0; j < childBands.Count; j++ )
					{
						UltraGridChildBand childBand = childBands[ j ];
						if ( null == childBand || childBand.Band.HiddenResolved )
							continue;

						RowsCollection childRows = childBand.Rows;
						int childCount = childRows.ScrollCount;
						if ( scrollIndex < childCount )
							return childRows.GetRowAtScrollIndex( scrollIndex );

						scrollIndex -= childCount;
					}

					return null;
				}

				scrollIndex -= count;
			}

			return null;
		}

		#endregion // Scroll counts

		#region Changes

		internal new void Add( object row )
		{
			base.Add( row );
			this.DirtyScrollCount( );
		}

		internal new void AddRange( System.Collections.ICollection rows )
		{
			base.AddRange( rows );
			this.DirtyScrollCount( );
		}

		internal new void Insert( int index, object row )
		{
			base.Insert( index, row );
			this.DirtyScrollCount( );
		}

		internal new void RemoveAt( int index )
		{
			base.RemoveAt( index );
			this.DirtyScrollCount( );
		}

		internal new void Remove( object row )
		{
			base.Remove( row );
			this.DirtyScrollCount( );
		}

		internal new void Clear( )
		{
			base.Clear( );
			this.DirtyScrollCount( );
		}

		internal new void Expand( int count )
		{
			base.Expand( count );
			this.DirtyScrollCount( );
		}

		#endregion // Changes
	}
}
