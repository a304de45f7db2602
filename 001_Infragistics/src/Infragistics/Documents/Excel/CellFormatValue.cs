namespace Infragistics.Documents.Excel
{
	public enum CellFormatValue
	{
		Alignment,
		BottomBorderColorInfo,
		BottomBorderStyle,
		LeftBorderColorInfo,
		LeftBorderStyle,
		TopBorderColorInfo,
		TopBorderStyle,
		RightBorderColorInfo,
		RightBorderStyle,
		_EndValue,
	}
}
