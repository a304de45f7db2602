namespace Infragistics.Win.UltraWinGrid
{
    using Infragistics.Shared;
    using System;
    using System.Collections;
    using System.ComponentModel;

    /// <summary>
    /// Container for the grid's selected cells, selected rows and selected column headers collections.
    /// </summary>
    /// <remarks>
    /// <p class="body">The Cells, Rows and Columns collections are properties on the Selected object. This allows the collections to work as a set and maintain relationships amongst them.</p>
    /// </remarks>
    public class Selected
    {
        #region Fields

        private SelectedCellsCollection cells;
        private SelectedRowsCollection rows;
        private SelectedColsCollection columns;
        private UltraGrid grid;

		/// <summary>
		/// The re-entrancy guard for VerifyRowsNotDirty. A sync that reads Count or the indexer
		/// again returns at once instead of syncing a second time.
		/// </summary>
		private bool inVerifyRowsNotDirty = false;
		/// <summary>
		/// Set elsewhere to request a one-time check of dirty rows. VerifyRowsNotDirty clears it
		/// before the check runs.
		/// </summary>
		internal bool needsToVerifyRowCollections;

        #endregion

        #region Constructor

        /// <summary>
        /// Paramterless constructor, used on de-serialization.
        /// </summary>
        public Selected()
        {
        }

		internal void Initialize( UltraGrid grid )
		{
			this.grid = grid;
		}

        #endregion

        #region NonPublic

        internal UltraGrid Grid
        {
            get { return this.grid; }
        }

        /// <summary>
        /// Returns the currently selected cells.
        /// </summary>
        ///
        /// <remarks>
        /// <p class="body">The collection is created the first time it is accessed. To select cells programmatically
        /// use the Add or AddRange method. To remove the selection from all cells use the Clear method.</p>
        /// </remarks>
        public SelectedCellsCollection Cells
        {
            get
            {
                if (this.cells == null) 
                {
                    this.cells = new SelectedCellsCollection();
                    this.cells.Initialize(this);
                }
                return this.cells; 
            }
        }

        /// <summary>
        /// Returns the currently selected rows.
        /// </summary>
        ///
        /// <remarks>
        /// <p class="body">The collection is created the first time it is accessed. To select rows programmatically
        /// use the Add or AddRange method. To remove the selection from all rows use the Clear method.</p>
        /// </remarks>
        public SelectedRowsCollection Rows
        {
            get 
            {
                if (this.rows == null) 
                {
                    this.rows = new SelectedRowsCollection();
                    this.rows.Initialize(this);
                }
                return this.rows; 
            }
        }

        /// <summary>
        /// Returns the currently selected columns.
        /// </summary>
        ///
        /// <remarks>
        /// <p class="body">The collection is created the first time it is accessed. To select columns programmatically
        /// use the Add or AddRange method. To remove the selection from all columns use the Clear method.</p>
        /// </remarks>
        public SelectedColsCollection Columns
        {
            get
            {
                if (this.columns == null)
                {
                    this.columns = new SelectedColsCollection();
                    this.columns.Initialize(this);
                }
                return this.columns;
            }
        }

        internal bool HasCells
        {
            get
            {
                if (this.cells != null)
                    return cells.Count > 0;
                
                return false;
            }
        }

        internal bool HasRows
        {
            get
            {
                if (this.rows != null)
                    return rows.Count > 0;

                return false;
            }
        }
        
        internal bool HasGroupByRows
        {
            get 
            {
                // Rows in one selection share a band, as AddRange enforces, so the first row is
                // taken to represent the whole selection.
                if (this.rows != null && this.rows.Count > 0)
                    return this.rows[0].IsGroupByRow;

                return false;
            }
        }

        internal bool HasColumns
        {
            get 
            {
                if (this.columns != null)
                    return columns.Count > 0;

                return false;
            }
        }
		
		/// <summary>
		/// Method for setting the list of selected columns. This is called when the selected object is deserialized.
		/// </summary>
		///<param name="newColumns">New collection for columns.</param>
		internal void SetColumns( SelectedColsCollection newColumns )
		{
		    this.columns = newColumns;
						
			// A collection that is already bound to a Selected object keeps that owner. Only an
			// unbound one is attached here.
			if ( this.columns != null && this.columns.Selected == null )
				this.columns.Initialize( this );
		}
		
		/// <summary>
		/// Method for setting the list of selected cells. This is called when the selected object is deserialized.
		/// </summary>
		///<param name="newCells">New collection for cells.</param>
		internal void SetCells( SelectedCellsCollection newCells )
		{		    
			this.cells = newCells;

			if ( this.cells != null && this.cells.Selected == null )
				this.cells.Initialize( this );
		}
		
		/// <summary>
		/// Method for setting the list of selected rows. This is called when the selected object is deserialized.
		/// </summary>
		/// <param name="newRows">New collection for rows.</param>
		internal void SetRows( SelectedRowsCollection newRows )
		{
			this.rows = newRows;

			if ( this.rows != null && this.rows.Selected == null )
				this.rows.Initialize( this );
		}


		/// <summary>
		/// Each collection is checked only if it has been created, so this never forces a
		/// collection into existence.
		/// </summary>
		internal bool IsItemInCollection ( Infragistics.Shared.ISelectableItem item )
		{
			if ( null == item )
				return false;

			bool found = false;

			if ( null != this.rows )
			{
				if ( this.rows.Contains( item ) )
					found = true;
			}

			if ( !found && null != this.columns )
			{
				if ( this.columns.Contains( item ) )
					found = true;
			}

			if ( !found && null != this.cells )
			{
				if ( this.cells.Contains( item ) )
					found = true;
			}

			return found;
		}


		internal void RemoveItemFromCollection( Infragistics.Shared.ISelectableItem item )
		{
			if ( item is UltraGridRow )
			{
				if ( null != this.rows )
					this.rows.Remove( (UltraGridRow)item );
			}
			else if ( item is UltraGridCell )
			{
				if ( null != this.cells )
					this.cells.Remove( (UltraGridCell)item );
			}
			else if ( item is ColumnHeader )
			{
				if ( null != this.columns )
					this.columns.Remove( (ColumnHeader)item );
			}
		}

		private static UltraGridBand GetBandFromItem( Infragistics.Shared.ISelectableItem item )
		{
			UltraGridBand band = null;

			if ( item is UltraGridRow )
				band = ( (UltraGridRow)item ).BandInternal;
			else if ( item is UltraGridCell )
				band = ( (UltraGridCell)item ).Band;
			else if ( item is ColumnHeader )
				band = ( (ColumnHeader)item ).Band;

			return band;
		}

		/// <summary>
		/// This does nothing when the item has no band, when the layout is disposed, or when the
		/// grid has not created its Selected object. In that last case there is no selection to
		/// remove the item from.
		/// </summary>
		internal static void RemoveItemFromCollectionHelper( Infragistics.Shared.ISelectableItem item )
		{
			UltraGridBand band = GetBandFromItem( item );				

			if ( null != band )
			{
				UltraGridLayout layout = band.Layout;

				if ( null != layout && !layout.Disposed )
				{
					UltraGrid grid = layout.Grid as UltraGrid;

					if ( null != grid && grid.HasSelectedBeenAllocated )
					{
						Infragistics.Win.UltraWinGrid.Selected selected = grid.Selected;
						selected.RemoveItemFromCollection( item );
					}
				}
			}
		}

		
		/// <summary>
		/// The items' selected flags are reset before each list is emptied, so no item stays marked
		/// as selected after leaving the collection. This works directly on the lists, without the
		/// public Clear path.
		/// </summary>
		internal void ClearAllSelected()
		{
			if ( null != this.rows )
			{
				ClearSelectedFlags( this.rows );
				this.rows.InternalClear();
			}
			
			if ( null != this.columns )
			{
				ClearSelectedFlags( this.columns );
				this.columns.InternalClear();
			}
			
			if ( null != this.cells )
			{
				ClearSelectedFlags( this.cells );
				this.cells.InternalClear();
			}
		}

		private static void ClearSelectedFlags( IEnumerable gridItems )
		{
			foreach ( GridItemBase item in gridItems )
				item.InternalSelect( false, false );
		}


		/// <summary>
		/// This goes through the public Clear methods, which throw if the collection is read-only.
		/// </summary>
		internal void ClearItemsOfType( Infragistics.Shared.ISelectableItem item )
		{
			if ( item is UltraGridRow ) 
			{
				if ( this.HasRows ) this.Rows.Clear();
			}
			else if ( item is UltraGridCell )
			{
				if ( this.HasCells ) this.Cells.Clear();
			}
			else if ( item is HeaderBase )
			{
				if ( this.HasColumns ) this.Columns.Clear();
			}
		}
		
		
		static private bool CompareCollections( ICollection coll1, ICollection coll2 )
		{
			if ( coll1 == coll2 )
				return true;

			int count1 = null != coll1 ? coll1.Count : 0;

			int count2 = null != coll2 ? coll2.Count : 0;

			// A null collection counts as empty, so null compared with an empty collection is
			// equal. Past this point at least one count is positive and the counts must match, so
			// both collections are non-null when they are enumerated below.
			if ( 0 >= count1 && 0 >= count2 )
				return true;

			if ( count1 != count2 )
				return false;


			// The flag starts as "the same" and is cleared on the first position where the two
			// enumerations differ. Items are compared by reference, so two collections holding the
			// same objects in the same order return true without building any hashtables.
			bool dirty = true;

			IEnumerator enum2 = coll2.GetEnumerator();
			enum2.Reset();

			foreach ( object obj1 in coll1 )
			{
				if ( false == enum2.MoveNext()
					|| obj1 != enum2.Current )
				{
					dirty = false;
					break;
				}
			}

			if ( dirty )
				return true;


			// Proceed with the set based comparison. The direct comparison above is done
			// first since it is cheaper and lets us terminate quicker when the items match
			// in order.
			//
			Hashtable hash1 = new Hashtable( coll1.Count );
			Hashtable hash2 = new Hashtable( coll2.Count );
			// The hashtables are used only as sets. The shared value is never read, so one
			// instance serves for every key.
			object m = new object( ); // just use one object instance for all the item

			foreach ( object item in coll1 )
				hash1[ item ] = m;

			foreach ( object item in coll2 )
				hash2[ item ] = m;

			// If hashes have different count then the collection were not identical.
			//
			if ( hash1.Count != hash2.Count )
				return false;

			foreach ( object item in hash1.Keys )
			{
				if ( !hash2.ContainsKey( item ) )
				{
					dirty = false;
					break;
				}
			}

			if ( !dirty )
				return false;

			// After equal set counts and every key of hash1 being found in hash2, this second pass
			// cannot find a difference. It mirrors the first pass.
			foreach ( object item in hash2.Keys )
			{
				if ( !hash1.ContainsKey( item ) )
				{
					dirty = false;
					break;
				}
			}


			return dirty;
		}

		

		internal bool IsSelectionSameForItemType( Type itemType, Selected selectionToCompareTo )
		{
			if ( typeof( UltraGridRow ) == itemType || typeof( UltraGridRow ).IsAssignableFrom( itemType ) )
			{
				return CompareCollections( this.rows, selectionToCompareTo.rows );
			}
			else if ( typeof( UltraGridCell ) == itemType || typeof( UltraGridCell ).IsAssignableFrom( itemType ) )
			{
				return CompareCollections( this.cells, selectionToCompareTo.cells );
			}
			else if ( typeof( HeaderBase ) == itemType || typeof( HeaderBase ).IsAssignableFrom( itemType ) )
			{
				return CompareCollections( this.columns, selectionToCompareTo.columns );
			}
			
			return false;
		}

		internal class SelectionPositionSortComparer : System.Collections.IComparer
		{
			#region SelectionPositionSortComparer Constructors

			internal SelectionPositionSortComparer( )
			{
			}
			
			#endregion SelectionPositionSortComparer Constructors

			#region SelectionPositionSortComparer Instance Methods
				
			#region CompareRow

			/// <summary>
			/// Orders rows by walking up the parent chain first, so children sort under their
			/// parents by parent index and then by their own Index. This assumes both rows are at
			/// the same depth, which holds when both are in the same band as the caller checks. If
			/// rowX has a parent, rowY is expected to have one too.
			/// </summary>
			internal static int CompareRow( UltraGridRow rowX, UltraGridRow rowY )
			{
				UltraGridRow parentRowX = rowX.ParentRow;
				UltraGridRow parentRowY = rowY.ParentRow;

				if ( null != parentRowX )
				{
					int res = CompareRow( parentRowX, parentRowY );

					if ( 0 != res )
						return res;
				}

				return rowX.Index.CompareTo( rowY.Index );
			}

			#endregion CompareRow
			
			#region Compare
			
			int IComparer.Compare( object x, object y )
			{
				if ( x == y )
					return 0;

				// Nulls sort after all non-null items.
				if ( null == x )
					return 1;
				else if ( null == y )
					return -1;

				if ( x is UltraGridRow && y is UltraGridRow ) 
				{
					UltraGridRow rowX = (UltraGridRow) x;
					UltraGridRow rowY = (UltraGridRow) y;

					// Rows in the same band are ordered by their position in the hierarchy. Rows
					// in different bands fall back to OverallSelectionPosition.
					if ( rowX.Band == rowY.Band )
					{
						return CompareRow( rowX, rowY );
					}
					else
					{
						return rowX.OverallSelectionPosition.CompareTo( rowY.OverallSelectionPosition );
					}
				}
				else if ( x is UltraGridCell && y is UltraGridCell )
				{
					UltraGridCell cellX = (UltraGridCell) x;
					UltraGridCell cellY = (UltraGridCell) y;

					// Cells are ordered by their rows first, using the row rules above. Cells in
					// the same row are then ordered by the column header's VisiblePosition.
					int rc = ((IComparer)this).Compare( cellX.Row, cellY.Row );

					if ( 0 == rc )
						return cellX.Column.Header.VisiblePosition.CompareTo( cellY.Column.Header.VisiblePosition );
					else
						return rc;
				}
				else if ( x is HeaderBase && y is HeaderBase )
				{
					HeaderBase headerX = (HeaderBase)x;
					HeaderBase headerY = (HeaderBase)y;

					return headerX.VisiblePosition.CompareTo( headerY.VisiblePosition );
				}
				else
				{
					// A mixed pair, such as a cell and a row, is rejected, as is any other type.
					// Every item being sorted must be the same kind.
					throw new System.ArgumentException( "Passed in objects must be cells or rows." );
				}
			}		
			#endregion Compare

			#endregion SelectionPositionSortComparer Instance Methods
		}

		
		/// <summary>
		/// Collapses runs of adjacent identical references in place, keeping the first of each run,
		/// then trims the tail. Only neighbours are compared, so the list must be sorted first for
		/// every duplicate to be removed. For example, [a, a, b, a] becomes [a, b, a], while sorted
		/// [a, a, a, b] becomes [a, b].
		/// </summary>
		internal static void RemoveDuplicateObjects( System.Collections.ArrayList list )
		{
			int destIndex = 0;
			int i = 0;
			int count = list.Count;

			while( i < count )
			{
				// The inner loop advances i to the last element of the current run of equal
				// references. The element copied below is therefore the one run represents.
				while( i + 1 < count &&
					   list[ i ] == list[ i + 1 ] )
				{
					i++;
				}

				if( i < count )
				{
					list[ destIndex ] = list[ i ];
					destIndex++;
					i++;
				}
			}

			// destIndex is the number of distinct items kept. Everything after it holds stale
			// copies left by the compaction and is removed.
			if( destIndex < count )
			{
				list.RemoveRange( destIndex, count - destIndex );
			}
		}

		#region VerifyRowsNotDirty

		/// <summary>
		/// Syncs the grid's root rows collection if it is dirty, and returns true only when a sync
		/// happened. Count uses that result to re-read its value. The pending flag is cleared
		/// before the sync, and the re-entrancy guard is cleared in the finally block. Together
		/// they stop a Count or indexer call made during the sync from starting the sync again.
		/// </summary>
		internal bool VerifyRowsNotDirty( )
		{
			if ( false == this.needsToVerifyRowCollections )
				return false;

			UltraGrid grid = this.grid;

			// Only the Selected instance that the grid currently owns syncs the rows. A detached
			// instance, such as a new selection being built in AddRange, returns false and leaves
			// the grid's rows alone.
			if ( this.inVerifyRowsNotDirty
				|| null == grid
				|| this != grid.SelectedIfAllocated )
				return false;

			this.needsToVerifyRowCollections = false;

			this.inVerifyRowsNotDirty = true;

			try
			{
				// Sync the rows if they are dirty.
				//
				UltraGridLayout layout = null == grid ? null : grid.DisplayLayout;

				RowsCollection rows = null == layout ? null : layout.RowsIfAllocated;

				if ( null != rows && rows.IsRowsDirty )
				{
					rows.SyncRows( );
					return true;
				}
			}
			finally
			{
				this.inVerifyRowsNotDirty = false;
			}

			return false;
		}

		#endregion // VerifyRowsNotDirty

		#endregion NonPublic
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	using Infragistics.Shared;
	using System.Collections;
	using System.ComponentModel;

	/// <summary>
	/// Selected cells collection.
	/// </summary>
	public class SelectedCellsCollection : Infragistics.Shared.SparseCollectionBase
    {
        #region Member Variables
		Selected selected = null;
		#endregion // Member Variables

		#region SelectedCellsCollection Constructors

		/// <summary>
		/// default constructor
		/// </summary>
		public SelectedCellsCollection( ) : base()
        {
        }

		#endregion SelectedCellsCollection Constructors
		
		#region SelectedCellsCollection Instance Methods

        #region InternalAdd
        internal int InternalAdd( UltraGridCell selectedCell )
        {
            return this.InternalAdd( selectedCell, true );
        }

        /// <summary>
        /// When the duplicate check is skipped, the caller must ensure the cell is not already
        /// present. Otherwise it is stored twice.
        /// </summary>
        internal int InternalAdd( UltraGridCell selectedCell, bool validateAlreadyExists )
        {
            if ( validateAlreadyExists )
            {
                int existingIndex = this.IndexOf( selectedCell );

                // Just return the index if the item already exists in the collection.
                // Also don't actually add the item to the collection as that will
                // put it in the collection as a duplicate one - which is not good.
                //
                if ( existingIndex >= 0 )
                    return existingIndex;
            }

            // Call the base class' InternalAdd to put the item in the collection for real.
            //
            return base.InternalAdd( selectedCell );
        }

        /// <summary>
        /// This adds with no duplicate check and silently skips anything that is not a cell. It
        /// returns the index from the last add, or 0 if nothing was added.
        /// </summary>
        internal int InternalAdd( object[] selectedCells )
        {
            int ret = 0;

            for ( int i = 0; i < selectedCells.Length; i++ )
            {
                //  return the value from the last add 
                if ( selectedCells[i] is UltraGridCell )
                    ret = base.InternalAdd( selectedCells[i] as UltraGridCell );
            }

            return ret;
        }
        #endregion

        #region InternalAddRange
        /// <summary>
        /// Adds the cells of the other collection, with no duplicate check.
        /// </summary>
        internal void InternalAddRange( SelectedCellsCollection cells )
        {
            for ( int i = 0; i < cells.Count; i++ )
                base.InternalAdd( cells[i] );
        }

        /// <summary>
        /// Adds the cells of the array, with no duplicate check.
        /// </summary>
        internal void InternalAddRange( object[] selectedCells )
        {
            this.InternalAdd( selectedCells );
        }
        #endregion
        
        #region InternalClear
        internal void InternalClear()
        {
            // Call the base class' version.
            //
            base.InternalClear();
        }
        #endregion
        
        #region Remove
        internal void Remove( UltraGridCell selectedCell )
        {
            // Call the base class' Remove method.
            //
			base.InternalRemove( selectedCell );
        }
        #endregion
        
        #region GetEnumerator
        /// <summary>
        /// Returns an enumerator to enumerate the collection. This is used when you do 
        /// foreach(UltraGridCell cell in grid.SelectedCells).
        /// </summary>
        /// <returns>A type safe enumerator.</returns>
        public CellEnumerator GetEnumerator()
        {
            return new CellEnumerator( this );
        }
        #endregion

		#endregion //SelectedCellsCollection Instance Methods

		#region SelectedCellsCollection Instance Properties

        #region this[int]

        /// <summary>
        /// Strongly typed indexer - use to access the items in the collection.
        /// </summary>		
        public UltraGridCell this[ int index ]
        {
            get
            {
				// Syncs dirty rows before indexing, so the index refers to the collection after
				// any sync.
				if ( null != this.selected )
					selected.VerifyRowsNotDirty();

				return (UltraGridCell)this.GetItem( index );
            }
            
        }
		#endregion
        
        #region Count

		/// <summary>
		/// Returns the number of cells in the collection.
		/// </summary>
		public override int Count
		{
			get
			{
				int count = base.Count;

				// VerifyRowsNotDirty may sync rows, and that can change this collection, so the
				// count is read again after a sync. The check is skipped when the collection is
				// empty.
				if ( count > 0 && null != this.selected && this.selected.VerifyRowsNotDirty() )
					count = base.Count;

				return count;
			}
		}
		#endregion
        
        #region InternalSetList
        internal void InternalSetList( SelectedCellsCollection cells )
        {
			this.InternalClear();
			this.InternalAddRange( cells );
        }
        #endregion

        #region this[]
        /// <summary>
        /// Gets or sets an array of selected cells. Returns a array of UltraGridCell objects. This
        /// property has low performance impact because it just returns the internal array of the
        /// collection. Hence it will always have more elements than specified by Count. Do not
        /// walk the returned array of determining how many elements there are in the collection.
        /// Use the Count property instead. The elements past the count are null but don't depend
        /// on it as on the next call to retreive this array, it can contain a valid UltraGridCell.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public override object[] All
        {
            get
            {
                return base.All;
            }
            set
            {
				if ( this.IsReadOnly )
					throw new System.NotSupportedException( );

                this.Clear( );

				if ( value.Length != 0 )
				{
					// Each element is cast explicitly, so an element that is not a cell throws
					// InvalidCastException. That happens after the collection has already been
					// cleared.
					UltraGridCell[] cells = new UltraGridCell[ value.Length ];

					for ( int i = 0; i < value.Length; i++ )
						cells[i] = (UltraGridCell)value[i];

					this.AddRange( cells );
				}
            }
        }
		#endregion //this[]

		/// <summary>
		/// Returns true if the collection is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				// Only the collection that is currently attached to the grid's own Selected object
				// can be changed. Copies built for a pending selection, and unattached instances,
				// report read-only.
				if ( null == this.Grid || this.Selected != this.Grid.Selected ) 
					return true;

				return this != this.Grid.Selected.Cells;
			}
		}

		#endregion //SelectedCellsCollection Instance Properties

        #region NonPublic

		#region Initialize

		internal void Initialize( Selected selected )
		{
			this.selected = selected;
		}

		#endregion // Initialize

		#region Selected

		internal Selected Selected
		{
			get
			{
				return this.selected;
			}
		}

		#endregion // Selected

		#region Grid

		internal UltraGrid Grid
		{
			get
			{
				if ( null == this.selected )
					return null;

				return this.selected.Grid;
			}
		}

		#endregion // Grid

		#endregion // NonPublic

        #region Clear
        /// <summary>
        /// Clears selected cells collection.
        /// </summary>
        public void Clear()
        {
			UltraGrid grid = this.Grid;

			if ( this.IsReadOnly )
				throw new System.NotSupportedException( SR.GetString( "LER_NotSupportedException_346" ) );

			grid.ClearSelectedCells();
        }
		#endregion

        #region AddRange
        /// <summary>
        /// Programmatically selects cells to add to the selected cells collection.
        /// </summary>
        /// <param name="cells">Array of cells to add</param>
        public void AddRange( UltraGridCell[] cells )
        {
            if ( cells.Length == 0 )
                return;

			UltraGrid grid = this.Grid;
			// Every cell must be from the same band, and that band must belong to this grid's
			// DisplayLayout. Otherwise an ArgumentException is thrown.
			UltraGridBand cellBand = cells[0].Band;
			for ( int i = 1; i < cells.Length; i++ )
			{
				if ( cells[i].Band != cellBand )
					throw new System.ArgumentException( SR.GetString( "LER_ArgumentException_4" ), "cells" );
			}

			if ( null == cellBand || cellBand.Layout != grid.DisplayLayout )
				throw new System.ArgumentException( SR.GetString( "LER_ArguementException_5" ), "cells" );

			// The band's resolved cell select type decides how many cells are allowed. Single
			// modes allow at most one selected cell in total, counting the existing ones. Extended
			// modes allow any number. None, or any other value, throws.
			SelectType selectType = cellBand.SelectTypeCellResolved;
			if ( SelectType.None == selectType )
				throw new System.InvalidOperationException( SR.GetString( "LER_InvalidOperationException1" ) );

			if ( SelectType.Single == selectType || SelectType.SingleAutoDrag == selectType )
			{
				// The existing count is included, so adding one cell while one is already selected
				// throws in single mode.
				if ( this.Count + cells.Length > 1 )
					throw new System.InvalidOperationException( SR.GetString( "LER_InvalidOperationException2" ) );
			}
			else if ( SelectType.Extended != selectType && SelectType.ExtendedAutoDrag != selectType )
				throw new System.InvalidOperationException( SR.GetString( "LER_InvalidOperationException3" ) );

			// Clear the selected rows collection
			if ( grid.ClearSelectedRows() )
				return;

			// Ok now add the cells sorted in their visible oder.
			Hashtable hash = new Hashtable();
			object nullObject = new object();

			for ( int i = 0; i < this.Count; i++ )
				hash[ this[i] ] = nullObject;

			for ( int i = 0; i < cells.Length; i++ )
				hash[ cells[i] ] = nullObject;

			object[] array = new object[ hash.Count ];
			hash.Keys.CopyTo( array, 0 );
			hash = null;

			Infragistics.Win.Utilities.SortMerge( array, new Selected.SelectionPositionSortComparer() );

			// The result is built in a detached Selected object, and the grid applies it as one
			// change. The selected column headers are carried over so that they stay selected.
			Selected newSelections = new Selected();

			newSelections.Cells.InternalAddRange( array );
			
			newSelections.Columns.InternalSetList( grid.Selected.Columns );

			grid.SelectNewSelection( typeof(UltraGridCell), newSelections );
        }
		#endregion AddRange
        
        #region Add
		/// <summary>
		/// Programmatically selects a cell to add to the Selected cells collection.
		/// </summary>
		/// <param name="cell">Cell to add</param>
        public void Add( UltraGridCell cell )
        {
			this.AddRange( new UltraGridCell[]{ cell } );
        }
		#endregion
        
        #region CopyTo
        /// <summary>
        /// Copies the cell to the specified array.
        /// </summary>
        /// <param name="array">Array to copy into</param>
        /// <param name="index">Starting index</param>		
        public void CopyTo( UltraGridCell[] array, int index )
        {
            // Call base class' version.
			//
            base.CopyTo( array, index );
        }
        #endregion

		#region Sort
        /// <summary>
        /// Sorts items in the collection based on their visible position.
        /// </summary>
        public void Sort()
        {
			this.Sort( new Selected.SelectionPositionSortComparer() );
        }
		#endregion
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	using System;
	using Infragistics.Shared;
	using System.ComponentModel;
	using System.Collections;

    /// <summary>
    /// Collection of SelectedCol objects
    /// </summary>
	public class SelectedColsCollection : Infragistics.Shared.SubObjectsCollectionBase
    {
		#region Member Variables
		Selected selected = null;
		private ArrayList list;
		#endregion // Member Variables

		#region SelectedColsCollection Constructors

		/// <summary>
		/// default constructor
		/// </summary>
		public SelectedColsCollection() : base()
        {
        }

		#endregion SelectedColsCollection Constructors

		#region SelectedColsCollection Instance Properties

		#region Private/Internal Properties

		#region InitialCapacity

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int InitialCapacity
		{
			get
			{
				return 20;
			}
		}
				
		#endregion InitialCapacity

		#endregion Private/Internal Properties

		/// <summary>
		/// Returns true if the collection is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				if ( null == this.Grid || this.Selected != this.Grid.Selected ) 
					return true;

				return this != this.Grid.Selected.Columns;
			}
		}

		#endregion SelectedColsCollection Instance Properties

		#region SelectedColsCollection Instance Methods

		#region InternalAdd
		internal int InternalAdd( ColumnHeader selectedCol )
		{
			if ( this.Contains( selectedCol ) )
				return this.IndexOf( selectedCol );

			return base.InternalAdd( selectedCol );
		}
		#endregion
		
		#region InternalClear
		internal void InternalClear()
		{
			base.InternalClear();
		}
		#endregion
		
		#region Remove
		internal void Remove( ColumnHeader selectedCol )
		{
			base.InternalRemove( selectedCol );
		}
		#endregion
		
		#region GetEnumerator
		/// <summary>
		/// Returns an enumerator to enumerate the collection. This is used when you do 
		/// foreach( ColumnHeader header in grid.Selected.Columns ).
		/// </summary>
		/// <returns>A type safe enumerator.</returns>
		public ColumnHeaderEnumerator GetEnumerator()
		{
			return new ColumnHeaderEnumerator( this );
		}
		#endregion
		
		#endregion SelectedColsCollection Instance Methods

		#region NonPublic

		#region this[int]
		/// <summary>
		/// Strongly typed indexer - use to access the items in the collection.
		/// </summary>		
		public ColumnHeader this[ int index ]
		{
			get
			{
				return (ColumnHeader)this.GetItem( index );
			}
		}
		#endregion

		#region List

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override ArrayList List
		{
			get
			{
				if (this.list == null)
					this.list = new System.Collections.ArrayList( this.InitialCapacity );

				return this.list;
			}
		}

		#endregion

		#region InternalSetList

		/// <summary>
		/// This shares the other collection's list instead of copying it, so later changes to
		/// either collection show up in both. HasSameList detects this sharing.
		/// </summary>
		internal void InternalSetList( SelectedColsCollection selectedCols )
		{
			this.list = selectedCols.list;
		}

		#endregion InternalSetList

		#region HasSameList
		
		internal bool HasSameList( SelectedColsCollection selectedCols )
		{
			return this.list == selectedCols.list;
		}

		#endregion HasSameList

		#region All
		///<summary>
		/// Gets or sets an array of UltraGridColumn objects that represents the collection.
		///</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false) ]
		public override object[] All
		{
			get
			{
				// This returns a copy of the list in a new array, not the internal array.
				object[] array = this.CreateArray( );

				if ( this.Count > 0 )
					this.List.CopyTo( array, 0 );

				return array;
			}
			set
			{
				if ( this.IsReadOnly )
					throw new System.NotSupportedException( );

				this.Clear( );

				if ( value.Length != 0 )
				{
					ColumnHeader[] columns = new ColumnHeader[ value.Length ];
					for( int i = 0; i < value.Length; i++ )
						columns[i] = (ColumnHeader)value[i];

					this.AddRange( columns );
				}
			}
		}
		#endregion //All

		#region Initialize

		internal void Initialize( Selected selected )
		{
			this.selected = selected;
		} 

		#endregion // Initialize

		#region Selected

		internal Selected Selected
		{
			get
			{
				return this.selected;
			}
		}

		#endregion // Selected

		#region Grid

		internal UltraGrid Grid
		{
			get
			{
				if ( null == this.selected )
					return null;

				return this.selected.Grid;
			}
		}

		#endregion // Grid

		#endregion // NonPublic

		#region Clear
		/// <summary>
		/// Clears selected cols collection.
		/// </summary>
		public void Clear()
		{
			UltraGrid grid = this.Grid;

			if ( this.IsReadOnly )
				throw new System.NotSupportedException( SR.GetString( "LER_NotSupportedException_346" ) );

			grid.ClearSelectedColumns();
		}
		#endregion Clear

		#region AddRange
		/// <summary>
		/// Programmatically selects columns to add to the SelectedCols collection.
		/// </summary>
		/// <param name="columnHeaders">Array of columns to add</param>
		public void AddRange(ColumnHeader[] columnHeaders)
		{
			if ( columnHeaders.Length == 0 )
				return;

			UltraGrid grid = this.Grid;
			UltraGridBand band = columnHeaders[0].Band;

			for ( int i = 1; i < columnHeaders.Length; i++ )
			{
				if ( columnHeaders[i].Band != band )
					throw new System.ArgumentException( SR.GetString( "LER_ArgumentException_6" ), "columnHeaders" );
			}

			if ( null == band || band.Layout != grid.DisplayLayout )
				throw new System.ArgumentException( SR.GetString( "LER_ArgumentException_7" ), "columnHeaders" );

			// Throw exception if the select type for the band for this column header does not allow
			// selection, or does not allow multiple selection when more than one column is to be selected.
			//
			SelectType columnSelectType = band.SelectTypeColResolved;

			if ( SelectType.None == columnSelectType )
				throw new System.InvalidOperationException( SR.GetString( "LER_InvalidOperationException4" ) );

			// Single modes allow at most one selected column in total, counting the existing
			// selection.
			if ( SelectType.Single == columnSelectType || SelectType.SingleAutoDrag == columnSelectType )
			{
				if ( this.Count + columnHeaders.Length > 1 )
					throw new System.InvalidOperationException( SR.GetString( "LER_InvalidOperationException5" ) );
			}
			else if ( SelectType.Extended != columnSelectType && SelectType.ExtendedAutoDrag != columnSelectType )
				throw new System.InvalidOperationException( "LER_InvalidOperationException6" );


			// First get our list ready.
			//
			Selected newSelections = new Selected();

			for ( int i = 0; i < this.Count; i++ )
				newSelections.Columns.List.Add( this[i] );

			for ( int i = 0; i < columnHeaders.Length; i++ )
				newSelections.Columns.List.Add( columnHeaders[i] );

			// Sorting first places equal references next to each other, which
			// RemoveDuplicateObjects needs to drop them.
			newSelections.Columns.List.Sort( new Selected.SelectionPositionSortComparer() );
			Selected.RemoveDuplicateObjects( newSelections.Columns.List );
			
			// Headers can be selected alongside rows and cells, so both current selections are
			// carried into the new selection.
			newSelections.Rows.InternalSetList( grid.Selected.Rows );
			newSelections.Cells.InternalSetList( grid.Selected.Cells );
			
			grid.SelectNewSelection( typeof(ColumnHeader), newSelections );
		}
		#endregion AddRange

		#region Add
		/// <summary>
		/// Programmatically selects a columns to add to the Selected columns collection.
		/// </summary>
		/// <param name="columnHeader">Column to add</param>
		public void Add(ColumnHeader columnHeader)
		{
			this.AddRange( new ColumnHeader[]{ columnHeader } );
		}
		#endregion Add

		#region CopyTo
		/// <summary>
		/// Copies the columns to the specified array.
		/// </summary>
		/// <param name="array">Array to copy into</param>
		/// <param name="index">Starting index</param>		
		public void CopyTo(ColumnHeader[] array, int index)
		{
			// Call base class' version.
			//
			base.CopyTo(array, index);
		} 
		#endregion CopyTo

		#region Sort
        /// <summary>
        /// Sorts visible columns in the SelectedColumnHeader collection.
        /// </summary>
        public void Sort()
        {
			// sort on selection position
			//
			object[] objects = this.All;

			// The items are sorted into a separate array and then re-added one by one. InternalAdd
			// skips any header that is already present.
			Array.Sort(objects, new Selected.SelectionPositionSortComparer());
			
			this.InternalClear();
			foreach(SubObjectBase obj in objects)
				this.InternalAdd( obj );
        }
        #endregion Sort
    }

    /// <summary>
    /// Strongly typed enumerator associated with the SelectedCol collection object.
    /// </summary>
	public class ColumnHeaderEnumerator : DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Constructor for the UltraGridColumnEnumerator.
		/// </summary>
		/// <param name="columnHeaders">Collection to be associated with the enumerator.</param>
		public ColumnHeaderEnumerator(SelectedColsCollection columnHeaders) : base( columnHeaders )
		{
		}

		/// <summary>
		/// Returns the current UltraGridColumn on the collection.
		/// </summary>
		public ColumnHeader Current
		{
			get
			{
				return (ColumnHeader) ((IEnumerator)this).Current;
			}
		}
	}
}

namespace Infragistics.Win.UltraWinGrid
{
    using Infragistics.Shared;
    using System;
    using System.ComponentModel;
    using System.Collections;

    /// <summary>
    /// Selected Rows collection.
    /// </summary>
	public class SelectedRowsCollection : Infragistics.Shared.SparseCollectionBase
    {
        #region Member Variables
		Selected selected = null;
        #endregion // Member Variables
        
		#region SelectedRowsCollection Constructors

		/// <summary>
		/// default constructor
		/// </summary>
		public SelectedRowsCollection() : base()
        {
        }

		#endregion SelectedRowsCollection Constructors

		#region SelectedRowsCollection Instance Methods
        
        #region InternalAdd
        internal int InternalAdd( UltraGridRow selectedRow )
        {
            return this.InternalAdd( selectedRow, true );
        }

        internal int InternalAdd( UltraGridRow selectedRow, bool validateAlreadyExists )
        {
            if ( validateAlreadyExists )
            {
                int existingIndex = this.IndexOf( selectedRow );

                // Just return the index if the item already exists in the collection.
                // Also don't actually add the item to the collection as that will
                // put it in the collection as a duplicate one - which is not good.
                //
                if ( existingIndex >= 0 )
                    return existingIndex;
            }

            // Call the base class' InternalAdd to put the item in the collection for real.
            //
            return base.InternalAdd( selectedRow );
        }
        #endregion

        #region InternalAddRange
        /// <summary>
        /// Adds the rows of the other collection, with no duplicate check.
        /// </summary>
        internal void InternalAddRange( SelectedRowsCollection rows )
        {
            for ( int i = 0; i < rows.Count; i++ )
                base.InternalAdd( rows[i] );
        }

        /// <summary>
        /// Adds the rows of the array, with no duplicate check; anything that is not a row is
        /// skipped.
        /// </summary>
        internal void InternalAddRange( object[] selectedRows )
        {
            for ( int i = 0; i < selectedRows.Length; i++ )
            {
                if ( selectedRows[i] is UltraGridRow )
                    base.InternalAdd( selectedRows[i] );
            }
        }
        #endregion
        
        #region RemoveAt
        internal void RemoveAt( int index )
        {
            // Call the base class' InternalRemove method.
            //
            base.InternalRemove( index );
        }
        #endregion

        #region Remove

        internal void Remove( UltraGridRow selectedRow )
        {
            // Call the base class' Remove method.
            //            
            base.InternalRemove( selectedRow );
        }

        #endregion

        #region InternalInsert
        /// <summary>
        /// Inserting a row that is already present does nothing, so the collection never holds the
        /// same row twice.
        /// </summary>
        internal void InternalInsert( int index, UltraGridRow selectedRow )
        {
			if ( this.Contains( selectedRow ) )
				return;
			
			base.InternalInsert( index, selectedRow );
        }
        #endregion
		
		#region InternalClear
		internal void InternalClear()
		{
			// Call the base class' version.
			//
			base.InternalClear();
		}
		#endregion
		
		#region GetEnumerator
		/// <summary>
		/// Returns an enumerator to enumerate the collection. This is used when you do 
		/// foreach(UltraGridRow row in grid.SelectedRows).
		/// </summary>
		/// <returns>A type safe enumerator.</returns>
		public RowEnumerator GetEnumerator()
		{
			return new RowEnumerator( this );
		}
		#endregion
		
		#endregion //SelectedRowsCollection Instance Methods

		#region SelectedRowsCollection Instance Properties

        #region this[int]
		/// <summary>
		/// Strongly typed indexer - use to access the items in the collection.
		/// </summary>		
        public UltraGridRow this[ int index ]
        {
            get
            {
				if ( null != this.selected )
					selected.VerifyRowsNotDirty();

                return (UltraGridRow)this.GetItem(index);
            }
            
        }
		#endregion
        
        #region InternalSetList
        internal void InternalSetList( SelectedRowsCollection rows )
        {
			this.InternalClear( );
			this.InternalAddRange( rows );
        }
        #endregion

        #region All
        /// <summary>
        /// Gets or sets an array of selected row objects. Returns a array of UltraGridRow objects. This
        /// property has low performance impact because it just returns the internal array of the
        /// collection. Hence it will always have more elements than specified by Count. Do not
        /// walk the returned array of determining how many elements there are in the collection.
        /// Use the Count property instead. The elements past the count are null but don't depend
        /// on it as on the next call to retreive this array, it can contain a valid UltraGridRow.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public override object[] All
        {
            get
            {
                return base.All;
            }
            set
            {
				if ( this.IsReadOnly )
					throw new System.NotSupportedException( );

                this.Clear( );

				if ( value.Length != 0 )
				{
					UltraGridRow[] rows = new UltraGridRow[ value.Length ];

					for ( int i = 0; i < value.Length; i++ )
						rows[i] = (UltraGridRow)value[i];

					this.AddRange( rows );
				}
            }
        }

		#endregion //All

		/// <summary>
		/// Returns true if the collection is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				if ( null == this.Grid || this.Selected != this.Grid.Selected ) 
					return true;

				return this != this.Grid.Selected.Rows;
			}
		}

		#endregion //SelectedRowsCollection Instance Properties

        #region NonPublic
		
		#region Initialize

		internal void Initialize( Selected selected )
		{
			this.selected = selected;
		}

		#endregion // Initialize

		#region Selected

		internal Selected Selected
		{
			get
			{
				return this.selected;
			}
		}

		#endregion // Selected

		#region Grid

		internal UltraGrid Grid
		{
			get
			{
				if ( null == this.selected )
					return null;

				return this.selected.Grid;
			}
		}

		#endregion // Grid

        #endregion // NonPublic
        
		#region Clear
		/// <summary>
		/// Clears selected rows collection.
		/// </summary>
		public void Clear()
		{
			UltraGrid grid = this.Grid;

			if ( this.IsReadOnly )
				throw new System.NotSupportedException( SR.GetString( "LER_NotSupportedException_346" ) );

			grid.ClearSelectedRows();
		}
		#endregion
        
        #region AddRange
        /// <summary>
        /// Programmatically selects rows to add to the selected rows collection.
        /// </summary>
        /// <param name="rows">Array of rows to add.</param>
        public void AddRange( UltraGridRow[] rows )
        {
            // Call on with true for ensureRowsOrdered and true for fireSlectionChangeEvent.
            //
            this.AddRange( rows, true, true );
        }
	
		/// <summary>
		/// Programmatically selects rows to add to the Selected rows collection.
		/// </summary>
		/// <param name="rows">Array of rows to add.</param>
		/// <param name="ensureRowsOrdered">Specifies whether the rows are to be sorted by their selection position.</param>
		/// <param name="fireSlectionChangeEvent">If false, does not fire selection change event.</param>
		public void AddRange( UltraGridRow[] rows, bool ensureRowsOrdered, bool fireSlectionChangeEvent)
		{
			if ( rows.Length == 0 )
				return;

			UltraGrid grid = this.Grid;
			UltraGridBand rowBand = rows[0].Band;

			for ( int i = 1; i < rows.Length; i++ )
			{
				// BandInternal is compared against rows[0].Band. All rows must resolve to the same
				// band, or an ArgumentException is thrown.
				if ( rows[i].BandInternal != rowBand )
					throw new System.ArgumentException( SR.GetString( "LER_ArgumentException_8" ), "rows" );
			}

			if ( null == rowBand || rowBand.Layout != grid.DisplayLayout )
				throw new System.ArgumentException( SR.GetString( "LER_ArgumentException_9" ), "rows" );

			// Throw exceptions if the band does not allow selecting rows, or does not allow
			// multiple selection when more than one row is to be selected.
			SelectType rowSelectType = rowBand.SelectTypeRowResolved;

			if ( SelectType.None == rowSelectType )
				throw new System.InvalidOperationException( SR.GetString( "LER_InvalidOperationException7" ) );

			if ( SelectType.Single == rowSelectType || SelectType.SingleAutoDrag == rowSelectType )
			{
				if ( this.Count + rows.Length > 1 )
					throw new System.InvalidOperationException( SR.GetString( "LER_InvalidOperationException8" ) );
			}
			else if ( SelectType.Extended != rowSelectType && SelectType.ExtendedAutoDrag != rowSelectType )
				throw new System.InvalidOperationException( SR.GetString( "LER_InvalidOperationException9" ) );

			// Clear the selected cells collection
			if ( grid.ClearSelectedCells() )
				return;

            // Ensure that the rows collection is ordered
            //
            bool ensureRowsIsDirty = ensureRowsOrdered || this.Count != 0;
                        
            // When nothing is selected yet, the incoming rows are checked pairwise, and the merge
            // and sort are skipped if they are already ordered. That path keeps any duplicates in
            // the input.
            if ( ensureRowsIsDirty && 0 == this.Count )
            {
                ensureRowsIsDirty = false;

                for ( int i = 1; !ensureRowsIsDirty && i < rows.Length; i++ )
                    ensureRowsIsDirty = 0 < Selected.SelectionPositionSortComparer.CompareRow( rows[i-1], rows[i] );
            }

			object[] array = rows;

            // If the object list is out of order then sort it based on selection 
            // position
            //
            if( ensureRowsIsDirty )
            {
				Hashtable hash = new Hashtable();
				object nullObject = new object();

				for ( int i = 0; i < this.Count; i++ )
					hash[ this[i] ] = nullObject;

				for ( int i = 0; i < rows.Length; i++ )
					hash[ rows[i] ] = nullObject;

				array = new object[ hash.Count ];
				hash.Keys.CopyTo( array, 0 );
				hash = null;

				Infragistics.Win.Utilities.SortMerge( array, new Selected.SelectionPositionSortComparer() );
            }

			// Without the event, the rows are written straight into this collection and flagged as
			// selected, and the grid's new-selection process is bypassed. The cells were already
			// cleared above.
			if ( !fireSlectionChangeEvent )
			{
				this.InternalClear();
				this.InternalAddRange( array );

				foreach ( GridItemBase item in this )
					item.InternalSelect( true );
			}
			else
			{
				// With the event, the grid applies a detached selection. The column headers are
				// carried over and the cells were cleared above.
				Selected newSelections = new Selected();

				newSelections.Rows.InternalAddRange( array );
				newSelections.Columns.InternalSetList( grid.Selected.Columns );

				grid.SelectNewSelection( typeof(UltraGridRow), newSelections );
			}
		}
		#endregion
        
        #region Add
		/// <summary>
		/// Programmatically selects a row to add to the Selected rows collection.
		/// </summary>
		/// <param name="row">Row to add.</param>
        public void Add( UltraGridRow row )
        {
			this.AddRange( new UltraGridRow[]{ row } );
        }
		#endregion
        
        #region CopyTo
        /// <summary>
        /// Copies the row to the specified array.
        /// </summary>
        /// <param name="array">Array to copy into</param>
        /// <param name="index">Starting index in the targe array</param>		
        public void CopyTo( UltraGridRow[] array, int index )
        {
            // Call base class' version.
			//
            base.CopyTo( array, index );
        }
        #endregion

		#region Sort
		/// <summary>
		/// Sorts selected rows on selection position.
		/// </summary>
		public void Sort()
		{
			// Sort the collection based on their selection position.
			//
			this.Sort( new Selected.SelectionPositionSortComparer() );
		}

		#endregion

		#region Count

		/// <summary>
		/// Returns the number of rows in the collection.
		/// </summary>
		public override int Count
		{
			get
			{
				int count = base.Count;

				// A sync of dirty rows can change this collection, so the count is read again
				// after one happens.
				if ( count > 0 && null != this.selected && this.selected.VerifyRowsNotDirty() )
					count = base.Count;

				return count;
			}
		}

		#endregion // Count
    }
}
