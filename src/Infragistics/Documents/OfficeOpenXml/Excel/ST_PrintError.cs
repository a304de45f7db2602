namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// The values of the simple type PrintError of ECMA-376 (Office Open XML), named as in the schema.
	/// </summary>
	internal enum ST_PrintError
	{
		displayed,
		blank,
		dash,
		NA,
	}
}
