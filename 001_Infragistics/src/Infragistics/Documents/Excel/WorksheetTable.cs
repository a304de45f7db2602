using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A table of a worksheet (ECMA-376 Part 1, 18.5.1.2 table): a named block of cells with a header row, data rows
	/// and a totals row. As a name in formulas it stands for its data rows.
	/// </summary>
	/// <remarks>
	/// Written from its callers in the calc stage (the engine keeps the formulas that name a table, by table) and the
	/// .xlsx table part reader (its constructor and the header and totals rows); the rest of the table model comes with
	/// the worksheet's tables.
	/// </remarks>
	public sealed class WorksheetTable : NamedReferenceBase
	{
		#region Member Variables

		private readonly uint id;
		private readonly int firstRowIndex;
		private readonly int lastRowIndex;
		private readonly short firstColumnIndex;
		private readonly short lastColumnIndex;

		// ECMA-376: headerRowCount defaults to 1, totalsRowCount to 0.
		private bool isHeaderRowVisible = true;
		private bool isTotalsRowVisible;

		private Worksheet worksheet;
		private NamedCalcReference unconnectedReference;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetTable( string name, uint id, int firstRowIndex, int lastRowIndex, short firstColumnIndex, short lastColumnIndex )
			: base( name, null, false )
		{
			this.id = id;
			this.firstRowIndex = firstRowIndex;
			this.lastRowIndex = lastRowIndex;
			this.firstColumnIndex = firstColumnIndex;
			this.lastColumnIndex = lastColumnIndex;
		}

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// The data rows of the table on its worksheet; a table that is on no worksheet is a name without a target
		/// (#NAME?).
		/// </summary>
		internal override IExcelCalcReference CalcReference
		{
			get
			{
				if ( this.worksheet == null )
				{
					if ( this.unconnectedReference == null )
						this.unconnectedReference = new NamedCalcReference( this );

					return this.unconnectedReference;
				}

				int firstDataRow = this.isHeaderRowVisible ? this.firstRowIndex + 1 : this.firstRowIndex;
				int lastDataRow = this.isTotalsRowVisible ? this.lastRowIndex - 1 : this.lastRowIndex;
				return this.worksheet.GetCachedRegion( firstDataRow, this.firstColumnIndex, lastDataRow, this.lastColumnIndex ).CalcReference;
			}
		}

		#endregion // Base Class Overrides

		#region Properties

		internal uint Id
		{
			get { return this.id; }
		}

		/// <summary>
		/// Gets or sets whether the first row of the table is its header row.
		/// </summary>
		public bool IsHeaderRowVisible
		{
			get { return this.isHeaderRowVisible; }
			set { this.isHeaderRowVisible = value; }
		}

		/// <summary>
		/// Gets or sets whether the last row of the table is its totals row.
		/// </summary>
		public bool IsTotalsRowVisible
		{
			get { return this.isTotalsRowVisible; }
			set { this.isTotalsRowVisible = value; }
		}

		/// <summary>
		/// Gets the worksheet of the table (null while it is on none).
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.worksheet; }
			internal set { this.worksheet = value; }
		}

		#endregion // Properties
	}
}
