namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The kind of a threshold of a colour scale, data bar or icon set rule: its cfvoType field ([MS-XLS] CFVO).
	/// Zero and Zero2 are the values the specification leaves unused.
	/// </summary>
	internal enum CfValueType : byte
	{
		Zero = 0x00,
		Number = 0x01,
		Min = 0x02,
		Max = 0x03,
		Percent = 0x04,
		Percentile = 0x05,
		Zero2 = 0x06,
		Formula = 0x07,
	}
}
