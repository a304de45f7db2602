using System.Globalization;

namespace Infragistics.Documents.Excel.FormulaUtilities
{
	/// <summary>
	/// Where the tokens of a formula are read, written or evaluated: the formula, its workbook, the sheet and
	/// cell that own it (relative references count from that cell), the culture of its text and the format
	/// and reference mode it is written in.
	/// </summary>
	internal class FormulaContext
	{
		#region Member Variables

		private readonly Workbook workbook;
		private readonly Sheet sheet;
		private readonly int owningCellRowIndex;
		private readonly short owningCellColumnIndex;
		private readonly Formula formula;
		private readonly WorkbookFormat currentFormat;
		private readonly CultureInfo culture;
		private readonly CellReferenceMode cellReferenceMode;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// The context of a formula where it stands: the sheet and cell that own it in the workbook.
		/// </summary>
		public FormulaContext( Workbook workbook, Formula formula )
			: this( formula.Sheet, formula.OwningCellAddress.RowIndex, formula.OwningCellAddress.ColumnIndex,
				workbook != null ? workbook.CurrentFormat : formula.CurrentFormat, formula,
				workbook != null ? workbook.CultureResolved : null,
				workbook != null ? workbook.CellReferenceMode : CellReferenceMode.A1 )
		{
			this.workbook = workbook;
		}

		/// <summary>
		/// The context of a formula evaluated for a cell of a worksheet.
		/// </summary>
		public FormulaContext( Workbook workbook, Worksheet worksheet, WorksheetRow owningCellRow, short owningCellColumnIndex, Formula formula )
			: this( worksheet, owningCellRow != null ? owningCellRow.Index : -1, owningCellColumnIndex,
				workbook != null ? workbook.CurrentFormat : formula.CurrentFormat, formula,
				workbook != null ? workbook.CultureResolved : null,
				workbook != null ? workbook.CellReferenceMode : CellReferenceMode.A1 )
		{
			this.workbook = workbook;
		}

		/// <summary>
		/// The context of a formula of a sheet at a cell address. A null culture is the invariant culture.
		/// </summary>
		public FormulaContext( Sheet sheet, int owningCellRowIndex, short owningCellColumnIndex, WorkbookFormat currentFormat,
			Formula formula, CultureInfo culture, CellReferenceMode cellReferenceMode )
		{
			this.sheet = sheet;
			this.workbook = sheet != null ? sheet.Workbook : null;
			this.owningCellRowIndex = owningCellRowIndex;
			this.owningCellColumnIndex = owningCellColumnIndex;
			this.currentFormat = currentFormat;
			this.formula = formula;
			this.culture = culture ?? CultureInfo.InvariantCulture;
			this.cellReferenceMode = cellReferenceMode;
		}

		/// <summary>
		/// The context of a formula outside any workbook, e.g. to write its text.
		/// </summary>
		public FormulaContext( Formula formula, CellReferenceMode cellReferenceMode, CultureInfo culture )
			: this( formula.Sheet, formula.OwningCellAddress.RowIndex, formula.OwningCellAddress.ColumnIndex,
				formula.CurrentFormat, formula, culture, cellReferenceMode )
		{
		}

		#endregion // Constructors

		#region Properties

		public CellReferenceMode CellReferenceMode
		{
			get { return this.cellReferenceMode; }
		}

		public CultureInfo Culture
		{
			get { return this.culture; }
		}

		public WorkbookFormat CurrentFormat
		{
			get { return this.currentFormat; }
		}

		public Formula Formula
		{
			get { return this.formula; }
		}

		/// <summary>
		/// Gets the address of the cell that owns the formula; relative references count from it.
		/// </summary>
		public WorksheetCellAddress OwningCellAddress
		{
			get { return new WorksheetCellAddress( this.owningCellRowIndex, this.owningCellColumnIndex ); }
		}

		public Sheet Sheet
		{
			get { return this.sheet; }
		}

		public Workbook Workbook
		{
			get { return this.workbook; }
		}

		/// <summary>
		/// Gets the worksheet that owns the formula; null when the formula is of another sheet or of the workbook.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.sheet as Worksheet; }
		}

		#endregion // Properties
	}
}
