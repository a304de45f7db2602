namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The type of a formatting property of a differential format or a cell style's extension: the xfPropType field of
	/// an XFProp ([MS-XLS] XFProp). A border property holds the colour and the line style of its side together, so
	/// its two names stand for one value.
	/// </summary>
	internal enum XFPropType : ushort
	{
		PatternFill = 0x0000,
		GradientStop = 0x0004,
		FontColor = 0x0005,
		TopBorderLineStyle = 0x0006,
		TopBorderColor = TopBorderLineStyle,
		BottomBorderLineStyle = 0x0007,
		BottomBorderColor = BottomBorderLineStyle,
		LeftBorderLineStyle = 0x0008,
		LeftBorderColor = LeftBorderLineStyle,
		RightBorderLineStyle = 0x0009,
		RightBorderColor = RightBorderLineStyle,
		DiagonalBorderLineStyle = 0x000A,
		DiagonalBorderColor = DiagonalBorderLineStyle,
		DiagonalBorderUp = 0x000D,
		DiagonalBorderDown = 0x000E,
		NotWrapText = 0x0014,				// fWrap
		ShrinkToFit = 0x0016,
		FontBold = 0x0019,
		NotFontItalic = 0x001C,				// fItalic
		NotFontStrikeout = 0x001D,			// fStrikeout
		TextIndentationLevelRelative = 0x002A,
		Locked = 0x002B,
	}
}
