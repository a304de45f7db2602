namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	/// <summary>
	/// The values of a FONT record, kept until the formats of the workbook are read.
	/// </summary>
	internal class FONTRecordInfo
	{
		public ushort Height;
		public ushort Flags;
		public ushort ColorIndex;
		public ushort Weight;
		public ushort Script;
		public byte Underline;
		public string Name;
	}
}
