/*
 * Maintains a worksheet's columns by index, creating column objects on demand and handing range
 * enumeration and format checks to the worksheet and its column blocks. Insert and Remove validate
 * their arguments and build an InsertRemoveOperationWrapper. The wrapper records which columns and
 * column blocks will leave the sheet, and PerformCellShift runs the shift with it. Undo and redo
 * replay through the static ChangeInfo entries, whose setters call UndoAddRemoveHelper in two
 * phases: the first call opens a transaction and the second closes it and cleans up. Two further
 * methods convert between column indexes and widths in 256ths by walking the column blocks.
 */
using Infragistics.Documents.Excel.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A collection of worksheet columns.
	/// </summary>
	public partial class WorksheetColumnCollection : RowColumnCollectionBase<WorksheetColumn>
	{

		#region Constants

		/// <summary>
		/// AddID and RemoveID are slots in _ChangeInfos; each slot supplies the change action and
		/// the permission used for that kind of shift.
		/// </summary>
		private const int AddID = 0;
		private const int RemoveID = 1;
		private const int NextID = 2;
		#endregion Constants

		#region Static Variables

		/// <summary>
		/// Built once by the static constructor and shared by every collection; the getters and
		/// setters reach the collection through the context passed to them, not through a captured
		/// instance.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos;

		#endregion Static Variables

		#region Instance Variables

		/// <summary>
		/// Non-null only between the first and second call of UndoAddRemoveHelper for one undo or
		/// redo; whether it is set tells the helper which phase it is in.
		/// </summary>
		private InsertRemoveOperationWrapper _pendingUndoOperation = null;

		#endregion Instance Variables

		#region Constructor

		static WorksheetColumnCollection( )
		{
			_ChangeInfos = CreateChangeInfos( );
		}

		#endregion //Constructor

		#region Internal Constructor
		
		/// <summary>
		/// The base receives the column limit of the format current at construction, while MaxCount
		/// re-reads the limit on each access.
		/// </summary>
		internal WorksheetColumnCollection(Worksheet parentWorksheet) 
			: base(parentWorksheet, Workbook.GetMaxColumnCount(parentWorksheet.CurrentFormat)) 
		{
		}

		#endregion Internal Constructor

		#region Base Class Overrides

		#region CreateValue

		internal override WorksheetColumn CreateValue(int index)
		{
			// The index is narrowed to short, as it is for every worksheet column range and block
			// call in this collection.
			WorksheetColumn worksheetColumn = new WorksheetColumn(this.Worksheet, (short)index);
			
			return worksheetColumn;
		} 

		#endregion CreateValue

		#region GetEnumeratorHelper

		internal override IEnumerator<WorksheetColumn> GetEnumeratorHelper()
		{
			// Asks for the whole valid index range, forwards; the worksheet's GetColumnsInRange
			// decides which column objects come back.
			return this.GetItemsInRange(0, this.MaxCount - 1, true).GetEnumerator();
		} 

		#endregion GetEnumeratorHelper

		#region GetItemIndex

		internal override int GetItemIndex(WorksheetColumn column)
		{
			return column.Index;
		}

		#endregion GetItemIndex

		#region GetItemsInRange

		internal override IEnumerable<WorksheetColumn> GetItemsInRange(int startIndex, int endIndex, bool enumerateForwards)
		{
			return this.Worksheet.GetColumnsInRange((short)startIndex, (short)endIndex, enumerateForwards);
		}

		#endregion GetItemsInRange

		#region InitializeItemIndex

		internal override void InitializeItemIndex(WorksheetColumn column, int index, bool applyingChangesToTree)
		{
			column.InitializeIndex(index, applyingChangesToTree);
		}

		#endregion InitializeItemIndex

		#region IsItemStillValid

		/// <summary>
		/// A removed column object may still be held by callers, so validity is taken from its
		/// WasRemoved flag rather than from its index.
		/// </summary>
		internal override bool IsItemStillValid(WorksheetColumn column)
		{
			return !column.WasRemoved;
		} 

		#endregion IsItemStillValid

		#region MaxCount

		/// <summary>
		/// Gets the maximum number of columns supported by the worksheet
		/// </summary>
		protected internal override int MaxCount
		{
			get
			{
				// Recomputed from the worksheet's current format on each access, so it tracks
				// format changes made after construction.
				return Workbook.GetMaxColumnCount(this.Worksheet.CurrentFormat);
			}
		}

		#endregion // MaxCount

		#region OnCurrentFormatChanged

		internal override void OnCurrentFormatChanged()
		{
			// The base runs first; the loop then enumerates through GetEnumeratorHelper, whose
			// range comes from MaxCount under the new format.
			base.OnCurrentFormatChanged();

			// Tell all of the columns that the format changed.
			foreach ( WorksheetColumn column in this )
				column.OnCurrentFormatChanged();
		}

		#endregion OnCurrentFormatChanged

		#region ThrowItemIndexOutOfRangeException

		internal override void ThrowIndexOutOfRangeException( int index )
		{
			// The index is not reported; the message carries the workbook's internal maximum
			// column count instead.
			throw new InvalidOperationException( Utilities.GetString("LE_InvalidOperationException_MaxColumns", this.Worksheet.Workbook.MaxColumnCountInternal) );
		}
		#endregion ThrowItemIndexOutOfRangeException

		#region VerifyFormatLimits

		internal override void VerifyFormatLimits(FormatLimitErrors limitErrors, WorkbookFormat testFormat)
		{
			// Limits are checked on each column block of the worksheet; individual column objects
			// are not visited here.
			foreach (WorksheetColumnBlock block in this.Worksheet.ColumnBlocks)
			{
				block.VerifyFormatLimits(limitErrors, testFormat);
			}
		}
		#endregion // VerifyFormatLimits

		#endregion Base Class Overrides

		#region Private/Internal Methods
		#region CreateChangeInfo

		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<CollectionChangeContext, TValue> getter,
			Action<CollectionChangeContext, TValue> setter,
			Action<CollectionChangeContext, TValue> setterCore,
			WorksheetPermissions permissionsRequired,
			bool isUndoable = true,
			bool isTransactional = true)
		{
			return new ChangeInfo<CollectionChangeContext, TValue>(
				name,
				changeType,
				getter,
				setter,
				setterCore,
				isUndoable,
				permissionsRequired,
				isTransactional,
				null,
				null);
		}

		#endregion CreateChangeInfo

		#region CreateChangeInfos

		private static ChangeInfo[] CreateChangeInfos()
		{
			// Two slots, filled at AddID and RemoveID.
			var changeInfos = new ChangeInfo[2];

			// The getter records the operation's start index; the setter runs when the change is
			// undone or redone and replays the inverse shift through UndoAdd; no core setter is
			// given.
			ChangeInfo.PopulateArray(
				changeInfos,
				AddID,
				CreateChangeInfo(
					"Add",
					ExcelChangeAction.ColumnAdded,
					d => d._data._index,
					(d, v) => UndoAdd(d, v),
					null,
					WorksheetPermissions.InsertColumns));

			// Mirror of the Add entry: undoing a removal goes through UndoRemove and requires the
			// DeleteColumns permission.
			ChangeInfo.PopulateArray(
				changeInfos,
				RemoveID,
				CreateChangeInfo(
					"Remove",
					ExcelChangeAction.ColumnDeleted,
					d => d._data._index,
					(d, v) => UndoRemove(d, v),
					null,
					WorksheetPermissions.DeleteColumns));

					return changeInfos;
		}

		#endregion CreateChangeInfos

		#region CreateInsertRemoveOperation

		/// <summary>
		/// Used for operations started directly through Insert or Remove, which have no undo
		/// context.
		/// </summary>
		private InsertRemoveOperationWrapper CreateInsertRemoveOperation( int index, int count, bool isInsert )
		{
			return CreateInsertRemoveOperation( index, count, isInsert, null );
		}

		private InsertRemoveOperationWrapper CreateInsertRemoveOperation( int index, int count, bool isInsert, CollectionChangeContext? undoContext )
		{
			// Create a context for the shifting operation. It needs to be
			// initialized with the following:
			// - A list of all the columns which will fall off the sheet after the shift
			// - A list of all the column blocks which will fall off the sheet after the shift
			// - The original index of the operation
			// - The count of items inserted or deleted
			// - Whether this context is for a redo operation, which will help determine
			//   the type of cleanup which should be performed after the operation

			int maxColumnCount = this.MaxCount;
			// Start of the columns that leave the sheet: for an insert the last count columns are
			// pushed off the end, and for a remove the removed columns themselves go. For example,
			// with MaxCount 16384, inserting 3 columns gives start 16381, so columns 16381 to
			// 16383 are captured.
			int columnStartIndex;
			if ( isInsert )
				columnStartIndex = maxColumnCount - count;
			else
				columnStartIndex = index;

			// The column objects come from the tree and the blocks are cloned. Both are stored in
			// the context data, so an undo of this operation can pass them on as the wrapper's
			// deleted columns and blocks.
			List<WorksheetColumn> columnsToRemove = new List<WorksheetColumn>( this.GetTreeItemsInRange( columnStartIndex, columnStartIndex + count - 1, true ) );
			WorksheetColumnBlock[] columnBlocksToRemove = this.Worksheet.CloneColumnBlocks( ( short )columnStartIndex, ( short )count );

			// isRedo is true only when built from an undo context that was not itself a redo, so
			// contexts alternate. A user Insert gives false, undoing it gives true, and undoing
			// that again gives false.
			CollectionChangeContextData contextData = new CollectionChangeContextData(
				this,
				undoContext != null && !undoContext.Value._data._isRedo,
				index,
				count,
				columnsToRemove.ToArray( ),
				columnBlocksToRemove );

			CollectionChangeContext context = new CollectionChangeContext( contextData );

			// Chosen by direction: undoing an add passes isUndoRemove false, so the inverse
			// operation uses the Remove entry.
			ChangeInfo changeInfo = _ChangeInfos[isInsert ? AddID : RemoveID];

			// IsUndo is set whenever an undo context is given, and the columns and blocks captured
			// by the undone operation travel with the wrapper.
			InsertRemoveOperationWrapper operationWrapper = new InsertRemoveOperationWrapper(
				changeInfo,
				context,
				index,
				isInsert,
				undoContext != null,
				undoContext != null ? undoContext.Value._data._deletedColumns : null,
				undoContext != null ? undoContext.Value._data._deletedColumnBlocks : null );

			return operationWrapper;
		}
		#endregion CreateInsertRemoveOperation

		#region GetDistanceToLeftOfColumnsIn256ths

		/// <summary>
		/// Sums block widths in 256ths for the columns before each index. Hidden blocks add nothing
		/// unless treatAllAsVisible is set, and a negative block width means the sheet's default
		/// width. For example, a block covering columns 0 to 4 at width 512 with leftColumnIndex 3
		/// gives min(4, 2) - 0 + 1 = 3 columns, so 1536 is added.
		/// </summary>
		internal void GetDistanceToLeftOfColumnsIn256ths( int leftColumnIndex, int rightColumnIndex,
			out int distanceToLeftColumnIn256ths, out int distanceToRightColumnIn256ths,
			bool treatAllAsVisible = false )
		{
			distanceToLeftColumnIn256ths = 0;
			distanceToRightColumnIn256ths = 0;

			int defaultColumnWidth = this.Worksheet.DefaultColumnWidth;

			foreach ( WorksheetColumnBlock columnBlock in this.Worksheet.ColumnBlocks )
			{
				int widthOfEachColumnInBlock = 0;

				if ( treatAllAsVisible || columnBlock.Hidden == false )
				{
					if ( columnBlock.Width < 0 )
						widthOfEachColumnInBlock = defaultColumnWidth;
					else
						widthOfEachColumnInBlock = columnBlock.Width;
				}

				// Counts the block's columns with index below leftColumnIndex; a block lying
				// wholly at or right of the index yields zero or less, clamped to 0.
				int columnsInBlockToLeft = Math.Max( 0,
					Math.Min( columnBlock.LastColumnIndex, leftColumnIndex - 1 ) -
					columnBlock.FirstColumnIndex + 1 );

				int columnsInBlockToRight = Math.Max( 0,
					Math.Min( columnBlock.LastColumnIndex, rightColumnIndex - 1 ) -
					columnBlock.FirstColumnIndex + 1 );

				// Stops at the first block that lies wholly at or right of both indexes, which
				// takes ColumnBlocks to run in ascending column order.
				if ( columnsInBlockToLeft == 0 && columnsInBlockToRight == 0 )
					break;

				distanceToLeftColumnIn256ths += columnsInBlockToLeft * widthOfEachColumnInBlock;
				distanceToRightColumnIn256ths += columnsInBlockToRight * widthOfEachColumnInBlock;
			}
		}

		#endregion GetDistanceToLeftOfColumnsIn256ths

		#region GetIndexesOfColumnsIn256ths
		
		/// <summary>
		/// Reverse of the previous method: walks the blocks and subtracts whole blocks, then whole
		/// columns, from each distance. On return, each ref distance holds the remainder inside the
		/// column that was found. For example, a block covering columns 0 to 9 at width 500 and a
		/// left distance of 1200: 1200 is below 5000, so 1200 / 500 = 2 columns, the index is 2 and
		/// the remainder is 200.
		/// </summary>
		internal void GetIndexesOfColumnsIn256ths( ref int distanceToLeftColumnIn256ths, ref int distanceToRightColumnIn256ths,
			out int leftColumnIndex, out int rightColumnIndex, bool treatAllAsVisible = false )
		{
			leftColumnIndex = 0;
			rightColumnIndex = 0;

			bool leftColumnFound = false;

			int defaultColumnWidth = this.Worksheet.DefaultColumnWidth;

			foreach ( WorksheetColumnBlock columnBlock in this.Worksheet.ColumnBlocks )
			{
				int colWidth = 0;

				if ( treatAllAsVisible || columnBlock.Hidden == false )
				{
					if ( columnBlock.Width < 0 )
						colWidth = defaultColumnWidth;
					else
						colWidth = columnBlock.Width;
				}

				int totalBlockWidth = ( columnBlock.LastColumnIndex - columnBlock.FirstColumnIndex + 1 ) * colWidth;

				// Once the left column is found it is not updated again, while the right search
				// continues through later blocks.
				if ( leftColumnFound == false )
				{
					if ( distanceToLeftColumnIn256ths < totalBlockWidth )
					{
						int columns = distanceToLeftColumnIn256ths / colWidth;
						leftColumnIndex += columns;

						distanceToLeftColumnIn256ths -= columns * colWidth;

						leftColumnFound = true;
					}
					else
					{
						distanceToLeftColumnIn256ths -= totalBlockWidth;
						leftColumnIndex += columnBlock.LastColumnIndex - columnBlock.FirstColumnIndex + 1;
					}
				}

				// The method returns as soon as the right distance ends inside a block, so the
				// left result reflects only the blocks walked up to that point.
				if ( distanceToRightColumnIn256ths < totalBlockWidth )
				{
					int columns = distanceToRightColumnIn256ths / colWidth;
					rightColumnIndex += columns;

					distanceToRightColumnIn256ths -= columns * colWidth;

					return;
				}
				else
				{
					distanceToRightColumnIn256ths -= totalBlockWidth;
					rightColumnIndex += columnBlock.LastColumnIndex - columnBlock.FirstColumnIndex + 1;
				}
			}

			// Reached only when the right distance runs past every block; the index is clamped to
			// the last valid column.
			if ( rightColumnIndex >= this.MaxCount )
				rightColumnIndex = this.MaxCount - 1;
		}

		#endregion GetIndexesOfColumnsIn256ths

		#region InitializeFrom

		/// <summary>
		/// Makes column visibility match hiddenColumns exactly. Each column inside a hidden block
		/// is gathered with the indexer, which creates column objects on demand.
		/// </summary>
		internal void InitializeFrom( HiddenColumnCollection hiddenColumns )
		{
			// 1. Collect all columns which are currently hidden.
			HashSet<WorksheetColumn> columnsToUnhide = new HashSet<WorksheetColumn>( );
			foreach ( WorksheetColumnBlock columnBlock in this.Worksheet.ColumnBlocks )
			{
				if ( columnBlock.Hidden == false )
					continue;

				for ( int i = columnBlock.FirstColumnIndex; i <= columnBlock.LastColumnIndex; i++ )
					columnsToUnhide.Add( this[i] );
			}

			// 2. Set the Hidden property for all columns which should be hidden to true.
			foreach ( WorksheetColumn column in hiddenColumns )
			{
				// Taking the column out of the unhide set before hiding it keeps step 3 from
				// showing it again.
				columnsToUnhide.Remove( column );
				column.Hidden = true;
			}

			// 3. Set the Hidden property for all columns which should not be hidden to false.
			foreach ( WorksheetColumn column in columnsToUnhide )
				column.Hidden = false;
		} 
		#endregion InitializeFrom

		#region Insert

		/// <summary>
		/// Inserts new columns starting at the specified index.
		/// </summary>
		/// <param name="index">The index of the first column to be inserted.</param>
		/// <param name="count">The number of columns to insert.</param>
		/// <exception cref="IndexOutOfRangeException"><paramref name="index"/> is less than zero.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="count"/> is less than one.</exception>
		/// <exception cref="InvalidOperationException">The inserted columns would exceed the maximum column count.</exception>
		/// <remarks>
		/// <para class="body">
		/// Existing columns at or after the index are shifted to the right.
		/// </para>
		/// </remarks>
		public void Insert(int index, int count = 1)
		{
			// Runs before argument checks, so calls on a worksheet detached from its workbook fail
			// first.
			VerifyWorkbook();
			int maxColumnCount = this.MaxCount;

			if ( index < 0 )
				throw new IndexOutOfRangeException( "index" );

			if ( count < 1 ) 
				throw new ArgumentOutOfRangeException( "count" );
			// With a 16384 limit, index 16380 with count 5 gives 16385 and is rejected.
			if ( index + count > maxColumnCount )
				throw new InvalidOperationException( "Max columns exceeded" );

			InsertRemoveOperationWrapper operationWrapper = this.CreateInsertRemoveOperation( index, count, true );
			// No undo context is passed; the wrapper is not an undo, so its OnBeforeShift opens
			// the transaction.
			this.PerformCellShift( index, count, true, operationWrapper, null );
		}

		#endregion Insert

		#region ReinsertColumns

		/// <summary>
		/// Puts captured column objects back into the tree at their own indexes, stamping them with
		/// the current change version, and then re-applies the captured blocks.
		/// </summary>
		private void ReinsertColumns( WorksheetColumn[] oldColumns, WorksheetColumnBlock[] oldColumnBlocks )
		{
			byte changeID = this.ChangeVersion;

			for ( int i = 0; i < oldColumns.Length; i++ )
			{
				WorksheetColumn column = oldColumns[i];
				column.OnReAddedToCollection( this.Worksheet, changeID );

				WorksheetColumn newColumn = this.SetItemAtIndex( column, column.Index );
				// The tree slot at each column's index is expected to be empty before the column
				// is put back.
				Debug.Assert( newColumn == null, "We shouldn't have had a column already in the cooalesce tree." );
			}

			this.Worksheet.ReapplyColumnBlocks( oldColumnBlocks );
		} 
		#endregion ReinsertColumns

		#region Remove

		/// <summary>
		/// Removes a number of columns starting at the specified index.
		/// </summary>
		/// <param name="index">The index of the first column to be removed.</param>
		/// <param name="count">The number of columns to remove.</param>
		/// <exception cref="IndexOutOfRangeException"><paramref name="index"/> is less than zero or <paramref name="count"/> is less than one.</exception>
		/// <exception cref="InvalidOperationException">The removed range would exceed the maximum column count.</exception>
		/// <remarks>
		/// <para class="body">
		/// When columns are removed, any columns located to the right of them are shifted left.
		/// </para>
		/// </remarks>
		public void Remove(int index, int count = 1)
		{
			VerifyWorkbook();
			int maxColumnCount = this.MaxCount;

			if (index < 0)
				throw new IndexOutOfRangeException("index");
			if (count < 1) 
				throw new IndexOutOfRangeException("count");
			// Uses the same bounds rule as Insert: the removed range must end within MaxCount.
			if (index + count > maxColumnCount)
				throw new InvalidOperationException("Max columns exceeded");

			InsertRemoveOperationWrapper operationWrapper = this.CreateInsertRemoveOperation( index, count, false );
			// As with Insert, the wrapper begins its transaction when the shift calls
			// OnBeforeShift.
			this.PerformCellShift( index, count, false, operationWrapper, null );
		}

		#endregion Remove

		#region ResumeCellValueSynchronizations

		/// <summary>
		/// Acts only on tables recorded through InitializeSuspendedTables; while none are recorded
		/// it does nothing.
		/// </summary>
		private void ResumeCellValueSynchronizations( CollectionChangeContextData contextData )
		{
			if ( null != contextData.SuspendedTables )
			{
				foreach ( WorksheetTable table in contextData.SuspendedTables )
				{
					foreach ( WorksheetTableColumn column in table.Columns )
						column.ResumeCellValueSynchronizations( );
				}
			}
		}
        #endregion

        #region SuspendCellValueSynchronizations

		/// <summary>
		/// Suspends value synchronisation on every column of the recorded tables; it is paired with
		/// ResumeCellValueSynchronizations in the second phase of UndoAddRemoveHelper.
		/// </summary>
		private void SuspendCellValueSynchronizations( CollectionChangeContextData contextData )
		{
			if ( null != contextData.SuspendedTables )
			{
				foreach ( WorksheetTable table in contextData.SuspendedTables )
				{
					foreach ( WorksheetTableColumn column in table.Columns )
						column.SuspendCellValueSynchronizations( );
				}
			}
		}
        #endregion

		#region UndoAdd
		
		private static void UndoAdd( CollectionChangeContext context, int oldIndex )
		{
			// Pending change history is applied to the tree before the inverse shift, and the
			// helper then runs with isUndoRemove false, so the added columns are removed.
			context._data._collection.ApplyChangeHistoryToTree( );

			context._data._collection.UndoAddRemoveHelper( context, false );
		}

		/// <summary>
		/// Works in two phases keyed on _pendingUndoOperation. The first call builds the inverse
		/// operation and begins its transaction explicitly, because OnBeforeShift skips that for
		/// undo wrappers. It then shifts at once for a non-redo context, or for a redo only
		/// suspends table synchronisation. The second call shifts for a redo, then ends the
		/// transaction, resumes synchronisation and reconnects formulas.
		/// </summary>
		private void UndoAddRemoveHelper( CollectionChangeContext context, bool isUndoRemove )
		{
			if ( this._pendingUndoOperation == null )
			{
				this._pendingUndoOperation = this.CreateInsertRemoveOperation( context._data._index, context._data._count, isUndoRemove, context );

				this._pendingUndoOperation.BeginTransaction( );

				// A non-redo context shifts in the first phase; a redo context defers its shift to
				// the second phase.
				if ( context._data._isRedo == false )
					this.PerformCellShift( context._data._index, context._data._count, isUndoRemove, this._pendingUndoOperation, context );
				else
					context._data._collection.SuspendCellValueSynchronizations( context._data );
			}
			else
			{
				if ( context._data._isRedo == true )
					this.PerformCellShift( context._data._index, context._data._count, isUndoRemove, this._pendingUndoOperation, context );

				this._pendingUndoOperation.EndTransaction( );

				context._data._collection.ResumeCellValueSynchronizations( context._data );

				// Reconnect the references of all formulas after the shift.
				context.Workbook.IterateFormulas( delegate( Sheet ws, Formula f ) { f.ReconnectReferences( context.Workbook ); }, true );

				this.Worksheet.RemoveDisconnectedVisitedHyperlinks();

				this.Worksheet.ProcessShiftOperationFinalCleanup( );

				// Cleared so the next undo or redo starts a fresh first phase.
				this._pendingUndoOperation = null;
			}
		}

		#endregion UndoAdd

		#region UndoRemove
		
		private static void UndoRemove( CollectionChangeContext context, int oldIndex )
		{
			// Same flow as UndoAdd, but isUndoRemove is true, so the inverse operation inserts
			// columns back.
			context._data._collection.ApplyChangeHistoryToTree( );

			context._data._collection.UndoAddRemoveHelper( context, true );
		}

		#endregion UndoRemove
		
		#region VerifyWorkbook
		
		private void VerifyWorkbook()
		{
			// A worksheet whose workbook is null is treated as deleted.
			if (null == this.Worksheet.Workbook)
				throw new InvalidOperationException("The worrksheet has been deleted");
		}

		#endregion VerifyWorkbook

		#endregion Private/Internal Methods

		#region Public Indexers
		/// <summary>
		/// Indexer retrieving a specific <see cref="WorksheetColumn"/> object based on its index.
		/// </summary>
		/// <param name="index">The index property of the specific column.</param>
		/// <returns>A worksheet's column object.</returns>
		public WorksheetColumn this[int index]
		{
			get
			{
				return this.InternalIndexer(index);
			}
		}
		#endregion Public Indexers

		#region Nested Types
		#region Nested Types for Methods

		// This is the context for a collection change.
		private struct CollectionChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			/// <summary>
			/// The data is a class instance, so every copy of this struct refers to the same
			/// operation data.
			/// </summary>
			internal readonly CollectionChangeContextData _data;

			internal CollectionChangeContext( CollectionChangeContextData data )
			{
				_data = data;
			}

			#region IChangeInfoContext Members

			/// <summary>
			/// Workbook, Sheet and Source all resolve through the owning collection's worksheet.
			/// </summary>
			public Workbook Workbook
			{
				get
				{
					return _data._collection.Worksheet.Workbook;
				}
			}

			public Sheet Sheet
			{
				get
				{
					return _data._collection.Worksheet;
				}
			}

			public object Source
			{
				get
				{
					return _data._collection.Worksheet;
				}
			}

			#endregion
		} 

		#endregion Nested Types for Methods

		/// <summary>
		/// Holds the data for one insert or remove: its position, size, direction of undo, and what
		/// it pushed off the sheet.
		/// </summary>
		internal class CollectionChangeContextData
		{
			/// <summary>
			/// True for contexts built while undoing a non-redo operation; it decides in which
			/// phase UndoAddRemoveHelper performs the shift.
			/// </summary>
			internal readonly bool _isRedo;
			internal readonly int _index;
			internal readonly int _count;
			internal readonly WorksheetColumnCollection _collection;
			internal readonly WorksheetColumn[] _deletedColumns;
			/// <summary>
			/// Columns and blocks captured by CreateInsertRemoveOperation before the shift.
			/// </summary>
			internal readonly WorksheetColumnBlock[] _deletedColumnBlocks;

			/// <summary>
			/// The only mutable field; it stays null until InitializeSuspendedTables sets it.
			/// </summary>
			private WorksheetTable[] _suspendedTables;

			internal CollectionChangeContextData( WorksheetColumnCollection collection, bool isRedo, int index, int count,
				WorksheetColumn[] deletedColumns, WorksheetColumnBlock[] deletedColumnBlocks )
			{
				_collection = collection;
				_isRedo = isRedo;
				_index = index;
				_count = count;
				_deletedColumns = deletedColumns;
				_deletedColumnBlocks = deletedColumnBlocks;

				_suspendedTables = null;
			}

			internal void InitializeSuspendedTables( WorksheetTable[] suspendedTables )
			{
				_suspendedTables = suspendedTables;
			}

			public WorksheetTable[] SuspendedTables { get { return _suspendedTables; } }
		}

		#region InsertRemoveOperationWrapper class
		/// <summary>
		/// This is an internal class which represents an aggregated context and wraps it so that the consumers of aggregated contexts
		/// do not need knowledge of what the actual aggregated context is.
		/// </summary>
		private partial class InsertRemoveOperationWrapper : ICellShiftOperationOverride
		{
			#region Member Variables

			internal readonly ChangeInfo ChangeInfo;
			internal readonly CollectionChangeContext Context;
			
			/// <summary>
			/// Result of OnBeforeChange; OnAfterChange is called at the end of the transaction only
			/// when this is non-null.
			/// </summary>
			private object _beginReturnValue;

			private readonly int _index;

			/// <summary>
			/// Carried over from the undone operation's context; they are null for operations that
			/// are not undos.
			/// </summary>
			internal readonly WorksheetColumn[] _deletedColumns;
			internal readonly WorksheetColumnBlock[] _deletedColumnBlocks;

			internal readonly bool IsInsert;
			internal readonly bool IsUndo;

			#endregion Member Variables
			
			#region Constructor

			internal InsertRemoveOperationWrapper( ChangeInfo changeInfo, CollectionChangeContext context,
				int index, bool isInsert, bool isUndo, WorksheetColumn[] deletedColumns, WorksheetColumnBlock[] deletedColumnBlocks )
			{
				this.ChangeInfo = changeInfo;
				this.Context = context;
				this._beginReturnValue = null;
				this._deletedColumnBlocks = deletedColumnBlocks;
				this._index = index;
				this.IsInsert = isInsert;
				this.IsUndo = isUndo;
				this._deletedColumns = deletedColumns;
			}
			
			#endregion Constructor

			#region Methods

			#region BeginTransaction

			/// <summary>
			/// Notifies the change info first, marks the start of a shift on the worksheet, and
			/// snapshots sorts, filters and conditional formats. It then reports the change from -1
			/// to the start index; EndTransaction reverses these steps.
			/// </summary>
			internal void BeginTransaction()
			{
				Worksheet worksheet = (Worksheet)this.Context.Sheet;

				this._beginReturnValue = this.ChangeInfo.OnBeforeChange(
					this.Context.Workbook, worksheet, null );
				
				this.Worksheet.OnOperationWithShiftBegin(false);
				
				// Take a snapshot of all the current sorts
				worksheet.SortSettings.SnapshotRegionBegin( true );
				worksheet.FilterSettings.SnapshotRegionBegin( );
				worksheet.ConditionalFormats.SnapshotRegionBegin( false );

				this.ChangeInfo.OnChangeProcessed( this.Context, -1, _index );
			}
			#endregion //BeginTransaction

			#region EndFilterSortSnapshot
			internal void EndFilterSortSnapshot()
			{
				Worksheet worksheet = (Worksheet)this.Context.Sheet;

				worksheet.SortSettings.SnapshotRegionEnd( );
				worksheet.FilterSettings.SnapshotRegionEnd( );
				worksheet.ConditionalFormats.SnapshotRegionEnd( );
			}
			#endregion //EndFilterSortSnapshot

			#region EndTransaction

			internal void EndTransaction()
			{
				// The change is reported again before the shift-end notice and before the
				// snapshots are closed.
				this.ChangeInfo.OnChangeProcessed( this.Context, -1, _index );

				this.Worksheet.OnOperationWithShiftEnd();
				
				EndFilterSortSnapshot();
				
				if ( this._beginReturnValue != null )
					this.ChangeInfo.OnAfterChange( this.Context.Workbook, this._beginReturnValue );
			}
			#endregion //EndTransaction

			#endregion Methods

			#region Properties

			#region Index
			public int Index
			{
				get
				{
					return this._index;
				}
			}
			#endregion Index

			#region ICellShiftOperationOverride Members
			
			bool ICellShiftOperationOverride.ShiftsColumns
			{
				get { return true; }
			}

			bool ICellShiftOperationOverride.ShiftsRows
			{
				get { return false; }
			}

			/// <summary>
			/// Derived from IsInsert: an undo of an add has IsInsert false and is treated as a
			/// remove.
			/// </summary>
			bool ICellShiftOperationOverride.IsRemoveOperation
			{
				get { return this.IsInsert == false; }
			}

			bool ICellShiftOperationOverride.IsUndoOperation
			{
				get { return this.IsUndo; }
			}

			bool ICellShiftOperationOverride.PerformsShift
			{
				get { return true; }
			} 

			/// <summary>
			/// The column count comes from the context data, which is the same count that built the
			/// context.
			/// </summary>
			int ICellShiftOperationOverride.Count
			{
				get { return this.Context._data._count; }
			}

			bool ICellShiftOperationOverride.PerformShift( CellShiftOperation shiftOperation )
			{
				// The cells of the columns move with the shift of the block.
				return false;
			}
			#endregion ICellShiftOperationOverride Members

			#region Worksheet
			public Worksheet Worksheet
			{
				get
				{
					return (Worksheet)this.Context.Sheet;
				}
			}
			#endregion Worksheet

			#endregion Properties

			#region Base Class Overrides

			#region ICellShiftOperationOverride Members

			void ICellShiftOperationOverride.OnBeforeShift( CellShiftOperation shiftOperation )
			{
				// For a direct Insert or Remove the shift opens the transaction here; for an undo,
				// UndoAddRemoveHelper has already opened it.
				if ( this.IsUndo == false )
					this.BeginTransaction();
			} 
			#endregion ICellShiftOperationOverride Members

			#endregion Base Class Overrides
		} 
		#endregion InsertRemoveOperationWrapper class
		#endregion Nested Types
	}
}
