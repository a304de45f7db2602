using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The tables of a worksheet, in the order they were added.
	/// </summary>
	public sealed partial class WorksheetTableCollection : IEnumerable<WorksheetTable>
	{
		#region Member Variables

		private readonly Worksheet worksheet;
		private readonly List<WorksheetTable> tables = new List<WorksheetTable>();

		#endregion // Member Variables

		#region Constructor

		internal WorksheetTableCollection( Worksheet worksheet )
		{
			this.worksheet = worksheet;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Whether the table is in the collection.
		/// </summary>
		public bool Contains( WorksheetTable table )
		{
			return this.tables.Contains( table );
		}

		/// <summary>
		/// Gets an enumerator of the tables.
		/// </summary>
		public IEnumerator<WorksheetTable> GetEnumerator()
		{
			return this.tables.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Gets the index of the table; -1 when it is not in the collection.
		/// </summary>
		public int IndexOf( WorksheetTable table )
		{
			return this.tables.IndexOf( table );
		}

		/// <summary>
		/// Adds a table made elsewhere (read from a file): it joins the worksheet.
		/// </summary>
		internal void InternalAdd( WorksheetTable table )
		{
			if ( table == null )
				throw new ArgumentNullException( "table" );

			table.Worksheet = this.worksheet;
			this.tables.Add( table );
		}

		/// <summary>
		/// Takes the table from the worksheet.
		/// </summary>
		internal bool InternalRemove( WorksheetTable table )
		{
			if ( this.tables.Remove( table ) == false )
				return false;

			table.Worksheet = null;
			return true;
		}

		/// <summary>
		/// Whether the cell is in one of the tables.
		/// </summary>
		internal bool IsCellInTable( int rowIndex, short columnIndex )
		{
			foreach ( WorksheetTable table in this.tables )
			{
				if ( table.Contains( rowIndex, columnIndex ) )
					return true;
			}

			return false;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the number of tables.
		/// </summary>
		public int Count
		{
			get { return this.tables.Count; }
		}

		/// <summary>
		/// Gets the table at the index.
		/// </summary>
		public WorksheetTable this[ int index ]
		{
			get { return this.tables[ index ]; }
		}

		/// <summary>
		/// Gets the table with the name (without regard to case); null when there is none.
		/// </summary>
		public WorksheetTable this[ string name ]
		{
			get
			{
				foreach ( WorksheetTable table in this.tables )
				{
					if ( String.Equals( table.Name, name, StringComparison.CurrentCultureIgnoreCase ) )
						return table;
				}

				return null;
			}
		}

		#endregion // Properties
	}
}
