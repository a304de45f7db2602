namespace Infragistics.Win.UltraWinGrid.ExcelExport.FormulaExporting
{
	/// <summary>
	/// A grid cell or summary whose formula is exported.
	/// </summary>
	internal interface IFormulaTargetInfo
	{
		/// <summary>
		/// The formula of the cell's column or of the summary.
		/// </summary>
		string FormulaString { get; }
	}
}
