namespace Infragistics.Documents.Excel
{
	// The thick top and bottom border flags of the worksheet's default row, which the Normal style sets when its border
	// changes (WorkbookStyle.OnCellFormatValueChanged) and the .xlsx sheetFormatPr element carries. Interim like
	// Worksheet.CellValues.cs: the flags are declared in Worksheet.8.cs, which also drops the measured default row
	// height when they change; this part leaves the build when Worksheet.8.cs joins (the interim worksheet measures no
	// row height, so the flags are only kept).
	public partial class Worksheet
	{
		/// <summary>
		/// Indicates whether the default row has a thick bottom border.
		/// </summary>
		internal bool DefaultRowHasThickBottom { get; set; }

		/// <summary>
		/// Indicates whether the default row has a thick top border.
		/// </summary>
		internal bool DefaultRowHasThickTop { get; set; }
	}
}
