namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The type of an extended formatting property of an XFEXT record: the extType field of an ExtProp
	/// ([MS-XLS] ExtProp).
	/// </summary>
	internal enum ExtPropType : ushort
	{
		ForegroundColor = 0x0004,
		BackgroundColor = 0x0005,
		GradientFill = 0x0006,
		TopBorderColor = 0x0007,
		BottomBorderColor = 0x0008,
		LeftBorderColor = 0x0009,
		RightBorderColor = 0x000A,
		DiagonalBorderColor = 0x000B,
		FontColor = 0x000D,
	}
}
