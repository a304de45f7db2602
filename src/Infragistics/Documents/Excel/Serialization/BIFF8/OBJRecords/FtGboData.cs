namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The properties of a group box ([MS-XLS] FtGboData).
	/// </summary>
	internal sealed class FtGboData
	{
		public ushort accel;
		public bool fNo3d;
	}
}
