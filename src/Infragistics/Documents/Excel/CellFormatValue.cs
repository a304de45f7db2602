namespace Infragistics.Documents.Excel
{
	// The values of a cell format, one bit each - the callers walk all of them from Alignment, shifting the bit left, up
	// to _EndValue (Worksheet.cs, the load manager, the styles part manager), and pass several at once to the owners of
	// a format proxy (IWorksheetCellFormatProxyOwner). FormatString and Locked are the values of a format the CELL
	// function and the .xlsx styles read, FontName and FontHeight those the worksheet measures its default row height
	// with. The others are the rest of a format's values as the .xlsx styles and the conditional formats copy them: the
	// other alignment values, the diagonal border, the fill and the font values.
	[System.Flags]
	public enum CellFormatValue
	{
		Alignment = 1 << 0,
		BottomBorderColorInfo = 1 << 1,
		BottomBorderStyle = 1 << 2,
		LeftBorderColorInfo = 1 << 3,
		LeftBorderStyle = 1 << 4,
		TopBorderColorInfo = 1 << 5,
		TopBorderStyle = 1 << 6,
		RightBorderColorInfo = 1 << 7,
		RightBorderStyle = 1 << 8,
		FormatString = 1 << 9,
		Locked = 1 << 10,
		FontName = 1 << 11,
		FontHeight = 1 << 12,
		VerticalAlignment = 1 << 13,
		Rotation = 1 << 14,
		WrapText = 1 << 15,
		ShrinkToFit = 1 << 16,
		Indent = 1 << 17,
		DiagonalBorders = 1 << 18,
		DiagonalBorderStyle = 1 << 19,
		DiagonalBorderColorInfo = 1 << 20,
		Fill = 1 << 21,
		FontBold = 1 << 22,
		FontItalic = 1 << 23,
		FontStrikeout = 1 << 24,
		FontColorInfo = 1 << 25,
		FontSuperscriptSubscriptStyle = 1 << 26,
		FontUnderlineStyle = 1 << 27,
		_EndValue = 1 << 28,
	}
}
