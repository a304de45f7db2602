namespace Infragistics.Win.UltraWinGrid.ExcelExport.FormulaExporting
{
	/// <summary>
	/// Why a formula could not be exported.
	/// </summary>
	internal enum FormulaExportErrorType
	{
	}
}
