namespace Infragistics.Win.UltraWinGrid.ExcelExport.FormulaExporting
{
	/// <summary>
	/// Constants that exported formulas name through named references of the workbook; each
	/// reference's formula is the constant's value.
	/// </summary>
	internal enum NamedReferenceConstant
	{
	}
}
