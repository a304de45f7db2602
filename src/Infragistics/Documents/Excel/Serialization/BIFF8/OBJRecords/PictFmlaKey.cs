namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The key and the formulas of the linked cell and list range of an embedded control ([MS-XLS] PictFmlaKey).
	/// </summary>
	internal sealed class PictFmlaKey
	{
		public byte[] keyBuf;
		public ObjFmla fmlaLinkedCell;
		public ObjFmla fmlaListFillRange;
	}
}
