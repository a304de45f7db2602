namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// How a colour of the extended formats is given: the xclrType field ([MS-XLS] XColorType).
	/// </summary>
	internal enum XColorType : uint
	{
		Auto = 0x00,						// XCLRAUTO
		Indexed = 0x01,						// XCLRINDEXED, an index of the palette
		RGB = 0x02,							// XCLRRGB, a LongRGBA
		Themed = 0x03,						// XCLRTHEMED, an index of the theme's colours
		NotSet = 0x04,						// XCLRNINCHED
	}
}
