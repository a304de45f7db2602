namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// The comparison of a cell value rule of a CF or CF12 record: its cp field ([MS-XLS] CF).
	/// </summary>
	internal enum CfOperator : byte
	{
		Between = 0x01,
		NotBetween = 0x02,
		Equal = 0x03,
		NotEqual = 0x04,
		GreaterThan = 0x05,
		LessThan = 0x06,
		GreaterEqual = 0x07,
		LessEqual = 0x08,
	}
}
