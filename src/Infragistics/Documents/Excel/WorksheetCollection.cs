using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The worksheets of a <see cref="Workbook"/>, in their order in the workbook.
	/// </summary>
	public class WorksheetCollection : IEnumerable<Worksheet>
	{
		#region Member Variables

		private readonly Workbook workbook;
		private readonly List<Worksheet> worksheets = new List<Worksheet>();

		#endregion // Member Variables

		#region Constructor

		internal WorksheetCollection( Workbook workbook )
		{
			this.workbook = workbook;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Gets the number of worksheets.
		/// </summary>
		public int Count
		{
			get { return this.worksheets.Count; }
		}

		/// <summary>
		/// Gets the worksheet at the 0-based index.
		/// </summary>
		public Worksheet this[ int index ]
		{
			get { return this.worksheets[ index ]; }
		}

		/// <summary>
		/// Gets the worksheet with the given name (names are compared without regard to case).
		/// </summary>
		/// <exception cref="InvalidOperationException">The workbook has no worksheet with the name.</exception>
		public Worksheet this[ string name ]
		{
			get
			{
				Worksheet worksheet = this.Find( name );

				if ( worksheet == null )
					throw new InvalidOperationException( string.Format( "The workbook has no worksheet named '{0}'.", name ) );

				return worksheet;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds a worksheet with the given name at the end of the workbook.
		/// </summary>
		/// <exception cref="ArgumentException">The name is empty, longer than 31 characters, has one of
		/// the characters : \ / ? * [ ], or is the name of another worksheet.</exception>
		public Worksheet Add( string name )
		{
			WorksheetCollection.VerifyNameIsValid( name );

			if ( this.Find( name ) != null )
				throw new ArgumentException( string.Format( "The workbook has a worksheet named '{0}' already.", name ), "name" );

			ushort sheetId = 1;
			foreach ( Worksheet existing in this.worksheets )
				sheetId = Math.Max( sheetId, (ushort)( existing.SheetId + 1 ) );

			return this.AddWorksheet( name, sheetId );
		}

		/// <summary>
		/// Adds a worksheet with the name and sheet id (as read from a file) at the end of the workbook.
		/// </summary>
		internal Worksheet AddWorksheet( string name, ushort sheetId )
		{
			Worksheet worksheet = new Worksheet( name, this.workbook, sheetId );
			this.worksheets.Add( worksheet );

			// A workbook with sheets always has one selected: the first sheet added, until another is selected.
			if ( this.workbook.WindowOptions.SelectedSheetInternal == null )
				this.workbook.WindowOptions.SelectedSheet = worksheet;

			return worksheet;
		}

		/// <summary>
		/// Returns true when the workbook has a worksheet with the given name.
		/// </summary>
		public bool Exists( string name )
		{
			return this.Find( name ) != null;
		}

		/// <summary>
		/// Gets the 0-based index of the worksheet, or -1 when it is not in this workbook.
		/// </summary>
		public int IndexOf( Worksheet worksheet )
		{
			return this.worksheets.IndexOf( worksheet );
		}

		/// <summary>
		/// Removes the worksheet at the index from the workbook.
		/// </summary>
		internal void RemoveAt( int index )
		{
			Worksheet worksheet = this.worksheets[ index ];
			this.worksheets.RemoveAt( index );
			worksheet.OnRemovedFromCollection();
		}

		/// <summary>
		/// Moves the worksheet at one index to another; the worksheets between shift by one.
		/// </summary>
		internal void MoveWorksheet( int oldIndex, int newIndex )
		{
			Worksheet worksheet = this.worksheets[ oldIndex ];
			this.worksheets.RemoveAt( oldIndex );
			this.worksheets.Insert( newIndex, worksheet );
		}

		/// <summary>
		/// The rules of a sheet name (as Sheet.VerifyNameIsValid checks them).
		/// </summary>
		private static void VerifyNameIsValid( string name )
		{
			if ( string.IsNullOrEmpty( name ) )
				throw new ArgumentNullException( "name" );

			if ( name.IndexOfAny( new char[] { ':', '\\', '/', '?', '*', '[', ']' } ) >= 0 || name.StartsWith( "'" ) || name.EndsWith( "'" ) || name.Length > 31 )
				throw new ArgumentException( string.Format( "'{0}' is not a valid worksheet name.", name ), "name" );
		}

		private Worksheet Find( string name )
		{
			foreach ( Worksheet worksheet in this.worksheets )
			{
				if ( string.Equals( worksheet.Name, name, StringComparison.CurrentCultureIgnoreCase ) )
					return worksheet;
			}

			return null;
		}

		public IEnumerator<Worksheet> GetEnumerator()
		{
			return this.worksheets.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion // Methods
	}
}
