namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// The properties of an edit box ([MS-XLS] FtEdoData).
	/// </summary>
	internal sealed class FtEdoData
	{
		public ushort ivEdit;
		public bool fMultiLine;
		public bool fVScroll;
		public ushort id;
	}
}
