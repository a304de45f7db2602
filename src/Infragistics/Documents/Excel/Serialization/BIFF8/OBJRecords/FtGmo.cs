namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The group marker of a group object ([MS-XLS] FtGmo).
	/// </summary>
	internal sealed class FtGmo
	{
		public ushort unused;
	}
}
