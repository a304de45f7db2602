namespace Infragistics.Documents.Excel
{
	// What a cell format belongs to (ECMA-376 Part 1, 18.8: cellXfs, cellStyleXfs, dxfs).

	/// <summary>
	/// The kind of a cell format: of a cell, of a style, or a differential format (conditional formats, tables).
	/// </summary>
	internal enum WorksheetCellFormatType
	{
		CellFormat,
		StyleFormat,
		DifferentialFormat,
	}
}
