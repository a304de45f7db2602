using System;
using Microsoft.VisualBasic;
using System.Collections;

namespace Infragistics.Win.UltraWinGrid
{
    #region CellsCollection

    /// <summary>
    /// A collection of cells of an UltraGridRow object. Do not instantiate this class. To
    /// retrieve the UltraGridRow Object's CellsCollection, use UltraGridRow.Cells.
    /// </summary>
    public class CellsCollection : Infragistics.Shared.KeyedSubObjectsCollectionBase
    {
        #region private data members

        /// <summary>
        /// The row is set once in the constructor and is never replaced. Every band and column
        /// lookup goes through it.
        /// </summary>
        private UltraGridRow row; // our parent row

        /// <summary>
        /// Remember the Version of the Columns Collection we Synchonized with - so we can detect if things changed to our columns collection
        /// </summary>
        private int columnsCollectionVersion;

        #endregion  // private data members

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the CellsCollection class.
        /// </summary>
        /// <param name="row">The CellsCollection's parent row.</param>
        public CellsCollection(UltraGridRow row)
        {
            this.row = row;
            // -1 is not a columns version, so the first access always synchronizes the list with
            // the columns.
            this.columnsCollectionVersion = -1;
        }

        #endregion // Constructors and Destructors

        #region Base class overrides

        #region IsReadOnly

        /// <summary>
        /// Returns true if the collection is readonly.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return true; }
        }

        #endregion // IsReadOnly

        #endregion // Base class overrides

        #region Properties

        internal UltraGridRow Row
        {
            get { return this.row; }
        }

        #region this[] Indexer

        /// <summary>
        /// Indexer (read-only). Returns a cell at the specified index.
        /// </summary>
        /// <value>
        /// You can use this property to programmatically set or retrieve specific UltraGridCell objects from the CellsCollection.
        /// </value>
        public UltraGridCell this[int index]
        {
            get
            {
                this.SynchronizeWithColumnsColection();

                // GetItem creates the cell on first access, so this indexer never returns null for
                // an index in range. An index out of range fails on the list.
                return (UltraGridCell)this.GetItem(index);
            }
        }

        #endregion // this[] Indexer

        #region this[] Indexer - by Key

        /// <summary>
        /// Indexer (read-only). Returns a cell with the specified key.
        /// </summary>
        public UltraGridCell this[string key]
        {
            get
            {
                this.SynchronizeWithColumnsColection();

                return (UltraGridCell)this.GetItem(key);
            }
        }

        #endregion // this[] Indexer - by Key

        #region this[] Indexer - with column

        /// <summary>
        /// Indexer (read-only). Returns a cell with the specified UltraGridColumn object.
        /// </summary>
        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                this.SynchronizeWithColumnsColection();

                // This looks up by the column's current index, so the list must be synchronized
                // first, which the line above does.
                return (UltraGridCell)this.GetItem(column.Index);
            }
        }

        #endregion // this[] Indexer - with column

        #endregion  // Properties

        #region Methods

        #region HasCell

        /// <summary>
        /// Returns a boolean indicating whether a cell at the specified index exists.
        /// </summary>
        /// <param name="index">The cell's index in the cells collection.</param>
        /// <returns>A boolean indicating whether a cell at the specified index exists.</returns>
        public bool HasCell(int index)
        {
            this.SynchronizeWithColumnsColection();

            // This only reports whether a cell has been created. It does not check whether the
            // column exists, and an index of -1 or past the end fails on the list.
            return this.List[index] != null;
        }

        /// <summary>
        /// Returns a boolean indicating whether a cell with the specified key as its key exists.
        /// </summary>
        /// <param name="key">Key of the cell to retrieve</param>
        /// <returns>True is such a column exists</returns>
        public bool HasCell(string key)
        {
            // A key that is not found gives -1, which means there is no cell.
            int index = this.Row.Band.Columns.IndexOf(key);

            if (index < 0)
                return false;

            return HasCell(index);
        }


        /// <summary>
        /// Returns a boolean indicating whether a cell for the specified UltraGridColumn object exists.
        /// </summary>
        /// <returns>A boolean indicating whether a cell for the specified UltraGridColumn object exists.</returns>
        public bool HasCell(UltraGridColumn column)
        {
            int index = column.Index;

            return this.HasCell(index);
        }

        #endregion // HasCell

        #region IndexOf

        /// <summary>
        /// IndexOf Method. Returns the index of the column having the specified key.
        /// </summary>
        /// <param name="key">Key of the column.</param>
        /// <returns></returns>
        public override int IndexOf(string key)
        {
            return this.Row.Band.Columns.IndexOf(key);
        }
        #endregion // IndexOf

        #region GetItem

        /// <summary>
        /// Single item accessor. Returns an item with the specified key in the collection.
        /// </summary>
        /// <param name="key">Key of the column. For example column's Key property.</param>
        /// <returns>Element in the collection with the specified key.</returns>
        protected override Infragistics.Shared.IKeyedSubObject GetItem(string key)
        {
            UltraGridColumn column = this.Row.BandInternal.Columns[key];

            // A missing key passes a null column to the column indexer, which dereferences it.
            return this[column];
        }

        /// <summary>
        /// Single item accessor. Returns the item at the specified index in the collection.
        /// </summary>
        /// <param name="index">Indicates the 0-Based index position of the item to return.</param>
        /// <returns>Element in the collection at the specified position.</returns>
        public override object GetItem(int index)
        {
            UltraGridCell cell = (UltraGridCell)this.List[index];

            if (cell == null)
            {
                cell = this.Row.CreateCell(this.Row.BandInternal.Columns[index]);

                // Each cell is hooked to the collection's change handler once, when it is created,
                // so cell property changes bubble up through OnSubObjectPropChanged.
                cell.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                this.List[index] = cell;
            }

            return cell;
        }
		#endregion //GetItem

		#region InternalRemove

		private void InternalRemove(int index)
		{
			ArrayList cells = this.List;

			UltraGridCell cell = (UltraGridCell)cells[index];

			// Cells that were never created are null and have nothing to detach.
			if (null != cell)
				((Infragistics.Shared.IKeyedSubObject)cell).OnRemovedFromCollection(this);

			cells.RemoveAt(index);
		}

		#endregion //InternalRemove

		#region InternalClear

		private void InternalClear()
		{
			ArrayList cells = this.List;
			for (int i = 0; i < cells.Count; i++)
			{
				UltraGridCell cell = (UltraGridCell)cells[i];

				if (null != cell)
					((Infragistics.Shared.IKeyedSubObject)cell).OnRemovedFromCollection(this);
			}

			cells.Clear();
		}

		#endregion //InternalClear

        #region SynchronizeWithColumnsColection

        //  We keep a corresponding cells collection for each column and we also
        //  lazy resolve the column so that if the column is removed from the columns collection we
        //  remove the cell as well.
        //
        private void SynchronizeWithColumnsColection()
        {
            // Nothing is done until the band's column version changes, so the accessors that call
            // this stay cheap.
            if (this.row.BandInternal.ColumnsVersion == this.columnsCollectionVersion)
                return;

            UltraGridBand band = this.Row.BandInternal;

            ColumnsCollection columns = band.Columns;
            int maxColumn = columns.Count;

			// With no columns, every cell is detached and the list is emptied. The version is
			// recorded before the clear so a call during the clear returns early.
			if (0 == maxColumn)
			{
				this.columnsCollectionVersion = band.ColumnsVersion;
				this.InternalClear();
				return;
			}

            ArrayList cells = this.List;

            // Set Capacity just in case
            //
            if (cells.Count < maxColumn)
                cells.Capacity = maxColumn;

            // Get rid of any cells whose parent columns have been removed from the
            // columns collection.
            //
            for (int i = 0; i < cells.Count; i++)
            {
                if (null == cells[i])
                    continue;

                int columnIndex = ((UltraGridCell)cells[i]).Column.Index;

                if (columnIndex < 0)
                {
					// since we're going forward, the element we removed will be replaced
					// with the next element
					//
					this.InternalRemove(i);
					// Removing the slot moves the next element into slot i, so i is stepped back
					// to check that slot again.
					i--;
                }
				else if ( columnIndex < i)
				{
					// since we're going forward, the element we removed will be replaced
					// with the next element
					//
					this.InternalRemove(i-1);
					// The column has moved to an earlier position, so the slot before is removed.
					// The loop goes back two places so the cell that moved into slot i-1 is
					// checked again.
					i-=2;
				}
				else if (columnIndex > i)
				{
					// since we're going forward, the element we added will be processed
					//
					cells.Insert(i, null);
				}



            }

            // resize as needed
            while (maxColumn < cells.Count)
            {
                // Trailing slots for columns past the end are dropped. Any cells in them are not
                // detached the way InternalRemove detaches them.
                cells.RemoveRange(maxColumn, cells.Count - maxColumn);
            }

            // Missing slots are filled with null so that List[columnIndex] is always in range for
            // GetItem and HasCell.
            while (maxColumn > cells.Count)
            {
                cells.Add(null);
            }

            // and reset our version to keep track of the columns collection
            this.columnsCollectionVersion = band.ColumnsVersion;
        }
        #endregion SynchronizeWithColumnsColection

        #region InitialCapacity

        /// <summary>
        /// Overridden. Returns the initial capacity the collection shoud be set to.
        /// </summary>
        protected override int InitialCapacity
        {
            get { return this.Row.Band.Columns.Count; }
        }
        #endregion // CollectionInitialCapacity

        #region All

        /// <summary>
        /// Returns an object containing all of the entries in the collection.
        /// </summary>
        public override object[] All
        {
            get
            {
                this.SynchronizeWithColumnsColection();

                // Count synchronizes again, but the version is already current, so it returns
                // right away.
                object[] allColumns = new object[this.Count];

                for (int i = 0; i < this.Count; ++i)
                    // Use GetItem method which instantiates the item instead of returning null for items that 
                    // don't exisit yet.
                    //
                    allColumns[i] = this.GetItem(i);

                return allColumns;
            }
            set
            {
                throw new System.NotSupportedException();
            }
        }
        #endregion // All

        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a property has changed on one of the sub objects contained in this collection.
        /// </summary>
        protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
        {
            // Notify listeners that we've (i.e. our parent row) were modified.  This allows
            // parents the ability to serialize themselves without overriding SaveAllAsProperties, and
            // without listening to events from the underlying object w/o forcing it to be created
            //
            Infragistics.Shared.PropChangeInfo newPropChange = new Infragistics.Shared.PropChangeInfo(this, PropertyIds.Cell, propChange);
            // The change is first raised on this collection and then sent on to the row wrapped as
            // Cells, so a listener on the row sees the cell change.
            this.NotifyPropChange(newPropChange);

            if (this.row != null)
                this.row.NotifyPropChange(PropertyIds.Cells, newPropChange);
        }
		#endregion // OnSubObjectPropChanged

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator over the cells in index order.
		/// </summary>		
		public CellEnumerator GetEnumerator()
		{
			this.SynchronizeWithColumnsColection();

			return new CellEnumerator(this);
		}
        #endregion // GetEnumerator

        #region Count

        /// <summary>
        /// Returns the number of elements in the collection
        /// </summary>
        public override int Count
        {
            get 
            {
                this.SynchronizeWithColumnsColection();
            
                return base.Count;
            }
        }
        #endregion // Count

        #region GetCellIfAllocated

        internal UltraGridCell GetCellIfAllocated(UltraGridColumn column)
        {
            this.SynchronizeWithColumnsColection();

			int position = column.Index;

			// A column that has been removed has a negative index and so no cell. Cells that were
			// never created also come back as null.
			if (position < 0)
				return null;

			return (UltraGridCell)this.List[position];
        }

        #endregion // GetCellIfAllocated

        #region OnDispose

        /// <summary>
        /// Disposes all cells that are allocted and clears the internal list.
        /// </summary>
        protected override void OnDispose()
        {
            for (int i = 0; i < this.List.Count; i++)
            {
                UltraGridCell cell = this.List[i] as UltraGridCell;

                if (null != cell)
                    cell.Dispose();
            }

            this.List.Clear();

            // Decrement the columns collection version so that if in future we go
            // and temper with the columns collection the cells get recreated.
            //
            this.columnsCollectionVersion--;
        }

        #endregion // OnDispose

        #region RemoveCellsFromSelected

        internal void RemoveCellsFromSelected(SelectedCellsCollection selectedCells)
        {
            if (selectedCells != null && selectedCells.Count > 0)
            {
                // Only cells that have been created are taken out of the selection. Null slots are
                // skipped so no new cells are created.
                for (int i = 0; i < this.List.Count; i++)
                {
                    UltraGridCell cell = this.List[i] as UltraGridCell;

                    if (null != cell)
                        selectedCells.Remove(cell);
                }
            }
        }

        #endregion // RemoveCellsFromSelected

        #region CopyTo

        /// <summary>
        /// Copies the cells into the array, starting at the specified index.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        public override void CopyTo(Infragistics.Shared.IKeyedSubObject[] array, int index)
        {
            for ( int i = 0, count = this.Count; i < count; i++ )
                array[ index + i ] = this[ i ];
        }

        #endregion // CopyTo

        #region DeallocateCellsHelper

        internal bool DeallocateCellsHelper(UltraGridCell activeCell, bool retainUnboundCellData)
        {
            bool allCellsDellocated = true;
            
			ArrayList cells = this.List;

            for (int i = 0; i < cells.Count; i++)
            {
                UltraGridCell cell = cells[i] as UltraGridCell;

                if (null != cell)
                {
                    // A cell is kept if it is selected or active. It is also kept if unbound data
                    // is being retained and the cell holds unbound data for a column that is not
                    // bound. Kept cells only have their settings cleared, and the result is then
                    // false.
                    if (!cell.Selected && cell != activeCell &&
                        ( !retainUnboundCellData || !cell.HasUnboundData || cell.Column.IsBound ))
                    {
                        // The slot is set to null before Dispose, so the collection never hands
                        // out a disposed cell; the next GetItem creates a new one.
                        cells[i] = null;
                        cell.Dispose();
                    }
                    else
                    {
						// clear cell settings
						cell.ClearSettings( retainUnboundCellData );
                        allCellsDellocated = false;
                    }
                }
            }
            
            return allCellsDellocated;
        }

        #endregion // DeallocateCellsHelper
        #endregion  // Methods
    }
    #endregion // CellsCollection

    #region CellEnumerator
	/// <summary>
	/// Enumerator for cells.  This class implements a strongly-typed IEnumerator
	/// that returns UltraGridCell objects.
	/// </summary>
	public class CellEnumerator : System.Collections.IEnumerator
	{
		#region Private Members

		private IEnumerator enumerator;

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// Enumerator constructor
		/// </summary>
		/// <param name="cells">The collection of cells to enumerate</param>
		public CellEnumerator(CellsCollection cells)
		{
			// This uses the base collection's enumerator, so it does not synchronize by itself;
			// GetEnumerator does that before building it.
			this.enumerator = ((IEnumerable)cells).GetEnumerator();
		}

		/// <summary>
		/// Enumerator constructor. 
		/// </summary>
		/// <param name="cells">The collection of cells to enumerate</param>
		public CellEnumerator( SelectedCellsCollection cells ) 
		{
            this.enumerator = ((IEnumerable)cells).GetEnumerator( );
		}

		#endregion Constructors

		#region Interface Implementation

		#region IEnumerator Interface

		/// <summary>
		/// Iterator interface which implements Reset
		/// </summary>
		void IEnumerator.Reset()
		{
			this.enumerator.Reset();
		}

		/// <summary>
		/// Iterator interface which implements MoveNext
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			return enumerator.MoveNext();
		}

		/// <summary>
		/// Iterator interface which implements Current
		/// </summary>
		object IEnumerator.Current
		{
			get { return enumerator.Current; }
		}

		#endregion IEnumerator Interface

		#endregion Interface Implementation

		#region Enumerator-specific Members

		/// <summary>
		/// Moves to the next element during an enumeration.
		/// </summary>
		/// <returns>Returns true if there is another element in the collection.</returns>
		public bool MoveNext()
		{
			return ( ( System.Collections.IEnumerator ) this ).MoveNext( );
		}

		/// <summary>
		/// Gets the cell at the current position in an enumeration.
		/// </summary>
		public UltraGridCell Current
		{
			get	{ return ( UltraGridCell ) enumerator.Current; }
		}

		#endregion Enumerator-specific Members
	}
	#endregion // CellEnumerator
}
