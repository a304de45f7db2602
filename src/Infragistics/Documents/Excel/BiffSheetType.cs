namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The kind of a sheet as the .xls format records it (MS-XLS 2.4.28 BoundSheet8, field dt). Only worksheets are
	/// kept when a workbook is loaded.
	/// </summary>
	internal enum BiffSheetType : byte
	{
		/// <summary>A worksheet or dialog sheet (dt 0x00).</summary>
		Sheet = 0x00,
	}
}
