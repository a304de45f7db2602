namespace Infragistics.Documents.Excel
{
	// Written from its callers (the cell formats of cells, styles and conditional formats, the load and save
	// managers): what a cell format belongs to (ECMA-376 Part 1, 18.8: cellXfs, cellStyleXfs, dxfs).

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
