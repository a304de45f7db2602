namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The state of a check box or option button ([MS-XLS] FtCblsData).
	/// </summary>
	internal sealed class FtCblsData
	{
		public ushort fChecked;
		public ushort accel;
		public bool fNo3d;
	}
}
