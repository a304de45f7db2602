namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The template a conditional formatting rule of a CF12 or CFEX record was made from: its icfTemplate field
	/// ([MS-XLS] CF12, CFEx).
	/// </summary>
	internal enum CfTemplate : ushort
	{
		CellValue = 0x0000,
		Formula = 0x0001,
		ColorScale = 0x0002,
		DataBar = 0x0003,
		IconSet = 0x0004,
		FilterAKATopTen = 0x0005,
		Unique = 0x0007,
		ContainsText = 0x0008,
		Blanks = 0x0009,
		NoBlanks = 0x000A,
		Errors = 0x000B,
		NoErrors = 0x000C,
		Today = 0x000F,
		Tomorrow = 0x0010,
		Yesterday = 0x0011,
		Last7Days = 0x0012,
		LastMonth = 0x0013,
		NextMonth = 0x0014,
		ThisWeek = 0x0015,
		NextWeek = 0x0016,
		LastWeek = 0x0017,
		ThisMonth = 0x0018,
		AboveAverage = 0x0019,
		BelowAverage = 0x001A,
		Duplicate = 0x001B,
		AboveOrEqualToAverage = 0x001D,
		BelowOrEqualToAverage = 0x001E,
	}
}
