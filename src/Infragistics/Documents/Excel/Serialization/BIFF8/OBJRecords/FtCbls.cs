namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The check box marker of a check box or option button ([MS-XLS] FtCbls).
	/// </summary>
	internal sealed class FtCbls
	{
		public uint unused1;
		public uint unused2;
		public uint unused3;
	}
}
