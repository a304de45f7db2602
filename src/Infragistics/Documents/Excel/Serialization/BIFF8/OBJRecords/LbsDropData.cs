namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The drop-down properties of a drop-down list ([MS-XLS] LbsDropData).
	/// </summary>
	internal sealed class LbsDropData
	{
		public byte wStyle;
		public ushort cLine;
		public ushort dxMin;
		public string str;
	}
}
