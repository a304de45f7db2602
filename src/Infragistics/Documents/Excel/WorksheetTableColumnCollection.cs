using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The columns of a worksheet table, from left to right.
	/// </summary>
	public sealed class WorksheetTableColumnCollection : IEnumerable<WorksheetTableColumn>
	{
		#region Member Variables

		private readonly WorksheetTable table;
		private readonly List<WorksheetTableColumn> columns = new List<WorksheetTableColumn>();

		#endregion // Member Variables

		#region Constructor

		internal WorksheetTableColumnCollection( WorksheetTable table )
		{
			this.table = table;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Gets an enumerator of the columns.
		/// </summary>
		public IEnumerator<WorksheetTableColumn> GetEnumerator()
		{
			return this.columns.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Gets the index of the column; -1 when it is not in the table.
		/// </summary>
		public int IndexOf( WorksheetTableColumn column )
		{
			return this.columns.IndexOf( column );
		}

		internal void InternalInsert( int index, WorksheetTableColumn column )
		{
			this.columns.Insert( index, column );
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the number of columns.
		/// </summary>
		public int Count
		{
			get { return this.columns.Count; }
		}

		/// <summary>
		/// Gets the column at the index.
		/// </summary>
		public WorksheetTableColumn this[ int index ]
		{
			get { return this.columns[ index ]; }
		}

		/// <summary>
		/// Gets the column with the name (without regard to case); null when there is none.
		/// </summary>
		public WorksheetTableColumn this[ string name ]
		{
			get
			{
				foreach ( WorksheetTableColumn column in this.columns )
				{
					if ( String.Equals( column.Name, name, StringComparison.CurrentCultureIgnoreCase ) )
						return column;
				}

				return null;
			}
		}

		#endregion // Properties
	}
}
