namespace Infragistics.Documents.Excel
{
	// The values a cell with a format shows - the format's values resolved through its style and the defaults - where
	// a border the format does not set may be supplied by what lies next to the cell (GetAdjacentBorderValue; none for
	// a single format).

	/// <summary>
	/// The values a cell with a format shows.
	/// </summary>
	internal class WorksheetCellFormatDataResolved
	{
		#region Member Variables

		private readonly WorksheetCellFormatProxy cellFormat;

		#endregion // Member Variables

		#region Constructor

		public WorksheetCellFormatDataResolved( WorksheetCellFormatProxy cellFormat )
		{
			this.cellFormat = cellFormat;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The format whose values are resolved.
		/// </summary>
		internal WorksheetCellFormatProxy CellFormat
		{
			get { return this.cellFormat; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// The border value that what lies next to the cell supplies for the border value; false when it supplies
		/// none.
		/// </summary>
		internal virtual bool GetAdjacentBorderValue( CellFormatValue borderProperty, out object value )
		{
			value = null;
			return false;
		}

		/// <summary>
		/// The value the cell shows: the format's own, else for a border the one supplied next to the cell, else the
		/// value of the format's style or the default.
		/// </summary>
		internal object GetValue( CellFormatValue value )
		{
			WorksheetCellFormatData element = this.cellFormat.Element;
			object ownValue = element.GetValue( value );
			if ( !WorksheetCellFormatData.IsValueDefault( value, ownValue ) )
				return ownValue;

			object adjacentValue;
			if ( WorksheetCellFormatData.GetFormatOption( value ) == WorksheetCellFormatOptions.ApplyBorderFormatting &&
				this.GetAdjacentBorderValue( value, out adjacentValue ) )
				return adjacentValue;

			return element.GetResolvedValue( value );
		}

		#endregion // Methods
	}
}
