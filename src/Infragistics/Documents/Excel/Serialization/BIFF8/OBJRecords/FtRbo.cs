namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The option button marker of an option button ([MS-XLS] FtRbo).
	/// </summary>
	internal sealed class FtRbo
	{
		public uint unused1;
		public ushort unused2;
	}
}
