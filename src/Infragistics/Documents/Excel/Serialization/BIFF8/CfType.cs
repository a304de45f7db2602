namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The type of a conditional formatting rule of a CF or CF12 record: its ct field ([MS-XLS] CF, CF12).
	/// </summary>
	internal enum CfType : byte
	{
		Zero = 0x00,
		CellValueIs = 0x01,
		FormulaIs = 0x02,
		ColorScale = 0x03,
		DataBar = 0x04,
		FilterAKATopTen = 0x05,
		IconSet = 0x06,
	}
}
