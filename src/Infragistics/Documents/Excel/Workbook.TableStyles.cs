namespace Infragistics.Documents.Excel
{
	// The table styles of the workbook: its custom styles, the standard styles, and the style new tables take
	// (tableStyles defaultTableStyle, ECMA-376 Part 1 18.8.42) - TableStyleMedium2 where none is set, the style Excel
	// gives new tables.
	public partial class Workbook
	{
		private CustomTableStyleCollection customTableStyles;
		private WorksheetTableStyle defaultTableStyle;

		/// <summary>
		/// The custom table styles of the workbook.
		/// </summary>
		public CustomTableStyleCollection CustomTableStyles
		{
			get
			{
				if ( this.customTableStyles == null )
					this.customTableStyles = new CustomTableStyleCollection( this );

				return this.customTableStyles;
			}
		}

		/// <summary>
		/// The style new tables take (null when there is neither one set nor the standard TableStyleMedium2).
		/// </summary>
		public WorksheetTableStyle DefaultTableStyle
		{
			get { return this.defaultTableStyle ?? this.StandardTableStyles[ "TableStyleMedium2" ]; }
			set { this.defaultTableStyle = value; }
		}

		/// <summary>
		/// The standard table styles.
		/// </summary>
		public StandardTableStyleCollection StandardTableStyles
		{
			get { return StandardTableStyleCollection.Instance; }
		}

		/// <summary>
		/// The table style of the name: a custom style of the workbook, else a standard style; null when there is none.
		/// </summary>
		internal WorksheetTableStyle GetTableStyle( string name )
		{
			if ( string.IsNullOrEmpty( name ) )
				return null;

			return this.CustomTableStyles[ name ] ?? this.StandardTableStyles[ name ];
		}
	}
}
