using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// All sheets of a workbook in tab order: the workbook's worksheets, kept by <see cref="WorksheetCollection"/>, and
	/// the chartsheets the readers add, each after the worksheets that were there when it was added.
	/// </summary>
	internal sealed partial class SheetCollection : IList<Sheet>
	{
		#region Member Variables

		private readonly Workbook _workbook;

		// The chartsheets with the number of worksheets before each in tab order.
		private readonly List<KeyValuePair<Sheet, int>> _chartsheets = new List<KeyValuePair<Sheet, int>>();

		#endregion // Member Variables

		#region Constructor

		internal SheetCollection( Workbook workbook )
		{
			_workbook = workbook;
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Adds a new sheet of the type at the end. The name must be valid and unused; a sheet id of 0 takes the next
		/// free id.
		/// </summary>
		internal Sheet Add( string name, ushort sheetId, SheetType type )
		{
			Sheet.VerifyNameIsValid( name, "name" );
			_workbook.VerifySheetName( null, name, "name" );

			if ( type != SheetType.Worksheet )
			{
				Sheet chartsheet = new Chartsheet( name, _workbook, sheetId != 0 ? sheetId : this.GetNextSheetId() );
				_chartsheets.Add( new KeyValuePair<Sheet, int>( chartsheet, _workbook.Worksheets.Count ) );
				return chartsheet;
			}

			if ( sheetId == 0 )
				return _workbook.Worksheets.Add( name );

			return _workbook.Worksheets.AddWorksheet( name, sheetId );
		}

		/// <summary>
		/// Moves the sheet at one index to another; the sheets between shift by one.
		/// </summary>
		internal void MoveSheet( int oldIndex, int newIndex )
		{
			if ( oldIndex == newIndex )
				return;

			if ( _chartsheets.Count != 0 )
				throw new NotSupportedException( "Moving the sheets of a workbook with chartsheets is not supported." );

			_workbook.Worksheets.MoveWorksheet( oldIndex, newIndex );
		}

		private ushort GetNextSheetId()
		{
			ushort sheetId = 1;
			foreach ( Sheet sheet in this )
				sheetId = Math.Max( sheetId, (ushort)( sheet.SheetId + 1 ) );

			return sheetId;
		}

		#endregion // Methods

		#region IList<Sheet>

		public int Count
		{
			get { return _workbook.Worksheets.Count + _chartsheets.Count; }
		}

		public Sheet this[ int index ]
		{
			get
			{
				if ( _chartsheets.Count == 0 )
					return _workbook.Worksheets[ index ];

				foreach ( Sheet sheet in this )
				{
					if ( index-- == 0 )
						return sheet;
				}

				throw new ArgumentOutOfRangeException( "index" );
			}
			set { throw new NotSupportedException(); }
		}

		public int IndexOf( Sheet item )
		{
			int index = 0;
			foreach ( Sheet sheet in this )
			{
				if ( sheet == item )
					return index;

				index++;
			}

			return -1;
		}

		public bool Contains( Sheet item )
		{
			return this.IndexOf( item ) >= 0;
		}

		public void CopyTo( Sheet[] array, int arrayIndex )
		{
			foreach ( Sheet sheet in this )
				array[ arrayIndex++ ] = sheet;
		}

		public IEnumerator<Sheet> GetEnumerator()
		{
			int worksheetIndex = 0;
			int chartsheetIndex = 0;

			foreach ( Worksheet worksheet in _workbook.Worksheets )
			{
				for ( ; chartsheetIndex < _chartsheets.Count && _chartsheets[ chartsheetIndex ].Value <= worksheetIndex; chartsheetIndex++ )
					yield return _chartsheets[ chartsheetIndex ].Key;

				yield return worksheet;
				worksheetIndex++;
			}

			for ( ; chartsheetIndex < _chartsheets.Count; chartsheetIndex++ )
				yield return _chartsheets[ chartsheetIndex ].Key;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		bool ICollection<Sheet>.IsReadOnly
		{
			get { return true; }
		}

		void ICollection<Sheet>.Add( Sheet item )
		{
			throw new NotSupportedException();
		}

		void ICollection<Sheet>.Clear()
		{
			throw new NotSupportedException();
		}

		void IList<Sheet>.Insert( int index, Sheet item )
		{
			throw new NotSupportedException();
		}

		bool ICollection<Sheet>.Remove( Sheet item )
		{
			throw new NotSupportedException();
		}

		void IList<Sheet>.RemoveAt( int index )
		{
			throw new NotSupportedException();
		}

		#endregion // IList<Sheet>
	}
}
