namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The values formulas calculate with. The numbers are the BIFF8 PRECISION record's fFullPrec flag, which the .xls
	/// records read and write as they are (0: precision as displayed; 1: full precision, the calcPr fullPrecision
	/// attribute of .xlsx).
	/// </summary>
	public enum Precision
	{
		/// <summary>
		/// The values as the cells display them.
		/// </summary>
		UseDisplayedCellValues = 0,

		/// <summary>
		/// The values stored in the cells.
		/// </summary>
		UseRealCellValues = 1,
	}
}
