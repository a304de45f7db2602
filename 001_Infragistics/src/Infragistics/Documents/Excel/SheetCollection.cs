using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// All sheets of a workbook in tab order. While chartsheets are out of the build (charts are a later stage) the
	/// sheets are the workbook's worksheets, kept by <see cref="WorksheetCollection"/>.
	/// </summary>
	internal sealed class SheetCollection : IList<Sheet>
	{
		#region Member Variables

		private readonly Workbook _workbook;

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
		/// <exception cref="NotSupportedException">A chartsheet: charts are a later stage.</exception>
		internal Sheet Add( string name, ushort sheetId, SheetType type )
		{
			Sheet.VerifyNameIsValid( name, "name" );
			_workbook.VerifySheetName( null, name, "name" );

			if ( type != SheetType.Worksheet )
				throw new NotSupportedException( "Chartsheets cannot be made yet." );

			if ( sheetId == 0 )
				return _workbook.Worksheets.Add( name );

			return _workbook.Worksheets.AddWorksheet( name, sheetId );
		}

		/// <summary>
		/// Moves the sheet at one index to another; the sheets between shift by one.
		/// </summary>
		internal void MoveSheet( int oldIndex, int newIndex )
		{
			if ( oldIndex != newIndex )
				_workbook.Worksheets.MoveWorksheet( oldIndex, newIndex );
		}

		#endregion // Methods

		#region IList<Sheet>

		public int Count
		{
			get { return _workbook.Worksheets.Count; }
		}

		public Sheet this[ int index ]
		{
			get { return _workbook.Worksheets[ index ]; }
			set { throw new NotSupportedException(); }
		}

		public int IndexOf( Sheet item )
		{
			Worksheet worksheet = item as Worksheet;
			return worksheet == null ? -1 : _workbook.Worksheets.IndexOf( worksheet );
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
			foreach ( Worksheet worksheet in _workbook.Worksheets )
				yield return worksheet;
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
