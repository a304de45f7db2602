/*
 * Keeps a series' trendlines in an ordered list and makes additions and removals recordable
 * changes. Insert creates a trendline owned by this collection and passes it to InternalInsert,
 * which inserts it and records an Add change. RemoveAt records a Remove change around the list
 * removal. Both skip recording when there is no workbook, the workbook is loading or the
 * collection is initializing. The setter delegates of the two ChangeInfos reverse those
 * operations: UndoAdd removes the trendline, and UndoRemove reinserts it at its saved index.
 * CollectionChangeContext carries the collection, trendline and index, and it exposes the
 * workbook, sheet and chart to the change machinery. Formula-related calls fan out to every
 * trendline.
 */
using System; 
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// A <see cref="Trendline"/> collection.
	/// </summary>
	public class TrendlineCollection : ChartObject, IEnumerable<Trendline>
	{
		#region Constants

		/// <summary>
		/// Slot indexes in _ChangeInfos. NextID (2) sizes that array.
		/// </summary>
		private const int AddID = 0;
		private const int RemoveID = 1;
		private const int NextID = RemoveID + 1;

		#endregion Constants
		#region Constructor

		/// <summary>
		/// Assigns the readonly _ChangeInfos table once, before the type is first used.
		/// </summary>
		static TrendlineCollection()
		{
			_ChangeInfos = CreateChangeInfos();
		}

		#endregion Constructor

		#region Members

		/// <summary>
		/// List order is the index used by Insert, RemoveAt and the saved context index.
		/// </summary>
		private List< Trendline > _trendlines = new List< Trendline >();

		#endregion Members

		#region Constructor

		internal TrendlineCollection( IChartObject owner )
			: base( owner )
		{
		}

		#endregion Constructor
		#region Base class overrides

		#region IsReferencingAnythingInRegionImpl

		/// <summary>
		/// Stops at the first trendline that references the region. An empty collection returns
		/// false.
		/// </summary>
		internal override bool IsReferencingAnythingInRegionImpl( Worksheet ws, WorksheetRegionAddress region )
		{
			for ( int i = 0; i < _trendlines.Count; i++ )
			{
				Trendline trendline = _trendlines[ i ];
				if ( trendline.IsReferencingAnythingInRegionImpl( ws, region ) )
					return true;
			}

			return false;
		}

		#endregion IsReferencingAnythingInRegionImpl

		#region IterateFormulasImpl

		internal override void IterateFormulasImpl( Action< Sheet, Formula > callback )
		{
			foreach ( Trendline trendline in this )
				trendline.IterateFormulasImpl( callback );
		}

		#endregion IterateFormulasImpl

		#region OnShiftRegionImpl

		internal override void OnShiftRegionImpl( Action< IChartObject, object > callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
			foreach ( Trendline trendline in this )
				trendline.OnShiftRegionImpl( callback, shiftOperation, operationOverride );
		}

		#endregion OnShiftRegionImpl

		#region VerifyFormulasImpl

		internal override void VerifyFormulasImpl( Worksheet removedWorksheet )
		{
			foreach ( Trendline trendline in this )
				trendline.VerifyFormulasImpl( removedWorksheet );
		}

		#endregion VerifyFormulasImpl
		#endregion Base class overrides

		#region Public Methods and Properties

		#region Add
		/// <summary>
		/// Appends by calling Insert at Count, so it gets the mutability check and change
		/// recording. With 2 items, it inserts at index 2.
		/// </summary>
		public Trendline Add()
		{
			return Insert( _trendlines.Count );
		}

		#endregion Add

		#region Add(Trendline)

		/// <summary>
		/// Adopts a trendline with no owner, or checks that an owned one belongs here. Unlike
		/// Insert, it does no mutability check, records no change and raises no property-changed
		/// notification.
		/// </summary>
		internal void Add( Trendline trendline )
		{
			if ( trendline.Owner == null )
				trendline.Initialize( this );
			else
				VerifyOwner( trendline.Owner, this );

			_trendlines.Add( trendline );
		}

		#endregion // Add(Trendline)

		#region Clear
		public void Clear()
		{
			// A single enclosing transaction is opened only for more than one item. Removal runs
			// from the last index down so the remaining indexes stay valid; with 3 items the calls
			// are RemoveAt(2), RemoveAt(1), RemoveAt(0). When empty, the loop does nothing and
			// null is passed to OnTransactionalChangeEnd.
			this.VerifyIsMutable();

			object transaction = _trendlines.Count > 1
				? OnTransactionalChangeBegin( ExcelChangeAction.ChartModify )
				: null;

			for ( int i = _trendlines.Count - 1; i >= 0; i-- )
				RemoveAt( i );

			OnTransactionalChangeEnd( transaction );
		}

		#endregion Clear
		#region Contains
		public bool Contains( Trendline item )
		{
			return _trendlines.Contains( item );
		}

		#endregion Contains
		#region Count
		public int Count
		{
			get { return _trendlines.Count; }
		}

		#endregion Count
		#region GetEnumerator
		public IEnumerator< Trendline > GetEnumerator()
		{
			return _trendlines.GetEnumerator();
		}

		#endregion GetEnumerator
		#region IndexOf
		public int IndexOf( Trendline item )
		{
			return _trendlines.IndexOf( item );
		}

		#endregion IndexOf
		#region Insert
		/// <summary>
		/// Creates a <see cref="Trendline">Trendline</see> object and inserts it into the collection at the specified index.
		/// </summary>
		/// <param name="index">Index where to insert the newly created <b>Trendline</b>.</param>
		/// <returns>An object of type <b>Trendline</b>.</returns>
		/// <remarks>
		/// <p class="body">The newly created <b>Trendline</b> object is inserted at the specified
		/// index into the collection.</p>
		/// </remarks>
		public Trendline Insert( int index )
		{
			// Valid indexes are 0 to Count. Anything else makes List.Insert throw
			// ArgumentOutOfRangeException after the trendline has been created, and that trendline
			// is then discarded.
			VerifyIsMutable();

			Trendline trendline = new Trendline( this );
			InternalInsert( index, trendline );
			return trendline;
		}

		/// <summary>
		/// The notify path records an Add change using the index the item was inserted at. With
		/// notify false, only the list insertion happens.
		/// </summary>
		private void InternalInsert( int insertAtIndex, Trendline trendline, bool notify = true )
		{
			_trendlines.Insert( insertAtIndex, trendline );

			if ( notify )
			{
				Workbook workbook = ( ( IWorkbookProvider )this ).Workbook;
				// This return also skips OnPropertyChanged, so no notification is raised with no
				// workbook, during loading or during initialization.
				if ( workbook == null || workbook.IsLoading || this.IsInitializing )
					return;

				ChangeInfo info = _ChangeInfos[ AddID ];
				CollectionChangeContext context = new CollectionChangeContext( this, trendline, insertAtIndex );
				// OnBeforeChange may return null. OnAfterChange is called only when a transaction
				// came back.
				object transaction = info.OnBeforeChange( workbook, ( ( ISheetProvider )this ).Sheet, info.Name );
				info.OnChangeProcessed( context, null, trendline );
				if ( transaction != null )
					info.OnAfterChange( workbook, transaction );

				( ( IChartObject )this ).OnPropertyChanged();
			}
		}

		#endregion Insert
		#region Remove
		public bool Remove( Trendline item )
		{
			// IndexOf returns -1 for an item not in the list, so Remove returns false without
			// touching anything.
			int index = IndexOf( item );
			if ( index >= 0 )
			{
				RemoveAt( index );
				return true;
			}
			return false;
		}

		#endregion Remove
		#region RemoveAt
		public void RemoveAt( int index )
		{
			VerifyIsMutable();

			// An out-of-range index throws here from the list indexer, before any change is
			// recorded.
			Trendline trendline = _trendlines[ index ];

			Workbook workbook = ( ( IWorkbookProvider )this ).Workbook;
			Sheet sheet = ( ( ISheetProvider )this ).Sheet;
			ChangeInfo info = _ChangeInfos[ RemoveID ];
			CollectionChangeContext context = new CollectionChangeContext( this, trendline, index );

			// The before-change step runs while the trendline is still in the list. The processed
			// step runs after it has been removed.
			object transaction = workbook != null && !workbook.IsLoading && !this.IsInitializing
				? info.OnBeforeChange( workbook, sheet, info.Name )
				: null;

			_trendlines.RemoveAt( index );

			if ( workbook != null && !workbook.IsLoading && !this.IsInitializing )
			{
				info.OnChangeProcessed( context, null, trendline );
				if ( transaction != null )
					info.OnAfterChange( workbook, transaction );
			}

			( ( IChartObject )this ).OnPropertyChanged();
		}

		#endregion RemoveAt
		#region this[ int ]
		public Trendline this[ int index ]
		{
			get
			{
				return _trendlines[ index ];
			}
		}

		#endregion this[ int ]
		#region IsReadOnly

		/// <summary>
		/// True only when a workbook exists and it does not support charts. A collection with no
		/// workbook is not read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				Workbook workbook = this.Workbook;
				return workbook != null && !workbook.AreChartsSupported;
			}
		}

		#endregion IsReadOnly

		#endregion Public Methods and Properties

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _trendlines.GetEnumerator();
		}

		#region Private/Internal methods

		#region CreateChangeInfo

		/// <summary>
		/// Same as the per-property helper, with an added isTransactional flag that defaults to
		/// true.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>(
			string name, ExcelChangeAction changeType,
			Func<CollectionChangeContext, TValue> getter, Action<CollectionChangeContext, TValue> setter, Action<CollectionChangeContext, TValue> setterCore = null,
			bool isUndoable = true, bool isTransactional = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells )
		{
			return new ChangeInfo<CollectionChangeContext, TValue>(
				name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional );
		}

		#endregion CreateChangeInfo

		#region CreateChangeInfos

		/// <summary>
		/// Both entries read the trendline from the context. Their setters reverse the recorded
		/// operation rather than assigning a property.
		/// </summary>
		private static ChangeInfo[] CreateChangeInfos()
		{
			ChangeInfo[] infos = new ChangeInfo[ NextID ];

			ChangeInfo.PopulateArray(
				infos,
				AddID,
				CreateChangeInfo<Trendline>(
					"Add",
					ExcelChangeAction.ChartModify,
					delegate( CollectionChangeContext d ) { return d._trendline; },
					delegate( CollectionChangeContext d, Trendline v ) { UndoAdd( d, v ); } ) );

			ChangeInfo.PopulateArray(
				infos,
				RemoveID,
				CreateChangeInfo<Trendline>(
					"Remove",
					ExcelChangeAction.ChartModify,
					delegate( CollectionChangeContext d ) { return d._trendline; },
					delegate( CollectionChangeContext d, Trendline v ) { UndoRemove( d, v ); } ) );

			return infos;
		}

		#endregion CreateChangeInfos

		#region UndoAdd

		/// <summary>
		/// Finds the trendline by lookup rather than by the saved index. If it is no longer
		/// present, nothing happens. Removal goes through the public RemoveAt, so it records a
		/// Remove change itself.
		/// </summary>
		private static void UndoAdd( CollectionChangeContext context, Trendline oldTrendline )
		{
			int i = context._collection.IndexOf( context._trendline );
			if ( i >= 0 )
				context._collection.RemoveAt( i );
		}

		#endregion UndoAdd

		#region UndoRemove

		/// <summary>
		/// Reinserts through InternalInsert with notification, which records a new Add change. The
		/// saved index must still be between 0 and Count.
		/// </summary>
		private static void UndoRemove( CollectionChangeContext context, Trendline oldTrendline )
		{
			Trendline trendline = context._trendline;
			context._collection.InternalInsert( context._index, trendline );
		}

		#endregion UndoRemove

		#region _ChangeInfos

		private static readonly ChangeInfo[] _ChangeInfos;

		#endregion _ChangeInfos

		#region CollectionChangeContext
		/// <summary>
		/// Immutable snapshot of one add or remove: the collection, the trendline and its index.
		/// Workbook, Sheet and Source are read from the collection when asked, and Source is the
		/// chart.
		/// </summary>
		private struct CollectionChangeContext : IChangeInfoContext, IWorkbookProvider, ISheetProvider
		{
			internal CollectionChangeContext( TrendlineCollection collection, Trendline trendline, int index )
			{
				_collection = collection;
				_trendline = trendline;
				_index = index;
			}

			internal readonly int _index;
			internal readonly TrendlineCollection _collection;
			internal readonly Trendline _trendline;

			#region Workbook
			public Workbook Workbook
			{
				get { return _collection.Workbook; }
			}
			#endregion Workbook
			#region Sheet
			public Sheet Sheet
			{
				get { return _collection.Sheet; }
			}
			#endregion Sheet
			#region Source
			public object Source
			{
				get { return _collection.Chart; }
			}
			#endregion Source	
		}

		#endregion CollectionChangeContext

		#endregion Private/Internal methods
	}
}
