namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The properties of a list or drop-down ([MS-XLS] FtLbsData): its source range, lines, selection and
	/// drop-down data.
	/// </summary>
	internal sealed class FtLbsData
	{
		public ushort cbFContinued;
		public ObjFmla fmla;
		public ushort cLines;
		public ushort iSel;
		public ushort flags;
		public ushort idEdit;
		public LbsDropData dropData;
		public string[] rgLines;
		public bool[] bsels;
	}
}
