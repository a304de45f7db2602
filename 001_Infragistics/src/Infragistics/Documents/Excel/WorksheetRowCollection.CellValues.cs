using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The members of the row collection the cell jobs use: the indexer, which makes the row on first use,
	/// and the enumeration of the rows made, in index order. WorksheetRowCollection.cs and its
	/// ChangeOperations/PublicProperties parts (the load-on-demand tree of rows) wait for the other parts of
	/// the object model; when they join the build, the members of this part that they declare go from here.
	/// </summary>
	public partial class WorksheetRowCollection : IEnumerable<WorksheetRow>
	{
		private readonly Worksheet worksheet;
		private readonly SortedList<int, WorksheetRow> items = new SortedList<int, WorksheetRow>();

		internal WorksheetRowCollection( Worksheet worksheet )
		{
			this.worksheet = worksheet;
		}

		/// <summary>
		/// Gets the row at the 0-based index; the row is made when it is first asked for.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The index is negative or not below the row count of the workbook's format.</exception>
		public WorksheetRow this[ int index ]
		{
			get
			{
				if ( index < 0 || index >= this.worksheet.Workbook.MaxRowCount )
					throw new ArgumentOutOfRangeException( "index", index, "The row index is outside the rows of the workbook's format." );

				WorksheetRow row;
				if ( !this.items.TryGetValue( index, out row ) )
				{
					row = new WorksheetRow( this.worksheet, index );
					this.items.Add( index, row );
				}

				return row;
			}
		}

		/// <summary>
		/// The number of rows made so far.
		/// </summary>
		internal int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>
		/// The number of rows a worksheet of the workbook's format has.
		/// </summary>
		internal int MaxCount
		{
			get { return this.worksheet.Workbook.MaxRowCount; }
		}

		/// <summary>
		/// Gets the worksheet of the rows.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		public IEnumerator<WorksheetRow> GetEnumerator()
		{
			return new List<WorksheetRow>( this.items.Values ).GetEnumerator();
		}

		/// <summary>
		/// The rows with every row allocated. Here each row is made in full when it is first asked for, so these are
		/// the rows the collection enumerates.
		/// </summary>
		internal IEnumerable<WorksheetRow> GetAllItemsEnumerator()
		{
			return new List<WorksheetRow>( this.items.Values );
		}

		/// <summary>
		/// The rows made with indexes from startIndex to endIndex, forwards or backwards.
		/// </summary>
		internal IEnumerable<WorksheetRow> GetItemsInRange( int startIndex, int endIndex, bool enumerateForwards = true )
		{
			List<WorksheetRow> rows = new List<WorksheetRow>();
			foreach ( KeyValuePair<int, WorksheetRow> pair in this.items )
			{
				if ( startIndex <= pair.Key && pair.Key <= endIndex )
					rows.Add( pair.Value );
			}

			if ( !enumerateForwards )
				rows.Reverse();

			return rows;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
