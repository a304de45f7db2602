namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The 20 bytes of an XF record, kept until the fonts and number formats of the workbook are read.
	/// </summary>
	internal class XFRecordInfo
	{
		public byte[] Data;
	}
}
