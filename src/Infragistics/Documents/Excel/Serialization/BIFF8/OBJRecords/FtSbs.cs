namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The properties of a spinner, scroll bar, list or drop-down ([MS-XLS] FtSbs): value, range, steps, direction,
	/// width and flags.
	/// </summary>
	internal sealed class FtSbs
	{
		public uint unused1;
		public ushort iVal;
		public ushort iMin;
		public ushort iMax;
		public ushort dInc;
		public ushort dPage;
		public ushort fHoriz;
		public ushort dxScroll;
		public ushort flags;
	}
}
