using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	// A table style - a name, whether it is a custom style of the workbook or a standard (preset) one, the
	// differential formats of its areas and the sizes (in rows or columns) of its stripes.

	/// <summary>
	/// A style of tables: the formats of the areas of a table.
	/// </summary>
	public sealed class WorksheetTableStyle
	{
		#region Member Variables

		private readonly bool isCustom;
		private string name;
		private Workbook workbook;
		private readonly WorksheetTableAreaFormatsCollection<WorksheetTableStyleArea> areaFormats;
		private int rowStripeHeight = 1;
		private int alternateRowStripeHeight = 1;
		private int columnStripeWidth = 1;
		private int alternateColumnStripeWidth = 1;
		private bool isLoading;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// A custom table style of the name.
		/// </summary>
		public WorksheetTableStyle( string name )
			: this( name, true )
		{
		}

		internal WorksheetTableStyle( string name, bool isCustom )
		{
			if ( string.IsNullOrEmpty( name ) )
				throw new ArgumentNullException( "name" );

			this.name = name;
			this.isCustom = isCustom;
			this.areaFormats = new WorksheetTableAreaFormatsCollection<WorksheetTableStyleArea>( () => this.workbook, () => null );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The formats of the style's areas.
		/// </summary>
		public WorksheetTableAreaFormatsCollection<WorksheetTableStyleArea> AreaFormats
		{
			get { return this.areaFormats; }
		}

		/// <summary>
		/// The number of columns of the second column stripe.
		/// </summary>
		public int AlternateColumnStripeWidth
		{
			get { return this.alternateColumnStripeWidth; }
			set { this.alternateColumnStripeWidth = WorksheetTableStyle.VerifyStripeSize( value ); }
		}

		/// <summary>
		/// The number of rows of the second row stripe.
		/// </summary>
		public int AlternateRowStripeHeight
		{
			get { return this.alternateRowStripeHeight; }
			set { this.alternateRowStripeHeight = WorksheetTableStyle.VerifyStripeSize( value ); }
		}

		/// <summary>
		/// The number of columns of the first column stripe.
		/// </summary>
		public int ColumnStripeWidth
		{
			get { return this.columnStripeWidth; }
			set { this.columnStripeWidth = WorksheetTableStyle.VerifyStripeSize( value ); }
		}

		/// <summary>
		/// Whether the style is a custom style of a workbook (otherwise a standard style, which cannot be changed).
		/// </summary>
		public bool IsCustom
		{
			get { return this.isCustom; }
		}

		/// <summary>
		/// True while a standard style is read from the preset styles.
		/// </summary>
		internal bool IsLoading
		{
			get { return this.isLoading; }
			set { this.isLoading = value; }
		}

		public string Name
		{
			get { return this.name; }
		}

		/// <summary>
		/// The number of rows of the first row stripe.
		/// </summary>
		public int RowStripeHeight
		{
			get { return this.rowStripeHeight; }
			set { this.rowStripeHeight = WorksheetTableStyle.VerifyStripeSize( value ); }
		}

		/// <summary>
		/// The workbook of a custom style (null for a standard style or a style not in a workbook).
		/// </summary>
		internal Workbook Workbook
		{
			get { return this.workbook; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Whether a table style area can have the value: the fill, the borders around the cells and the font's style
		/// and colour (not its name or size, the alignment, the number format or the protection).
		/// </summary>
		internal static bool CanAreaFormatValueBeSet( CellFormatValue value )
		{
			switch ( value )
			{
				case CellFormatValue.Fill:
				case CellFormatValue.FontBold:
				case CellFormatValue.FontItalic:
				case CellFormatValue.FontStrikeout:
				case CellFormatValue.FontUnderlineStyle:
				case CellFormatValue.FontColorInfo:
				case CellFormatValue.TopBorderStyle:
				case CellFormatValue.TopBorderColorInfo:
				case CellFormatValue.BottomBorderStyle:
				case CellFormatValue.BottomBorderColorInfo:
				case CellFormatValue.LeftBorderStyle:
				case CellFormatValue.LeftBorderColorInfo:
				case CellFormatValue.RightBorderStyle:
				case CellFormatValue.RightBorderColorInfo:
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// A custom copy of the style under the name (its formats copied).
		/// </summary>
		internal WorksheetTableStyle Clone( string newName, bool keepSourceFormatting )
		{
			WorksheetTableStyle clone = new WorksheetTableStyle( newName, true );
			clone.rowStripeHeight = this.rowStripeHeight;
			clone.alternateRowStripeHeight = this.alternateRowStripeHeight;
			clone.columnStripeWidth = this.columnStripeWidth;
			clone.alternateColumnStripeWidth = this.alternateColumnStripeWidth;
			clone.areaFormats.InitializeFrom( this.areaFormats, null, keepSourceFormatting );
			return clone;
		}

		/// <summary>
		/// The size (rows or columns) of a stripe area written with the style; null for the other areas.
		/// </summary>
		internal uint? GetAreaSize( WorksheetTableStyleArea area )
		{
			switch ( area )
			{
				case WorksheetTableStyleArea.RowStripe:
					return (uint)this.rowStripeHeight;
				case WorksheetTableStyleArea.AlternateRowStripe:
					return (uint)this.alternateRowStripeHeight;
				case WorksheetTableStyleArea.ColumnStripe:
					return (uint)this.columnStripeWidth;
				case WorksheetTableStyleArea.AlternateColumnStripe:
					return (uint)this.alternateColumnStripeWidth;
				default:
					return null;
			}
		}

		/// <summary>
		/// Called when the custom style joins a workbook's custom styles (null: leaves them).
		/// </summary>
		internal void OnAddedToWorkbook( Workbook workbook )
		{
			this.workbook = workbook;
		}

		// ECMA-376 Part 1 18.8.41 tableStyleElement size: a stripe is at least one row or column.
		private static int VerifyStripeSize( int value )
		{
			if ( value < 1 )
				throw new ArgumentOutOfRangeException( "value", value, Utilities.GetString( "LE_ArgumentOutOfRangeException_TableStyleStripeSize" ) );

			return value;
		}

		#endregion // Methods
	}
}
