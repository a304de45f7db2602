using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Items that each cover a rectangle of cells of a worksheet (the regions of the calculation network,
	/// the shapes), found by a cell or by the rows or columns they cross. The rectangles are kept in buckets
	/// of rows so that a cell is looked up among the items of its bucket only.
	/// </summary>
	internal class RegionLookupTable<T>
	{
		#region Result

		/// <summary>
		/// The items a lookup found. Dispose it when done, so that its list can be used by the next lookup.
		/// </summary>
		internal struct Result : IDisposable
		{
			public static readonly Result Empty = new Result( null );

			private readonly List<T> items;

			internal Result( List<T> items )
			{
				this.items = items;
			}

			public bool HasItems
			{
				get { return this.items != null && this.items.Count > 0; }
			}

			/// <summary>
			/// Gets the items found; null when there are none.
			/// </summary>
			public List<T> Items
			{
				get { return this.HasItems ? this.items : null; }
			}

			public void Dispose()
			{
				if ( this.items != null )
					RegionLookupTable<T>.CacheList( this.items );
			}
		}

		#endregion // Result

		#region Entry

		private sealed class Entry
		{
			public readonly int FirstColumn;
			public readonly int FirstRow;
			public readonly int LastColumn;
			public readonly int LastRow;
			public readonly T Item;

			public Entry( int firstColumn, int firstRow, int lastColumn, int lastRow, T item )
			{
				this.FirstColumn = firstColumn;
				this.FirstRow = firstRow;
				this.LastColumn = lastColumn;
				this.LastRow = lastRow;
				this.Item = item;
			}

			public bool Matches( int firstColumn, int firstRow, int lastColumn, int lastRow, T item )
			{
				return this.FirstColumn == firstColumn && this.FirstRow == firstRow &&
					this.LastColumn == lastColumn && this.LastRow == lastRow &&
					EqualityComparer<T>.Default.Equals( this.Item, item );
			}
		}

		#endregion // Entry

		#region Member Variables

		// The rows of a bucket: a rectangle is entered in every bucket its rows reach.
		private const int RowsPerBucket = 256;

		[ThreadStatic]
		private static List<List<T>> cachedLists;

		private readonly Worksheet worksheet;
		private readonly Dictionary<int, List<Entry>> buckets = new Dictionary<int, List<Entry>>();
		private readonly List<Entry> entries = new List<Entry>();

		#endregion // Member Variables

		#region Constructor

		public RegionLookupTable( Worksheet worksheet )
		{
			this.worksheet = worksheet;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Enters the item for the cells of the region.
		/// </summary>
		public void Add( WorksheetRegion region, T item )
		{
			this.Add( region.FirstColumn, region.FirstRow, region.LastColumn, region.LastRow, item );
		}

		/// <summary>
		/// Enters the item for the rectangle of cells.
		/// </summary>
		public void Add( int firstColumn, int firstRow, int lastColumn, int lastRow, T item )
		{
			Entry entry = new Entry( firstColumn, firstRow, lastColumn, lastRow, item );
			this.entries.Add( entry );

			for ( int bucket = firstRow / RowsPerBucket; bucket <= lastRow / RowsPerBucket; bucket++ )
			{
				List<Entry> bucketEntries;
				if ( this.buckets.TryGetValue( bucket, out bucketEntries ) == false )
				{
					bucketEntries = new List<Entry>();
					this.buckets.Add( bucket, bucketEntries );
				}

				bucketEntries.Add( entry );
			}
		}

		/// <summary>
		/// Removes the item entered for the rectangle of cells.
		/// </summary>
		public void Remove( int firstColumn, int firstRow, int lastColumn, int lastRow, T item )
		{
			Entry entry = this.entries.Find( e => e.Matches( firstColumn, firstRow, lastColumn, lastRow, item ) );
			if ( entry == null )
				return;

			this.entries.Remove( entry );

			for ( int bucket = firstRow / RowsPerBucket; bucket <= lastRow / RowsPerBucket; bucket++ )
			{
				List<Entry> bucketEntries;
				if ( this.buckets.TryGetValue( bucket, out bucketEntries ) )
				{
					bucketEntries.Remove( entry );
					if ( bucketEntries.Count == 0 )
						this.buckets.Remove( bucket );
				}
			}
		}

		/// <summary>
		/// Gets the items whose rectangles hold the cell.
		/// </summary>
		public Result GetItemsContainingCell( int rowIndex, int columnIndex )
		{
			List<Entry> bucketEntries;
			if ( this.buckets.TryGetValue( rowIndex / RowsPerBucket, out bucketEntries ) == false )
				return Result.Empty;

			List<T> items = null;
			foreach ( Entry entry in bucketEntries )
			{
				if ( entry.FirstRow <= rowIndex && rowIndex <= entry.LastRow &&
					entry.FirstColumn <= columnIndex && columnIndex <= entry.LastColumn )
				{
					if ( items == null )
						items = RegionLookupTable<T>.GetList();

					items.Add( entry.Item );
				}
			}

			return new Result( items );
		}

		/// <summary>
		/// Gets the items whose rectangles cross any of the rows.
		/// </summary>
		public Result GetItemsIntersectingWithRows( int firstRow, int lastRow )
		{
			return this.GetItems( e => e.FirstRow <= lastRow && firstRow <= e.LastRow );
		}

		/// <summary>
		/// Gets the items whose rectangles cross any of the columns.
		/// </summary>
		public Result GetItemsIntersectingWithColumns( int firstColumn, int lastColumn )
		{
			return this.GetItems( e => e.FirstColumn <= lastColumn && firstColumn <= e.LastColumn );
		}

		private Result GetItems( Predicate<Entry> match )
		{
			List<T> items = null;
			foreach ( Entry entry in this.entries )
			{
				if ( match( entry ) )
				{
					if ( items == null )
						items = RegionLookupTable<T>.GetList();

					items.Add( entry.Item );
				}
			}

			return new Result( items );
		}

		private static List<T> GetList()
		{
			List<List<T>> lists = RegionLookupTable<T>.cachedLists;
			if ( lists != null && lists.Count > 0 )
			{
				List<T> list = lists[ lists.Count - 1 ];
				lists.RemoveAt( lists.Count - 1 );
				return list;
			}

			return new List<T>();
		}

		private static void CacheList( List<T> list )
		{
			list.Clear();

			if ( RegionLookupTable<T>.cachedLists == null )
				RegionLookupTable<T>.cachedLists = new List<List<T>>();

			if ( RegionLookupTable<T>.cachedLists.Count < 8 )
				RegionLookupTable<T>.cachedLists.Add( list );
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the worksheet whose cells the rectangles are.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		#endregion // Properties
	}
}
